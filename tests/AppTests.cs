/*
 * Drives App the way a host would: start-up layout, hover tooltips, unhandled-error reporting and
 * swapping the shown view. Each test gets a freshly started App whose root Grid holds one
 * RadMapView bound to a RadMapViewModel. Start leaves work queued on the dispatcher, so the
 * constructor drains that queue before it looks for the view. Error tests point Console.Error at a
 * StringWriter and read it after draining the queue again.
 */
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DatabindingSL4.View;
using DatabindingSL4.ViewModel;
using Telerik.Windows.Controls.Map;
using Xunit;

namespace DatabindingSL4.Tests
{
	/// <summary>
	/// Jobs 1 to 4, through App as the host starts it: start, hover, an unhandled error and the view swap.
	/// </summary>
	public class AppTests
	{
		private readonly App _app = new App();
		private readonly RadMapView _view;
		private readonly RadMapViewModel _viewModel;

		public AppTests()
		{
			_app.Start();
			Deployment.Current.Dispatcher.RunQueued();
			_view = Assert.IsType<RadMapView>( Assert.Single( ( ( Grid )_app.RootVisual ).Children ) );
			_viewModel = Assert.IsType<RadMapViewModel>( _view.DataContext );
		}

		/// <summary>
		/// Layer items sit inside ContentControl containers, and each container's Content is its
		/// Marker.
		/// </summary>
		private static Marker MarkerOf( UIElement element )
		{
			return ( Marker )( ( ContentControl )element ).Content;
		}

		private static ToolTip ToolTipOf( Marker marker )
		{
			return ( ToolTip )ToolTipService.GetToolTip( marker );
		}

		[Fact]
		public void StartShowsBothLayersCentredAtZoomSeven()
		{
			// Both layers must hold ten markers, and each container must be placed on the map at
			// its own marker's latitude and longitude.
			foreach ( var layer in new[] { _view.TruckCoordsLayer, _view.TruckAlertsLayer } )
			{
				Assert.Equal( 10, layer.Items.Cast<object>().Count() );
				for ( var i = 0; i < 10; i++ )
				{
					var coordinates = MarkerOf( layer.ContainerFromIndex( i ) ).Coordinates;
					Assert.Equal( new Location( coordinates.Lat.Value, coordinates.Lon.Value ), MapLayer.GetLocation( layer.ContainerFromIndex( i ) ) );
				}
			}
			Assert.Equal( _viewModel.LocationMarkers, Enumerable.Range( 0, 10 ).Select( i => MarkerOf( _view.TruckCoordsLayer.ContainerFromIndex( i ) ) ) );
			var all = _viewModel.AlertMarkers.Concat( _viewModel.LocationMarkers ).Select( marker => marker.Coordinates ).ToList();
			// The centre is the midpoint of the bounding box over all twenty markers, compared to
			// nine decimal places; for example, latitudes from 35 to 37 give 36.
			Assert.Equal( ( all.Min( c => c.Lat.Value ) + all.Max( c => c.Lat.Value ) ) / 2, _view.radMap1.Center.Latitude, 9 );
			Assert.Equal( ( all.Min( c => c.Lon.Value ) + all.Max( c => c.Lon.Value ) ) / 2, _view.radMap1.Center.Longitude, 9 );
			Assert.Equal( 7, _view.radMap1.ZoomLevel );
		}

		[Fact]
		public void HoverListsTheMarkerAndThoseNearItUntilThePointerLeaves()
		{
			var markers = _viewModel.LocationMarkers.Concat( _viewModel.AlertMarkers ).ToList();
			// Giving each marker its own latitude (40, 41, ...) keeps every marker apart, so only
			// the two markers moved below can be near the hovered one.
			for ( var i = 0; i < markers.Count; i++ ) markers[i].Coordinates.Lat = 40 + i;
			var element = _view.TruckAlertsLayer.ContainerFromIndex( 0 );
			var hovered = MarkerOf( element );
			var near = _viewModel.LocationMarkers[4];
			near.Coordinates.Lat = hovered.Coordinates.Lat;
			// A marker 0.1 degrees of longitude away counts as near, while the one 0.3 away must
			// be left out.
			near.Coordinates.Lon = hovered.Coordinates.Lon + 0.1;
			var far = _viewModel.LocationMarkers[5];
			far.Coordinates.Lat = hovered.Coordinates.Lat;
			far.Coordinates.Lon = hovered.Coordinates.Lon + 0.3;

			element.RaiseMouseEnter();

			Assert.True( ToolTipOf( hovered ).IsOpen );
			var lines = ( ( string )ToolTipOf( hovered ).Content ).Split( "\r\n" );
			// The three lines are the hovered alert, the near point, and the hovered alert's line
			// again.
			Assert.Equal( 3, lines.Length );
			Assert.StartsWith( "Alert 0 -   Lat: " + hovered.Coordinates.Lat, lines[0] );
			Assert.StartsWith( "Point  - " + near.LabelData + "  Lat: " + near.Coordinates.Lat, lines[1] );
			Assert.Equal( lines[0], lines[2] );

			element.RaiseMouseLeave();

			Assert.False( ToolTipOf( hovered ).IsOpen );
		}

		[Fact]
		public void HoveringAnElementWithoutAMarkerDoesNothing()
		{
			var page = new StringWriter();
			System.Console.SetError( page );
			// A freshly loaded template element has no Marker as its content, so hovering it must
			// neither throw nor write an error.
			var element = ( UIElement )_view.TruckAlertsLayer.ItemTemplate.LoadContent();

			element.RaiseMouseEnter();
			element.RaiseMouseLeave();
			Deployment.Current.Dispatcher.RunQueued();

			Assert.Equal( "", page.ToString() );
		}

		[Fact]
		public void AnUnhandledErrorIsReportedToThePageAndTheApplicationGoesOn()
		{
			var page = new StringWriter();
			System.Console.SetError( page );
			// A marker with only coordinates set makes hover fail on an unset nullable value.
			_viewModel.AlertMarkers.Add( new Marker { Coordinates = new GPSCoordinatePM { Lat = 10, Lon = 10 } } );

			_view.TruckAlertsLayer.ContainerFromIndex( 10 ).RaiseMouseEnter();
			// The error is reported through the dispatcher, so nothing is written until the queue
			// runs.
			Assert.Equal( "", page.ToString() );
			Deployment.Current.Dispatcher.RunQueued();

			var script = page.ToString().TrimEnd();
			Assert.StartsWith( "throw new Error(\"Unhandled Error in Silverlight Application Nullable object must have a value.   at ", script );
			Assert.Contains( "\\n   at ", script );
			// Line breaks in the stack trace are escaped to backslash-n, so the whole report stays
			// one script statement.
			Assert.DoesNotContain( "\n", script );
			Assert.EndsWith( "\");", script );
			// The app keeps running: hovering another marker still opens its tooltip.
			_view.TruckAlertsLayer.ContainerFromIndex( 0 ).RaiseMouseEnter();
			Assert.True( ToolTipOf( MarkerOf( _view.TruckAlertsLayer.ContainerFromIndex( 0 ) ) ).IsOpen );
		}

		[Fact]
		public void SetRootGridReplacesTheShownView()
		{
			var other = new UserControl();

			_app.SetRootGrid( other );

			Assert.Same( other, Assert.Single( ( ( Grid )_app.RootVisual ).Children ) );
		}
	}
}
