using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TelraLix.Pr0ject.Dialogs
{
    /// <summary>
    /// Interaction logic for Resources.xaml
    /// </summary>
    public partial class Resources : Window
    {
        private ObservableCollection<ProjIO.Resource> m_Resources;
        public Resources()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Edits the caller's collection directly, so resources added here are visible to the
        /// caller without a return value.
        /// </summary>
        public Resources(ObservableCollection<ProjIO.Resource> resources)
        {
            InitializeComponent();
            // A first entry with a null name is removed from the caller's collection before
            // display.
            if (resources.Count > 0 && resources[0].Name == null)
                resources.RemoveAt(0);
            m_Resources = resources;
            this.DataContext = m_Resources;
            lstResources.ItemsSource = m_Resources;
        }

        private void AddResource_Click(object sender, RoutedEventArgs e)
        {
            ProjIO.Resource rsc = new ProjIO.Resource();
            // UIDs start at 1: an empty list gives 1, else one above the highest UID, so UIDs
            // 1, 2 and 5 give 6. ID always equals UID.
            if (m_Resources.Count == 0)
                rsc.UID = 1;
            else
                rsc.UID = m_Resources.Max(r => r.UID) + 1;

            rsc.ID = rsc.UID;
            rsc.Name = "New Resource";
 
            m_Resources.Add(rsc);


            

        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close(); 
        }
    }
}
