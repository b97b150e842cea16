/*
 * Holds one resource-to-task assignment as plain settable properties, with no logic of its own.
 * Project.AddAssignment creates one with a fresh UID, spanning one day from the task's start.
 * Project resolves an assignment through TaskUID and ResourceUID or through the Task and Resource
 * references. RollUp prices a leaf task from each assignment's Work and its resource's rate.
 */
using System;
using System.Collections.Generic;

namespace ProjIO
{
    /// <summary>
    /// A resource assigned to a task, tied to both by UID.
    /// </summary>
    public class Assignment
    {
        /// <summary>
        /// AddAssignment takes the largest existing UID plus one, or 1 when the plan has no
        /// assignments, since DefaultIfEmpty yields 0.
        /// </summary>
        public int UID { get; set; }
        public int TaskUID { get; set; }
        public int ResourceUID { get; set; }
        /// <summary>
        /// TaskOf looks up TaskUID first and uses Task only when no task has that UID, while
        /// ResourceOf uses Resource first and looks up ResourceUID only when Resource is null.
        /// </summary>
        public Task Task { get; set; }
        /// <summary>
        /// RollUp skips an assignment whose Resource is null, even when ResourceUID names a
        /// resource.
        /// </summary>
        public Resource Resource { get; set; }
        public float ACWP { get; set; }
        public decimal ActualCost { get; set; }
        public DateTime ActualFinish { get; set; }
        public decimal ActualOvertimeCost { get; set; }
        public TimeSpan ActualOvertimeWork { get; set; }
        public DateTime ActualStart { get; set; }
        public TimeSpan ActualWork { get; set; }
        public float BCWP { get; set; }
        public float BCWS { get; set; }
        public decimal BudgetCost { get; set; }
        public TimeSpan BudgetWork { get; set; }
        public float CV { get; set; }
        public bool Confirmed { get; set; }
        public decimal Cost { get; set; }
        public float CostVariance { get; set; }
        public DateTime CreationDate { get; set; }
        public int Delay { get; set; }
        public DateTime Finish { get; set; }
        public string Hyperlink { get; set; }
        public string HyperlinkAddress { get; set; }
        public string HyperlinkSubAddress { get; set; }
        public TimeSpan LevelingDelay { get; set; }
        public DurationFormat LevelingDelayFormat { get; set; }
        public bool LinkedFields { get; set; }
        public string Notes { get; set; }
        public decimal OvertimeCost { get; set; }
        public TimeSpan OvertimeWork { get; set; }
        public int PercentWorkComplete { get; set; }
        public RateScale RateScale { get; set; }
        public TimeSpan RegularWork { get; set; }
        public decimal RemainingCost { get; set; }
        public decimal RemainingOvertimeCost { get; set; }
        public TimeSpan RemainingOvertimeWork { get; set; }
        public TimeSpan RemainingWork { get; set; }
        public bool ResponsePending { get; set; }
        public float SV { get; set; }
        public DateTime Start { get; set; }
        public int StartVariance { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new assignment has no null list.
        /// </summary>
        public List<TimephasedDataType> TimephasedData { get; set; } = new List<TimephasedDataType>();
        public float Units { get; set; }
        public bool UpdateNeeded { get; set; }
        public float VAC { get; set; }
        /// <summary>
        /// RollUp multiplies its total hours by the resource's standard rate, for example 8 hours
        /// at 50 gives 400, then adds the resource's per-use cost.
        /// </summary>
        public TimeSpan Work { get; set; }
        public AssignmentWorkContour WorkContour { get; set; }
        public double WorkHours { get; set; }
        public float WorkVariance { get; set; }
    }
}
