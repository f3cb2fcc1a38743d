// Stand-in for the Silverlight plug-in that hosts the Dashboard in a page: it creates the App,
// raises Startup and prints what the page shows, then turns "enter LAYER N" and "leave LAYER N" on
// standard input into the pointer entering or leaving that layer's item N.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using DatabindingSL4;
using Telerik.Windows.Controls.Map;

var app = new App();
app.Start();
Deployment.Current.Dispatcher.RunQueued();
var view = ( FrameworkElement )( ( Panel )app.RootVisual ).Children[0];
var map = ( RadMap )view.FindName( "radMap1" );
Console.WriteLine( $"Map centre {Show( map.Center )}, zoom {map.ZoomLevel}" );
foreach ( var name in new[] { "TruckCoordsLayer", "TruckAlertsLayer" } )
{
	var layer = ( InformationLayer )view.FindName( name );
	for ( var i = 0; i < layer.Items.Cast<object>().Count(); i++ )
	{
		var element = layer.ContainerFromIndex( i );
		var marker = ( Marker )( ( ContentControl )element ).Content;
		Console.WriteLine( $"{name} {i}: at {Show( MapLayer.GetLocation( element ) )}: {Describe( ( ( Panel )marker.Content ).Children[0] )}" );
	}
}

string line;
while ( ( line = Console.ReadLine() ) != null )
{
	var words = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
	if ( words.Length != 3 || ( words[0] != "enter" && words[0] != "leave" ) )
	{
		Console.WriteLine( "Say enter or leave, then TruckCoordsLayer or TruckAlertsLayer, then an item's position" );
		continue;
	}
	try
	{
		var element = ( ( ItemsControl )view.FindName( words[1] ) ).ContainerFromIndex( int.Parse( words[2] ) );
		if ( words[0] == "enter" ) element.RaiseMouseEnter();
		else element.RaiseMouseLeave();
		Deployment.Current.Dispatcher.RunQueued();
		var tooltip = ToolTipService.GetToolTip( ( DependencyObject )( ( ContentControl )element ).Content ) as ToolTip;
		Console.WriteLine( tooltip != null && tooltip.IsOpen ? "Tooltip:\n" + tooltip.Content : "Tooltip closed" );
	}
	catch ( Exception ex )
	{
		Console.WriteLine( "Error: " + ex.Message );
	}
}
app.Stop();

static string Show( Location location )
{
	return $"{location.Latitude:0.0000}, {location.Longitude:0.0000}";
}

/// <summary>
/// Tells what a marker shows: its pin's image and text, or its orb's colour and label.
/// </summary>
static string Describe( UIElement visual )
{
	if ( visual is TransactionMarker pin )
	{
		var text = ( TextBlock )pin.FindName( "ValueTextBlock" );
		var image = ( BitmapImage )( ( Image )pin.FindName( "MarkerImage" ) ).Source;
		return $"pin {image.UriSource} text \"{text.Text}\" in {( ( SolidColorBrush )text.Foreground ).Color}";
	}
	if ( visual is PointOrbMarker orb )
	{
		var fill = ( SolidColorBrush )( ( Ellipse )orb.FindName( "Orb" ) ).Fill;
		return $"orb {fill.Color} label \"{( ( TextBlock )orb.FindName( "LabelDataTextBlock" ) ).Text}\"";
	}
	return visual.GetType().Name;
}
