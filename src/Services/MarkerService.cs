using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls.Map;

namespace DatabindingSL4.Services
{
	/// <summary>
	/// Helps create list of markers
	/// </summary>
	public class MarkerService
	{

		/// <summary>
		/// Creates a single Marker objcet building the coordinates and color value.
		/// </summary>
		/// <param name="i"></param>
		/// <param name="markerType"></param>
		/// <returns></returns>
		public Marker AddMarker( int i, Enums.MarkerType markerType )
		{
			// -- pick drawing color--
			var color = Helpers.GetRandomColor( _usedColors );
			// The byte casts wrap: a channel of 253 or higher plus 3 becomes a small value, for
			// example 254 + 3 gives 1.
			var stroke = Color.FromArgb( 100, ( byte )( color.R + 3 ), ( byte )( color.G + 3 ), ( byte )( color.B + 3 ) );

			// --generate a random location--
			double x, y;
			NormalDist( out x, out y );

			var marker = new Marker();

			// The offsets are never negative, so markers only spread north and east of 35.25,
			// -115.5.
			var lat = 35.25 + x;
			var lon = -115.5 + y;
			var timestamp = DateTime.Now;
			marker.Coordinates = new GPSCoordinatePM { Id = rand.Next(), Lat = lat, Lon = lon, ParameterId = rand.Next(), TimeStamp = timestamp };

			if ( markerType == Enums.MarkerType.Point )
			{
				marker.LabelData = "Truck: " + marker.Coordinates.Id;
			}

			marker.Type = markerType;
			marker.Fill = color;
			marker.Stroke = stroke;
			marker.Index = i;
			// setup this marker
			marker.SetupMarker();
			return marker;
		}

		/// <summary>
		/// Produces a random offset pair.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		private void NormalDist( out double x, out double y )
		{
			// A Box–Muller style radius scaled by 4; theta stays between 0 and pi/2, so both
			// offsets are never negative.
			var r = Math.Sqrt( -0.5 * Math.Log( rand.NextDouble() ) ) * 4;
			var theta = ( Math.PI / 2 ) * rand.NextDouble();
			x = r * Math.Cos( theta );
			y = r * Math.Sin( theta );
		}

		/// <summary>
		/// Returns the markers of the given items that lie close to the location.
		/// </summary>
		/// <param name="location"></param>
		/// <param name="items"></param>
		/// <returns></returns>
		public IList<Marker> GetMarkersInLocation( Location location, ItemCollection items )
		{
			var markers = new List<Marker>();
			foreach ( MarkerConverter.ProxyObject item in items )
			{
				var marker = ( Marker )item.Value;
				double x = 0, y = 0;
				// x and y are the absolute latitude and longitude differences, 0 on an exact match.
				if ( marker.Coordinates.Lat.Value > location.Latitude )
				{
					x = marker.Coordinates.Lat.Value - location.Latitude;
				}
				else if ( marker.Coordinates.Lat.Value < location.Latitude )
				{
					x = location.Latitude - marker.Coordinates.Lat.Value;
				}
				else x = 0;

				if ( marker.Coordinates.Lon.Value > location.Longitude )
					y = marker.Coordinates.Lon.Value - location.Longitude;
				else if ( marker.Coordinates.Lon.Value < location.Longitude )
					y = location.Longitude - marker.Coordinates.Lon.Value;
				else y = 0;

				// Near means less than 0.25 degrees on both axes, a square box, not a radius.
				if ( x < .25 && y < .25 )
				{
					markers.Add( marker );
				}
			}
			return markers;
		}

		private Random rand = new Random();
		private List<Color> _usedColors = new List<Color>();
	}
}
