// Stand-in for the Silverlight 4 runtime (the browser plug-in): colours, brushes, images and
// storyboards. A storyboard gives its targets the animations' end values at once.
using System;
using System.Collections.Generic;
using System.Windows.Markup;

namespace System.Windows.Media
{
	public record struct Color( byte A, byte R, byte G, byte B )
	{
		public static Color FromArgb( byte a, byte r, byte g, byte b )
		{
			return new Color( a, r, g, b );
		}

		public override string ToString()
		{
			return $"#{A:X2}{R:X2}{G:X2}{B:X2}";
		}
	}

	/// <summary>
	/// The named colours that the Dashboard and its XAML use.
	/// </summary>
	public static class Colors
	{
		public static Color Black => Color.FromArgb( 255, 0, 0, 0 );

		public static Color White => Color.FromArgb( 255, 255, 255, 255 );

		public static Color Red => Color.FromArgb( 255, 255, 0, 0 );

		public static Color Blue => Color.FromArgb( 255, 0, 0, 255 );

		public static Color Navy => Color.FromArgb( 255, 0, 0, 128 );
	}

	public enum Stretch { None, Fill, Uniform, UniformToFill }

	public class Brush : DependencyObject
	{
	}

	public class SolidColorBrush : Brush
	{
		public SolidColorBrush( Color color )
		{
			Color = color;
		}

		public Color Color { get; set; }
	}

	public class GradientStop : DependencyObject
	{
		public Color Color { get; set; }

		public double Offset { get; set; }
	}

	[ContentProperty( "GradientStops" )]
	public class GradientBrush : Brush
	{
		public List<GradientStop> GradientStops { get; } = new List<GradientStop>();
	}

	/// <summary>
	/// A linear gradient; its points are kept as the XAML text.
	/// </summary>
	public class LinearGradientBrush : GradientBrush
	{
		public string StartPoint { get; set; }

		public string EndPoint { get; set; }
	}

	public class ImageSource : DependencyObject
	{
	}
}

namespace System.Windows.Media.Imaging
{
	/// <summary>
	/// An image from the resources of an assembly, "/Assembly;component/Path"; a missing one throws.
	/// </summary>
	public class BitmapImage : ImageSource
	{
		public BitmapImage( Uri uriSource )
		{
			XamlLoader.OpenResource( uriSource ).Dispose();
			UriSource = uriSource;
		}

		public Uri UriSource { get; }
	}
}

namespace System.Windows.Media.Animation
{
	public struct Duration
	{
		public Duration( TimeSpan timeSpan )
		{
			TimeSpan = timeSpan;
		}

		public TimeSpan TimeSpan { get; }
	}

	public struct RepeatBehavior
	{
		private RepeatBehavior( bool forever )
		{
			IsForever = forever;
		}

		public static RepeatBehavior Forever => new RepeatBehavior( true );

		public bool IsForever { get; }
	}

	public class Timeline : DependencyObject
	{
		public Duration Duration { get; set; }

		public RepeatBehavior RepeatBehavior { get; set; }
	}

	public class DoubleAnimation : Timeline
	{
		public double? From { get; set; }

		public double? To { get; set; }
	}

	/// <summary>
	/// Animations of the named elements of the XAML that declares it.
	/// </summary>
	[ContentProperty( "Children" )]
	public class Storyboard : Timeline
	{
		public static readonly DependencyProperty TargetNameProperty = DependencyProperty.RegisterAttached( "TargetName", typeof( string ), typeof( Storyboard ) );
		public static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.RegisterAttached( "TargetProperty", typeof( PropertyPath ), typeof( Storyboard ) );
		internal Dictionary<string, object> NameScope;

		public List<Timeline> Children { get; } = new List<Timeline>();

		public static void SetTargetName( Timeline element, string name )
		{
			element.SetValue( TargetNameProperty, name );
		}

		public static void SetTargetProperty( Timeline element, PropertyPath path )
		{
			element.SetValue( TargetPropertyProperty, path );
		}

		/// <summary>
		/// Gives each animation's target property the animation's end value.
		/// </summary>
		public void Begin()
		{
			foreach ( DoubleAnimation animation in Children )
			{
				var target = NameScope[( string )animation.GetValue( TargetNameProperty )];
				var path = ( PropertyPath )animation.GetValue( TargetPropertyProperty );
				target.GetType().GetProperty( path.Path ).SetValue( target, animation.To );
			}
		}
	}
}
