using System.Windows.Controls;
using System.Windows.Media;

namespace DatabindingSL4
{
	public partial class PointOrbMarker : UserControl
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PointOrbMarker()
		{
			InitializeComponent();
			PingStoryboard.Begin();
		}

		/// <summary>
		/// Creates an orb marker with the given colors and label.
		/// </summary>
		/// <param name="color"></param>
		/// <param name="stroke"></param>
		/// <param name="labelData"></param>
		public PointOrbMarker( Color color, Color stroke, string labelData )
			: this()
		{
			Orb.Fill = new SolidColorBrush( color );
			Orb.Stroke = new SolidColorBrush( stroke );
			OuterRing.Stroke = new SolidColorBrush( color );
			var topReflectBrush = ( GradientBrush )TopReflect.Fill;
			var bottomReflectBrush = ( GradientBrush )BottomReflect.Fill;
			// Same colour at alpha 0, so each highlight fades from white into a transparent shade
			// of the orb colour rather than into grey.
			var lampFade = Color.FromArgb( 0, color.R, color.G, color.B );
			// GradientStops[1] is the end stop of each highlight brush defined in XAML; reordering
			// the stops there breaks this.
			topReflectBrush.GradientStops[1].Color = lampFade;
			bottomReflectBrush.GradientStops[1].Color = lampFade;
			LabelDataTextBlock.Text = labelData;
		}
	}
}
