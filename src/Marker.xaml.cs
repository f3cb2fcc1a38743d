/*
 * A map marker control whose visual is built on demand. Callers set Coordinates, Index, Type,
 * Fill, Stroke and LabelData, then call SetupMarker, which replaces the control's content with a
 * child marker chosen by Type. The properties are plain fields with no change notification, so
 * changing them has no visible effect until SetupMarker runs again. Image paths are built by
 * appending a file name to one shared relative assets path.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace DatabindingSL4
{
    public partial class Marker : UserControl
    {
        /// <summary>
        /// File names are appended directly to this relative resource prefix, so it must end with a
        /// slash.
        /// </summary>
        const string ImagesURI = "/Dashboard;Component/Assets/Images/";
        private GPSCoordinatePM _coordinates;
        private int _index;
        private DatabindingSL4.Enums.MarkerType _type;
        private System.Windows.Media.Color _fill;
        private System.Windows.Media.Color _stroke;
        private string _labelData;

        public GPSCoordinatePM Coordinates
        {
            get { return _coordinates; }
            set { _coordinates = value; }
        }

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        public DatabindingSL4.Enums.MarkerType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public System.Windows.Media.Color Fill
        {
            get { return _fill; }
            set { _fill = value; }
        }

        public System.Windows.Media.Color Stroke
        {
            get { return _stroke; }
            set { _stroke = value; }
        }

        public string LabelData
        {
            get { return _labelData; }
            set { _labelData = value; }
        }

        public Marker()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(Marker_Loaded);
        }

        void Marker_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public void SetupMarker()
        {
            // Any exception while building is swallowed, which can leave the control cleared but
            // empty.
            try
            {
                // Without coordinates nothing is cleared or built, so any earlier visual stays in
                // place.
                if (Coordinates != null)
                {
                    // Clearing first makes repeated calls replace the old visual instead of
                    // stacking a second one on top.
                    LayoutRoot.Children.Clear();

                    // Alarm, Alert, Notice and Transaction differ only in image and show Index as
                    // text. For example, Index 3 with Alert gives the label "3" and
                    // YellowMarker.png. An integer cast outside the enum hits default and leaves
                    // the control empty.
                    switch (Type)
                    {
                        case DatabindingSL4.Enums.MarkerType.Alarm:
                            LayoutRoot.Children.Add(new TransactionMarker(Index.ToString(), ImagesURI + "RedMarker.png"));
                            break;
                        case DatabindingSL4.Enums.MarkerType.Alert:
                            LayoutRoot.Children.Add(new TransactionMarker(Index.ToString(), ImagesURI + "YellowMarker.png"));
                            break;
                        case DatabindingSL4.Enums.MarkerType.Notice:
                            LayoutRoot.Children.Add(new TransactionMarker(Index.ToString(), ImagesURI + "LightBlueMarker.png"));
                            break;

                        case DatabindingSL4.Enums.MarkerType.Current:
                            LayoutRoot.Children.Add(new OrbMarker());
                            break;

                        case DatabindingSL4.Enums.MarkerType.Point:
                            // Only Point reads Fill, Stroke and LabelData, so those must be set
                            // before SetupMarker is called.
                            LayoutRoot.Children.Add(new PointOrbMarker(Fill, Stroke, LabelData));
                            break;

                        case DatabindingSL4.Enums.MarkerType.Transaction:
                            LayoutRoot.Children.Add(new TransactionMarker(Index.ToString(), ImagesURI + "BlackMarker.png"));
                            break;

                        default:
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds an image from the assets path to the layout. If building it throws, the exception
        /// is swallowed and nothing is added.
        /// </summary>
        private void BuildImageControl(string imageFileName)
        {
            try
            {
                System.Windows.Controls.Image i = new System.Windows.Controls.Image();
                i.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(ImagesURI + imageFileName, UriKind.Relative));
                LayoutRoot.Children.Add(i);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Truncate GPS coordinates to ensure the length is within a certain range
        /// </summary>
        private string SubStringCoords(string coord, int startIndex, int lenghth)
        {
            // Only the first 8 characters are kept, so "-0.1277583" becomes "-0.12775". Strings of
            // 8 characters or fewer come back unchanged.
            if (coord.Length > 8)
                return coord.Substring(0, 8);
            else
                return coord;
        }


    }
}
