/*
 * Builds one Marker of each type and checks the single child that SetupMarker places in its
 * LayoutRoot. Alarm, Alert, Notice and Transaction get an image pin showing the index, while Point
 * and Current get a coloured orb.
 */
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace DatabindingSL4.Tests
{
	/// <summary>
	/// Job 5: the visual that Marker.SetupMarker builds for each marker type.
	/// </summary>
	public class MarkerTests
	{
		private static readonly Color Fill = Color.FromArgb( 255, 10, 20, 30 );
		/// <summary>
		/// Stroke differs from Fill in every channel, so the orb tests can tell which brush got
		/// which colour.
		/// </summary>
		private static readonly Color Stroke = Color.FromArgb( 100, 13, 23, 33 );

		private static Marker NewMarker( Enums.MarkerType type )
		{
			var marker = new Marker { Coordinates = new GPSCoordinatePM { Lat = 36, Lon = -114 }, Type = type, Index = 7, Fill = Fill, Stroke = Stroke, LabelData = "Truck: 5" };
			marker.SetupMarker();
			return marker;
		}

		/// <summary>
		/// Each pin type has its own image under the Dashboard assets, and only the yellow Alert
		/// pin uses black text.
		/// </summary>
		[Theory]
		[InlineData( Enums.MarkerType.Alarm, "RedMarker.png", "#FFFFFFFF" )]
		[InlineData( Enums.MarkerType.Alert, "YellowMarker.png", "#FF000000" )]
		[InlineData( Enums.MarkerType.Notice, "LightBlueMarker.png", "#FFFFFFFF" )]
		[InlineData( Enums.MarkerType.Transaction, "BlackMarker.png", "#FFFFFFFF" )]
		public void PinsShowTheirImageAndTheIndex( Enums.MarkerType type, string image, string textColor )
		{
			var pin = Assert.IsType<TransactionMarker>( Assert.Single( NewMarker( type ).LayoutRoot.Children ) );

			Assert.Equal( "/Dashboard;Component/Assets/Images/" + image, ( ( BitmapImage )pin.MarkerImage.Source ).UriSource.OriginalString );
			Assert.Equal( "7", pin.ValueTextBlock.Text );
			Assert.Equal( textColor, ( ( SolidColorBrush )pin.ValueTextBlock.Foreground ).Color.ToString() );
		}

		[Fact]
		public void PointIsAnOrbInTheMarkersColoursWithItsLabel()
		{
			var orb = Assert.IsType<PointOrbMarker>( Assert.Single( NewMarker( Enums.MarkerType.Point ).LayoutRoot.Children ) );

			Assert.Equal( Fill, ( ( SolidColorBrush )orb.Orb.Fill ).Color );
			Assert.Equal( Stroke, ( ( SolidColorBrush )orb.Orb.Stroke ).Color );
			Assert.Equal( Fill, ( ( SolidColorBrush )orb.OuterRing.Stroke ).Color );
			// The reflection gradients end in the fill colour made fully transparent.
			var fade = Color.FromArgb( 0, Fill.R, Fill.G, Fill.B );
			Assert.Equal( fade, ( ( GradientBrush )orb.TopReflect.Fill ).GradientStops[1].Color );
			Assert.Equal( fade, ( ( GradientBrush )orb.BottomReflect.Fill ).GradientStops[1].Color );
			Assert.Equal( "Truck: 5", orb.LabelDataTextBlock.Text );
			// The outer ring starts hidden.
			Assert.Equal( 0, orb.OuterRing.Opacity );
		}

		[Fact]
		public void CurrentIsAnOrbMarkerWhoseRingPings()
		{
			var orb = Assert.IsType<OrbMarker>( Assert.Single( NewMarker( Enums.MarkerType.Current ).LayoutRoot.Children ) );

			Assert.Equal( 0, orb.OuterRing.Opacity );
		}

		[Fact]
		public void WithoutCoordinatesTheVisualStaysAsItWas()
		{
			var marker = NewMarker( Enums.MarkerType.Alarm );
			var pin = marker.LayoutRoot.Children[0];
			// With no coordinates, SetupMarker leaves the Alarm pin in place even though the type
			// now says Point.
			marker.Coordinates = null;
			marker.Type = Enums.MarkerType.Point;

			marker.SetupMarker();

			Assert.Same( pin, Assert.Single( marker.LayoutRoot.Children ) );
		}
	}
}
