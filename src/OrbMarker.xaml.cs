using System.Windows.Controls;

namespace DatabindingSL4
{
	public partial class OrbMarker : UserControl
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public OrbMarker()
		{
			// The pulsing ring storyboard is declared in XAML but is not started here.
			InitializeComponent();
		}
	}
}
