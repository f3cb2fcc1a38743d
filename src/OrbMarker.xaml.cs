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
			// Starts the ring's pulse declared in XAML.
			InitializeComponent();
			PingStoryboard.Begin();
		}
	}
}
