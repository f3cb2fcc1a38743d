/*
 * Checks that MarkerConverter turns an observable list into ProxyObjects that keep following the
 * list as it changes. Also checks that MarkerLocationConverter maps GPS coordinates to a map
 * Location.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Telerik.Windows.Controls.Map;
using Xunit;

namespace DatabindingSL4.Tests
{
	/// <summary>
	/// Jobs 6 and 7: MarkerConverter and MarkerLocationConverter.
	/// </summary>
	public class ConverterTests
	{
		[Fact]
		public void ProxyListFollowsAddRemoveReplaceAndReset()
		{
			var source = new ObservableCollection<string> { "a", "b" };
			var converter = new MarkerConverter();
			var proxies = ( IEnumerable<MarkerConverter.ProxyObject> )converter.Convert( source, typeof( IEnumerable ), null, CultureInfo.InvariantCulture );
			// A second binding of the same source.
			var again = ( IEnumerable<MarkerConverter.ProxyObject> )converter.Convert( source, typeof( IEnumerable ), null, CultureInfo.InvariantCulture );
			// The values function reads the live proxy list on each call, so each assert sees the
			// list as changed by the step before it.
			Func<string> values = () => string.Join( ",", proxies.Select( proxy => proxy.Value ) );
			Assert.Equal( "a,b", values() );

			source.Insert( 1, "c" );
			Assert.Equal( "a,c,b", values() );
			// Both proxy lists follow the source, not only the last one made.
			Assert.Equal( "a,c,b", string.Join( ",", again.Select( proxy => proxy.Value ) ) );
			source.Remove( "a" );
			Assert.Equal( "c,b", values() );
			source[1] = "d";
			Assert.Equal( "c,d", values() );
			source.Clear();
			Assert.Equal( "", values() );
		}

		[Fact]
		public void AnythingButAnObservableListThrows()
		{
			var converter = new MarkerConverter();

			// A plain List raises no change notifications and null gives nothing to follow, so
			// both are rejected with ArgumentException.
			Assert.Throws<ArgumentException>( () => converter.Convert( new List<string>(), typeof( IEnumerable ), null, CultureInfo.InvariantCulture ) );
			Assert.Throws<ArgumentException>( () => converter.Convert( null, typeof( IEnumerable ), null, CultureInfo.InvariantCulture ) );
		}

		[Fact]
		public void CoordinatesBecomeTheirLocationAndNullTheDefault()
		{
			var converter = new MarkerLocationConverter();

			Assert.Equal( new Location( 36.5, -114.25 ), converter.Convert( new GPSCoordinatePM { Lat = 36.5, Lon = -114.25 }, typeof( Location ), null, CultureInfo.InvariantCulture ) );
			// Null coordinates give an all-default Location rather than throwing.
			Assert.Equal( default( Location ), converter.Convert( null, typeof( Location ), null, CultureInfo.InvariantCulture ) );
		}
	}
}
