// Stand-in for the Silverlight 4 runtime (the browser plug-in): the System.Windows core types that the
// Dashboard and its XAML use, the application's events, the dispatcher and the hosting page.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;

[assembly: XmlnsDefinition( "http://schemas.microsoft.com/winfx/2006/xaml/presentation", "System.Windows" )]
[assembly: XmlnsDefinition( "http://schemas.microsoft.com/winfx/2006/xaml/presentation", "System.Windows.Controls" )]
[assembly: XmlnsDefinition( "http://schemas.microsoft.com/winfx/2006/xaml/presentation", "System.Windows.Shapes" )]
[assembly: XmlnsDefinition( "http://schemas.microsoft.com/winfx/2006/xaml/presentation", "System.Windows.Media" )]
[assembly: XmlnsDefinition( "http://schemas.microsoft.com/winfx/2006/xaml/presentation", "System.Windows.Media.Animation" )]

namespace System.Windows
{
	/// <summary>
	/// Identifies a property whose values an object keeps for other types (an attached property).
	/// </summary>
	public class DependencyProperty
	{
		public static DependencyProperty RegisterAttached( string name, Type propertyType, Type ownerType )
		{
			return new DependencyProperty();
		}
	}

	/// <summary>
	/// An object that keeps attached property values.
	/// </summary>
	public class DependencyObject
	{
		private readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();

		public object GetValue( DependencyProperty property )
		{
			return _values.TryGetValue( property, out var value ) ? value : null;
		}

		public void SetValue( DependencyProperty property, object value )
		{
			_values[property] = value;
		}
	}

	/// <summary>
	/// An element that takes the pointer's events.
	/// </summary>
	public class UIElement : DependencyObject
	{
		public double Opacity { get; set; } = 1;

		public event EventHandler<MouseEventArgs> MouseEnter;

		public event EventHandler<MouseEventArgs> MouseLeave;

		/// <summary>
		/// Raises MouseEnter as the plug-in does when the pointer comes over the element.
		/// </summary>
		public void RaiseMouseEnter()
		{
			Application.Current.Run( () => MouseEnter?.Invoke( this, new MouseEventArgs() ) );
		}

		/// <summary>
		/// Raises MouseLeave as the plug-in does when the pointer leaves the element.
		/// </summary>
		public void RaiseMouseLeave()
		{
			Application.Current.Run( () => MouseLeave?.Invoke( this, new MouseEventArgs() ) );
		}
	}

	public enum HorizontalAlignment { Left, Center, Right, Stretch }

	public enum VerticalAlignment { Top, Center, Bottom, Stretch }

	public delegate void RoutedEventHandler( object sender, RoutedEventArgs e );

	public class RoutedEventArgs : EventArgs
	{
	}

	/// <summary>
	/// An element of the tree: its parent, inherited DataContext, resources, names and bindings.
	/// </summary>
	public class FrameworkElement : UIElement
	{
		private object _dataContext;
		internal readonly List<BindingExpression> Bindings = new List<BindingExpression>();
		internal Dictionary<string, object> NameScope;

		public double Width { get; set; }

		public double Height { get; set; }

		public HorizontalAlignment HorizontalAlignment { get; set; }

		public VerticalAlignment VerticalAlignment { get; set; }

		public ResourceDictionary Resources { get; } = new ResourceDictionary();

		public DependencyObject Parent { get; private set; }

		public event RoutedEventHandler Loaded;

		/// <summary>
		/// The local value, else the parent's.
		/// </summary>
		public object DataContext
		{
			get { return _dataContext ?? ( Parent as FrameworkElement )?.DataContext; }
			set
			{
				_dataContext = value;
				OnDataContextChanged();
			}
		}

		/// <summary>
		/// Finds a named object in the nearest namescope, this element's or an ancestor's.
		/// </summary>
		public object FindName( string name )
		{
			for ( var element = this; element != null; element = element.Parent as FrameworkElement )
			{
				if ( element.NameScope != null && element.NameScope.TryGetValue( name, out var found ) ) return found;
			}
			return null;
		}

		/// <summary>
		/// Makes this element the parent of child, which then inherits the DataContext.
		/// </summary>
		internal void Adopt( object child )
		{
			if ( child is FrameworkElement element )
			{
				element.Parent = this;
				if ( element._dataContext == null ) element.OnDataContextChanged();
			}
		}

		internal virtual IEnumerable<object> LogicalChildren => Enumerable.Empty<object>();

		private void OnDataContextChanged()
		{
			foreach ( var binding in Bindings ) binding.Refresh();
			foreach ( var child in LogicalChildren.OfType<FrameworkElement>() )
			{
				if ( child._dataContext == null ) child.OnDataContextChanged();
			}
		}
	}

