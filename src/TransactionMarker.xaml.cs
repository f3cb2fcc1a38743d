using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DatabindingSL4
{
	public partial class TransactionMarker : UserControl
	{
		/// <summary>
		/// Shows the value over the given marker image.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="imageFileName"></param>
		public TransactionMarker( string value, string imageFileName )
		{
			InitializeComponent();

			ValueTextBlock.Text = value;
			// Yellow images switch the text to black; every other image keeps the white text set
			// in XAML.
			if ( imageFileName.Contains( "Yellow" ) ) ValueTextBlock.Foreground = new SolidColorBrush( Colors.Black );
			MarkerImage.Source = new BitmapImage( new Uri( imageFileName, UriKind.RelativeOrAbsolute ) );
			// Fades the marker in from opacity 0 to 1 over half a second.
			ShowStoryboard.Begin();
		}

	}
}
