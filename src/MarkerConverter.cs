using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Windows.Data;
using GalaSoft.MvvmLight;

namespace DatabindingSL4
{
	/// <summary>
	/// Converter to wrap data from Alert/Location Markers in ProxyObjects. 
	/// ProxyObjects expose the same properties of the incoming data, 
	/// but are IEnumerable, for proper UI Render.	
	/// </summary>
	/// <remarks>
	///<para>The default ItemsPresenter / ElementWrapper system within the UI is built around rendering 
	///UIElements. In order to reflect changes to the original INotifyCollectionChanged, we need to register
	///an event with said INPC that will update the ProxyItems.
	///</para>
	/// </remarks>
	public class MarkerConverter : IValueConverter
	{
		#region IValueConverter Members
		/// <summary>
		/// Maps each proxy collection (key) to the source collection it mirrors (value), so change
		/// events can be routed to the right proxy list.
		/// </summary>
		private readonly Dictionary<object, object> CollectionsPool = new Dictionary<object, object>();

		/// <summary>
		/// Convert for Markers
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
		{
			// Only collections that both raise change events and allow indexed access are
			// accepted; anything else, null included, throws.
			if ( value is INotifyCollectionChanged && value is IList )
			{
				// One subscription per source serves every proxy list of it.
				if ( !CollectionsPool.ContainsValue( value ) ) ( ( INotifyCollectionChanged )value ).CollectionChanged += new NotifyCollectionChangedEventHandler( UIElementWrapper_CollectionChanged );
				var convertedCollection = new ObservableCollection<ProxyObject>();
				foreach ( var item in ( IList )value )
				{
					convertedCollection.Add( new ProxyObject( item ) );
				}
				// Add throws on a duplicate key, but each call makes a new proxy collection, so
				// the key is always new.
				CollectionsPool.Add( convertedCollection, value );
				return convertedCollection;
			}
			else
			{
				throw new ArgumentException( "value" );
			}
		}

		private void UIElementWrapper_CollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
		{
			// One converter instance can serve several bindings, so the sender is used to find
			// every proxy list that mirrors it.
			if ( CollectionsPool.ContainsValue( sender ) )
			{
				foreach ( IList proxyCollection in CollectionsPool.Keys )
				{
					if ( CollectionsPool[proxyCollection] == sender )
					{
						switch ( e.Action )
						{
							case NotifyCollectionChangedAction.Add:
								var index = e.NewStartingIndex;
								foreach ( var newItem in e.NewItems )
								{
									// The insert index starts at NewStartingIndex and counts up,
									// so a batch keeps the order and positions of the source.
									proxyCollection.Insert( index++, new ProxyObject( newItem ) );
								}
								break;
							case NotifyCollectionChangedAction.Remove:
								{
									foreach ( var item in e.OldItems )
									{
										var proxyItemsToRemove = new List<ProxyObject>();
										foreach ( ProxyObject proxyItem in proxyCollection )
										{
											// Proxies are matched by reference to the removed
											// item, and every proxy of that item is removed,
											// duplicates included.
											if ( proxyItem.Value == item ) proxyItemsToRemove.Add( proxyItem );
										}
										foreach ( var proxyItem in proxyItemsToRemove )
										{
											proxyCollection.Remove( proxyItem );
										}
									}
								}
								break;
							case NotifyCollectionChangedAction.Replace:
								// Only the first new item is used, placed at the old starting
								// index, which assumes a one-for-one replace.
								proxyCollection[e.OldStartingIndex] = new ProxyObject( e.NewItems[0] );
								break;
							case NotifyCollectionChangedAction.Reset:
								// After a Reset only the proxy list is cleared; items that stay in
								// the source are not wrapped again.
								proxyCollection.Clear();
								break;
						}
					}
				}
			}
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

		/// <summary>
		/// Wrapper class to expose marker objects.
		/// </summary>
		public class ProxyObject
		{
			private object _value;

			/// <summary>
			/// Constructor. Sets the wrapped objcet.
			/// </summary>
			/// <param name="value"></param>
			public ProxyObject( object value )
			{
				Value = value;
			}

			/// <summary>
			/// Wrapped Value
			/// </summary>
			public object Value
			{
				get { return _value; }
				private set { _value = value; }
			}
		}
	}
}
