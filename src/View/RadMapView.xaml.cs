/*
 * Outside design mode, the view gets its view model through MEF composition. Hovering a marker
 * opens a tooltip listing that marker and the markers within 0.25 degrees of it on both marker
 * layers, and leaving the marker closes the tooltip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DatabindingSL4.Services;
using GalaSoft.MvvmLight;

namespace DatabindingSL4.View
{
	public partial class RadMapView
	{
		public RadMapView()
		{
			InitializeComponent();

			// This is NOT the way to get an instance of the VM
			// Only here because we don't have the container MEF copmosition code in place yet.
			if ( !ViewModelBase.IsInDesignModeStatic )
			{
				try
				{
					// Filling the RadMapViewModel import runs the ViewModel setter, which makes
					// the view model the DataContext for all bindings.
					CompositionInitializer.SatisfyImports( this );
				}
				catch ( Exception ex )
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// Gets or sets the view model for this view.
		/// </summary>
		[System.ComponentModel.Composition.Import( "RadMapViewModel" )]
		public ViewModel.RadMapViewModel ViewModel
		{
			set { DataContext = value; }
		}

		private void Marker_MouseEnter( object sender, MouseEventArgs e )
		{
			var elem = sender as ContentControl;
			if ( elem != null )
			{
				// The marker control's Content is the Marker itself, which also serves as the
				// tooltip's owner element.
				var m = elem.Content as Marker;
				if ( m != null )
				{
					var location = new Telerik.Windows.Controls.Map.Location( m.Coordinates.Lat.Value, m.Coordinates.Lon.Value );
					if ( !location.IsEmpty )
					{
						var tooltipContent = string.Empty;
                        var markersToDisplay = new List<Marker>();
						var ms = new MarkerService();

						markersToDisplay.Add( m );

                        // Layer items are the ProxyObject wrappers made by MarkerConverter, which
                        // GetMarkersInLocation unwraps; the check covers a layer whose items are
                        // not yet bound.
                        if(TruckCoordsLayer.Items!=null)
						    markersToDisplay.AddRange( ms.GetMarkersInLocation( location, TruckCoordsLayer.Items ) );
                        
                        if(TruckAlertsLayer.Items!=null)
						    markersToDisplay.AddRange( ms.GetMarkersInLocation( location, TruckAlertsLayer.Items ) );

						foreach ( var marker in markersToDisplay )
						{
							if ( marker != null )
							{
								// Entries are joined with CRLF, so the first entry has no leading
								// break.
								if ( !string.IsNullOrEmpty( tooltipContent ) )
								{
									tooltipContent += "\r\n";
								}
								// Index is shown only for non-Point markers, and TimeStamp must
								// have a value or this line throws.
								tooltipContent += string.Format( "{0} {1} - {2}  Lat: {3} Lon{4}. {5}",
															 marker.Type,
															 marker.Type != Enums.MarkerType.Point ? marker.Index.ToString() : "",
															 marker.LabelData,
															 marker.Coordinates.Lat,
															 marker.Coordinates.Lon,
															 marker.Coordinates.TimeStamp.Value.ToShortTimeString() );
							}
						}
						ShowTooltip( m, tooltipContent );
					}
				}
			}
		}

		private void Marker_MouseLeave( object sender, MouseEventArgs e )
		{
			var elem = sender as ContentControl;
			if ( elem != null )
			{
				var m = elem.Content as Marker;
				if ( m != null )
				{
					HideTootip( m );
				}
			}
		}

		/// <summary>
		/// Empty content closes any open tooltip instead of showing a blank one.
		/// </summary>
		private void ShowTooltip( FrameworkElement element, string tooltipContent )
		{
			if ( !string.IsNullOrEmpty( tooltipContent ) )
			{
				// One ToolTip is created per element on first hover and reused on later hovers.
				var tooltip = ToolTipService.GetToolTip( element ) as System.Windows.Controls.ToolTip;
				if ( tooltip == null )
				{
					tooltip = new System.Windows.Controls.ToolTip();
					ToolTipService.SetToolTip( element, tooltip );
				}

				if ( tooltip != null )
				{
					var content = tooltip.Content as string;
					// Content is reassigned only when the text differs from what is already shown.
					if ( content != tooltipContent )
					{
						tooltip.Content = tooltipContent;
					}
					tooltip.IsOpen = true;
				}
			}
			else
			{
				HideTootip( element );
			}
		}

		private void HideTootip( FrameworkElement element )
		{
			var tooltip = ToolTipService.GetToolTip( element ) as System.Windows.Controls.ToolTip;
			if ( tooltip != null )
			{
				tooltip.IsOpen = false;
			}
		}
	}
}