	/// <summary>
	/// Children of a panel; each one added gets the panel as its parent.
	/// </summary>
	public class UIElementCollection : Collection<UIElement>
	{
		private readonly FrameworkElement _owner;

		internal UIElementCollection( FrameworkElement owner )
		{
			_owner = owner;
		}

		protected override void InsertItem( int index, UIElement item )
		{
			base.InsertItem( index, item );
			_owner.Adopt( item );
		}
	}

	public class ResourceDictionary : Dictionary<object, object>
	{
	}

	/// <summary>
	/// A property path, as used by Storyboard.TargetProperty and Binding.Path.
	/// </summary>
	public class PropertyPath
	{
		public PropertyPath( string path )
		{
			Path = path;
		}

		public string Path { get; }
	}

	public class StartupEventArgs : EventArgs
	{
	}

	public class ApplicationUnhandledExceptionEventArgs : EventArgs
	{
		public ApplicationUnhandledExceptionEventArgs( Exception exceptionObject )
		{
			ExceptionObject = exceptionObject;
		}

		public Exception ExceptionObject { get; }

		public bool Handled { get; set; }
	}

	/// <summary>
	/// The application; Start, Stop and Run are the plug-in's part.
	/// </summary>
	public class Application
	{
		public Application()
		{
			Current = this;
		}

		public static Application Current { get; private set; }

		public ResourceDictionary Resources { get; } = new ResourceDictionary();

		public UIElement RootVisual { get; set; }

		public event EventHandler<StartupEventArgs> Startup;

		public event EventHandler Exit;

		public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

		/// <summary>
		/// Builds the tree of an embedded .xaml file, "/Assembly;component/Path.xaml", onto component.
		/// </summary>
		public static void LoadComponent( object component, Uri resourceLocator )
		{
			XamlLoader.Load( component, resourceLocator );
		}

		/// <summary>
		/// Raises Startup, as the plug-in does once it has created the application.
		/// </summary>
		public void Start()
		{
			Run( () => Startup?.Invoke( this, new StartupEventArgs() ) );
		}

		/// <summary>
		/// Raises Exit, as the plug-in does when the page closes.
		/// </summary>
		public void Stop()
		{
			Run( () => Exit?.Invoke( this, EventArgs.Empty ) );
		}

		/// <summary>
		/// Runs work as the plug-in runs an event: an exception goes to UnhandledException, and is
		/// thrown on unless a handler marks it handled.
		/// </summary>
		public void Run( Action work )
		{
			try
			{
				work();
			}
			catch ( Exception ex )
			{
				var args = new ApplicationUnhandledExceptionEventArgs( ex );
				UnhandledException?.Invoke( this, args );
				if ( !args.Handled ) throw;
			}
		}
	}

	public class Deployment
	{
		public static Deployment Current { get; } = new Deployment();

		public Dispatcher Dispatcher { get; } = new Dispatcher();
	}
}

namespace System.Windows.Threading
{
	/// <summary>
	/// The UI thread's queue of work.
	/// </summary>
	public class Dispatcher
	{
		private readonly Queue<Action> _queue = new Queue<Action>();

		public void BeginInvoke( Action work )
		{
			_queue.Enqueue( work );
		}

		/// <summary>
		/// Runs the queued work in order, as the plug-in does after each event.
		/// </summary>
		public void RunQueued()
		{
			while ( _queue.Count > 0 ) Application.Current.Run( _queue.Dequeue() );
		}
	}
}

namespace System.Windows.Input
{
	public class MouseEventArgs : RoutedEventArgs
	{
	}
}

namespace System.Windows.Ink
{
	public class StrokeCollection
	{
	}
}

namespace System.Windows.Browser
{
	public static class HtmlPage
	{
		public static HtmlWindow Window { get; } = new HtmlWindow();
	}

	/// <summary>
	/// Stands in for the hosting page's window: the script it is given is written to standard error.
	/// </summary>
	public class HtmlWindow
	{
		public object Eval( string code )
		{
			Console.Error.WriteLine( code );
			return null;
		}
	}
}

namespace System.Windows.Markup
{
	/// <summary>
	/// Names the property that a XAML element's content goes into.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class, Inherited = true )]
	public sealed class ContentPropertyAttribute : Attribute
	{
		public ContentPropertyAttribute( string name )
		{
			Name = name;
		}

		public string Name { get; }
	}

	/// <summary>
	/// Maps a XAML namespace onto a CLR namespace of the assembly.
	/// </summary>
	[AttributeUsage( AttributeTargets.Assembly, AllowMultiple = true )]
	public sealed class XmlnsDefinitionAttribute : Attribute
	{
		public XmlnsDefinitionAttribute( string xmlNamespace, string clrNamespace )
		{
			XmlNamespace = xmlNamespace;
			ClrNamespace = clrNamespace;
		}

		public string XmlNamespace { get; }

		public string ClrNamespace { get; }
	}
}
