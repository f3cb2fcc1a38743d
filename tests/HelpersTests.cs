/*
 * Exercises Helpers' map-centre, coordinate-check and colour-picking methods and
 * ReflectionUtility's property-name lookup, using small hand-built marker lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Telerik.Windows.Controls.Map;
using Xunit;

namespace DatabindingSL4.Tests
{
	/// <summary>
	/// Jobs 8 and 9: Helpers and ReflectionUtility.
	/// </summary>
	public class HelpersTests
	{
		private static Marker At( double? lat, double? lon )
		{
			return new Marker { Coordinates = new GPSCoordinatePM { Lat = lat, Lon = lon } };
		}

		[Fact]
		public void CentreIsTheMidpointOfTheBoundingBoxSkippingMissingCoordinates()
		{
			// Only markers with both values count. Latitudes 35 to 37 give 36 and longitudes -115
			// to -111 give -113; the null-latitude -100 and the latitude 50 would move the box if
			// they were counted.
			var markers = new List<Marker> { At( 35, -115 ), At( null, -100 ), At( 36, -111 ), At( 37, -112 ), At( 50, null ) };

			Assert.Equal( new Location( 36, -113 ), Helpers.CalculateMapCenterLocation( markers ) );
			// The first marker has no coordinates.
			Assert.Equal( new Location( 36, -113 ), Helpers.CalculateMapCenterLocation( new List<Marker> { new Marker(), At( 35, -115 ), At( 37, -111 ) } ) );
		}

		[Fact]
		public void GoodCoordinatesHaveBothValuesAndAreNotZeroZero()
		{
			Assert.False( Helpers.HasGoodCoordinates( null ) );
			Assert.False( Helpers.HasGoodCoordinates( new GPSCoordinatePM { Lat = 36 } ) );
			// Only exactly 0,0 is rejected; a zero latitude on its own is accepted.
			Assert.False( Helpers.HasGoodCoordinates( new GPSCoordinatePM { Lat = 0, Lon = 0 } ) );
			Assert.True( Helpers.HasGoodCoordinates( new GPSCoordinatePM { Lat = 0, Lon = -114 } ) );
		}

		[Fact]
		public void RandomColoursAreNeverReusedAndAreRecorded()
		{
			var used = new List<Color>();

			var colors = Enumerable.Range( 0, 300 ).Select( i => Helpers.GetRandomColor( used ) ).ToList();

			// Each colour is appended to used in the order it is returned, and none of the 300
			// colours repeats.
			Assert.Equal( colors, used.Distinct() );
			Assert.Equal( 300, used.Distinct().Count() );
		}

		[Fact]
		public void PropertyNamesComeFromBothLambdaForms()
		{
			var marker = new Marker();

			// One form closes over an instance, while the other takes the type and result as
			// generic arguments.
			Assert.Equal( "Index", ReflectionUtility.GetPropertyName( () => marker.Index ) );
			Assert.Equal( "LabelData", ReflectionUtility.GetPropertyName<Marker, string>( m => m.LabelData ) );
		}
	}
}
