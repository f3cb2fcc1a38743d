using System;
using System.Globalization;
using System.Windows.Data;
using Telerik.Windows.Controls.Map;

namespace DatabindingSL4
{
	/// <summary>
	/// Converts a GPSCoordinatePM to a Telerik Map location
	/// </summary>
	public class MarkerLocationConverter : IValueConverter
	{
		#region IValueConverter Members
		/// <summary>
		/// Converts a GPSCoordinatePM to a Telerik Map Location
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
		{
			// Create an empty location to return.
			var returnValue = default( Telerik.Windows.Controls.Map.Location );
			// Get the coordinate that is to be converted.
			if ( value != null )
			{
				// The cast assumes the bound value is a GPSCoordinatePM; any other type throws
				// InvalidCastException.
				var coordinate = ( GPSCoordinatePM )value;
				// Lat and Lon are read with .Value, so a coordinate missing either one throws.
				returnValue.Latitude = coordinate.Lat.Value;
				returnValue.Longitude = coordinate.Lon.Value;
			}
			// A null input returns the default Location, which places the item at latitude 0,
			// longitude 0.
			return returnValue;
		}

		/// <summary>
		/// Not used
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
