using System.Windows;
using System.Windows.Controls;

using ProjIO;

namespace TelraLix.Pr0ject.Dialogs
{
	public partial class TaskDetails : Window
	{
		Task m_task;
		public TaskDetails()
		{
			InitializeComponent();
		}

		public TaskDetails(Task task)
		{
			InitializeComponent();
			m_task = task;
			this.DataContext = m_task;
		}
		#region private Events

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult closes the window and becomes ShowDialog's return value, so the
			// window must be opened with ShowDialog. Only OK writes the edits to the task.
			TaskName.GetBindingExpression(TextBox.TextProperty).UpdateSource();
			TaskNotes.GetBindingExpression(TextBox.TextProperty).UpdateSource();
			this.DialogResult = true;
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}
		#endregion
	}
}
