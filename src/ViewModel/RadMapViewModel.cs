using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using DatabindingSL4.Services;
using GalaSoft.MvvmLight;
using Telerik.Windows.Controls.Map;

namespace DatabindingSL4.ViewModel
{
	///<summary>
	/// This class contains properties that the RadMapView can data bind to.
	/// <para>
	/// See http://www.galasoft.ch/mvvm
	/// </para>
	///</summary>
	[ExportAttribute( "RadMapViewModel" )]
	[PartCreationPolicy( System.ComponentModel.Composition.CreationPolicy.Shared )]
	public class RadMapViewModel : ViewModelBase
	{
		private Location _mapCenter;
		private ObservableCollection<Marker> _locationMarkers;
		private ObservableCollection<Marker> _alertMarkers;
		private int _zoomLevel;
		/// <summary>
		/// One service instance is kept for the view model so its used-colour list carries over
		/// between markers.
		/// </summary>
		private MarkerService _markerService = new MarkerService();
		#region Constructor
		public RadMapViewModel()
		{
			// The collections must exist before PopulateMarkers runs, since it clears them and
			// adds to them.
			AlertMarkers = new ObservableCollection<Marker>();
			LocationMarkers = new ObservableCollection<Marker>();
			// The bindings see the populated collections and the map centre as soon as the view
			// model is exported.
			PopulateMarkers();
			ZoomLevel = 7;
		}
		#endregion

		#region AlertMarkers
		/// <summary>
		/// Sets and gets the AlertMarkers property.
		/// </summary>
		public ObservableCollection<Marker> AlertMarkers
		{
			get
			{
				return _alertMarkers;
			}

			set
			{
				if ( _alertMarkers == value )
				{
					return;
				}

				_alertMarkers = value;
				RaisePropertyChanged( ReflectionUtility.GetPropertyName( () => AlertMarkers ) );
			}
		}

		#endregion

		#region MapCenter
		/// <summary>
		/// Sets and gets the MapCenter property.
		/// </summary>
		public Location MapCenter
		{
			get
			{
				return _mapCenter;
			}

			set
			{
				if ( _mapCenter == value )
				{
					return;
				}

				_mapCenter = value;
				RaisePropertyChanged( ReflectionUtility.GetPropertyName( () => MapCenter ) );
			}
		}

		#endregion

		#region LocationMarkers
		/// <summary>
		/// Sets and gets the LocationMarkers property.
		/// </summary>
		public ObservableCollection<Marker> LocationMarkers
		{
			get
			{
				return _locationMarkers;
			}

			set
			{
				if ( _locationMarkers == value )
				{
					return;
				}

				_locationMarkers = value;
				RaisePropertyChanged( ReflectionUtility.GetPropertyName( () => LocationMarkers ) );
			}
		}
		#endregion

		#region ZoomLevel
		/// <summary>
		/// Sets and gets the ZoomLevel property.
		/// </summary>
		public int ZoomLevel
		{
			get
			{
				return _zoomLevel;
			}

			set
			{
				if ( _zoomLevel == value )
				{
					return;
				}

				_zoomLevel = value;
				RaisePropertyChanged( ReflectionUtility.GetPropertyName( () => ZoomLevel ) );
			}
		}

		#endregion

		#region Setup Marker Data
		/// <summary>
		/// Sets default map lcoation and builds the marker collections.
		/// </summary>
		private void PopulateMarkers()
		{
			// Marker objects that need to be around...
			if ( LocationMarkers.Count > 0 ) LocationMarkers.Clear();
			if ( AlertMarkers.Count > 0 ) AlertMarkers.Clear();

			// Ten markers of each kind; each pair shares the index i, which the tooltip shows for
			// alerts.
			for ( var i = 0; i < 10; i++ )
			{
				AlertMarkers.Add( _markerService.AddMarker( i, Enums.MarkerType.Alert ) );
				LocationMarkers.Add( _markerService.AddMarker( i, Enums.MarkerType.Point ) );
			}

			// ok center map now
			var allMarkers = new System.Collections.Generic.List<Marker>();
			// The map centre is taken over all markers of both kinds together.
			if ( AlertMarkers.Count > 0 ) allMarkers.AddRange( AlertMarkers );
			if ( LocationMarkers.Count > 0 ) allMarkers.AddRange( LocationMarkers );
			MapCenter = Helpers.CalculateMapCenterLocation( allMarkers );
		}
		#endregion

	}
}
