using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace ProjIO
{
    /// <summary>
    /// The program's own plan model: the task tree, resources, assignments and the project fields.
    /// </summary>
    public class Project
    {
        public Tasks RootTask { get; set; } = new Tasks();
        public ObservableCollection<Resource> Resources { get; set; } = new ObservableCollection<Resource>();
        public ObservableCollection<Assignment> Assignments { get; set; } = new ObservableCollection<Assignment>();
        public Calendar Calendar { get; set; }
        public bool ShowResourcesasTasks { get; set; }
        public bool FileLoadCompleted { get; set; }

        public string Author { get; set; }
        public bool Autolink { get; set; }
        public string Category { get; set; }
        public int DaysPerMonth { get; set; } = 20;
        public int DefaultFixedCostAccrual { get; set; }
        public float DefaultOvertimeRate { get; set; }
        public float DefaultStandardRate { get; set; }
        public DateTime ExtendedCreationDate { get; set; }
        public DateTime FinishDate { get; set; }
        public bool FiscalYearStart { get; set; }
        public bool HonorConstraints { get; set; }
        public bool InsertedProjectsLikeSummary { get; set; }
        public DateTime LastSaved { get; set; }
        public string Manager { get; set; }
        public string MicrosoftProjectServerURL { get; set; }
        public int MinutesPerDay { get; set; } = 480;
        public int MinutesPerWeek { get; set; } = 2400;
        public bool MoveCompletedEndsBack { get; set; }
        public bool MoveCompletedEndsForward { get; set; }
        public bool MoveRemainingStartsBack { get; set; }
        public bool MoveRemainingStartsForward { get; set; }
        public bool MultipleCriticalPaths { get; set; }
        public string Name { get; set; }
        public bool NewTasksEffortDriven { get; set; }
        public bool NewTasksEstimated { get; set; }
        public bool RemoveFileProperties { get; set; }
        public int Revision { get; set; }
        public bool SplitsInProgressTasks { get; set; }
        public bool SpreadActualCost { get; set; }
        public bool SpreadPercentComplete { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime StatusDate { get; set; }
        public string Subject { get; set; }
        public string Title { get; set; }
        public int UID { get; set; }
        public bool TaskUpdatesResource { get; set; }

        /// <summary>
        /// Every task of the plan: the root task, then the tree the grid shows, each parent before
        /// its children.
        /// </summary>
        internal IEnumerable<Task> AllTasks()
        {
            return new[] { RootTask.RootTask }.Concat(Descendants(RootTask.Children));
        }

        /// <summary>
        /// The plan's tasks by their current ID, the first where two share one.
        /// </summary>
        internal Dictionary<int, Task> TasksById()
        {
            return AllTasks().GroupBy(t => t.ID).ToDictionary(g => g.Key, g => g.First());
        }

        internal static IEnumerable<Task> Descendants(IEnumerable<Task> tasks)
        {
            return tasks.SelectMany(t => new[] { t }.Concat(Descendants(t.Children)));
        }

        /// <summary>
        /// The task's position among its siblings.
        /// </summary>
        public int GetIndex(Task task)
        {
            return (task.Parent == null ? RootTask.Children : task.Parent.Children).IndexOf(task);
        }

        /// <summary>
        /// Gives a new task a UID and an ID that the plan does not use yet, and the defaults it needs.
        /// </summary>
        public void AssignDefaultTaskInfo(Task task)
        {
            task.UID = AllTasks().Max(t => t.UID) + 1;
            task.ID = AllTasks().Max(t => t.ID) + 1;
            task.OutlineLevel = 1;
            task.DurationFormat = DurationFormat.Day;
            task.CreateDate = DateTime.Now;
        }

        public Task GetTaskByUID(int uid)
        {
            return AllTasks().FirstOrDefault(t => t.UID == uid);
        }

        public Resource GetResourceByUID(int uid)
        {
            return Resources.FirstOrDefault(r => r.UID == uid);
        }

        public Assignment GetAssignmentByUID(int uid)
        {
            return Assignments.FirstOrDefault(a => a.UID == uid);
        }

        /// <summary>
        /// Fills each task's Resources from the plan's assignments, no resource twice.
        /// </summary>
        public void AddAssignedResources()
        {
            foreach (Assignment assignment in Assignments)
            {
                Task task = TaskOf(assignment);
                Resource resource = ResourceOf(assignment);
                if (task != null && resource != null && !task.Resources.Contains(resource))
                {
                    task.Resources.Add(resource);
                }
            }
        }

        private Task TaskOf(Assignment assignment)
        {
            return GetTaskByUID(assignment.TaskUID) ?? assignment.Task;
        }

        private Resource ResourceOf(Assignment assignment)
        {
            return assignment.Resource ?? GetResourceByUID(assignment.ResourceUID);
        }

        /// <summary>
        /// Assigns the resource to the task for one day from the task's start, with a working day's
        /// work and a UID that no other assignment holds.
        /// </summary>
        public Assignment AddAssignment(Task task, Resource resource)
        {
            Assignment assignment = new Assignment
            {
                UID = Assignments.Select(a => a.UID).DefaultIfEmpty().Max() + 1,
                Start = task.Start,
                Finish = task.Start.AddDays(1),
                Work = TimeSpan.FromMinutes(MinutesPerDay),
                TaskUID = task.UID,
                ResourceUID = resource.UID,
                Resource = resource,
                Task = task
            };
            Assignments.Add(assignment);
            return assignment;
        }

        /// <summary>
        /// The task's Resources changed, as the Resources column edits them: a resource added that
        /// the task has no assignment of yet gets one, and a removed one takes its assignments.
        /// </summary>
        internal void ResourcesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Task task = AllTasks().FirstOrDefault(t => t.Resources == sender);
            if (task == null)
            {
                return;
            }
            foreach (Resource resource in e.NewItems ?? new Resource[0])
            {
                if (!Assigned(task, resource).Any())
                {
                    AddAssignment(task, resource);
                }
            }
            foreach (Resource resource in e.OldItems ?? new Resource[0])
            {
                foreach (Assignment assignment in Assigned(task, resource).ToList())
                {
                    Assignments.Remove(assignment);
                }
            }
        }

        /// <summary>
        /// The task's assignments of the resource, resolved as AddAssignedResources resolves them.
        /// </summary>
        private IEnumerable<Assignment> Assigned(Task task, Resource resource)
        {
            return Assignments.Where(a => TaskOf(a) == task && ResourceOf(a) == resource);
        }

        /// <summary>
        /// Rolls cost, percent complete and dates up from the leaves to the summaries and the root.
        /// A leaf with assignments costs its fixed cost plus its resources' rates over their work.
        /// </summary>
        public void CalcTaskCost_Percent_And_Dates()
        {
            RollUp(RootTask.RootTask, RootTask.Children);
        }

        /// <summary>
        /// The resource's first rate-table entry, else its standard rate and cost per use.
        /// </summary>
        private static ResourceRate Rate(Resource resource)
        {
            return resource.Rates.FirstOrDefault() ?? new ResourceRate { StandardRate = resource.StandardRate, CostPerUse = resource.CostPerUse };
        }

        private void RollUp(Task task, IList<Task> children)
        {
            if (children.Count == 0)
            {
                List<Assignment> assigned = Assignments.Where(a => a.TaskUID == task.UID && a.Resource != null).ToList();
                if (assigned.Count > 0)
                {
                    task.Cost = task.FixedCost + assigned.Sum(a => Rate(a.Resource).StandardRate * (decimal)a.Work.TotalHours + Rate(a.Resource).CostPerUse);
                }
                return;
            }
            foreach (Task child in children)
            {
                RollUp(child, child.Children);
            }
            task.Cost = children.Sum(c => c.Cost);
            task.Start = children.Min(c => c.Start);
            task.Finish = children.Max(c => c.Finish);
            task.Duration = task.Finish - task.Start;
            double span = children.Sum(c => (c.Finish - c.Start).TotalMinutes);
            task.PercentComplete = span > 0
                ? (int)Math.Round(children.Sum(c => c.PercentComplete * (c.Finish - c.Start).TotalMinutes) / span)
                : (int)Math.Round(children.Average(c => c.PercentComplete));
        }

        /// <summary>
        /// Turns each link's predecessor ID into that task's UID, for saving.
        /// </summary>
        public void FixTaskLinkIDtoUID()
        {
            Dictionary<int, Task> byId = TasksById();
            foreach (TaskLink link in AllTasks().SelectMany(t => t.PredecessorLink))
            {
                if (byId.ContainsKey(link.PredecessorUID))
                {
                    link.PredecessorUID = byId[link.PredecessorUID].UID;
                }
            }
        }

        private static DataContractSerializer Serializer()
        {
            return new DataContractSerializer(typeof(Project), new DataContractSerializerSettings { PreserveObjectReferences = true });
        }

        /// <summary>
        /// A deep copy of the plan.
        /// </summary>
        public object SerialClone()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Serializer().WriteObject(stream, this);
                stream.Position = 0;
                return Serializer().ReadObject(stream);
            }
        }

        /// <summary>
        /// Writes the plan as XML.
        /// </summary>
        public void Save(string fileName)
        {
            using (Stream stream = File.Create(fileName))
            {
                Serializer().WriteObject(stream, this);
            }
        }
    }
}
