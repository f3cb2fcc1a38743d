using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using DatabindingSL4.View;
using System.Windows.Browser;

namespace DatabindingSL4
{
    public partial class App : Application
    {
        /// <summary>
        /// The single root visual; views are swapped inside it because RootVisual can only be
        /// assigned once.
        /// </summary>
        Grid _rootGrid = new Grid();

        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // The map view is the first screen shown at startup.
            _rootGrid.Children.Add(new RadMapView());
            RootVisual = _rootGrid;
        }

        private void Application_Exit(object sender, EventArgs e)
        {
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception
            // to the hosting page.
            if (!System.Diagnostics.Debugger.IsAttached)
            {
                // NOTE: This will allow the application to continue running after an exception has been thrown
                // but not handled. 
                // For production applications this error handling should be replaced with something that will 
                // report the error to the website and stop the application.
                e.Handled = true;
                // Reporting is queued on the UI dispatcher rather than done inside the handler.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }
    
        

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Escapes backslashes first so the ones added next are not doubled, turns double
                // quotes into single ones, and maps every line ending to \n, keeping the text
                // valid inside the double-quoted script string below.
                errorMsg = errorMsg.Replace("\\", "\\\\").Replace('"', '\'').Replace("\r\n", @"\n").Replace("\r", @"\n").Replace("\n", @"\n");

                // The thrown script error surfaces on the hosting page; any failure while
                // reporting is dropped.
                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Replaces whatever view is currently shown with uc.
        /// </summary>
        public void SetRootGrid(UserControl uc)
        {
            _rootGrid.Children.Clear();
            _rootGrid.Children.Add(uc);
        }
    }
}
