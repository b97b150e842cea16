/*
 * Reports unhandled exceptions in message boxes. OnStartup subscribes to the app domain's
 * unhandled-exception event before normal startup runs. The dispatcher handler uses DoHandle to
 * choose between marking an exception handled or letting the application close.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace TelraLix.Pr0ject
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            base.OnStartup(e);
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            MessageBox.Show(e.ExceptionObject.ToString());
        }

        /// <summary>
        /// DoHandle defaults to false, so unless it is set, dispatcher exceptions are shown and
        /// then left unhandled.
        /// </summary>
        public bool DoHandle { get; set; }


        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            if (DoHandle)
            {
                MessageBox.Show(e.Exception.Message, "Exception Caught", MessageBoxButton.OK, MessageBoxImage.Hand);
                e.Handled = true;
            }
            else
            {
                MessageBox.Show("Application is going to close! " + e.Exception.Message, "Uncaught Exception");
                e.Handled = false;
            }
        }
    }
}
