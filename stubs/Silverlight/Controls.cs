// Stand-in for the Silverlight 4 runtime (the browser plug-in): the controls and shapes that the
// Dashboard and its XAML use. Nothing is drawn; layout values are only kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Markup;
using System.Windows.Media;

namespace System.Windows.Controls
{
	[ContentProperty( "Children" )]
	public class Panel : FrameworkElement
	{
		public Panel()
		{
			Children = new UIElementCollection( this );
		}

		public UIElementCollection Children { get; }

		internal override IEnumerable<object> LogicalChildren => Children;
	}

	public class Grid : Panel
	{
	}

	public class StackPanel : Panel
	{
	}

	[ContentProperty( "Content" )]
	public class ContentControl : FrameworkElement
	{
		private object _content;

		public object Content
		{
			get { return _content; }
			set
			{
				_content = value;
				Adopt( value );
			}
		}

		internal override IEnumerable<object> LogicalChildren => new[] { _content };
	}

	public class UserControl : ContentControl
	{
	}

	public class ToolTip : ContentControl
	{
		public bool IsOpen { get; set; }
	}

	public static class ToolTipService
	{
		public static readonly DependencyProperty ToolTipProperty = DependencyProperty.RegisterAttached( "ToolTip", typeof( object ), typeof( ToolTipService ) );

		public static object GetToolTip( DependencyObject element )
		{
			return element.GetValue( ToolTipProperty );
		}

		public static void SetToolTip( DependencyObject element, object value )
		{
			element.SetValue( ToolTipProperty, value );
		}
	}

	public class TextBlock : FrameworkElement
	{
		public string Text { get; set; }

		public Brush Foreground { get; set; }

		public double FontSize { get; set; }
	}

	public class Image : FrameworkElement
	{
		public ImageSource Source { get; set; }

		public Stretch Stretch { get; set; }
	}

	/// <summary>
	/// The XAML of one item's element, built anew for each item.
	/// </summary>
	public class DataTemplate : DependencyObject
	{
		internal Func<DependencyObject> Build;

		public DependencyObject LoadContent()
		{
			return Build();
		}
	}

	/// <summary>
	/// The items of an ItemsControl: those of its ItemsSource.
	/// </summary>
	public class ItemCollection : IEnumerable
	{
		private readonly ItemsControl _owner;

		internal ItemCollection( ItemsControl owner )
		{
			_owner = owner;
		}

		public IEnumerator GetEnumerator()
		{
			return ( _owner.ItemsSource ?? new object[0] ).GetEnumerator();
		}
	}

	/// <summary>
	/// Makes one element per item of ItemsSource from ItemTemplate, with the item as its DataContext,
	/// and makes them anew when an observable ItemsSource changes.
	/// </summary>
	public class ItemsControl : FrameworkElement
	{
		private IEnumerable _itemsSource;
		private DataTemplate _itemTemplate;
		private readonly List<UIElement> _containers = new List<UIElement>();

		public ItemsControl()
		{
			Items = new ItemCollection( this );
		}

		public ItemCollection Items { get; }

		public IEnumerable ItemsSource
		{
			get { return _itemsSource; }
			set
			{
				if ( _itemsSource is INotifyCollectionChanged old ) old.CollectionChanged -= OnItemsChanged;
				_itemsSource = value;
				if ( value is INotifyCollectionChanged source ) source.CollectionChanged += OnItemsChanged;
				OnItemsChanged( this, null );
			}
		}

		public DataTemplate ItemTemplate
		{
			get { return _itemTemplate; }
			set
			{
				_itemTemplate = value;
				OnItemsChanged( this, null );
			}
		}

		/// <summary>
		/// The element made for the item at index (ItemContainerGenerator.ContainerFromIndex in
		/// Silverlight).
		/// </summary>
		public UIElement ContainerFromIndex( int index )
		{
			return _containers[index];
		}

		private void OnItemsChanged( object sender, NotifyCollectionChangedEventArgs e )
		{
			_containers.Clear();
			if ( ItemTemplate == null ) return;
			foreach ( var item in Items )
			{
				var element = ( FrameworkElement )ItemTemplate.LoadContent();
				element.DataContext = item;
				_containers.Add( element );
			}
		}
	}
}

namespace System.Windows.Shapes
{
	public class Shape : FrameworkElement
	{
		public Brush Fill { get; set; }

		public Brush Stroke { get; set; }

		public double StrokeThickness { get; set; }
	}

	public class Ellipse : Shape
	{
	}

	/// <summary>
	/// A path; its geometry is kept as the XAML text.
	/// </summary>
	public class Path : Shape
	{
		public string Data { get; set; }
	}
}
