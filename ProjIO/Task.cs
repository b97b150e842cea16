/*
 * Holds one task of the plan and the links that form the task tree. Properties with backing fields
 * raise PropertyChanged through Set, so a bound view sees their edits, while the Import setters
 * write the same fields silently during loading. StructureUtil.fixStructure walks Children to set
 * Parent, ID, OutlineLevel, OutlineNumber and IsSummary. Project.RollUp fills the Cost, Start,
 * Finish, Duration and PercentComplete of summary tasks from their children. Once fixStructure
 * subscribes Project.ResourcesChanged to Resources, adding or removing a resource there creates or
 * deletes assignments.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ProjIO
{
    /// <summary>
    /// A task of the plan. The properties that MainWindow.xaml maps onto the Gantt chart raise
    /// PropertyChanged, so an edit shows in the chart.
    /// </summary>
    public class Task : INotifyPropertyChanged
    {
        /// <summary>
        /// The notifying properties and the Import setters write these same fields, so a silent
        /// import value is what the getters later return.
        /// </summary>
        private int id;
        private string name;
        /// <summary>
        /// Each collection starts empty, so a new task has no null list.
        /// </summary>
        private ObservableCollection<Task> children = new ObservableCollection<Task>();
        private DateTime start;
        private DateTime finish;
        private TimeSpan duration;
        private int percentComplete;
        private ObservableCollection<Resource> resources = new ObservableCollection<Resource>();
        private ObservableCollection<TaskLink> predecessorLink = new ObservableCollection<TaskLink>();
        private bool isMilestone;
        private decimal cost;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Assigns the field and raises the event on every call, with no equality check, so setting
        /// an unchanged value still notifies. CallerMemberName supplies the property name, for
        /// example "Start" from Start's setter.
        /// </summary>
        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// fixStructure renumbers IDs in display order as 1, 2, and so on, with the root at 0, so
        /// an ID can change on each restructure while UID stays unchanged.
        /// </summary>
        public int ID { get { return id; } set { Set(ref id, value); } }
        public string Name { get { return name; } set { Set(ref name, value); } }
        public ObservableCollection<Task> Children { get { return children; } set { Set(ref children, value); } }
        /// <summary>
        /// For a summary task, RollUp sets Start to the earliest child start, Finish to the latest
        /// child finish and Duration to their difference.
        /// </summary>
        public DateTime Start { get { return start; } set { Set(ref start, value); } }
        public DateTime Finish { get { return finish; } set { Set(ref finish, value); } }
        public TimeSpan Duration { get { return duration; } set { Set(ref duration, value); } }
        /// <summary>
        /// A summary task gets its children's percentages weighted by their spans in minutes, then
        /// rounded. For example, one child at 100 over two days and one at 0 over two days give 50.
        /// When every span is zero, the plain average is rounded instead.
        /// </summary>
        public int PercentComplete { get { return percentComplete; } set { Set(ref percentComplete, value); } }
        /// <summary>
        /// ResourcesChanged finds the task by comparing this reference with the event sender. A
        /// collection assigned here has no handler until fixStructure attaches one.
        /// </summary>
        public ObservableCollection<Resource> Resources { get { return resources; } set { Set(ref resources, value); } }
        /// <summary>
        /// fixStructure rewrites each link's PredecessorUID and removes from this collection any
        /// link whose predecessor no longer exists.
        /// </summary>
        public ObservableCollection<TaskLink> PredecessorLink { get { return predecessorLink; } set { Set(ref predecessorLink, value); } }
        public bool IsMilestone { get { return isMilestone; } set { Set(ref isMilestone, value); } }
        /// <summary>
        /// For a leaf with assignments, RollUp sets FixedCost plus the assignment costs. A leaf
        /// without assignments keeps its value, and a summary gets the sum of its children.
        /// </summary>
        public decimal Cost { get { return cost; } set { Set(ref cost, value); } }

        /// <summary>Set while a file is read: the value without a change notification.</summary>
        public DateTime StartImport { set { start = value; } }
        /// <summary>
        /// These work as StartImport does. Being set-only, they cannot be read back through these
        /// names.
        /// </summary>
        public DateTime FinishImport { set { finish = value; } }
        public TimeSpan DurationImport { set { duration = value; } }

        /// <summary>
        /// fixStructure gives each top-level task the root as its Parent, and the root's Children
        /// is the same list as Tasks.Children. GetIndex falls back to that list when Parent is
        /// null.
        /// </summary>
        public Task Parent { get; set; }
        public int UID { get; set; }
        /// <summary>
        /// This is 0 for the root and the parent's level plus one below it. AssignDefaultTaskInfo
        /// starts a new task at 1.
        /// </summary>
        public int OutlineLevel { get; set; }
        /// <summary>
        /// Built from 1-based sibling positions, so the second child of the first top-level task is
        /// "1.2".
        /// </summary>
        public string OutlineNumber { get; set; }
        /// <summary>
        /// fixStructure sets this from whether the task has children when it runs.
        /// </summary>
        public bool IsSummary { get; set; }
        public bool IsSubproject { get; set; }

        public float ACWP { get; set; }
        public decimal ActualCost { get; set; }
        public TimeSpan ActualDuration { get; set; }
        public DateTime ActualFinish { get; set; }
        public decimal ActualOvertimeCost { get; set; }
        public TimeSpan ActualOvertimeWork { get; set; }
        public DateTime ActualStart { get; set; }
        public TimeSpan ActualWork { get; set; }
        public float BCWP { get; set; }
        public float BCWS { get; set; }
        public List<TaskBaseline> Baseline { get; set; } = new List<TaskBaseline>();
        public int CalendarUID { get; set; }
        public float CV { get; set; }
        public string Contact { get; set; }
        /// <summary>
        /// AssignDefaultTaskInfo sets this to the local time at creation and sets DurationFormat to
        /// Day.
        /// </summary>
        public DateTime CreateDate { get; set; }
        public DateTime Deadline { get; set; }
        public DurationFormat DurationFormat { get; set; }
        public DateTime EarlyFinish { get; set; }
        public DateTime EarlyStart { get; set; }
        public EarnedValueMethod EarnedValueMethod { get; set; }
        public List<ExtendedAttributesBase> ExtendedAttribute { get; set; } = new List<ExtendedAttributesBase>();
        public string ExternalTaskProject { get; set; }
        public TimeSpan FinishSlack { get; set; }
        public string FinishString { get; set; }
        public TimeSpan FinishVariance { get; set; }
        /// <summary>
        /// RollUp adds this to the assignment costs of a leaf that has assignments. Leaves without
        /// assignments and summary tasks do not use it.
        /// </summary>
        public decimal FixedCost { get; set; }
        public TaskFixedCostAccrual FixedCostAccrual { get; set; }
        public TimeSpan FreeSlack { get; set; }
        public bool HideBar { get; set; }
        public string Hyperlink { get; set; }
        public string HyperlinkAddress { get; set; }
        public string HyperlinkSubAddress { get; set; }
        public bool IsActive { get; set; }
        public bool IsCritical { get; set; }
        public bool IsEffortDriven { get; set; }
        public bool IsEstimated { get; set; }
        public bool IsExternalTask { get; set; }
        public bool IsManual { get; set; }
        public bool IsRecurring { get; set; }
        public DateTime LateFinish { get; set; }
        public DateTime LateStart { get; set; }
        public bool LevelAssignments { get; set; }
        public bool LevelingCanSplit { get; set; }
        public TimeSpan LevelingDelay { get; set; }
        public DelayFormat LevelingDelayFormat { get; set; }
        public string ManualDuration { get; set; }
        public string Notes { get; set; }
        public List<OutlineCodeBase> OutlineCode { get; set; } = new List<OutlineCodeBase>();
        public decimal OvertimeCost { get; set; }
        public TimeSpan OvertimeWork { get; set; }
        public int PercentWorkComplete { get; set; }
        public int PhysicalPercentComplete { get; set; }
        public DateTime PreLeveledFinish { get; set; }
        public DateTime PreLeveledStart { get; set; }
        public int Priority { get; set; }
        public TimeSpan RegularWork { get; set; }
        public decimal RemainingCost { get; set; }
        public TimeSpan RemainingDuration { get; set; }
        public decimal RemainingOvertimeCost { get; set; }
        public TimeSpan RemainingOvertimeWork { get; set; }
        public TimeSpan RemainingWork { get; set; }
        public DateTime Resume { get; set; }
        public TimeSpan StartSlack { get; set; }
        public TimeSpan StartVariance { get; set; }
        public DateTime Stop { get; set; }
        public string SubprojectName { get; set; }
        public List<TimephasedDataType> TimephasedData { get; set; } = new List<TimephasedDataType>();
        public TimeSpan TotalSlack { get; set; }
        public string WBS { get; set; }
        public string WBSLevel { get; set; }
        public TimeSpan Work { get; set; }
        public float WorkVariance { get; set; }
    }
}
