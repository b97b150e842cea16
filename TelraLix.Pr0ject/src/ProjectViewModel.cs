/*
 * Builds Gantt collections from a ProjIO Project. LoadTasks returns the tasks two levels below the
 * project's RootTask, and LoadResources passes the project's resources through unchanged.
 * loadPredecessors walks the task tree depth-first and turns each predecessor link into a
 * finish-to-start Predecessor. The constructors fill only the task collection.
 */
using System.Collections.ObjectModel;
using ProjIO;
using TelraLix.Pr0ject;
using TelraLix.Pr0ject.DataModel;
using Syncfusion.Windows.Controls.Gantt;

namespace TelraLix.Pr0ject
{
   class ProjectViewModel
    {

        private ObservableCollection<Task> _taskCollection;
        private ObservableCollection<Resource> _resourceCollection;
        private ObservableCollection<Predecessor> _predecessorCollection;
        public ObservableCollection<ProjectDataModel> _ProjectData;

        /// <summary>
        /// Builds a sample project with one assignment and sets that assignment's TaskUID again
        /// through the list index. It then loads tasks from the sample, which throws if its root
        /// has no child task.
        /// </summary>
        public ProjectViewModel()
        {
            
            Project testProj = new Project();
            Assignment assign = new Assignment();
            assign.TaskUID = 123;
            assign.UID = 233;
            assign.ResourceUID = 2134;
            testProj.Assignments.Add(assign);
            testProj.Assignments[0].TaskUID = 1233;
            _taskCollection = LoadTasks(testProj);
        }

        public ProjectViewModel(Project proj)
        {
            _taskCollection = LoadTasks(proj);
        }

        public ObservableCollection<ProjectDataModel> ProjectDataCollection
        {
            get { return _ProjectData; }
            set { _ProjectData = value; }
        }

        /// <summary>
        /// coll is replaced, so the result is the Children collection of the first child of
        /// proj.RootTask itself, not a copy. For example, RootTask → A → {B, C} returns [B, C]. If
        /// there is no first child, childCol[0] throws ArgumentOutOfRangeException.
        /// </summary>
        public ObservableCollection<Task> LoadTasks(Project proj)
        {
            ObservableCollection<Task> coll = new ObservableCollection<Task>();
            coll.Add(proj.RootTask.RootTask);
            ObservableCollection<Task> childCol = proj.RootTask.Children;
            ObservableCollection<Task> grandChild = childCol[0].Children;
            coll = grandChild;
            return coll;
        }
        public ObservableCollection<Resource> LoadResources(Project proj)
        {
            return proj.Resources;
        }
        /// <summary>
        /// Starts at proj.RootTask.RootTask: that task's links come first, then its descendants'
        /// links. GanttTaskIndex receives the predecessor's UID.
        /// </summary>
        public ObservableCollection<Predecessor> loadPredecessors(Project proj)
        {
            ObservableCollection<Predecessor> predCol = new ObservableCollection<Predecessor>();
            Predecessor pred;
            foreach (TaskLink link in proj.RootTask.RootTask.PredecessorLink)
            {
                pred = new Predecessor();
                pred.GanttTaskRelationship = GanttTaskRelationship.FinishToStart;
                pred.GanttTaskIndex = link.PredecessorUID;
                predCol.Add(pred);
            }
            if (proj.RootTask.RootTask.Children.Count > 0)
            {
                AddPredecessorsChilderen(proj.RootTask.RootTask.Children, predCol);
            }
            return predCol;
        }
        /// <summary>
        /// Appends to the caller's predCol and returns that same instance. For example, child A
        /// with link 1 and subchildren {B with links 2 and 3}, followed by child C with link 4,
        /// yields 1, 2, 3, 4.
        /// </summary>
        public ObservableCollection<Predecessor> AddPredecessorsChilderen(ObservableCollection<Task> child, ObservableCollection<Predecessor> predCol)
        {
            Predecessor pred;
            foreach (Task task in child)
            {
                foreach (TaskLink link in task.PredecessorLink)
                {
                    pred = new Predecessor();
                    pred.GanttTaskRelationship = GanttTaskRelationship.FinishToStart;
                    pred.GanttTaskIndex = link.PredecessorUID;
                    predCol.Add(pred);
                }
                if (task.Children.Count > 0)
                {
                    AddPredecessorsChilderen(task.Children, predCol);
                }
            }
            return predCol;
        }
    } 
}
