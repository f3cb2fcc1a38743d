// Stand-in for the Silverlight 4 runtime (the browser plug-in): its XAML reader and data binding.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.Linq;

namespace System.Windows
{
	/// <summary>
	/// Builds the tree of a .xaml file onto its root object: elements by xmlns, property elements,
	/// content, x:Name and x:Key, plain values, attached properties, events on the root's
	/// code-behind, {StaticResource} and {Binding}.
	/// </summary>
	internal class XamlLoader
	{
		private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
		private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
		private readonly object _root;
		private readonly Dictionary<string, object> _names = new Dictionary<string, object>();
		private readonly List<ResourceDictionary> _scopes;

		private XamlLoader( object root, IEnumerable<ResourceDictionary> scopes )
		{
			_root = root;
			_scopes = scopes.ToList();
		}

		public static void Load( object root, Uri uri )
		{
			var loader = new XamlLoader( root, new ResourceDictionary[0] );
			using ( var stream = OpenResource( uri ) ) loader.Fill( root, XElement.Load( stream ) );
			if ( root is FrameworkElement element ) element.NameScope = loader._names;
		}

		/// <summary>
		/// Opens the resource named by "/Assembly;component/Path" (any case of "component").
		/// </summary>
		public static Stream OpenResource( Uri uri )
		{
			var match = Regex.Match( uri.OriginalString, "^/([^;]+);component/(.+)$", RegexOptions.IgnoreCase );
			return Assembly.Load( match.Groups[1].Value ).GetManifestResourceStream( match.Groups[2].Value )
				?? throw new FileNotFoundException( "No resource " + uri.OriginalString );
		}

		private object Create( XElement element )
		{
			var type = ResolveType( element.Name.Namespace, element.Name.LocalName );
			if ( type == typeof( DataTemplate ) )
			{
				var content = element.Elements().Single();
				var scopes = _scopes.ToList();
				return new DataTemplate { Build = () => ( DependencyObject )new XamlLoader( _root, scopes ).Create( content ) };
			}
			var created = Activator.CreateInstance( type );
			if ( created is Storyboard storyboard ) storyboard.NameScope = _names;
			Fill( created, element );
			return created;
		}

		private void Fill( object target, XElement element )
		{
			var resources = target.GetType().GetProperty( "Resources" )?.GetValue( target ) as ResourceDictionary;
			if ( resources != null ) _scopes.Add( resources );
			foreach ( var attribute in element.Attributes() ) SetAttribute( target, attribute );
			var contentName = target.GetType().GetCustomAttribute<ContentPropertyAttribute>()?.Name;
			foreach ( var child in element.Elements() )
			{
				var propertyName = child.Name.LocalName.Split( '.' );
				if ( propertyName.Length == 2 )
				{
					foreach ( var value in child.Elements() ) Add( target, propertyName[1], value );
				}
				else Add( target, contentName, child );
			}
			if ( resources != null ) _scopes.Remove( resources );
		}

		/// <summary>
		/// Adds the object built from element to a collection or dictionary property, or sets it.
		/// </summary>
		private void Add( object target, string propertyName, XElement element )
		{
			var property = target.GetType().GetProperty( propertyName );
			var value = Create( element );
			var current = property.GetValue( target );
			if ( current is IDictionary dictionary ) dictionary.Add( ( string )( element.Attribute( X + "Key" ) ?? element.Attribute( X + "Name" ) ), value );
			else if ( current is IList list ) list.Add( value );
			else property.SetValue( target, value );
		}

