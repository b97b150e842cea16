/*
 * Builds a ProjIO project model from a loaded Aspose.Tasks project by copying values object by
 * object. Convert is the entry point and works in a fixed order. First it converts the task tree
 * recursively. Then it converts task links, which look up the converted tasks by UID and attach
 * each link to its successor. Next come resources, then assignments, which look up both resources
 * and tasks on the partly built project. Project-wide settings are copied last. Many numbers and
 * dates are copied only when positive or later than DateTime.MinValue, and the enum converters
 * fall back to a fixed default or leave the target alone for values they do not list.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using ProjIO;

using System;
using System.Collections.ObjectModel;
using Aspose.Tasks;

namespace TelraLix.Pr0ject.Utilities
{
    /// <summary>
    /// Has only static methods and no fields, so calls share no state except the ProjIO.Project
    /// that Convert passes to the link and assignment converters.
    /// </summary>
    class AsposeProjToProjIO
    {
        /// <summary>
        /// Returns a new ProjIO.Project. The steps run in order because later steps read what
        /// earlier ones wrote into p: links and assignments find tasks by UID, and assignments find
        /// resources by UID.
        /// </summary>
        public static ProjIO.Project Convert(Aspose.Tasks.Project projectFile)
        {
            ObservableCollection<ProjIO.Task> projTasksObservable = new ObservableCollection<ProjIO.Task>();
            ProjIO.Project p = new ProjIO.Project();
            Aspose.Tasks.Util.ChildTasksCollector c = new Aspose.Tasks.Util.ChildTasksCollector();
            Aspose.Tasks.Util.TaskUtils.Apply(projectFile.RootTask, c, 0);

            // The converted root carries its whole subtree, because ConvertATasktoProjIoTask
            // recurses into every child.
            p.RootTask.RootTask = ConvertATasktoProjIoTask(projectFile.RootTask);


            // Each direct child of the root is converted again here. The subtrees placed in
            // p.RootTask.Children are therefore separate instances from those already nested under
            // p.RootTask.RootTask.
            for (int x = 0; x < projectFile.RootTask.Children.Count; x++)
            {
                projTasksObservable.Add(ConvertATasktoProjIoTask(projectFile.RootTask.Children[x]));
            }

            p.RootTask.Children = projTasksObservable;

            // This must run after the task tree is in p, because each link is resolved through
            // p.GetTaskByUID. The return value is not kept, since the converter already adds the
            // link to its successor task.
            foreach (Aspose.Tasks.TaskLink Link in projectFile.TaskLinks)
            {
                ConvertTaskLinktoProjIoTaskLink(Link, p);
            }


            // Resources are gathered into a new collection and assigned to p in one step before
            // any assignment is converted.
            ObservableCollection<ProjIO.Resource> projResourceObservable = new ObservableCollection<ProjIO.Resource>();
            foreach (Aspose.Tasks.Resource r in projectFile.Resources)
            {
                projResourceObservable.Add(ConvertResourcetoProjIoResource(r));
            }

            p.Resources = projResourceObservable;

            // This runs after p.Resources is set, so ConvertAssigntoProjIoAssign can reuse the
            // converted resource with the same UID instead of building a detached copy.
            for (int i = 0; i < projectFile.ResourceAssignments.Count; i++)
            {
                p.Assignments.Add(ConvertAssigntoProjIoAssign(projectFile.ResourceAssignments[i], p));
            }

            p.Author = projectFile.Author;
            p.Autolink = projectFile.Autolink;
            p.DefaultFixedCostAccrual = projectFile.DefaultFixedCostAccrual;

            p.Category = projectFile.Category;
            // A zero or negative source value leaves p.DaysPerMonth at whatever the new
            // ProjIO.Project already holds. MinutesPerDay and MinutesPerWeek below follow the same
            // rule.
            if (projectFile.DaysPerMonth > 0)
            {
                p.DaysPerMonth = projectFile.DaysPerMonth;
            }
            // The source rate is narrowed to float, so very precise rates can lose digits.
            p.DefaultOvertimeRate = (float)(projectFile.DefaultOvertimeRate);
            p.DefaultStandardRate = (float)(projectFile.DefaultStandardRate);

            // DateTime.MinValue is treated as "no date". Only later dates overwrite the target,
            // and the same guard is used for every date in this method.
            if (projectFile.ExtendedCreationDate > DateTime.MinValue)
            {
                p.ExtendedCreationDate = projectFile.ExtendedCreationDate;
            }

            if (projectFile.FinishDate > DateTime.MinValue)
            {
                p.FinishDate = projectFile.FinishDate;
            }

            p.FiscalYearStart = projectFile.FiscalYearStart;
            p.HonorConstraints = projectFile.HonorConstraints;
            p.InsertedProjectsLikeSummary = projectFile.IsInsertedProjectsLikeSummary;
            if (projectFile.LastSaved > DateTime.MinValue)
            {
                p.LastSaved = projectFile.LastSaved;
            }
            p.Manager = projectFile.Manager;
            p.MicrosoftProjectServerURL = projectFile.MicrosoftProjectServerURL;
            if (projectFile.MinutesPerDay > 0)
            {
                p.MinutesPerDay = projectFile.MinutesPerDay;
            }
            if (projectFile.MinutesPerWeek > 0)
            {
                p.MinutesPerWeek = projectFile.MinutesPerWeek;
            }
            p.MoveCompletedEndsBack = projectFile.MoveCompletedEndsBack;
            p.MoveCompletedEndsForward = projectFile.MoveCompletedEndsForward;
            p.MoveRemainingStartsBack = projectFile.MoveRemainingStartsBack;
            p.MoveRemainingStartsForward = projectFile.MoveRemainingStartsForward;
            p.MultipleCriticalPaths = projectFile.MultipleCriticalPaths;
            p.Name = projectFile.Name;
            p.NewTasksEffortDriven = projectFile.AreNewTasksEffortDriven;
            p.NewTasksEstimated = projectFile.AreNewTasksEstimated;
            p.RemoveFileProperties = projectFile.RemoveFileProperties;
            // Zero is accepted here (>= 0), unlike the > 0 guards on the day and minute counts.
            // Only a negative revision is skipped.
            if (projectFile.Revision >= 0)
            {
                p.Revision = projectFile.Revision;
            }
            p.InsertedProjectsLikeSummary = projectFile.IsInsertedProjectsLikeSummary;
            p.SplitsInProgressTasks = projectFile.CanSplitsInProgressTasks;
            p.SpreadActualCost = projectFile.IsSpreadActualCost;
            p.SpreadPercentComplete = projectFile.IsSpreadPercentComplete;
            if (projectFile.StartDate > DateTime.MinValue)
            {
                p.StartDate = projectFile.StartDate;

            }
            // The check uses p's values after both dates have been copied, so it also covers a
            // date that was skipped by its guard. For example, a start of the 10th with a finish
            // of the 5th gives a finish of the 11th, one day after the start.
            if (p.StartDate > p.FinishDate)
            {
                p.FinishDate = p.StartDate.AddDays(1.0);
            }
            if (projectFile.StatusDate > DateTime.MinValue)
            {
                p.StatusDate = projectFile.StatusDate;
            }
            p.Subject = projectFile.Subject;
            p.Title = projectFile.Title;
            // The project UID is copied unconditionally, with no positive-value guard as used
            // elsewhere.
            p.UID = projectFile.Uid;
            p.TaskUpdatesResource = projectFile.TaskUpdatesResource;

            return p;
        }

        /// <summary>
        /// Builds a standalone ProjIO.Resource. The Convert loop calls it, and so does the
        /// assignment converter when a resource is missing from the project. Cost and earned-value
        /// numbers are copied only when greater than zero, so zero or negative source values leave
        /// the target's existing value in place.
        /// </summary>
        public static ProjIO.Resource ConvertResourcetoProjIoResource(Aspose.Tasks.Resource r)
        {
            ProjIO.Resource projIoResource = new ProjIO.Resource();
            // The earned-value figures ACWP, BCWP, BCWS, CV and SV are narrowed to float when
            // copied.
            if (r.Acwp > 0)
            {
                projIoResource.ACWP = (float)r.Acwp;
            }
            projIoResource.AccrueAt = r.AccrueAt;
            projIoResource.ActiveDirectoryGUID = r.ActiveDirectoryGuid;
            if (r.ActualCost > 0)
            {
                projIoResource.ActualCost = r.ActualCost;
            }
            if (r.ActualOvertimeCost > 0)
            {
                projIoResource.ActualOvertimeCost = r.ActualOvertimeCost;
            }
            projIoResource.ActualOvertimeWork = r.ActualOvertimeWork;
            if (r.ActualWork > 0)
            {
                projIoResource.ActualWork = r.ActualWork;
            }
            projIoResource.AssnOwner = r.AssignmentOwner;
            projIoResource.AssnOwnerGuid = r.AssignmentOwnerGuid;
            // Availability dates are copied only when later than DateTime.MinValue. An unset
            // window leaves the target's values untouched.
            if (r.AvailableFrom > DateTime.MinValue)
            {
                projIoResource.AvailableFrom = r.AvailableFrom;
            }
            if (r.AvailableTo > DateTime.MinValue)
            {
                projIoResource.AvailableTo = r.AvailableTo;
            }
            if (r.Bcwp > 0)
            {
                projIoResource.BCWP = (float)r.Bcwp;
            }
            if (r.Bcws > 0)
            {
                projIoResource.BCWS = (float)r.Bcws;
            }
            // Every booking type other than Committed, including any value added later, becomes
            // Proposed.
            if (r.BookingType == Aspose.Tasks.BookingType.Committed)
            {
                projIoResource.BookingType = ProjIO.BookingType.Committed;
            }
            else
            {
                projIoResource.BookingType = ProjIO.BookingType.Proposed;
            }
            if (r.Cv > 0)
            {
                projIoResource.CV = (float)r.Cv;
            }
            projIoResource.CanLevel = r.CanLevel;
            projIoResource.Code = r.Code;
            if (r.Cost > 0)
            {
                projIoResource.Cost = r.Cost;
            }
            if (r.CostPerUse > 0)
            {
                projIoResource.CostPerUse = r.CostPerUse;
            }
            if (r.CostVariance > 0)
            {
                projIoResource.CostVariance = (float)r.CostVariance;
            }
            if (r.CreationDate > DateTime.MinValue)
            {
                projIoResource.CreationDate = r.CreationDate;
            }
            projIoResource.EmailAddress = r.EmailAddress;
            if (r.Finish > DateTime.MinValue)
            {
                projIoResource.Finish = r.Finish;
            }
            projIoResource.Group = r.Group;
            projIoResource.Hyperlink = r.Hyperlink;
            projIoResource.HyperlinkAddress = r.HyperlinkAddress;
            projIoResource.HyperlinkSubAddress = r.HyperlinkSubAddress;
            projIoResource.IsGeneric = r.IsGeneric;
            projIoResource.IsInactive = r.IsInactive;
            projIoResource.IsEnterprise = r.IsEnterprise;
            projIoResource.MaterialLabel = r.MaterialLabel;
            if (r.MaxUnits > 0)
            {
                projIoResource.MaxUnits = (float)r.MaxUnits;
            }
            projIoResource.NTAccount = r.NtAccount;
            projIoResource.Name = r.Name;
            projIoResource.Notes = r.NotesText;
            if (r.OvertimeCost > 0)
            {
                projIoResource.OvertimeCost = r.OvertimeCost;
            }
            projIoResource.OvertimeRate = r.OvertimeRate;
            projIoResource.OvertimeWork = r.OvertimeWork;
            if (r.PeakUnits > 0)
            {
                projIoResource.PeakUnits = (float)r.PeakUnits;
            }
            // The guard is >= 0, so a resource at 0% work complete is still copied.
            if (r.PercentWorkComplete >= 0)
            {
                projIoResource.PercentWorkComplete = r.PercentWorkComplete;
            }
            projIoResource.Phonetics = r.Phonetics;
            // Each rate row is converted separately by ConvertRateToProjIOResourceRate and
            // appended in source order.
            for (int z = 0; z < r.Rates.Count; z++)
            {
                projIoResource.Rates.Add(ConvertRateToProjIOResourceRate(r.Rates[z]));
            }
            projIoResource.RegularWork = r.RegularWork;
            if (r.RemainingCost > 0)
            {
                projIoResource.RemainingCost = r.RemainingCost;
            }
            if (r.RemainingOvertimeCost > 0)
            {
                projIoResource.RemainingOvertimeCost = r.RemainingOvertimeCost;
            }
            projIoResource.RemainingOvertimeWork = r.RemainingOvertimeWork;
            projIoResource.RemainingWork = r.RemainingWork;
            if (r.Sv > 0)
            {
                projIoResource.SV = (float)r.Sv;
            }
            projIoResource.StandardRate = r.StandardRate;
            if (r.Start > DateTime.MinValue)
            {
                projIoResource.Start = r.Start;
            }
            // Each timephased entry keeps its own UID here, unlike the assignment path, which
            // stamps every entry with the assignment UID.
            for (int j = 0; j < r.TimephasedData.Count; j++)
            {
                projIoResource.TimephasedData.Add(ConvertTimephasedDatatoProjIOTimephasedDataType(r.TimephasedData[j]));
            }

            // Only Work and Material are mapped. Any other resource type leaves
            // projIoResource.Type at its initial value.
            if (r.Type == Aspose.Tasks.ResourceType.Work)
            {
                projIoResource.Type = ProjIO.ResourceType.Work;
            }

            if (r.Type == Aspose.Tasks.ResourceType.Material)
            {
                projIoResource.Type = ProjIO.ResourceType.Material;
            }

            if (r.Type == Aspose.Tasks.ResourceType.Work)
            {
                projIoResource.Type = ProjIO.ResourceType.Work;
            }
            projIoResource.UID = r.Uid;
            projIoResource.Work = r.Work;
            projIoResource.WorkGroup = r.WorkGroup;
            // WorkVariance is copied even when zero or negative, unlike CostVariance above, which
            // needs a positive value.
            projIoResource.WorkVariance = (float)r.WorkVariance;
           
            return projIoResource;
            
        }

        /// <summary>
        /// Builds a ProjIO.Assignment and resolves its resource and task against proj. Because of
        /// that lookup, proj must already hold the converted tasks and resources, or the links to
        /// them will be unresolved.
        /// </summary>
        public static ProjIO.Assignment ConvertAssigntoProjIoAssign(Aspose.Tasks.ResourceAssignment r, ProjIO.Project proj)
        {
            ProjIO.Assignment projIOassign = new ProjIO.Assignment();
            if (r.Acwp > 0)
            {
                projIOassign.ACWP = (float)r.Acwp;
            }
            if (r.ActualCost > 0)
            {
                projIOassign.ActualCost = r.ActualCost;
            }
            if (r.ActualFinish > DateTime.MinValue)
            {
                projIOassign.ActualFinish = r.ActualFinish;
            }
            if (r.ActualOvertimeCost > 0)
            {
                projIOassign.ActualOvertimeCost = r.ActualOvertimeCost;
            }
            projIOassign.ActualOvertimeWork = r.ActualOvertimeWork;
            if (r.ActualStart > DateTime.MinValue)
            {
                projIOassign.ActualStart = r.ActualStart;
            }
            projIOassign.ActualWork = r.ActualWork;
            if (r.Bcwp > 0)
            {
                projIOassign.BCWP = (float)r.Bcwp;
            }
            if (r.Bcws > 0)
            {
                projIOassign.BCWS = (float)r.Bcws;
            }
            if (r.BudgetCost > 0)
            {
                projIOassign.BudgetCost = r.BudgetCost;
            }
            projIOassign.BudgetWork = r.BudgetWork;
            if (r.Cv > 0)
            {
                projIOassign.CV = (float)r.Cv;
            }
            projIOassign.Confirmed = r.Confirmed;
            if (r.Cost > 0)
            {
                projIOassign.Cost = r.Cost;
            }
            if (r.CostVariance > 0)
            {
                projIOassign.CostVariance = (float)r.CostVariance;
            }
            if (r.CreationDate > DateTime.MinValue)
            {
                projIOassign.CreationDate = r.CreationDate;
            }
            if (r.Delay > 0)
            {
                // The cast to int drops any fractional part of the delay.
                projIOassign.Delay = (int)r.Delay;
            }
            projIOassign.Hyperlink = r.Hyperlink;
            projIOassign.HyperlinkAddress = r.HyperlinkAddress;
            projIOassign.HyperlinkSubAddress = r.HyperlinkSubAddress;
            projIOassign.LevelingDelay = r.LevelingDelay;
            // The leveling delay format goes through ConvertDurationFormat, so an unlisted unit
            // becomes DurationFormat.Undefined.
            projIOassign.LevelingDelayFormat = ConvertDurationFormat(r.LevelingDelayFormat);
            projIOassign.LinkedFields = r.LinkedFields;
            
            projIOassign.Notes = r.Notes;
            if (r.OvertimeCost > 0)
            {
                projIOassign.OvertimeCost = r.OvertimeCost;
            }
            projIOassign.OvertimeWork = r.OvertimeWork;
            if (r.PercentWorkComplete >= 0)
            {
                projIOassign.PercentWorkComplete = r.PercentWorkComplete;
            }
            // This is a direct numeric cast between the two RateScale enums. It relies on both
            // enums giving each member the same underlying value.
            projIOassign.RateScale = (ProjIO.RateScale)r.RateScale;
            projIOassign.RegularWork = r.RegularWork;
            if (r.RemainingCost > 0)
            {
                projIOassign.RemainingCost = r.RemainingCost;
            }
            if (r.RemainingOvertimeCost > 0)
            {
                projIOassign.RemainingOvertimeCost = r.RemainingOvertimeCost;
            }
            projIOassign.RemainingOvertimeWork = r.RemainingOvertimeWork;
            projIOassign.RemainingWork = r.RemainingWork;
            // The project's existing resource is used when its UID matches. Otherwise a fresh copy
            // is built, and that copy is not added to proj.Resources, so it is not shared with
            // other assignments.
            if (r.Resource != null)
            {
                ProjIO.Resource res = proj.GetResourceByUID(r.Resource.Uid);
                if (res != null)
                {
                    projIOassign.Resource = res;
                }
                else if (r.Resource != null)
                {
                    projIOassign.Resource = ConvertResourcetoProjIoResource(r.Resource);

                }
            }

            projIOassign.ResponsePending = r.ResponsePending;
            if (r.Sv > 0)
            {
                projIOassign.SV = (float)r.Sv;
            }
            if (r.Start > DateTime.MinValue)
            {
                projIOassign.Start = r.Start;

            }
            // StartVariance is compared with DateTime.MinValue here, and only its Minutes
            // component (0 to 59) is stored. A value at 14:37 stores 37.
            if (r.StartVariance > DateTime.MinValue)
            {
                projIOassign.StartVariance = r.StartVariance.Minutes;
            }
            if (r.Finish > DateTime.MinValue)
            {
                projIOassign.Finish = r.Finish;
            }
            // r.Task is read without a null check, so every assignment passed in must have a task.
            projIOassign.Task = proj.GetTaskByUID(r.Task.Uid);

            if (r.Task.Uid > 0)
            {
                projIOassign.TaskUID = r.Task.Uid;
            }
            // Every timephased entry of the assignment gets the assignment's own UID (r.Uid), not
            // the UID of the source entry.
            projIOassign.TimephasedData = ConvertTimePhasedWorkProjIoTimePhasedWork(r.TimephasedData, r.Uid);
            if (r.Uid > 0)
            {
                projIOassign.UID = r.Uid;
            }
            if (r.Units > 0)
            {
                projIOassign.Units = (float)r.Units;
            }
            projIOassign.UpdateNeeded = r.UpdateNeeded;
            if (r.Vac > 0)
            {
                projIOassign.VAC = (float)r.Vac;
            }
            projIOassign.Work = r.Work;
            // The if/else chain maps each named contour one to one. A contour outside this list
            // leaves WorkContour at its initial value.
            if (r.WorkContour == WorkContourType.Back_Loaded)
            {
                projIOassign.WorkContour = ProjIO.AssignmentWorkContour.Back_Loaded;
            }
            else if (r.WorkContour == WorkContourType.Bell)
            {
                projIOassign.WorkContour = ProjIO.AssignmentWorkContour.Bell;
            }
            else if (r.WorkContour == WorkContourType.Contoured)
            {
                projIOassign.WorkContour = ProjIO.AssignmentWorkContour.Contoured;
            }
            else if (r.WorkContour == WorkContourType.Double_Peak)
            {
                projIOassign.WorkContour = ProjIO.AssignmentWorkContour.Double_Peak;
            }
            else if (r.WorkContour == WorkContourType.Early_Peak)
            {
                projIOassign.WorkContour = ProjIO.AssignmentWorkContour.Early_Peak;
            }
            else if (r.WorkContour == WorkContourType.Flat)
            {
                projIOassign.WorkContour = ProjIO.AssignmentWorkContour.Flat;
            }
            else if (r.WorkContour == WorkContourType.Front_Loaded)
            {
                projIOassign.WorkContour = ProjIO.AssignmentWorkContour.Front_Loaded;
            }
            else if (r.WorkContour == WorkContourType.Late_Peak)
            {
                projIOassign.WorkContour = ProjIO.AssignmentWorkContour.Late_Peak;
            }
            else if (r.WorkContour == WorkContourType.Turtle)
            {
                projIOassign.WorkContour = ProjIO.AssignmentWorkContour.Turtle;
            }
            if (r.WorkVariance > 0)
            {
                projIOassign.WorkVariance = (float)r.WorkVariance;
            }
            return projIOassign;
        }

        /// <summary>
        /// Copies the calendar name and UID, then adds one ProjIO.WeekDay per source day in source
        /// order. Convert does not call this method.
        /// </summary>
        public static ProjIO.Calendar ConvertCalendartoProjIOCalendar(Aspose.Tasks.Calendar c)
        {
            ProjIO.Calendar cal = new ProjIO.Calendar();
            cal.Name = c.Name;
            cal.UID = c.Uid;
            foreach (Aspose.Tasks.WeekDay d in c.Days)
            {
                ProjIO.WeekDay day = new ProjIO.WeekDay();
                // This range test relies on Monday through Friday having consecutive enum values.
                // Days outside that range are added with their DayType left at its initial value.
                if (d.DayType >= Aspose.Tasks.DayType.Monday && d.DayType <= Aspose.Tasks.DayType.Friday)
                {
                    day.DayType = ProjIO.DayType.WorkingDay;
                }
                cal.WeekDays.Add(day);
            }
            foreach (Aspose.Tasks.WorkWeek w in c.WorkWeeks)
            {
                ProjIO.WorkWeek week = new ProjIO.WorkWeek();

            }
            return cal;
        }

        /// <summary>
        /// Copies baseline values without the positive-value guards used for resources. Only the
        /// timephased list is null-checked before it is walked.
        /// </summary>
        public static ProjIO.TaskBaseline ConvertBaselinetoProjIOBaseline(Aspose.Tasks.TaskBaseline b)
        {
            ProjIO.TaskBaseline tb = new ProjIO.TaskBaseline();
            tb.BCWP = (float)b.Bcwp;
            tb.BCWS = (float)b.Bcws;
            tb.Cost = b.Cost;
            tb.Duration = b.Duration;
            tb.DurationFormat = ConvertDurationFormat(b.DurationFormat);
            tb.EstimatedDuration = b.EstimatedDuration;
            tb.Finish = b.Finish;
            tb.FixedCost = (float)b.FixedCost;
            tb.Interim = b.Interim;
            // BaselineNumber is cast to int to fill Number.
            tb.Number = (int)b.BaselineNumber;
            tb.Start = b.Start;
            if (b.TimephasedData != null)
            {
                for (int i = 0; i < b.TimephasedData.Count; i++)
                {
                    tb.TimephasedData.Add(ConvertTimephasedDatatoProjIOTimephasedDataType(b.TimephasedData[i]));
                }
            }
            tb.Work = b.Work;
            return tb;
        }
        public static ProjIO.ExtendedAttributesBase ConvertExtendedAttribtoProjIOExtendedAttribBase(Aspose.Tasks.ExtendedAttribute e)
        {
            // Copies the field ID, value and value GUID as they are. Only the duration format is
            // translated, through ConvertDurationFormat.
            ProjIO.ExtendedAttributesBase eb = new ExtendedAttributesBase();
            eb.FieldID = e.FieldId;
            eb.Value = e.Value;
            eb.ValueGUID = e.ValueGuid;
            eb.DurationFormat = ConvertDurationFormat(e.DurationFormat);
            return eb;
        }

        /// <summary>
        /// Converts one timephased entry and keeps its own UID. Duration is derived from the
        /// endpoints: an entry from 08:00 to 12:00 gets a Duration of 4 hours.
        /// </summary>
        public static ProjIO.TimephasedDataType ConvertTimephasedDatatoProjIOTimephasedDataType(Aspose.Tasks.TimephasedData t)
        {
            ProjIO.TimephasedDataType td = new ProjIO.TimephasedDataType();
            td.Duration = t.Finish - t.Start;
            td.Finish = t.Finish;
            td.Start = t.Start;
            td.UID = t.Uid;
            td.Unit = ConvertTimeUnitTypeProjIOTimephasedDataTypeUnit(t.Unit);
            td.Value = t.Value;
            td.Type = t.TimephasedDataType;

            return td;
        }

        public static ProjIO.OutlineCodeBase ConvertOutlineCodetoProjIOOutlineCodeBase(Aspose.Tasks.OutlineCode o)
        {
            ProjIO.OutlineCodeBase ob = new ProjIO.OutlineCodeBase();
            ob.FieldID = o.FieldId;
            ob.ValueGUID = o.ValueGuid;
            // ValueId is stored in its string form, because the ProjIO field holds text.
            ob.ValueID = o.ValueId.ToString();

            return ob;
        }

        /// <summary>
        /// Copies every rate field directly, including the format values, with no translation or
        /// guards.
        /// </summary>
        public static ProjIO.ResourceRate ConvertRateToProjIOResourceRate(Aspose.Tasks.Rate r)
        {
            ProjIO.ResourceRate rr = new ProjIO.ResourceRate();
            rr.CostPerUse = r.CostPerUse;
            rr.OvertimeRate = r.OvertimeRate;
            rr.OvertimeRateFormat = r.OvertimeRateFormat;
            rr.RateTable = r.RateTable;
            rr.RatesFrom = r.RatesFrom;
            rr.RatesTo = r.RatesTo;
            rr.StandardRate = r.StandardRate;
            rr.StandardRateFormat = r.StandardRateFormat;
            return rr;
        }

        /// <summary>
        /// Starts from Hour, so any unit without a case, such as the elapsed or estimated units
        /// except NullEstimated, comes back as Hour.
        /// </summary>
        public static ProjIO.TimephasedDataTypeUnit ConvertTimeUnitTypeProjIOTimephasedDataTypeUnit(TimeUnitType t)
        {
            ProjIO.TimephasedDataTypeUnit unit = ProjIO.TimephasedDataTypeUnit.Hour;

            switch (t)
            {
                case TimeUnitType.Day:
                    unit = ProjIO.TimephasedDataTypeUnit.Day;
                    break;
                case TimeUnitType.Hour:
                    unit = ProjIO.TimephasedDataTypeUnit.Hour;
                    break;
                case TimeUnitType.Minute:
                    unit = ProjIO.TimephasedDataTypeUnit.Minute;
                    break;
                case TimeUnitType.Month:
                    unit = ProjIO.TimephasedDataTypeUnit.Month;
                    break;
                case TimeUnitType.Week:
                    unit = ProjIO.TimephasedDataTypeUnit.Week;
                    break;
                // NullEstimated is the one source value mapped to EMaterialUnits.
                case TimeUnitType.NullEstimated:
                    unit = ProjIO.TimephasedDataTypeUnit.EMaterialUnits;
                    break;
            }

            return unit;

        }

        /// <summary>
        /// Maps each time unit to the DurationFormat member of the same meaning. Undefined is both
        /// the first case and the fallback for any value not listed.
        /// </summary>
        public static DurationFormat ConvertDurationFormat(TimeUnitType t)
        {
            DurationFormat dF = DurationFormat.Undefined;
            switch (t)
            {
                case TimeUnitType.Undefined:
                    dF = DurationFormat.Undefined;
                    break;
                case TimeUnitType.Minute:
                    dF = DurationFormat.Minute;
                    break;
                case TimeUnitType.ElapsedMinute:
                    dF = DurationFormat.Elapsed_Minute;
                    break;
                case TimeUnitType.Hour:
                    dF = DurationFormat.Hour;
                    break;
                case TimeUnitType.ElapsedHour:
                    dF = DurationFormat.Elapsed_Hour;
                    break;
                case TimeUnitType.Day:
                    dF = DurationFormat.Day;
                    break;
                case TimeUnitType.ElapsedDay:
                    dF = DurationFormat.Elapsed_Day;
                    break;
                case TimeUnitType.Week:
                    dF = DurationFormat.Week;
                    break;
                case TimeUnitType.ElapsedWeek:
                    dF = DurationFormat.Elapsed_Week;
                    break;
                case TimeUnitType.Month:
                    dF = DurationFormat.Month;
                    break;
                case TimeUnitType.ElapsedMonth:
                    dF = DurationFormat.Elapsed_Month;
                    break;
                case TimeUnitType.Percent:
                    dF = DurationFormat.Percent;
                    break;
                case TimeUnitType.ElapsedPercent:
                    dF = DurationFormat.Elapsed_Percent;
                    break;
                case TimeUnitType.Null:
                    dF = DurationFormat.Null;
                    break;
                // The target member is spelled Mintue_Estimated in the DurationFormat enum, and
                // the name must match it.
                case TimeUnitType.MinuteEstimated:
                    dF = DurationFormat.Mintue_Estimated;
                    break;
                case TimeUnitType.ElapsedMinuteEstimated:
                    dF = DurationFormat.Elapsed_Minutes_Estimated;
                    break;
                case TimeUnitType.HourEstimated:
                    dF = DurationFormat.Hours_Estimated;
                    break;
                case TimeUnitType.ElapsedHourEstimated:
                    dF = DurationFormat.Elapsed_Hours_Estimated;
                    break;
                case TimeUnitType.DayEstimated:
                    dF = DurationFormat.Days_Estimated;
                    break;
                case TimeUnitType.ElapsedDayEstimated:
                    dF = DurationFormat.Elapsed_Days_Estimated;
                    break;
                case TimeUnitType.WeekEstimated:
                    dF = DurationFormat.Weeks_Estimated;
                    break;
                case TimeUnitType.ElapsedWeekEstimated:
                    dF = DurationFormat.Elapsed_Weeks_Estimated;
                    break;
                case TimeUnitType.MonthEstimated:
                    dF = DurationFormat.Months_Estimated;
                    break;
                case TimeUnitType.ElapsedMonthEstimated:
                    dF = DurationFormat.Elapsed_Months_Estimated;
                    break;
                case TimeUnitType.PercentEstimated:
                    dF = DurationFormat.Percent_Estimated;
                    break;
                case TimeUnitType.ElapsedPercentEstimated:
                    dF = DurationFormat.Elapsed_Percent_Estimated;
                    break;
                case TimeUnitType.NullEstimated:
                    dF = DurationFormat.Null_Estimated;
                    break;
            }
            return dF;
        }

        /// <summary>
        /// Converts a whole list in order and stamps every entry with the uid passed in, which
        /// ConvertAssigntoProjIoAssign supplies as the assignment UID. A null ltdw makes the
        /// foreach throw NullReferenceException, while an empty list returns an empty list.
        /// </summary>
        public static List<ProjIO.TimephasedDataType> ConvertTimePhasedWorkProjIoTimePhasedWork(List<Aspose.Tasks.TimephasedData> ltdw, int uid)
        {
            List<ProjIO.TimephasedDataType> ltd = new List<ProjIO.TimephasedDataType>();
            foreach (Aspose.Tasks.TimephasedData tdw in ltdw)
            {
                ProjIO.TimephasedDataType td = new ProjIO.TimephasedDataType();
                td.Finish = tdw.Finish;
                td.Start = tdw.Start;
                td.Unit = ConvertTimeUnitTypeProjIOTimephasedDataTypeUnit(tdw.Unit);
                td.Type = tdw.TimephasedDataType;
                td.UID = uid;
                // Duration is computed from Finish minus Start, the same way as in the
                // single-entry converter.
                td.Duration = tdw.Finish - tdw.Start;
                td.Value = tdw.Value;
                ltd.Add(td);
            }
            return ltd;

        }

        /// <summary>
        /// Resolves both ends of the link against tasks already converted into proj. The link is
        /// stored only by attaching it to the successor's PredecessorLink, so the returned object
        /// is a second reference to it.
        /// </summary>
        public static ProjIO.TaskLink ConvertTaskLinktoProjIoTaskLink(Aspose.Tasks.TaskLink Link, ProjIO.Project proj)
        {
            ProjIO.TaskLink projIOTaskLink = new ProjIO.TaskLink();

            ProjIO.Task Succ = proj.GetTaskByUID(Link.SuccTask.Uid);
            // Neither lookup result is null-checked. Pred.ID and Succ.PredecessorLink are read
            // below, so both tasks must exist in proj.
            ProjIO.Task Pred = proj.GetTaskByUID(Link.PredTask.Uid);

            projIOTaskLink.Predecessor = Pred;
            projIOTaskLink.Successor = Succ;
            // PredecessorUID is filled from the predecessor's ID property, not from its UID.
            projIOTaskLink.PredecessorUID = Pred.ID;

            // Set the link type
            if (Link.LinkType == Aspose.Tasks.TaskLinkType.FS)
            {
                projIOTaskLink.Type = ProjIO.TaskLinkType.FS;
            }
            else if (Link.LinkType == Aspose.Tasks.TaskLinkType.FF)
            {
                projIOTaskLink.Type = ProjIO.TaskLinkType.FF;
            }
            else if (Link.LinkType == Aspose.Tasks.TaskLinkType.SF)
            {
                projIOTaskLink.Type = ProjIO.TaskLinkType.SF;
            }
            else if (Link.LinkType == Aspose.Tasks.TaskLinkType.SS)
            {
                projIOTaskLink.Type = ProjIO.TaskLinkType.SS;
            }
            // The lag value is copied unchanged, and its format goes through
            // ConvertDurationFormat.
            projIOTaskLink.LinkLag = Link.LinkLag;
            projIOTaskLink.LagFormat = ConvertDurationFormat(Link.LagFormat);
            // add link to successor
            Succ.PredecessorLink.Add(projIOTaskLink);
            return projIOTaskLink;
        }

        /// <summary>
        /// Converts one task and then calls itself for every child. The result is a full copy of
        /// the subtree, and the recursion depth equals the depth of the outline. Unlike the
        /// resource path, most cost and date values are copied without guards.
        /// </summary>
        public static ProjIO.Task ConvertATasktoProjIoTask(Aspose.Tasks.Task t)
        {
            try
            {

                ProjIO.Task projIoTask = new ProjIO.Task();

                projIoTask.ACWP = (float)t.Acwp;
                projIoTask.ActualCost = t.ActualCost;
                projIoTask.ActualDuration = t.ActualDuration;
                projIoTask.ActualFinish = t.ActualFinish;
                projIoTask.ActualOvertimeCost = t.ActualOvertimeCost;
                projIoTask.ActualOvertimeWork = t.ActualOvertimeWork;
                projIoTask.ActualStart = t.ActualStart;
                projIoTask.ActualWork = t.ActualWork;

                projIoTask.BCWP = (float)t.Bcwp;
                projIoTask.BCWS = (float)t.Bcws;
                // Each baseline is converted separately and appended in source order.
                for (int i = 0; i < t.Baseline.Count; i++)
                {
                    projIoTask.Baseline.Add(ConvertBaselinetoProjIOBaseline(t.Baseline[i]));
                }
                // CalendarUID is set only when a calendar is attached. Otherwise it keeps its
                // initial value.
                if (t.Calendar != null)
                {
                    projIoTask.CalendarUID = t.Calendar.Uid;
                }
                projIoTask.CV = (float)t.Cv;
                projIoTask.Contact = t.Contact;
                projIoTask.Cost = t.Cost;
                projIoTask.CreateDate = t.CreateDate;

                for (int i = 0; i < t.ExtendedAttribute.Count; i++)
                {
                    projIoTask.ExtendedAttribute.Add(ConvertExtendedAttribtoProjIOExtendedAttribBase(t.ExtendedAttribute[i]));
                }
                projIoTask.Deadline = t.Deadline;
                projIoTask.DurationFormat = ConvertDurationFormat(t.DurationFormat);
                TimeSpan d = t.Duration;
                projIoTask.DurationImport = new TimeSpan(d.Ticks * 3);
                projIoTask.EarlyFinish = t.EarlyFinish;
                projIoTask.EarlyStart = t.EarlyStart;
                // Only 0 and 1 are mapped, to Percent_Complete and PercentWork. Any other value
                // leaves EarnedValueMethod unchanged.
                if (t.EarnedValueMethod == 0)
                {
                    projIoTask.EarnedValueMethod = ProjIO.EarnedValueMethod.Percent_Complete;
                }
                if (t.EarnedValueMethod == 1)
                {
                    projIoTask.EarnedValueMethod = ProjIO.EarnedValueMethod.PercentWork;
                }

                projIoTask.IsCritical = t.IsCritical;
                projIoTask.IsActive = t.IsActive;
                projIoTask.IsEffortDriven = t.IsEffortDriven;
                projIoTask.IsEstimated = t.IsEstimated;
                projIoTask.IsExternalTask = t.IsExternalTask;
                projIoTask.ExternalTaskProject = t.ExternalTaskProject;
                projIoTask.IsMilestone = t.IsMilestone;
                // Finish and Start are written through the FinishImport and StartImport properties
                // rather than Finish and Start directly.
                projIoTask.FinishImport = t.Finish;
                projIoTask.FinishSlack = t.FinishSlack;
                // FinishString is written only for non-null text, so a missing value keeps the
                // target's current string.
                if (t.FinishText != null)
                {
                  projIoTask.FinishString= t.FinishText;
                }
                projIoTask.FinishVariance = t.FinishVariance;
                projIoTask.FixedCost = (decimal)t.FixedCost;
                // Prorated, Start and End are each mapped. Any other accrual type leaves
                // FixedCostAccrual unchanged.
                if (t.FixedCostAccrual == CostAccrualType.Prorated)
                {
                    projIoTask.FixedCostAccrual = ProjIO.TaskFixedCostAccrual.Prorated;
                }
                if (t.FixedCostAccrual == CostAccrualType.Start)
                {
                    projIoTask.FixedCostAccrual = ProjIO.TaskFixedCostAccrual.Start;
                }
                if (t.FixedCostAccrual == CostAccrualType.End)
                {
                    projIoTask.FixedCostAccrual = ProjIO.TaskFixedCostAccrual.End;
                }

                projIoTask.FreeSlack = t.FreeSlack;
                projIoTask.HideBar = t.HideBar;
                projIoTask.Hyperlink = t.Hyperlink;
                projIoTask.HyperlinkAddress = t.HyperlinkAddress;
                projIoTask.HyperlinkSubAddress = t.HyperlinkSubAddress;
                projIoTask.ID = t.Id;
                projIoTask.LateFinish = t.LateFinish;
                projIoTask.LateStart = t.LateStart;
                projIoTask.LevelAssignments = t.IsLevelAssignments;
                projIoTask.LevelingCanSplit = t.CanLevelingSplit;
                projIoTask.LevelingDelay = t.LevelingDelay;
                // Only a Day leveling-delay unit is mapped, to Estimated_Day. Every other unit
                // leaves LevelingDelayFormat as it is.
                if (t.LevelingDelayFromat == TimeUnitType.Day)
                {
                    projIoTask.LevelingDelayFormat = ProjIO.DelayFormat.Estimated_Day;
                }
                projIoTask.IsManual = t.IsManual;
                // ManualDuration is stored as the string form of the source value.
                projIoTask.ManualDuration = t.ManualDuration.ToString();
                projIoTask.Name = t.Name;
                projIoTask.Notes = t.NotesText;
                for (int i = 0; i < t.OutlineCode.Count; i++)
                {
                    projIoTask.OutlineCode.Add(ConvertOutlineCodetoProjIOOutlineCodeBase(t.OutlineCode[i]));
                }
                projIoTask.OutlineLevel = t.OutlineLevel;
                projIoTask.OutlineNumber = t.OutlineNumber;
                projIoTask.OvertimeCost = t.OvertimeCost;
                projIoTask.OvertimeWork = t.OvertimeWork;
                projIoTask.PercentComplete = t.PercentComplete;
                projIoTask.PercentWorkComplete = t.PercentWorkComplete;
                projIoTask.PhysicalPercentComplete = t.PhysicalPercentComplete;
                projIoTask.PreLeveledFinish = t.PreLeveledFinish;
                projIoTask.PreLeveledStart = t.PreLeveledStart;
                projIoTask.Priority = t.Priority;
                projIoTask.IsRecurring = t.IsRecurring;
                projIoTask.RegularWork = t.RegularWork;
                projIoTask.RemainingCost = t.RemainingCost;
                projIoTask.RemainingDuration = t.RemainingDuration;
                projIoTask.RemainingOvertimeCost = t.RemainingOvertimeCost;
                projIoTask.RemainingOvertimeWork = t.RemainingOvertimeWork;
                projIoTask.RemainingWork = t.RemainingWork;
                projIoTask.Resume = t.Resume;
                projIoTask.StartImport = t.Start;
                // This compares the task's Start and Finish after the import setters have run. If
                // Start is later, Finish is moved to one day after Start, as in the project-level
                // check in Convert.
                if (projIoTask.Start > projIoTask.Finish)
                {
                    projIoTask.Finish = projIoTask.Start.AddDays(1.0);
                }
                projIoTask.StartSlack = t.StartSlack;
                projIoTask.StartVariance = t.StartVariance;
                projIoTask.Stop = t.Stop;
                projIoTask.SubprojectName = t.SubprojectName;
                projIoTask.TotalSlack = t.TotalSlack;
                // UID is copied as is. Link and assignment lookups later find this task by this
                // value.
                projIoTask.UID = t.Uid;
                for (int i = 0; i < t.TimephasedData.Count; i++)
                {
                    projIoTask.TimephasedData.Add(ConvertTimephasedDatatoProjIOTimephasedDataType(t.TimephasedData[i]));
                }
                projIoTask.WBS = t.Wbs;
                projIoTask.WBSLevel = t.WbsLevel;
                projIoTask.Work = t.Work;
                projIoTask.WorkVariance = (float)t.WorkVariance;

                // The recursive call builds each child's full subtree before the next sibling is
                // converted, so child order follows the source order.
                for (int i = 0; i < t.Children.Count; i++)
                {
                    projIoTask.Children.Add(ConvertATasktoProjIoTask(t.Children[i]));
                }

                return projIoTask;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Formats a span as "PT&lt;hours&gt;H&lt;minutes&gt;M&lt;seconds&gt;S". Hours are the
        /// truncated total, so whole days fold into hours, and milliseconds are dropped. For
        /// example, 1 day 2 h 5 min 3 s gives "PT26H5M3S".
        /// </summary>
        public static string TimeSpanDurationToString(TimeSpan duration)
        {
            return "PT" + (int)duration.TotalHours + "H" + duration.Minutes + "M" + duration.Seconds + "S";
        }
      
        /// <summary>
        /// The input is read as milliseconds. A value of 90000 gives a TimeSpan of 1 minute 30
        /// seconds.
        /// </summary>
        public static TimeSpan TimeSpanFromMPXduration(double time)
        {
            return TimeSpan.FromMilliseconds(time);
        }
    }
}
