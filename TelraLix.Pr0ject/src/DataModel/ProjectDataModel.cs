/*
 * View model holding the task, resource and predecessor collections a Gantt chart binds to, all
 * built from a ProjIO.Project. The task collection holds just the project's root task. The
 * predecessor list flattens every task link in the tree into FinishToStart entries keyed by the
 * predecessor's UID. Property setters skip equal values and raise change notifications.
 */
using ProjIO;
using Syncfusion.Windows.Controls.Gantt;
using Syncfusion.Windows.Shared;
using System.Collections.ObjectModel;

namespace TelraLix.Pr0ject.DataModel
{
    class ProjectDataModel :NotificationObject
    {
        #region Methods

        private ObservableCollection<Task> _taskCollection;
        private ObservableCollection<Resource> _resourceCollection;
        private ObservableCollection<Predecessor> _predecessorCollection;
        public ProjectDataModel()
        {
            // Builds from a newly created ProjIO.Project rather than a supplied one.
            ProjIO.Project proj = new ProjIO.Project();
            // The project's own collection is kept by reference, not copied, so adding or removing
            // resources here changes the project too.
            _resourceCollection = proj.Resources;
            _taskCollection = LoadTasks(proj);
            _predecessorCollection = LoadPredecessors(proj);

        }

        public ProjectDataModel(ProjIO.Project proj)
        {
            _resourceCollection = proj.Resources;
            _taskCollection = LoadTasks(proj);
            _predecessorCollection = LoadPredecessors(proj);

        }


        public ObservableCollection<Task> LoadTasks(ProjIO.Project proj)
        {
            ObservableCollection<Task> tasks = new ObservableCollection<Task>();
            // Only the root is added; subtasks stay nested under it rather than being listed here.
            tasks.Add(proj.RootTask.RootTask);
            return tasks;
        }

            public ObservableCollection<Predecessor> LoadPredecessors(ProjIO.Project proj)
            {

                ObservableCollection<Predecessor> predecessors = new ObservableCollection<Predecessor>();
                // The root's links come first, then the children depth first. For a root with
                // child A whose child is B, entries follow the order root, A, B.
                foreach (TaskLink tasklink in proj.RootTask.RootTask.PredecessorLink)
                {
                    Predecessor p = new Predecessor();
                    p.GanttTaskRelationship = GanttTaskRelationship.FinishToStart;
                    // Only the predecessor UID is read from the link, and every entry is set to
                    // FinishToStart whatever the link holds.
                    p.GanttTaskIndex = tasklink.PredecessorUID;
                    predecessors.Add(p);
                }
                if (proj.RootTask.RootTask.Children.Count > 0)
                    AddPredecessorsChilderen(proj.RootTask.RootTask.Children, predecessors);
                return predecessors;
            }

            /// <summary>
            /// Recurses depth first, appending to predCol in place, and returns that same
            /// collection.
            /// </summary>
            public ObservableCollection<Predecessor> AddPredecessorsChilderen(ObservableCollection<Task> child, ObservableCollection<Predecessor> predCol)
            {

                foreach (Task t in child)
                {
                    foreach (TaskLink tasklink in t.PredecessorLink)
                    {
                        Predecessor p = new Predecessor();
                        p.GanttTaskRelationship = GanttTaskRelationship.FinishToStart;
                        p.GanttTaskIndex = tasklink.PredecessorUID;
                        predCol.Add(p);
                    }

                    if (t.Children.Count > 0)
                    {
                        AddPredecessorsChilderen(t.Children, predCol);
                    }
                }
                return predCol;
            }

        #endregion
            #region Properties
            /// <summary>
            /// Gets the task collection.This returns the task collection.
            /// DataSource for the chart
            /// </summary>
            /// <value>The task collection.</value>
            public ObservableCollection<Task> TaskCollection
            {
                get { return this._taskCollection; }
                set
                {
                    if(this._taskCollection==value)
                        return;
                    this._taskCollection=value;
                        RaisePropertyChanged("TaskCollection");
                }
            }

            /// <summary>
            /// Gets the resource collection.
            /// DataSource for the chart
            /// </summary>
            /// <value>The resource collection.</value>
            public ObservableCollection<Resource> ResourceCollection
            {
                get {
                    return this._resourceCollection; }
                set
                {
                    if (this._resourceCollection == value)
                        return;
                    this._resourceCollection = value;
                    RaisePropertyChanged("ResourceCollection");
                    RaisePropertyChanged("Resource");
                }
            }

            public ObservableCollection<Predecessor> Predecessor
            {
                get {
                    return this._predecessorCollection; }
                set
                {
                    // Compares through the getter, which returns the same field, so assigning the
                    // current collection raises nothing.
                    if (this.Predecessor == value)
                        return;
                    this._predecessorCollection = value;
                    RaisePropertyChanged("Predecessor");
                }
            }
        #endregion
    }

}
