/*
 * Dialog that collects a serial number. Activate requires non-empty text, stores it in
 * SerialNumber and closes with DialogResult true; Cancel closes without setting either.
 */
using System.Windows;
using System.Windows.Controls;

namespace TelraLix.Pr0ject
{
    /// <summary>
    /// Interaction logic for Activate.xaml
    /// </summary>
    public partial class Activate : Window
    {
        private string serialNumber;

        public string SerialNumber
        {
            get { return serialNumber; }
        }

        public Activate()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ActivateButton_Click(object sender, RoutedEventArgs e)
        {
            // Null or empty text shows a message and keeps the dialog open; text of only spaces is
            // accepted.
            if (string.IsNullOrEmpty(SerialNumberTextBox.Text))
            {
                MessageBox.Show("Serial Number is required");
                return;
            }
            this.serialNumber = SerialNumberTextBox.Text;
            this.DialogResult = true;
            this.Close();
        }
    }
}
