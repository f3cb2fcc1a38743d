using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Telerik.Windows.Controls.Map;

namespace DatabindingSL4
{
	/// <summary>
	/// Various helper methods
	/// </summary>
	public class Helpers
	{
		private static readonly Random _random = new Random();

		/// <summary>
		/// Given a list of maker objcets, find the average latitude/longitude location.
		/// </summary>
		/// <param name="markers"></param>
		/// <returns></returns>
		public static Location CalculateMapCenterLocation( IList<Marker> markers )
		{
			var location = new Location();
			// With no markers the result stays at latitude 0, longitude 0.
			double minLat = 0;
			double maxLat = 0;
			double minLon = 0;
			double maxLon = 0;

			// The range is seeded from the first marker that has both coordinates.
			var first = markers == null ? null : markers.FirstOrDefault( m => m.Coordinates != null && m.Coordinates.Lat != null && m.Coordinates.Lon != null );
			if ( first != null )
			{
				minLat = first.Coordinates.Lat.Value;
				maxLat = first.Coordinates.Lat.Value;
				minLon = first.Coordinates.Lon.Value;
				maxLon = first.Coordinates.Lon.Value;
			}

			// A null list throws here even though it was checked above.
			foreach ( var marker in markers )
			{
				// Markers missing a coordinate are skipped.
				if ( marker.Coordinates == null
					 || marker.Coordinates.Lat == null
					 || marker.Coordinates.Lon == null ) continue;
				{
					if ( marker.Coordinates.Lat < minLat ) minLat = ( double )marker.Coordinates.Lat;
					if ( marker.Coordinates.Lat > maxLat ) maxLat = ( double )marker.Coordinates.Lat;
					if ( marker.Coordinates.Lon < minLon ) minLon = ( double )marker.Coordinates.Lon;
					if ( marker.Coordinates.Lon > maxLon ) maxLon = ( double )marker.Coordinates.Lon;
				}
			}

			if ( markers.Count > 0 )
			{
				// The sum halved below gives the midpoint of the bounding box, not the average of
				// all markers; for example latitudes 35 and 37 give 36.
				var latSum = minLat + maxLat;
				var lonSum = minLon + maxLon;

				location.Latitude = latSum != 0 ? latSum / 2 : 0;
				location.Longitude = lonSum != 0 ? lonSum / 2 : 0;
			}
			return location;
		}

		/// <summary>
		/// Filters out bad coordiantes
		/// </summary>
		/// <param name="coordinates"></param>
		/// <returns></returns>
		public static bool HasGoodCoordinates( GPSCoordinatePM coordinates )
		{
			// A coordinate of exactly 0,0 counts as bad, even when both values are present.
			if ( coordinates != null
				 && coordinates.Lat != null
				 && coordinates.Lon != null
				 && !( coordinates.Lat == 0 && coordinates.Lon == 0 )
				 ) return true;

			return false;
		}

		/// <summary>
		/// Gets a random color. Keeps track of used random colors
		/// </summary>
		/// <param name="usedColors">Used colors to avoid repeated results</param>
		/// <returns></returns>
		public static Color GetRandomColor( IList<Color> usedColors )
		{
			// -- initialize --
			if ( usedColors == null ) usedColors = new List<Color>();

			// -- pick drawing color--
			// Each channel is in 0 to 249, and green and blue are swapped in the FromArgb call
			// below.
			var r = _random.Next( 0, 250 );
			var g = _random.Next( 0, 250 );
			var b = _random.Next( 0, 250 );

			// -- create drawing pen --
			var color = Color.FromArgb( 255, ( byte )r, ( byte )b, ( byte )g );

			// if alredy used pick other one
			if ( usedColors.Contains( color ) ) color = GetRandomColor( usedColors );

			// The colour is appended to the caller's list, so that list grows by one on every
			// call.
			usedColors.Add( color );

			return color;
		}
	}
}
