// Stand-in for Telerik RadMap (a commercial map control): the map, its information layers, the
// attached MapLayer.Location and the Location struct. Nothing is drawn.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition( "http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.Map" )]

namespace Telerik.Windows.Controls.Map
{
	/// <summary>
	/// A geographic location in degrees.
	/// </summary>
	public record struct Location( double Latitude, double Longitude )
	{
		/// <summary>
		/// True for the default location.
		/// </summary>
		public bool IsEmpty => this == default( Location );
	}

	/// <summary>
	/// The map: its centre, zoom level and, as its content, its layers.
	/// </summary>
	public class RadMap : Panel
	{
		public Location Center { get; set; }

		public int ZoomLevel { get; set; }
	}

	/// <summary>
	/// A layer that shows one element per item, placed by MapLayer.Location.
	/// </summary>
	public class InformationLayer : ItemsControl
	{
	}

	public static class MapLayer
	{
		public static readonly DependencyProperty LocationProperty = DependencyProperty.RegisterAttached( "Location", typeof( Location ), typeof( MapLayer ) );

		public static Location GetLocation( DependencyObject element )
		{
			return ( Location )( element.GetValue( LocationProperty ) ?? default( Location ) );
		}

		public static void SetLocation( DependencyObject element, Location value )
		{
			element.SetValue( LocationProperty, value );
		}
	}
}
