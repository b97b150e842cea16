// Stand-in for the paid MS Project file library (Aspose.Tasks): the plan's parts, as plain data,
// shaped as the program's converters use them.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Aspose.Tasks
{
    public enum TimeUnitType
    {
        Undefined, Minute, ElapsedMinute, Hour, ElapsedHour, Day, ElapsedDay, Week, ElapsedWeek, Month, ElapsedMonth, Percent, ElapsedPercent, Null,
        MinuteEstimated, ElapsedMinuteEstimated, HourEstimated, ElapsedHourEstimated, DayEstimated, ElapsedDayEstimated, WeekEstimated, ElapsedWeekEstimated,
        MonthEstimated, ElapsedMonthEstimated, PercentEstimated, ElapsedPercentEstimated, NullEstimated, Year,
        /// <summary>What the converters write for a unit they do not map, so that the file can hold it.</summary>
        Unmapped = -1
    }

    public enum TaskLinkType { FF, FS, SF, SS }

    public enum CostAccrualType { Start, Prorated, End }

    public enum BookingType { Committed, Proposed }

    public enum ResourceType { Work, Material, Cost }

    public enum BaselineType { Baseline }

    public enum DayType { Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday }

    public enum WorkContourType
    {
        Flat, BackLoaded, FrontLoaded, DoublePeak, EarlyPeak, LatePeak, Bell, Turtle, Contoured,
        Back_Loaded = BackLoaded, Front_Loaded = FrontLoaded, Double_Peak = DoublePeak, Early_Peak = EarlyPeak, Late_Peak = LatePeak
    }

    /// <summary>An assignment's start variance in minutes: compared with a date, copied as a number.</summary>
    public struct Variance
    {
        public int Minutes { get; set; }
        public static implicit operator Variance(int minutes) { return new Variance { Minutes = minutes }; }
        public static implicit operator DateTime(Variance variance) { return DateTime.MinValue.AddMinutes(variance.Minutes); }
        public override int GetHashCode() { return Minutes; }
        public override bool Equals(object obj) { return obj is Variance && ((Variance)obj).Minutes == Minutes; }
    }

    public class Task
    {
        public double Acwp { get; set; }
        public decimal ActualCost { get; set; }
        public TimeSpan ActualDuration { get; set; }
        public DateTime ActualFinish { get; set; }
        public decimal ActualOvertimeCost { get; set; }
        public TimeSpan ActualOvertimeWork { get; set; }
        public DateTime ActualStart { get; set; }
        public TimeSpan ActualWork { get; set; }
        public List<TaskBaseline> Baseline { get; set; } = new List<TaskBaseline>();
        public double Bcwp { get; set; }
        public double Bcws { get; set; }
        public Calendar Calendar { get; set; }
        public bool CanLevelingSplit { get; set; }
        public List<Task> Children { get; set; } = new List<Task>();
        public string Contact { get; set; }
        public decimal Cost { get; set; }
        public DateTime CreateDate { get; set; }
        public double Cv { get; set; }
        public DateTime Deadline { get; set; }
        public TimeSpan Duration { get; set; }
        public TimeUnitType DurationFormat { get; set; }
        public DateTime EarlyFinish { get; set; }
        public DateTime EarlyStart { get; set; }
        public int EarnedValueMethod { get; set; }
        public List<ExtendedAttribute> ExtendedAttribute { get; set; } = new List<ExtendedAttribute>();
        public string ExternalTaskProject { get; set; }
        public DateTime Finish { get; set; }
        public TimeSpan FinishSlack { get; set; }
        public string FinishText { get; set; }
        public TimeSpan FinishVariance { get; set; }
        public double FixedCost { get; set; }
        public CostAccrualType FixedCostAccrual { get; set; }
        public TimeSpan FreeSlack { get; set; }
        public bool HideBar { get; set; }
        public string Hyperlink { get; set; }
        public string HyperlinkAddress { get; set; }
        public string HyperlinkSubAddress { get; set; }
        public int Id { get; set; }
        public bool IsActive { get; set; }
        public bool IsCritical { get; set; }
        public bool IsEffortDriven { get; set; }
        public bool IsEstimated { get; set; }
        public bool IsExternalTask { get; set; }
        public bool IsLevelAssignments { get; set; }
        public bool IsManual { get; set; }
        public bool IsMilestone { get; set; }
        public bool IsRecurring { get; set; }
        public DateTime LateFinish { get; set; }
        public DateTime LateStart { get; set; }
        public TimeSpan LevelingDelay { get; set; }
        public TimeUnitType LevelingDelayFromat { get; set; }
        public TimeSpan ManualDuration { get; set; }
        public DateTime ManualFinish { get; set; }
        public DateTime ManualStart { get; set; }
        public string Name { get; set; }
        public string Notes { get; set; }
        public string NotesText { get { return Notes; } }
        public List<OutlineCode> OutlineCode { get; set; } = new List<OutlineCode>();
        public int OutlineLevel { get; set; }
        public string OutlineNumber { get; set; }
        public decimal OvertimeCost { get; set; }
        public TimeSpan OvertimeWork { get; set; }
        [IgnoreDataMember]
        public Task ParentTask { get; set; }
        public int PercentComplete { get; set; }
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
        public DateTime Start { get; set; }
        public TimeSpan StartSlack { get; set; }
        public TimeSpan StartVariance { get; set; }
        public DateTime Stop { get; set; }
        public string SubprojectName { get; set; }
        public List<TimephasedData> TimephasedData { get; set; } = new List<TimephasedData>();
        public TimeSpan TotalSlack { get; set; }
        public int Uid { get; set; }
        public string Wbs { get; set; }
        public string WbsLevel { get; set; }
        public TimeSpan Work { get; set; }
        public double WorkVariance { get; set; }

        public void SetPercentComplete(int percentComplete)
        {
            PercentComplete = percentComplete;
        }
    }

    public class Resource
    {
        public int AccrueAt { get; set; }
        public string ActiveDirectoryGuid { get; set; }
        public decimal ActualCost { get; set; }
        public decimal ActualOvertimeCost { get; set; }
        public TimeSpan ActualOvertimeWork { get; set; }
        public double ActualWork { get; set; }
        public double Acwp { get; set; }
        public string AssignmentOwner { get; set; }
        public string AssignmentOwnerGuid { get; set; }
        public DateTime AvailableFrom { get; set; }
        public DateTime AvailableTo { get; set; }
        public double Bcwp { get; set; }
        public double Bcws { get; set; }
        public BookingType BookingType { get; set; }
        public bool CanLevel { get; set; }
        public string Code { get; set; }
        public decimal Cost { get; set; }
        public decimal CostPerUse { get; set; }
        public double CostVariance { get; set; }
        public DateTime CreationDate { get; set; }
        public double Cv { get; set; }
        public string EmailAddress { get; set; }
        public DateTime Finish { get; set; }
        public string Group { get; set; }
        public string Hyperlink { get; set; }
        public string HyperlinkAddress { get; set; }
        public string HyperlinkSubAddress { get; set; }
        public int Id { get; set; }
        public bool IsEnterprise { get; set; }
        public bool IsGeneric { get; set; }
        public bool IsInactive { get; set; }
        public string MaterialLabel { get; set; }
        public double MaxUnits { get; set; }
        public string Name { get; set; }
        public string NotesText { get; set; }
        public string NtAccount { get; set; }
        public decimal OvertimeCost { get; set; }
        public decimal OvertimeRate { get; set; }
        public TimeSpan OvertimeWork { get; set; }
        public double PeakUnits { get; set; }
        public int PercentWorkComplete { get; set; }
        public string Phonetics { get; set; }
        public List<Rate> Rates { get; set; } = new List<Rate>();
        public TimeSpan RegularWork { get; set; }
        public decimal RemainingCost { get; set; }
        public decimal RemainingOvertimeCost { get; set; }
        public TimeSpan RemainingOvertimeWork { get; set; }
        public TimeSpan RemainingWork { get; set; }
        public decimal StandardRate { get; set; }
        public DateTime Start { get; set; }
        public double Sv { get; set; }
        public List<TimephasedData> TimephasedData { get; set; } = new List<TimephasedData>();
        public ResourceType Type { get; set; }
        public int Uid { get; set; }
        public TimeSpan Work { get; set; }
        public int WorkGroup { get; set; }
        public double WorkVariance { get; set; }
    }

    public class ResourceAssignment
    {
        public decimal ActualCost { get; set; }
        public DateTime ActualFinish { get; set; }
        public decimal ActualOvertimeCost { get; set; }
        public TimeSpan ActualOvertimeWork { get; set; }
        public DateTime ActualStart { get; set; }
        public TimeSpan ActualWork { get; set; }
        public double Acwp { get; set; }
        public double Bcwp { get; set; }
        public double Bcws { get; set; }
        public decimal BudgetCost { get; set; }
        public TimeSpan BudgetWork { get; set; }
        public bool Confirmed { get; set; }
        public decimal Cost { get; set; }
        public double CostVariance { get; set; }
        public DateTime CreationDate { get; set; }
        public double Cv { get; set; }
        public double Delay { get; set; }
        public DateTime Finish { get; set; }
        public string Hyperlink { get; set; }
        public string HyperlinkAddress { get; set; }
        public string HyperlinkSubAddress { get; set; }
        public int Id { get; set; }
        public TimeSpan LevelingDelay { get; set; }
        public TimeUnitType LevelingDelayFormat { get; set; }
        public bool LinkedFields { get; set; }
        public string Notes { get; set; }
        public decimal OvertimeCost { get; set; }
        public TimeSpan OvertimeWork { get; set; }
        public int PercentWorkComplete { get; set; }
        public int RateScale { get; set; }
        public TimeSpan RegularWork { get; set; }
        public decimal RemainingCost { get; set; }
        public decimal RemainingOvertimeCost { get; set; }
        public TimeSpan RemainingOvertimeWork { get; set; }
        public TimeSpan RemainingWork { get; set; }
        [IgnoreDataMember]
        public Resource Resource { get; set; }
        /// <summary>Ties the assignment to its resource in the file.</summary>
        public int ResourceUid { get; set; }
        public bool ResponsePending { get; set; }
        public DateTime Start { get; set; }
        public Variance StartVariance { get; set; }
        public double Sv { get; set; }
        [IgnoreDataMember]
        public Task Task { get; set; }
        /// <summary>Ties the assignment to its task in the file.</summary>
        public int TaskUid { get; set; }
        public List<TimephasedData> TimephasedData { get; set; } = new List<TimephasedData>();
        public int Uid { get; set; }
        public double Units { get; set; }
        public bool UpdateNeeded { get; set; }
        public double Vac { get; set; }
        public TimeSpan Work { get; set; }
        public WorkContourType WorkContour { get; set; }
        public double WorkVariance { get; set; }
    }

    public class TaskLink
    {
        public TaskLink() { }

        public TaskLink(Task predTask, Task succTask, TaskLinkType linkType)
        {
            PredTask = predTask;
            SuccTask = succTask;
            LinkType = linkType;
        }

        [IgnoreDataMember]
        public Task PredTask { get; set; }
        [IgnoreDataMember]
        public Task SuccTask { get; set; }
        /// <summary>Tie the link to its tasks in the file.</summary>
        public int PredTaskUid { get; set; }
        public int SuccTaskUid { get; set; }
        public TaskLinkType LinkType { get; set; }
        public int LinkLag { get; set; }
        public TimeUnitType LagFormat { get; set; }
    }

    public class Baseline
    {
        public BaselineType BaselineNumber { get; set; }
        public double Bcwp { get; set; }
        public double Bcws { get; set; }
        public decimal Cost { get; set; }
        public TimeSpan Work { get; set; }
    }

    public class TaskBaseline : Baseline
    {
        public TimeSpan Duration { get; set; }
        public TimeUnitType DurationFormat { get; set; }
        public bool EstimatedDuration { get; set; }
        public DateTime Finish { get; set; }
        public double FixedCost { get; set; }
        public bool Interim { get; set; }
        public DateTime Start { get; set; }
        public List<TimephasedData> TimephasedData { get; set; }
    }

    public class ExtendedAttribute
    {
        public string FieldId { get; set; }
        public string Value { get; set; }
        public string ValueGuid { get; set; }
        public TimeUnitType DurationFormat { get; set; }
    }

    public class OutlineCode
    {
        public string FieldId { get; set; }
        public string ValueGuid { get; set; }
        public int ValueId { get; set; }
    }

    public class Rate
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

    public class TimephasedData
    {
        public DateTime Finish { get; set; }
        public DateTime Start { get; set; }
        public int TimephasedDataType { get; set; }
        public int Uid { get; set; }
        public TimeUnitType Unit { get; set; }
        public string Value { get; set; }
    }

    public class Calendar
    {
        public string Name { get; set; }
        public int Uid { get; set; }
        public List<WeekDay> Days { get; set; } = new List<WeekDay>();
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
