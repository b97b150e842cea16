/*
 * Defines the enumerations used by the plan's tasks, links, resources, assignments and timephased
 * data. Several of them declare aliases: a second name set equal to an earlier member, so both
 * names parse to the same number and compare equal.
 */
namespace ProjIO
{
    /// <summary>
    /// Duration units. The converters read and write them under two spellings each, so each
    /// spelling names the same value.
    /// </summary>
    public enum DurationFormat
    {
        /// <summary>
        /// Members without an initializer count up from 0, so Undefined is 0, Minute is 1 and
        /// Elapsed_Minute is 2. Inserting a member here shifts every later value and every alias
        /// below.
        /// </summary>
        Undefined, Minute, Elapsed_Minute, Hour, Elapsed_Hour, Day, Elapsed_Day, Week, Elapsed_Week, Month, Elapsed_Month, Percent, Elapsed_Percent, Null,
        Mintue_Estimated, Elapsed_Minutes_Estimated, Hours_Estimated, Elapsed_Hours_Estimated, Days_Estimated, Elapsed_Days_Estimated, Weeks_Estimated,
        Elapsed_Weeks_Estimated, Months_Estimated, Elapsed_Months_Estimated, Percent_Estimated, Elapsed_Percent_Estimated, Null_Estimated, Year, None,
        /// <summary>
        /// Each alias takes its target's number, so ElapsedMinute is 2 and Months equals Month,
        /// which is 9.
        /// </summary>
        ElapsedMinute = Elapsed_Minute, ElapsedHour = Elapsed_Hour, ElapsedDay = Elapsed_Day, ElapsedWeek = Elapsed_Week, Months = Month,
        ElapsedMonth = Elapsed_Month, ElapsedPercent = Elapsed_Percent, MinuteEstimated = Mintue_Estimated, ElapsedMinuteEstimated = Elapsed_Minutes_Estimated,
        HourEstimated = Hours_Estimated, ElapsedHourEstimated = Elapsed_Hours_Estimated, DayEstimated = Days_Estimated, ElapsedDayEstimated = Elapsed_Days_Estimated,
        WeekEstimated = Weeks_Estimated, ElapsedWeekEstimated = Elapsed_Weeks_Estimated, MonthEstimated = Months_Estimated,
        ElapsedMonthEstimated = Elapsed_Months_Estimated, PercentEstimated = Percent_Estimated, ElapsedPercentEstimated = Elapsed_Percent_Estimated
    }

    public enum DelayFormat { Estimated_Day, Ed = Estimated_Day }

    /// <summary>
    /// FF is 0 and so is the Type of a new TaskLink, while FinishToStart shares FS's number, 1.
    /// </summary>
    public enum TaskLinkType { FF, FS, SF, SS, FinishToStart = FS }

    /// <summary>
    /// PhysicalPercentComplete is an alias of PercentWork, value 1, not of Percent_Complete.
    /// </summary>
    public enum EarnedValueMethod { Percent_Complete, PercentWork, PercentComplete = Percent_Complete, PhysicalPercentComplete = PercentWork }

    public enum TaskFixedCostAccrual { Start, Prorated, End }

    public enum BookingType { Committed, Proposed }

    public enum ResourceType { Work, Material, Cost }

    public enum RateScale { Minute, Hour, Day, Week, Month, Year }

    public enum DayType { NonWorkingDay, WorkingDay }

    public enum TimephasedDataTypeUnit { Minute, Hour, Day, Week, Month, Year, EMaterialUnits }

    public enum AssignmentWorkContour
    {
        Flat, BackLoaded, FrontLoaded, DoublePeak, EarlyPeak, LatePeak, Bell, Turtle, Contoured,
        /// <summary>
        /// The underscored names alias the ones above, and Flat, being 0, is the WorkContour of a
        /// new Assignment.
        /// </summary>
        Back_Loaded = BackLoaded, Front_Loaded = FrontLoaded, Double_Peak = DoublePeak, Early_Peak = EarlyPeak, Late_Peak = LatePeak
    }
}
