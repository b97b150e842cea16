/*
 * Lets the user pick one resource from a combo box that shows each resource's Name, and keeps the
 * choice for the caller. The constructor copies the collection's items into the combo once, so
 * later changes to the collection don't appear. Callers read Selectedresource after the window
 * closes.
 */
using System.Windows;
using System.Windows.Controls;
using ProjIO;
using System.Collections.ObjectModel;

namespace TelraLix.Pr0ject.Dialogs
{
	public partial class Select_Resource : Window
	{
		Resource m_selectedResource = null;
		ObservableCollection<Resource> m_resources = null;
		public Select_Resource(ObservableCollection<Resource> resources)
		{
			InitializeComponent();
			m_resources = resources;
            LoadResources(m_resources);
        }

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			// With nothing chosen, OK does nothing and the window stays open.
			if (cmbResources.SelectedItem != null)
			{
				m_selectedResource = (Resource)cmbResources.SelectedItem;
				Close();
			}
		}
		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

        private void LoadResources(ObservableCollection<Resource> resources)
        {
            cmbResources.DisplayMemberPath = "Name";
            foreach (Resource resource in resources)
            {
                cmbResources.Items.Add(resource);
            }
        }

		#region Properties
		public Resource Selectedresource
		{
			get
			{
				return m_selectedResource;
			}
			set
			{
				m_selectedResource = value;
			}
		}
		#endregion
	}
}