		private void SetAttribute( object target, XAttribute attribute )
		{
			var name = attribute.Name.LocalName;
			if ( attribute.IsNamespaceDeclaration ) return;
			if ( attribute.Name.Namespace == X )
			{
				if ( name == "Name" ) _names[attribute.Value] = target;
				return;
			}
			Type type;
			Action<object> set;
			var dot = name.IndexOf( '.' );
			if ( dot > 0 )
			{
				var ns = attribute.Name.Namespace == XNamespace.None ? Presentation : attribute.Name.NamespaceName;
				var setter = ResolveType( ns, name.Substring( 0, dot ) ).GetMethod( "Set" + name.Substring( dot + 1 ) );
				type = setter.GetParameters()[1].ParameterType;
				set = value => setter.Invoke( null, new[] { target, value } );
			}
			else if ( target.GetType().GetEvent( name ) is EventInfo handled )
			{
				var handler = _root.GetType().GetMethod( attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
				handled.AddEventHandler( target, Delegate.CreateDelegate( handled.EventHandlerType, _root, handler ) );
				return;
			}
			else
			{
				// An attribute naming no property, event or attached setter throws
				// MissingMemberException here, where Silverlight's XAML parser throws
				// XamlParseException.
				var property = target.GetType().GetProperty( name ) ?? throw new MissingMemberException( target.GetType().Name, name );
				type = property.PropertyType;
				set = value => property.SetValue( target, value );
			}
			var text = attribute.Value;
			var extension = text.StartsWith( "{" ) ? Extension( text ) : ConvertValue( text, type );
			if ( extension is Binding binding )
			{
				var expression = new BindingExpression( binding, ( FrameworkElement )target, type, set );
				( ( FrameworkElement )target ).Bindings.Add( expression );
				expression.Refresh();
			}
			else set( extension );
		}

		/// <summary>
		/// Reads {StaticResource key} or {Binding Path, Name=Value, ...}.
		/// </summary>
		private object Extension( string text )
		{
			// Any brace text other than StaticResource is read as a Binding here, where
			// Silverlight also knows other markup extensions such as TemplateBinding and
			// RelativeSource.
			var body = text.Substring( 1, text.Length - 2 ).Trim().Split( ' ', 2 );
			if ( body[0] == "StaticResource" )
			{
				var key = body[1].Trim();
				var scope = _scopes.LastOrDefault( resources => resources.ContainsKey( key ) ) ?? Application.Current.Resources;
				return scope[key];
			}
			var binding = new Binding();
			foreach ( var part in Regex.Split( body.Length > 1 ? body[1] : "", ",(?![^{]*})" ).Select( part => part.Trim() ).Where( part => part != "" ) )
			{
				var pair = part.Split( '=', 2 );
				if ( pair.Length == 1 ) pair = new[] { "Path", part };
				var property = typeof( Binding ).GetProperty( pair[0].Trim() );
				var value = pair[1].Trim();
				property.SetValue( binding, value.StartsWith( "{" ) ? Extension( value ) : ConvertValue( value, property.PropertyType ) );
			}
			return binding;
		}

		private Type ResolveType( XNamespace ns, string name )
		{
			var uri = ns.NamespaceName;
			var local = _root.GetType().Assembly;
			if ( uri.StartsWith( "clr-namespace:" ) ) return local.GetType( uri.Substring( 14 ) + "." + name, true );
			var assemblies = local.GetReferencedAssemblies().Select( Assembly.Load ).Append( typeof( XamlLoader ).Assembly );
			return assemblies.SelectMany( assembly => assembly.GetCustomAttributes<XmlnsDefinitionAttribute>()
						.Where( definition => definition.XmlNamespace == uri )
						.Select( definition => assembly.GetType( definition.ClrNamespace + "." + name ) ) )
					.FirstOrDefault( type => type != null )
				?? throw new TypeLoadException( "Unknown XAML element " + ns + name );
		}

		/// <summary>
		/// Converts a plain value: strings, enums, colours by name or #AARRGGBB, brushes from
		/// colours, static named values, anything with Parse, and types made from one such value.
		/// </summary>
		private static object ConvertValue( string text, Type type )
		{
			type = Nullable.GetUnderlyingType( type ) ?? type;
			if ( type == typeof( string ) || type == typeof( object ) ) return text;
			if ( type.IsEnum ) return Enum.Parse( type, text );
			if ( type == typeof( Brush ) ) return new SolidColorBrush( ( Color )ConvertValue( text, typeof( Color ) ) );
			if ( type == typeof( Color ) )
			{
				if ( !text.StartsWith( "#" ) ) return typeof( Colors ).GetProperty( text ).GetValue( null );
				// Six hex digits give alpha 0 here, since for #RRGGBB the value 0x00RRGGBB shifted
				// right by 24 is 0; Silverlight makes such a colour opaque.
				var argb = uint.Parse( text.Substring( 1 ), NumberStyles.HexNumber );
				return Color.FromArgb( ( byte )( argb >> 24 ), ( byte )( argb >> 16 ), ( byte )( argb >> 8 ), ( byte )argb );
			}
			var named = type.GetProperty( text, BindingFlags.Public | BindingFlags.Static );
			if ( named != null ) return named.GetValue( null );
			var parse = type.GetMethod( "Parse", new[] { typeof( string ), typeof( IFormatProvider ) } );
			if ( parse != null ) return parse.Invoke( null, new object[] { text, CultureInfo.InvariantCulture } );
			var constructor = type.GetConstructors().First( candidate => candidate.GetParameters().Length == 1 );
			return constructor.Invoke( new[] { ConvertValue( text, constructor.GetParameters()[0].ParameterType ) } );
		}
	}
}

namespace System.Windows.Data
{
	public interface IValueConverter
	{
		object Convert( object value, Type targetType, object parameter, CultureInfo culture );

		object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture );
	}

	public class Binding
	{
		public PropertyPath Path { get; set; }

		public IValueConverter Converter { get; set; }
	}

	/// <summary>
	/// Keeps one target property in step with its source: the target's DataContext followed along
	/// the dotted Path, read again when an object on the way raises PropertyChanged.
	/// </summary>
	internal class BindingExpression
	{
		private readonly Binding _binding;
		private readonly FrameworkElement _target;
		private readonly Type _targetType;
		private readonly Action<object> _set;
		private readonly List<Action> _detach = new List<Action>();

		public BindingExpression( Binding binding, FrameworkElement target, Type targetType, Action<object> set )
		{
			_binding = binding;
			_target = target;
			_targetType = targetType;
			_set = set;
		}

		/// <summary>
		/// Reads the source again and sets the target; a path that meets null leaves it as it is.
		/// </summary>
		public void Refresh()
		{
			foreach ( var detach in _detach ) detach();
			_detach.Clear();
			var value = _target.DataContext;
			foreach ( var name in _binding.Path.Path.Split( '.' ) )
			{
				if ( value == null ) return;
				if ( value is INotifyPropertyChanged source )
				{
					PropertyChangedEventHandler handler = ( sender, e ) =>
					{
						if ( string.IsNullOrEmpty( e.PropertyName ) || e.PropertyName == name ) Refresh();
					};
					source.PropertyChanged += handler;
					_detach.Add( () => source.PropertyChanged -= handler );
				}
				// A name the source type lacks makes GetProperty return null and this line throw,
				// where Silverlight leaves a failed binding path silent and throws nothing.
				value = value.GetType().GetProperty( name ).GetValue( value );
			}
			// The converter always gets a null parameter, since this Binding has no
			// ConverterParameter, unlike Silverlight's, which passes its ConverterParameter on.
			_set( _binding.Converter == null ? value : _binding.Converter.Convert( value, _targetType, null, CultureInfo.CurrentCulture ) );
		}
	}
}
