/*
 * Dialog listing every descendant task of the given Tasks object in one combo box, depth first,
 * with each parent followed by its subtasks. OK stores the chosen task in Selectedtask and closes.
 * Cancel, or OK with nothing chosen, leaves Selectedtask unchanged.
 */
using ProjIO;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace TelraLix.Pr0ject.Dialogs
{
    /// <summary>
    /// Interaction logic for select predecessor.xaml
    /// </summary>
    public partial class Select_Task : Window
    {
        private Tasks m_task;
        private Task m_selectedTask;
        /// <summary>
        /// The result stays null unless OK is pressed with a task chosen.
        /// </summary>
        public Select_Task(Tasks tsk, Task selectedTask)
        {
            InitializeComponent();
            m_task = tsk;
            // The root object itself is not listed, only its children and their descendants.
            LoadTasks(m_task.Children);

        }

        private void LoadTasks(ObservableCollection<Task> tasks)
        {
            cmbTasks.DisplayMemberPath = "Name";

            foreach(Task tsk in tasks)
            {
                cmbTasks.Items.Add(tsk);
                
                if (tsk.Children.Count > 0)
                    LoadTasks(tsk.Children);
            }
        }

        public Task Selectedtask
        {
            get { return m_selectedTask; }
            set { m_selectedTask = value; }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // With nothing chosen, OK does nothing and the dialog stays open.
            if (cmbTasks.SelectedItem != null)
            {
                m_selectedTask = (Task)cmbTasks.SelectedItem;
                this.Close();
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
