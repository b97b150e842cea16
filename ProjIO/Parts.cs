/*
 * Declares the smaller data types of the plan model: the task-tree holder, predecessor links,
 * baselines, extended attributes, outline codes, resource rates, timephased data and calendars.
 * They are plain property bags that Project and StructureUtil give meaning to. For example,
 * fixStructure makes the root task share Tasks.Children and rewrites each link's PredecessorUID.
 * Every collection property starts as an empty instance, so a new object holds no null list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ProjIO
{
    /// <summary>
    /// The plan's task tree: the root task, and its children as the grid shows them.
    /// </summary>
    public class Tasks
    {
        /// <summary>
        /// fixStructure sets this task's Children to the same collection as Children below, so
        /// afterwards both properties name one list.
        /// </summary>
        public Task RootTask { get; set; } = new Task();
        /// <summary>
        /// These are the top-level tasks. GetIndex uses this list for a task whose Parent is null.
        /// </summary>
        public ObservableCollection<Task> Children { get; set; } = new ObservableCollection<Task>();
    }

    /// <summary>
    /// A link to a predecessor. While the plan is edited, PredecessorUID holds the predecessor's ID.
    /// </summary>
    public class TaskLink
    {
        public Task Predecessor { get; set; }
        public Task Successor { get; set; }
        /// <summary>
        /// fixStructure maps this value through the tasks' old IDs to their new IDs and removes the
        /// link when none matches. FixTaskLinkIDtoUID maps an ID to that task's UID and leaves an
        /// unmatched value as it is.
        /// </summary>
        public int PredecessorUID { get; set; }
        public TaskLinkType Type { get; set; }
        public int LinkLag { get; set; }
        public DurationFormat LagFormat { get; set; }
    }

    public class TaskBaseline
    {
        public float BCWP { get; set; }
        public float BCWS { get; set; }
        public decimal Cost { get; set; }
        public TimeSpan Duration { get; set; }
        public DurationFormat DurationFormat { get; set; }
        public bool EstimatedDuration { get; set; }
        public DateTime Finish { get; set; }
        public float FixedCost { get; set; }
        public bool Interim { get; set; }
        public int Number { get; set; }
        public DateTime Start { get; set; }
        public List<TimephasedDataType> TimephasedData { get; set; } = new List<TimephasedDataType>();
        public TimeSpan Work { get; set; }
    }

    public class ExtendedAttributesBase
    {
        public string FieldID { get; set; }
        public string Value { get; set; }
        public string ValueGUID { get; set; }
        public DurationFormat DurationFormat { get; set; }
    }

    public class OutlineCodeBase
    {
        public string FieldID { get; set; }
        public string ValueGUID { get; set; }
        public string ValueID { get; set; }
    }

    /// <summary>
    /// RollUp uses only the first entry of a resource's Rates: StandardRate per hour of assignment
    /// work, plus CostPerUse once per assignment.
    /// </summary>
    public class ResourceRate
    {
        public decimal CostPerUse { get; set; }
        public decimal OvertimeRate { get; set; }
        public int OvertimeRateFormat { get; set; }
        public int RateTable { get; set; }
        public DateTime RatesFrom { get; set; }
        public DateTime RatesTo { get; set; }
        public decimal StandardRate { get; set; }
        public int StandardRateFormat { get; set; }
    }

    public class TimephasedDataType
    {
        public TimeSpan Duration { get; set; }
        public DateTime Finish { get; set; }
        public DateTime Start { get; set; }
        public int UID { get; set; }
        public TimephasedDataTypeUnit Unit { get; set; }
        public string Value { get; set; }
        public int Type { get; set; }
        public double WorkHours { get; set; }
    }

    public class Calendar
    {
        public string Name { get; set; }
        public int UID { get; set; }
        public List<WeekDay> WeekDays { get; set; } = new List<WeekDay>();
        public List<WorkWeek> WorkWeeks { get; set; } = new List<WorkWeek>();
    }

    public class WeekDay
    {
        public DayType DayType { get; set; }
    }

    public class WorkWeek
    {
    }
}
