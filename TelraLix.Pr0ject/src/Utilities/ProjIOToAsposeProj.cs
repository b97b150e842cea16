/*
 * Copies a ProjIO project model into an Aspose.Tasks project document, either building tasks fresh
 * or, with keepOriginals, updating the items it finds by Uid. Convert drives the process. It sets
 * the root task from the model's root summary task, then places each model task into the tree with
 * PlaceTask before ConvertTasktoAsposeTaskSectional fills it and recurses into its children. After
 * that it prunes stale tasks with RemoveOldAsposeTasks, rebuilds resources, assignments and task
 * links, and copies the project-wide properties. Assignments and links look tasks and resources up
 * by Uid in the document, so they are converted only after the task tree and the resource list
 * exist. ConvertTasksOnly and ConvertTasktoAsposeTask form a separate path that copies the full
 * set of task fields without moving or removing existing tasks, while the remaining helpers map
 * ProjIO enums, baselines, rates and timephased records onto their Aspose.Tasks counterparts.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using Aspose.Tasks.Saving;
using System.Windows.Controls;

namespace TelraLix.Pr0ject.Utilities
{
    /// <summary>
    /// Copies a ProjIO project model into an Aspose.Tasks project. It either updates matching items
    /// by Uid or adds new ones.
    /// </summary>
    class ProjIOToAsposeProj
    {
        /// <summary>
        /// Fills the given document from the model and returns the same instance. With
        /// keepOriginals, tasks, resources and assignments are matched by Uid and updated, each task
        /// placed where the model's tree holds it, and items missing from the model are removed.
        /// </summary>
        public static Aspose.Tasks.Project Convert(ProjIO.Project projectFile, Aspose.Tasks.Project project, bool keepOriginals)
        {
            #region Project Properties
            // Schedule-from-start, manual new tasks and a day duration format are forced whatever
            // the model holds. The day format is set again further down among the project values.
            project.IsScheduleFromStart = true;
            project.NewTasksAreManual = true;
            project.DurationFormat = Aspose.Tasks.TimeUnitType.Day;
            #endregion

            #region Task Values
            // The document's root task takes its values from the model's root summary task
            // (RootTask.RootTask), while the model's RootTask.Children supply the top-level tasks
            // below it. Manual and early dates mirror the model's Start and Finish. LateStart also
            // takes Start, while LateFinish comes from the model's own LateFinish.
            project.RootTask.Duration = projectFile.RootTask.RootTask.Duration;
            project.RootTask.ManualDuration = projectFile.RootTask.RootTask.Duration;
            project.RootTask.Cost = projectFile.RootTask.RootTask.Cost;
            project.RootTask.PercentComplete = projectFile.RootTask.RootTask.PercentComplete;
            project.RootTask.Start = projectFile.RootTask.RootTask.Start;
            project.RootTask.Finish = projectFile.RootTask.RootTask.Finish;
            project.RootTask.ManualStart = projectFile.RootTask.RootTask.Start;
            project.RootTask.ManualFinish = projectFile.RootTask.RootTask.Finish;
            project.RootTask.EarlyStart = projectFile.RootTask.RootTask.Start;
            project.RootTask.EarlyFinish = projectFile.RootTask.RootTask.Finish;
            project.RootTask.LateFinish = projectFile.RootTask.RootTask.LateFinish;
            project.RootTask.LateStart = projectFile.RootTask.RootTask.Start;

            #region Main Tasks (Children + Subchildren)

            // The loop index is the position each top-level task gets under the root, so the
            // document's order follows the model's child list. A model with three top-level
            // children places them at indices 0, 1 and 2, and any other children already under the
            // root end up after them.
            for (int i = 0; i < projectFile.RootTask.Children.Count; i++)
            {
                Aspose.Tasks.Task t = new Aspose.Tasks.Task();
                // With keepOriginals false, every top-level task is built fresh. Any tasks already
                // in the document stay until the cleanup pass removes those whose Uid is absent
                // from the model.
                if (keepOriginals)
                {
                    // GetTaskByUid searches the whole document, so a task that sat deeper in the
                    // tree is found here and moved up under the root by PlaceTask. A null result
                    // falls through to a new task below.
                    t = project.GetTaskByUid(projectFile.RootTask.Children[i].UID);
                }
                else
                {
                    t = null;
                }
                // A missing Uid and keepOriginals being false both end here with a new, empty
                // task, which is filled by the sectional converter after it is placed.
                if (t == null)
                {
                    t = new Aspose.Tasks.Task();
                }
                // The task is placed at the model's position before its children are converted,
                // so a child is always looked up in a tree that the root still holds. Every
                // section flag is false and convertChildren is true. Only the always-applied block
                // at the end of the sectional converter runs, and it recurses through all
                // descendants.
                PlaceTask(project.RootTask, t, i);
                ConvertTasktoAsposeTaskSectional(projectFile.RootTask.Children[i], project, t, false, false, false, false, false, false, false, false, false, false, true);
            }


            // The prune runs only after every model task has been placed, so each surviving task
            // is already at its model position when stale ones are dropped. A root child whose Uid
            // the model does not know is removed together with its whole subtree. A known child
            // has its own descendants pruned recursively.
            if (keepOriginals)
            {
                for (int i = 0; i < project.RootTask.Children.Count; i++)
                {
                    ProjIO.Task modelTask = projectFile.GetTaskByUID(project.RootTask.Children[i].Uid);
                    if (modelTask == null)
                    {
                        project.RootTask.Children.Remove(project.RootTask.Children[i]);
                        // The index is stepped back because Remove shifts every following child
                        // down one slot, and without this the next child would be skipped. For
                        // example, removing index 2 of five children moves the old index 3 into
                        // slot 2, which the next pass then checks.
                        i--;
                        continue;
                    }
                    RemoveOldAsposeTasks(project.RootTask.Children[i], projectFile);
                }
            }
            #endregion


            #endregion

            #region Project Values
            project.Author = projectFile.Author;
            project.Autolink = projectFile.Autolink;
            // A null model calendar leaves the document's calendar as it was. Otherwise the
            // calendar is replaced by a new one that carries the model calendar's name and Uid.
            if (projectFile.Calendar != null)
            {
                project.Calendar = ConvertCalendartoAsposeCalendar(projectFile.Calendar);
            }

            #region Resources
            // The resource list is rebuilt in model order and assigned as a whole after the loop.
            // With keepOriginals, a document resource without a model counterpart is therefore
            // dropped, and a matched one is updated in place before it is put into the new list.
            List<Aspose.Tasks.Resource> ResList = new List<Aspose.Tasks.Resource>();
            foreach (ProjIO.Resource r in projectFile.Resources)
            {
                Aspose.Tasks.Resource res = new Aspose.Tasks.Resource();
                if (keepOriginals)
                {
                    // When no resource has this Uid, the result is null, and
                    // ConvertResourcetoAsposeResource then creates a new resource.
                    res = project.GetResourceByUid(r.UID);
                }
                ResList.Add(ConvertResourcetoAsposeResource(r, res));
                // This runs once per model resource, each time on the document's current resource
                // collection, which is replaced only after the loop ends.
                project.CalcResourceIds();
            }//end foreach
            project.Resources = ResList;
            #endregion


            #region Assignments
            // Assignments are converted after the resource list is in place, because
            // ConvertAssigntoAsposeAssign looks up resources and tasks by Uid in the document.
            for (int r = 0; r < projectFile.Assignments.Count; r++)
            {
                Aspose.Tasks.ResourceAssignment ra = new Aspose.Tasks.ResourceAssignment();
                if (keepOriginals)
                {
                    ra = project.GetResourceAssignmentByUid(projectFile.Assignments[r].UID);
                }
                // The single & evaluates both sides, and for bools its result is the same as &&.
                // An existing match is updated where it sits in the collection. Every other case
                // appends a newly converted assignment.
                if ((ra != null) & (keepOriginals))
                {
                    // doMinimum is true in both branches. Only dates, cost, work, percent, rate
                    // scale, resource, task, UID, timephased data and contour are copied.
                    ConvertAssigntoAsposeAssign(projectFile.Assignments[r], ra, project,true);
                }
                else
                {
                    // Here ra is null only when keepOriginals was on and no assignment had this
                    // Uid, so the ?? supplies a fresh instance.
                    project.ResourceAssignments.Add(ConvertAssigntoAsposeAssign(projectFile.Assignments[r], ra ?? new Aspose.Tasks.ResourceAssignment(), project, true));
                }
            }

            if (keepOriginals)
            {
                // Every document assignment whose Uid the model does not hold is removed. This
                // includes matched ones whose Uid changed during the update above.
                for (int i = 0; i < project.ResourceAssignments.Count; i++)
                {
                    ProjIO.Assignment modelAssignment = projectFile.GetAssignmentByUID(project.ResourceAssignments[i].Uid);
                    if (modelAssignment == null)
                    {
                        project.ResourceAssignments.Remove(project.ResourceAssignments[i]);
                        // The index is stepped back because removal shifts the following
                        // assignments down by one, so the one now in this slot is still checked.
                        i--;
                    }
                }
            }
            #endregion


            #region Task Links

            // All document links are cleared and rebuilt from the model's predecessor lists, so a
            // link removed from the model disappears and repeated conversions add no duplicates.
            // This runs after the task tree is complete because each link finds its tasks in the
            // document.
            project.TaskLinks.Clear();
            for (int i = 0; i < projectFile.RootTask.Children.Count; i++)
            {
                // Each call walks one top-level model task and all of its descendants, so every
                // model task's predecessor links are visited.
                ConvertTaskLinksLoop(projectFile.RootTask.Children[i], project);
            }
            #endregion

            project.Category = projectFile.Category;
            // Creation, current and last-saved dates are stamped with today's date and are not
            // copied from the model.
            project.CreationDate = DateTime.Today;
            project.CurrentDate = DateTime.Today;

            project.DaysPerMonth = projectFile.DaysPerMonth;
            // The model's default rates are narrowed to float for the Aspose properties.
            project.DefaultOvertimeRate = (float)projectFile.DefaultOvertimeRate;
            project.DefaultStandardRate = (float)projectFile.DefaultStandardRate;
            project.DurationFormat = Aspose.Tasks.TimeUnitType.Day;
            project.ExtendedCreationDate = projectFile.ExtendedCreationDate;

            #region Project Dates
            // The project span comes from the document's root task, which was set from the model's
            // root summary task at the start of this method.
            project.FinishDate = project.RootTask.Finish;
            project.StartDate = project.RootTask.Start;
            #endregion

            project.FiscalYearStart = projectFile.FiscalYearStart;
            project.HonorConstraints = projectFile.HonorConstraints;
            project.IsInsertedProjectsLikeSummary = projectFile.InsertedProjectsLikeSummary;
            project.LastSaved = DateTime.Today;
            project.Manager = projectFile.Manager;
            project.MicrosoftProjectServerURL = projectFile.MicrosoftProjectServerURL;

            project.MinutesPerDay = projectFile.MinutesPerDay;
            project.MinutesPerWeek = projectFile.MinutesPerWeek;

            project.MoveCompletedEndsBack = projectFile.MoveCompletedEndsBack;
            project.MoveCompletedEndsForward = projectFile.MoveCompletedEndsForward;
            project.MoveRemainingStartsBack = projectFile.MoveRemainingStartsBack;
            project.MoveRemainingStartsForward = projectFile.MoveRemainingStartsForward;
            project.MultipleCriticalPaths = projectFile.MultipleCriticalPaths;
            project.Name = projectFile.Name;
            project.AreNewTasksEffortDriven = projectFile.NewTasksEffortDriven;
            project.AreNewTasksEstimated = projectFile.NewTasksEstimated;
            project.RemoveFileProperties = projectFile.RemoveFileProperties;
            project.Revision = projectFile.Revision;
            project.IsInsertedProjectsLikeSummary = projectFile.InsertedProjectsLikeSummary;
            project.CanSplitsInProgressTasks = projectFile.SplitsInProgressTasks;
            project.IsSpreadActualCost = projectFile.SpreadActualCost;
            project.IsSpreadPercentComplete = projectFile.SpreadPercentComplete;



            //Below code is to make sure Project Start Date never goes after Project Finish Date.
            if (project.StartDate > project.FinishDate)
            {
                // A start that lies one day after the finish ends up with a finish exactly one day
                // after that start, so the span becomes one day long.
                project.FinishDate= project.StartDate.AddDays(1);
            }

            project.StatusDate = projectFile.StatusDate;

            project.Subject = projectFile.Subject;
            project.Title = projectFile.Title;
            project.Uid = projectFile.UID;

            project.TaskUpdatesResource = projectFile.TaskUpdatesResource;

            #region Cleanup

            // This second pass runs whatever keepOriginals is. It drops null entries from the
            // root's child list and prunes stale descendants below each top-level task. Top-level
            // tasks themselves are not checked against the model here.
            for (int i = 0; i < project.RootTask.Children.Count; i++)
            {
                Aspose.Tasks.Task t = project.RootTask.Children[i];

                if (t == null)
                {
                    project.RootTask.Children.Remove(project.RootTask.Children[i]);
                    // The index is stepped back after each removal so the child that shifts into
                    // this slot is still examined.
                    i--;
                    continue;
                }
                RemoveOldAsposeTasks(project.RootTask.Children[i], projectFile);
            }
            #endregion


            #endregion

            // The same instance that was passed in is returned, now filled from the model.
            return project;
        }

        /// <summary>
        /// Updates or adds the model's top-level tasks with the full-field converter and its child
        /// recursion. Existing tasks are updated where they sit, and new top-level tasks are
        /// appended to the root. Nothing is removed, reordered, linked or assigned. Because
        /// GetTaskByUid searches the whole document, a top-level model task found deeper in the
        /// tree is updated there and is not moved.
        /// </summary>
        public static Aspose.Tasks.Project ConvertTasksOnly(ProjIO.Project projectFile, Aspose.Tasks.Project project)
        {

            for (int i = 0; i < projectFile.RootTask.Children.Count; i++)
            {
                Aspose.Tasks.Task t = project.GetTaskByUid(projectFile.RootTask.Children[i].UID);
                if (t == null)
                {
                    t = new Aspose.Tasks.Task();
                    // ConvertTasktoAsposeTask returns the same instance it fills, so t still
                    // refers to the new task when it is added to the root.
                    t = ConvertTasktoAsposeTask(projectFile.RootTask.Children[i], project, t, true);
                    project.RootTask.Children.Add(t);
                }
                else
                {
                    ConvertTasktoAsposeTask(projectFile.RootTask.Children[i], project, t, true);
                }
            }
            return project;
        }


        #region Class Conversion

        /// <summary>
        /// Fills res when it is given, or else a new resource, and returns it. Every listed field
        /// is overwritten from the model. Rates and timephased data are cleared and rebuilt, so
        /// entries that exist only in the document are lost.
        /// </summary>
        public static Aspose.Tasks.Resource ConvertResourcetoAsposeResource(ProjIO.Resource r, Aspose.Tasks.Resource res)
        {
            Aspose.Tasks.Resource resource;
            if (res != null)
            {
                resource = res;
            }
            else
            {
                resource = new Aspose.Tasks.Resource();
            }
            resource.Acwp = (float)r.ACWP;
            resource.AccrueAt = r.AccrueAt;
            resource.ActiveDirectoryGuid = r.ActiveDirectoryGUID;
            resource.ActualCost = r.ActualCost;
            resource.ActualOvertimeCost = r.ActualOvertimeCost;
            resource.ActualOvertimeWork = r.ActualOvertimeWork;
            resource.ActualWork = r.ActualWork;
            resource.AvailableFrom = r.AvailableFrom;
            resource.AvailableTo = r.AvailableTo;
            resource.Bcwp = (float)r.BCWP;
            resource.Bcws = (float)r.BCWS;
            // Any booking type other than Proposed maps to Committed, including values the model
            // may add later.
            if (r.BookingType == ProjIO.BookingType.Proposed)
            {
                resource.BookingType = Aspose.Tasks.BookingType.Proposed;
            }
            else
            {
                resource.BookingType = Aspose.Tasks.BookingType.Committed;
            }
            resource.Cv = (float)r.CV;
            resource.CanLevel = r.CanLevel;
            resource.Code = r.Code;
            resource.Cost = r.Cost;
            resource.CostPerUse = r.CostPerUse;
            resource.CostVariance = (float)r.CostVariance;
            resource.CreationDate = r.CreationDate;
            resource.EmailAddress = r.EmailAddress;
            resource.Finish = r.Finish;
            resource.Group = r.Group;
            resource.Hyperlink = r.Hyperlink;
            resource.HyperlinkAddress = r.HyperlinkAddress;
            resource.HyperlinkSubAddress = r.HyperlinkSubAddress;
            resource.IsGeneric = r.IsGeneric;
            resource.IsInactive = r.IsInactive;
            resource.IsEnterprise = r.IsEnterprise;
            resource.MaterialLabel = r.MaterialLabel;
            resource.MaxUnits = (float)r.MaxUnits;
            resource.NtAccount = r.NTAccount;
            resource.Name = r.Name;
            resource.NotesText = r.Notes;
            resource.OvertimeCost = r.OvertimeCost;
            resource.OvertimeRate = r.OvertimeRate;
            resource.OvertimeWork = r.OvertimeWork;
            resource.PeakUnits = (float)r.PeakUnits;
            resource.PercentWorkComplete = r.PercentWorkComplete;
            resource.Phonetics = r.Phonetics;
            // Rates are cleared first so that repeated conversions of the same resource do not
            // accumulate copies.
            resource.Rates.Clear();
            // The first model rate (index 0) is passed as the default and gets no date range,
            // while later rates carry their RatesFrom and RatesTo. A model resource with three
            // rates gives one default rate and two dated ones.
            for (int t = 0; t < r.Rates.Count; t++)
            {
                bool isDef = false;
                if (t == 0)
                { isDef = true; }
                else
                { isDef = false; }
                resource.Rates.Add(ConvertProjIOResourceRatetoRate(r.Rates[t], isDef));
            }
            resource.RegularWork = r.RegularWork;
            resource.RemainingCost = r.RemainingCost;
            resource.RemainingOvertimeCost = r.RemainingOvertimeCost;
            resource.RemainingOvertimeWork = r.RemainingOvertimeWork;
            resource.RemainingWork = r.RemainingWork;
            resource.Sv = (float)r.SV;
            resource.StandardRate = r.StandardRate;
            resource.Start = r.Start;

            // Timephased data is rebuilt from scratch and keeps each model record's own Uid, unit
            // and type.
            resource.TimephasedData.Clear();

            for (int t = 0; t < r.TimephasedData.Count; t++)
            {
                resource.TimephasedData.Add(ConvertProjIOTimephasedDataTypeToTimephasedData(r.TimephasedData[t]));
            }

            // Each type is tested on its own, and a model type outside Material, Work and Cost
            // leaves the resource's existing type unchanged.
            if (r.Type == ProjIO.ResourceType.Material)
            {
                resource.Type = Aspose.Tasks.ResourceType.Material;
            }
            if (r.Type == ProjIO.ResourceType.Work)
            {
                resource.Type = Aspose.Tasks.ResourceType.Work;
            }
            if (r.Type == ProjIO.ResourceType.Cost)
            {
                resource.Type = Aspose.Tasks.ResourceType.Cost;
            }
            resource.Uid = r.UID;
            resource.Work = r.Work;
            resource.WorkGroup = r.WorkGroup;
            resource.WorkVariance = (float)r.WorkVariance;
            return resource;
        }

        /// <summary>
        /// Fills the given assignment and returns the same instance, so the caller must pass a
        /// non-null one. With doMinimum false the full set of model fields is copied first. The
        /// block after it always runs and links the assignment to objects in the document. Resource
        /// and Task are looked up by Uid in proj, so both must already be in the document, and a
        /// Uid that is not found gives null.
        /// </summary>
        public static Aspose.Tasks.ResourceAssignment ConvertAssigntoAsposeAssign(ProjIO.Assignment r, Aspose.Tasks.ResourceAssignment assignment, Aspose.Tasks.Project proj, bool doMinimum)
        {
            if (!doMinimum)
            {
                assignment.Acwp = (float)r.ACWP;
                assignment.ActualCost = r.ActualCost;
                assignment.ActualFinish = r.ActualFinish;
                assignment.ActualOvertimeCost = r.ActualOvertimeCost;
                assignment.ActualOvertimeWork = r.ActualOvertimeWork;
                assignment.ActualStart = r.ActualStart;
                assignment.ActualWork = r.ActualWork;
                assignment.Bcwp = (float)r.BCWP;
                assignment.Bcws = (float)r.BCWS;
                assignment.BudgetCost = r.BudgetCost;
                assignment.BudgetWork = r.BudgetWork;
                assignment.Cv = (float)r.CV;
                assignment.CostVariance = (float)r.CostVariance;
                assignment.CreationDate = r.CreationDate;
                assignment.Hyperlink = r.Hyperlink;
                assignment.HyperlinkAddress = r.HyperlinkAddress;
                assignment.HyperlinkSubAddress = r.HyperlinkSubAddress;
                assignment.LevelingDelay = r.LevelingDelay;
                assignment.LevelingDelayFormat = ConvertDurationFormat(r.LevelingDelayFormat);
                assignment.LinkedFields = r.LinkedFields;
                assignment.Notes = r.Notes;
                assignment.OvertimeCost = r.OvertimeCost;
                assignment.OvertimeWork = r.OvertimeWork;
                assignment.RegularWork = r.RegularWork;
                assignment.RemainingCost = r.RemainingCost;
                assignment.RemainingOvertimeCost = r.RemainingOvertimeCost;
                assignment.RemainingOvertimeWork = r.RemainingOvertimeWork;
                assignment.RemainingWork = r.RemainingWork;
                assignment.ResponsePending = r.ResponsePending;
                assignment.Sv = (float)r.SV;
                assignment.StartVariance = r.StartVariance;
                assignment.Uid = r.TaskUID;
                assignment.Uid = r.UID;
                assignment.Units = (float)r.Units;
                assignment.UpdateNeeded = r.UpdateNeeded;
                assignment.Vac = (float)r.VAC;
                assignment.WorkVariance = (float)r.WorkVariance;
                assignment.Confirmed = r.Confirmed;
            }

            assignment.Finish = r.Finish;


            assignment.PercentWorkComplete = r.PercentWorkComplete;
            assignment.RateScale = (int)r.RateScale;
            // With no model resource, the assignment's Resource is left as it was: an existing
            // assignment keeps its old resource, and a new one gets none from here.
            if (r.Resource != null)
            {
                Aspose.Tasks.Resource res = proj.GetResourceByUid(r.Resource.UID);
                assignment.Resource = res;


            }


            assignment.Cost = r.Cost;
            assignment.Start = r.Start;
            // The task is found by the model's TaskUID, which only works after the task tree has
            // been converted.
            assignment.Task = proj.GetTaskByUid(r.TaskUID);
            // The UID is always copied: with keepOriginals, an assignment without it is dropped.
            assignment.Uid = r.UID;
            // The timephased list is replaced on every call. Each record gets the assignment's UID
            // and a Day unit, whatever unit the model record carried.
            assignment.TimephasedData = ConvertTimePhasedWorkAsposeTimePhasedWork(r.TimephasedData, r.UID);



            assignment.Work = r.Work;


            #region WorkContour
            // The chain maps each named contour one to one, and a model contour it does not list
            // leaves WorkContour unchanged.
            if (r.WorkContour == ProjIO.AssignmentWorkContour.BackLoaded)
            {
                assignment.WorkContour = Aspose.Tasks.WorkContourType.BackLoaded;
            }
            else if (r.WorkContour == ProjIO.AssignmentWorkContour.Bell)
            {
                assignment.WorkContour = Aspose.Tasks.WorkContourType.Bell;
            }
            else if (r.WorkContour == ProjIO.AssignmentWorkContour.Contoured)
            {
                assignment.WorkContour = Aspose.Tasks.WorkContourType.Contoured;
            }
            else if (r.WorkContour == ProjIO.AssignmentWorkContour.DoublePeak)
            {
                assignment.WorkContour = Aspose.Tasks.WorkContourType.DoublePeak;
            }
            else if (r.WorkContour == ProjIO.AssignmentWorkContour.EarlyPeak)
            {
                assignment.WorkContour = Aspose.Tasks.WorkContourType.EarlyPeak;
            }
            else if (r.WorkContour == ProjIO.AssignmentWorkContour.Flat)
            {
                assignment.WorkContour = Aspose.Tasks.WorkContourType.Flat;
            }
            else if (r.WorkContour == ProjIO.AssignmentWorkContour.FrontLoaded)
            {
                assignment.WorkContour = Aspose.Tasks.WorkContourType.FrontLoaded;
            }
            else if (r.WorkContour == ProjIO.AssignmentWorkContour.LatePeak)
            {
                assignment.WorkContour = Aspose.Tasks.WorkContourType.LatePeak;
            }
            else if (r.WorkContour == ProjIO.AssignmentWorkContour.Turtle)
            {
                assignment.WorkContour = Aspose.Tasks.WorkContourType.Turtle;
            }
            #endregion

            return assignment;
        }

        /// <summary>
        /// Builds a new calendar carrying the model calendar's name and Uid and returns it.
        /// </summary>
        public static Aspose.Tasks.Calendar ConvertCalendartoAsposeCalendar(ProjIO.Calendar c)
        {
            Aspose.Tasks.Calendar a = new Aspose.Tasks.Calendar();
            a.Name = c.Name;
            a.Uid = c.UID;
            foreach (ProjIO.WorkWeek ww in c.WorkWeeks)
            {
                ProjIO.WorkWeek W = new ProjIO.WorkWeek();
            }
            return a;
        }

        /// <summary>
        /// Each model record becomes a new Aspose record with the same start, finish and value. The
        /// unit is fixed to Day, and Uid is set to the given uid rather than the record's own. An
        /// empty input list gives an empty result.
        /// </summary>
        public static List<Aspose.Tasks.TimephasedData> ConvertTimePhasedWorkAsposeTimePhasedWork(List<ProjIO.TimephasedDataType> ltdw, int uid)
        {
            List<Aspose.Tasks.TimephasedData> Result = new List<Aspose.Tasks.TimephasedData>();

            foreach (ProjIO.TimephasedDataType l in ltdw)
            {
                Aspose.Tasks.TimephasedData r = new Aspose.Tasks.TimephasedData();
                r.Finish = l.Finish;
                r.Start = l.Start;
                r.Unit = Aspose.Tasks.TimeUnitType.Day;
                r.Uid = uid;
                r.Value = l.Value;

                Result.Add(r);
            }
            return Result;

        }


        #endregion



        #region Task Linking
        /// <summary>
        /// Creates one link whose successor is the document task with successorUID and appends it
        /// to proj.TaskLinks. The link is built as finish-to-start and then retyped, so a model
        /// type outside FF, FS, SF and SS stays FS.
        /// </summary>
        public static void ConvertTaskLinktoAsposeTaskLink(ProjIO.TaskLink Link, int successorUID, Aspose.Tasks.Project proj)
        {
            Aspose.Tasks.Task predecessor = proj.GetTaskById(Link.PredecessorUID);
            Aspose.Tasks.Task successor = proj.GetTaskByUid(successorUID);


            Aspose.Tasks.TaskLink taskLink = new Aspose.Tasks.TaskLink(predecessor, successor, Aspose.Tasks.TaskLinkType.FS);
            if (Link.Type == ProjIO.TaskLinkType.FF)
            {
                taskLink.LinkType = Aspose.Tasks.TaskLinkType.FF;
            }
            else if (Link.Type == ProjIO.TaskLinkType.FS)
            {
                taskLink.LinkType = Aspose.Tasks.TaskLinkType.FS;
            }
            else if (Link.Type == ProjIO.TaskLinkType.SF)
            {
                taskLink.LinkType = Aspose.Tasks.TaskLinkType.SF;
            }
            else if (Link.Type == ProjIO.TaskLinkType.SS)
            {
                taskLink.LinkType = Aspose.Tasks.TaskLinkType.SS;
            }
            // The lag value is copied as is, and only its format is converted below.
            taskLink.LinkLag = Link.LinkLag;


            #region Format
            ProjIO.DurationFormat LagFormat = Link.LagFormat;
            // A None lag format leaves the link's lag format as the constructor set it. Every
            // other format goes through ConvertDurationFormat.
            if (LagFormat != ProjIO.DurationFormat.None)
            {
                taskLink.LagFormat = ConvertDurationFormat(LagFormat);
            }
            #endregion


            proj.TaskLinks.Add(taskLink);
        }

        /// <summary>
        /// Depth-first walk: a task's own predecessor links are converted before those of its
        /// children. Each link's successor is the task whose list holds it, passed on by its UID.
        /// </summary>
        public static void ConvertTaskLinksLoop(ProjIO.Task t, Aspose.Tasks.Project proj)
        {
            for (int i = 0; i < t.PredecessorLink.Count; i++)
            {
                ConvertTaskLinktoAsposeTaskLink(t.PredecessorLink[i], t.UID, proj);
            }
            for (int i = 0; i < t.Children.Count; i++)
            {
                ConvertTaskLinksLoop(t.Children[i], proj);
            }
        }
        
        #endregion

        #region Task Conversion

        /// <summary>
        /// Copies nearly every model task field onto task and returns that same instance. With
        /// convertChildren, each model child is found by Uid anywhere in the document or created.
        /// Only new children are added under task. Existing ones are updated where they are and
        /// then given task as their ParentTask. Exceptions from the body are rethrown to the
        /// caller.
        /// </summary>
        public static Aspose.Tasks.Task ConvertTasktoAsposeTask(ProjIO.Task t, Aspose.Tasks.Project proj, Aspose.Tasks.Task task, bool convertChildren)
        {
            try
            {

                task.Acwp = (float)t.ACWP;
                task.ActualCost = t.ActualCost;
                task.ActualDuration = t.ActualDuration;
                task.ActualFinish = t.ActualFinish;
                task.ActualOvertimeCost = t.ActualOvertimeCost;
                task.ActualOvertimeWork = t.ActualOvertimeWork;
                task.ActualStart = t.ActualStart;
                task.ActualWork = t.ActualWork;
                task.Bcwp = (float)t.BCWP;
                task.Bcws = (float)t.BCWS;

                #region Baseline
                // Baselines are cleared and rebuilt, so the document keeps exactly the model's
                // baselines in model order.
                task.Baseline.Clear();
                for (int i = 0; i < t.Baseline.Count; i++)
                {
                    Aspose.Tasks.TaskBaseline tb = ConvertProjIOBaselineToBaseline(t.Baseline[i]);
                    task.Baseline.Add(tb);
                }
                #endregion

                // Only a task that already has a calendar gets the model's calendar Uid, and that
                // Uid is written onto the calendar object itself. No calendar is created or looked
                // up.
                if (task.Calendar != null)
                {
                    task.Calendar.Uid = t.CalendarUID;
                }



                task.Cv = (float)t.CV;
                task.Contact = t.Contact;
                task.Cost = t.Cost;
                task.CreateDate = t.CreateDate;
                task.Deadline = t.Deadline;


                #region Duration and Format

                task.DurationFormat = ConvertDurationFormat(t.DurationFormat);
                task.Duration = t.Duration;
                #endregion

                #region Dates
                task.EarlyFinish = t.EarlyFinish;
                task.EarlyStart = t.EarlyStart;
                #endregion


                #region Earned Value
                // Percent complete maps to 0 and physical percent complete to 1. Any other model
                // method leaves the task's value unchanged.
                if (t.EarnedValueMethod == ProjIO.EarnedValueMethod.PercentComplete)
                {
                    task.EarnedValueMethod = 0;
                }
                if (t.EarnedValueMethod == ProjIO.EarnedValueMethod.PhysicalPercentComplete)
                {
                    task.EarnedValueMethod = 1;
                }
                #endregion

                task.ExternalTaskProject = t.ExternalTaskProject;
                // Finish is written before Start so that the check after Start compares the new
                // start with the model's finish.
                task.Finish = t.Finish;
                task.FinishSlack = t.FinishSlack;
                task.FinishVariance = t.FinishVariance;
                task.FixedCost = (float)t.FixedCost;

                #region Fixed Cost Accrual
                // Each accrual is tested separately, and a value outside Prorated, Start and End
                // keeps the task's previous accrual.
                if (t.FixedCostAccrual == ProjIO.TaskFixedCostAccrual.Prorated)
                {
                    task.FixedCostAccrual = Aspose.Tasks.CostAccrualType.Prorated;
                }
                if (t.FixedCostAccrual == ProjIO.TaskFixedCostAccrual.Start)
                {
                    task.FixedCostAccrual = Aspose.Tasks.CostAccrualType.Start;
                }
                if (t.FixedCostAccrual == ProjIO.TaskFixedCostAccrual.End)
                {
                    task.FixedCostAccrual = Aspose.Tasks.CostAccrualType.End;
                }
                #endregion
                task.FreeSlack = t.FreeSlack;
                task.HideBar = t.HideBar;
                task.Hyperlink = t.Hyperlink;
                task.HyperlinkAddress = t.HyperlinkAddress;
                task.HyperlinkSubAddress = t.HyperlinkSubAddress;
                
                task.IsActive = t.IsActive;
                task.IsCritical = t.IsCritical;
                task.IsEffortDriven = t.IsEffortDriven;
                task.IsEstimated = t.IsEstimated;
                task.IsMilestone = t.IsMilestone;
                task.IsLevelAssignments = t.LevelAssignments;
                task.IsRecurring = t.IsRecurring;
                task.Id = t.ID;
                task.Uid = t.UID;
                task.CanLevelingSplit = t.LevelingCanSplit;
                task.LevelingDelay = t.LevelingDelay;
                // Only DelayFormat.Ed is mapped, to Day. Any other value leaves the task's
                // leveling-delay format unchanged.
                if (t.LevelingDelayFormat == ProjIO.DelayFormat.Ed)
                {
                    task.LevelingDelayFromat = Aspose.Tasks.TimeUnitType.Day;
                }



                try
                {
                    // The model holds the manual duration as text. If TimeSpan.Parse throws, for
                    // example on null or on text it cannot read, the exception is swallowed and
                    // the previous manual duration stays. Text such as "2.08:00:00" parses as two
                    // days and eight hours.
                    task.ManualDuration = TimeSpan.Parse(t.ManualDuration);
                }
                catch (Exception e)
                {
                }
                task.Name = t.Name;
                task.Notes = t.Notes;

                #region Outline Code
                task.OutlineLevel = t.OutlineLevel;
                #endregion

                task.OutlineNumber = t.OutlineNumber;
                task.OvertimeCost = t.OvertimeCost;
                task.OvertimeWork = t.OvertimeWork;
                task.PercentComplete = t.PercentComplete;
                task.PercentWorkComplete = t.PercentWorkComplete;
                task.PhysicalPercentComplete = t.PhysicalPercentComplete;
                task.PreLeveledFinish = t.PreLeveledFinish;
                task.PreLeveledStart = t.PreLeveledStart;
                task.Priority = t.Priority;
                task.RegularWork = t.RegularWork;

                #region Remaining Values
                task.RemainingCost = t.RemainingCost;
                task.RemainingDuration = t.RemainingDuration;
                task.RemainingOvertimeCost = t.RemainingOvertimeCost;
                task.RemainingOvertimeWork = t.RemainingOvertimeWork;
                task.RemainingWork = t.RemainingWork;
                #endregion

                task.Resume = t.Resume;

                task.Start = t.Start;
                // A model start later than the model finish pushes the finish to one day after the
                // start. A start at 09:00 one day after the finish gives a finish at 09:00 on the
                // following day.
                if (task.Start > task.Finish)
                {
                    task.Finish = task.Start.AddDays(1);
                }

                task.StartSlack = t.StartSlack;
                task.StartVariance = t.StartVariance;
                task.Stop = t.Stop;
                task.SubprojectName = t.SubprojectName;
                task.TotalSlack = t.TotalSlack;
                task.Uid = t.UID;
                task.Wbs = t.WBS;
                task.WbsLevel = t.WBSLevel;
                task.Work = t.Work;
                task.WorkVariance = (float)t.WorkVariance;

                if (convertChildren)
                {
                    // Children are converted with the same flag, so the whole model subtree below
                    // this task is visited.
                    for (int i = 0; i < t.Children.Count; i++)
                    {
                        Aspose.Tasks.Task child = proj.GetTaskByUid(t.Children[i].UID);
                        if (child == null)
                        {
                            child = new Aspose.Tasks.Task();
                            child = ConvertTasktoAsposeTask(t.Children[i], proj, child, convertChildren);
                            task.Children.Add(child);
                        }
                        else
                        {
                            child = ConvertTasktoAsposeTask(t.Children[i], proj, child, convertChildren);
                        }

                        // ParentTask is set after conversion for both new and existing children.
                        // An existing child found elsewhere in the tree is not removed from its
                        // old parent's child list here.
                        child.ParentTask = task;
                    }
                }
                return task;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Copies the model task onto task in groups chosen by the flags, then always runs the
        /// block of identity, outline, cost, percent and date fields, and returns the same
        /// instance. The flags are passed unchanged to every child, so each level of the tree is
        /// converted the same way. Exceptions are rethrown to the caller.
        /// </summary>
        public static Aspose.Tasks.Task ConvertTasktoAsposeTaskSectional(ProjIO.Task t, Aspose.Tasks.Project proj, Aspose.Tasks.Task task, bool Duration, bool Dates, bool Costs, bool Percentages, bool IsSection, bool Work, bool SlackAndLevel, bool formatsAndmethods, bool otherSubssections, bool other, bool convertChildren)
        {
            try
            {
                if (Percentages)
                {
                    // Percent complete goes through SetPercentComplete here, while the always-run
                    // block below also assigns PercentComplete directly.
                    task.SetPercentComplete(t.PercentComplete);
                    task.PercentWorkComplete = t.PercentWorkComplete;
                    task.PhysicalPercentComplete = t.PhysicalPercentComplete;
                }
                if (Duration)
                {
                    #region Duration and Format
                    task.ActualDuration = t.ActualDuration;
                    task.Duration = t.Duration;
                    // As in the full converter, text that TimeSpan.Parse cannot read leaves the
                    // previous manual duration in place.
                    try
                    {
                        task.ManualDuration = TimeSpan.Parse(t.ManualDuration);
                    }
                    catch (Exception e)
                    {
                    }


                    task.RemainingDuration = t.RemainingDuration;
                    #endregion

                }
                if (Dates)
                {
                    #region Dates

                    task.ActualFinish = t.ActualFinish;
                    task.ActualStart = t.ActualStart;
                    task.EarlyFinish = t.EarlyFinish;
                    task.EarlyStart = t.EarlyStart;
                    task.CreateDate = t.CreateDate;
                    task.Deadline = t.Deadline;
                    // Finish is written before Start so the check below compares the new start
                    // against the model's finish.
                    task.Finish = t.Finish;
                    task.PreLeveledFinish = t.PreLeveledFinish;
                    task.PreLeveledStart = t.PreLeveledStart;
                    task.Resume = t.Resume;
                    task.Start = t.Start;
                    //Below code is to make sure Task Start never goes after task Finish.
                    if (task.Start > task.Finish)
                    {
                        // The fallback here is nine hours after the start, where the full
                        // converter uses one day. A start at 08:00 that lies after the finish
                        // gives a finish at 17:00 on the same day.
                        task.Finish = task.Start.AddHours(9);
                    }
                    task.Stop = t.Stop;
                    #endregion
                }
                if (Costs)
                {
                    #region Earned Value
                    task.Acwp = (float)t.ACWP;
                    task.Cv = (float)t.CV;
                    task.ActualCost = t.ActualCost;
                    task.ActualOvertimeCost = t.ActualOvertimeCost;
                    task.Bcwp = (float)t.BCWP;
                    task.Bcws = (float)t.BCWS;
                    #endregion

                    #region Cost
                    task.Cost = t.Cost;
                    task.OvertimeCost = t.OvertimeCost;
                    #endregion

                    #region Fixed Cost
                    task.FixedCost = (float)t.FixedCost;
                    #endregion

                    #region Remaining Cost
                    task.RemainingCost = t.RemainingCost;
                    task.RemainingOvertimeCost = t.RemainingOvertimeCost;
                    #endregion

                }
                if (IsSection)
                {
                    #region BooleanProperties
                    // IsManual, IsActive, IsCritical and IsMilestone set here are overwritten by
                    // the always-run block below. Only effort-driven, estimated, level-assignments
                    // and recurring keep the values from this section.
                    task.IsManual = t.IsManual;
                    task.IsActive = t.IsActive;
                    task.IsCritical = t.IsCritical;
                    task.IsEffortDriven = t.IsEffortDriven;
                    task.IsEstimated = t.IsEstimated;
                    task.IsMilestone = t.IsMilestone;
                    task.IsLevelAssignments = t.LevelAssignments;
                    task.IsRecurring = t.IsRecurring;
                    #endregion
                }
                if (Work)
                {
                    #region Actual
                    task.ActualOvertimeWork = t.ActualOvertimeWork;
                    task.ActualWork = t.ActualWork;
                    #endregion
                    #region Overtime
                    task.OvertimeWork = t.OvertimeWork;
                    #endregion
                    task.Work = t.Work;

                    #region Remaining
                    task.RemainingOvertimeWork = t.RemainingOvertimeWork;
                    task.RemainingWork = t.RemainingWork;
                    task.RegularWork = t.RegularWork;
                    #endregion
                }
                if (SlackAndLevel)
                {
                    #region Slack
                    task.FinishSlack = t.FinishSlack;
                    #endregion

                    #region Variance
                    task.FinishVariance = t.FinishVariance;
                    #endregion

                    #region Misc
                    task.FreeSlack = t.FreeSlack;

                    #region Level
                    // Leveling settings are grouped with slack here. As elsewhere, only
                    // DelayFormat.Ed changes the delay format.
                    task.CanLevelingSplit = t.LevelingCanSplit;
                    task.LevelingDelay = t.LevelingDelay;
                    if (t.LevelingDelayFormat == ProjIO.DelayFormat.Ed)
                    {
                        task.LevelingDelayFromat = Aspose.Tasks.TimeUnitType.Day;
                    }
                    #endregion

                    task.StartSlack = t.StartSlack;
                    task.StartVariance = t.StartVariance;

                    #endregion

                    task.WorkVariance = (float)t.WorkVariance;
                    task.TotalSlack = t.TotalSlack;
                }
                if (formatsAndmethods)
                {
                    #region Specifiers
                    // A non-milestone task's duration format is reset to Day by the always-run
                    // block below, so this value survives only on milestones.
                    task.DurationFormat = ConvertDurationFormat(t.DurationFormat);

                    #region Earned Value
                    if (t.EarnedValueMethod == ProjIO.EarnedValueMethod.PercentComplete)
                    {
                        task.EarnedValueMethod = 0;
                    }
                    if (t.EarnedValueMethod == ProjIO.EarnedValueMethod.PhysicalPercentComplete)
                    {
                        task.EarnedValueMethod = 1;
                    }
                    #endregion

                    #region Fixed Cost Accrual
                    if (t.FixedCostAccrual == ProjIO.TaskFixedCostAccrual.Prorated)
                    {
                        task.FixedCostAccrual = Aspose.Tasks.CostAccrualType.Prorated;
                    }
                    if (t.FixedCostAccrual == ProjIO.TaskFixedCostAccrual.Start)
                    {
                        task.FixedCostAccrual = Aspose.Tasks.CostAccrualType.Start;
                    }
                    if (t.FixedCostAccrual == ProjIO.TaskFixedCostAccrual.End)
                    {
                        task.FixedCostAccrual = Aspose.Tasks.CostAccrualType.End;
                    }
                    #endregion

                    #endregion
                }

                if (otherSubssections)
                {
                    #region Baseline
                    // Baselines are cleared and rebuilt only when this flag is set. Otherwise the
                    // task keeps whatever baselines it already had.
                    task.Baseline.Clear();
                    for (int i = 0; i < t.Baseline.Count; i++)
                    {
                        Aspose.Tasks.TaskBaseline tb = ConvertProjIOBaselineToBaseline(t.Baseline[i]);
                        task.Baseline.Add(tb);
                    }
                    #endregion
                }

                if (other)
                {
                    #region Other
                    // The calendar Uid is written only when the task already has a calendar
                    // object, and nothing is created.
                    if (task.Calendar != null)
                    {
                        task.Calendar.Uid = t.CalendarUID;
                    }
                    task.Contact = t.Contact;
                    task.ExternalTaskProject = t.ExternalTaskProject;
                    task.HideBar = t.HideBar;
                    task.Hyperlink = t.Hyperlink;
                    task.HyperlinkAddress = t.HyperlinkAddress;
                    task.HyperlinkSubAddress = t.HyperlinkSubAddress;


                    // Notes, priority, subproject name and WBS fields are copied again by the
                    // always-run block below, so this section adds only calendar, contact,
                    // external project, bar and hyperlink fields.
                    task.Notes = t.Notes;

                    task.Priority = t.Priority;
                    task.SubprojectName = t.SubprojectName;
                    task.Wbs = t.WBS;
                    task.WbsLevel = t.WBSLevel;


                    #endregion
                }

                /////////////////////////
                //IMMEDIATELY REQUIRED GENERAL STUFF//
                task.Notes = t.Notes;

                task.Priority = t.Priority;
                task.SubprojectName = t.SubprojectName;
                task.Wbs = t.WBS;
                task.WbsLevel = t.WBSLevel;

                task.Name = t.Name;
                // Id and Uid are copied for every task whatever the flags. Assignments and task
                // links later find tasks through this Uid.
                task.Id = t.ID;
                task.Uid = t.UID;
                #region One Minimum Stuff

                // Outline level and number follow the model, while the position in the tree comes
                // from PlaceTask.
                task.OutlineLevel = t.OutlineLevel;
                task.OutlineNumber = t.OutlineNumber;
                task.Uid = t.UID;

                // A task that has children in the document is auto-scheduled and a leaf is manual.
                // Children are placed only after this check, so on a first pass a new summary task
                // still has no children and is marked manual. A later conversion of the same
                // document sees its children and clears the flag.
                if (task.Children.Count > 0)
                {
                    task.IsManual = false;
                }
                else
                {
                    task.IsManual = true;
                }
                // Every converted task is marked critical and active regardless of the model's
                // values.
                task.IsCritical = true;
                task.IsMilestone = t.IsMilestone;
                task.IsActive = true;
                /////////////////////////

                task.Cost = t.Cost;
                task.PercentComplete = t.PercentComplete;

                // IsMilestone was just copied from the model, so this branch follows the model
                // flag. A milestone's three durations are zeroed only when the document's duration
                // differs from the model's. Its start, finish and manual dates all take the
                // model's start, so it spans no time.
                if (task.IsMilestone)
                {
                    if (task.Duration != t.Duration)
                    {
                        task.Duration = TimeSpan.Zero;
                        task.ManualDuration = TimeSpan.Zero;
                        task.RemainingDuration = TimeSpan.Zero;
                    }

                    task.Start = t.Start;
                    task.Finish = t.Start;
                    task.ManualFinish = t.Start;
                    task.ManualStart = t.Start;
                }
                else
                {
                    // Non-milestones always get Day as their duration format, overriding any
                    // format copied in the formats section.
                    task.DurationFormat = Aspose.Tasks.TimeUnitType.Day;

                    //Reverse 8HR/Day 5 Days Per Week
                    var workingDuration = new TimeSpan(t.Duration.Ticks / 3);
                    // The working duration is the model's duration divided by three, so a model
                    // duration of 144 hours (six days) becomes 48 hours. The three durations are
                    // written only when the task's current duration differs, so converting the
                    // same model again leaves them as they are.
                    if (task.Duration != workingDuration)
                    {
                        task.Duration = workingDuration;
                        task.ManualDuration = workingDuration;
                        task.RemainingDuration = workingDuration;
                    }

                    // This writes into the model task itself: a finish at or before the start
                    // becomes the start plus nine hours, so a start at 08:00 gives a finish at
                    // 17:00. The model keeps that change after the call.
                    if (t.Start >= t.Finish)
                    {
                        t.Finish = t.Start.AddHours(9);
                    }


                    // Scheduled, manual, early and late dates all take the model's start and
                    // finish, so the late dates carry no slack from the document.
                    task.Start = t.Start;
                    task.Finish = t.Finish;
                    task.ManualFinish = t.Finish;
                    task.ManualStart = t.Start;
                    task.EarlyFinish = t.Finish;
                    task.EarlyStart = t.Start;
                    task.LateFinish = t.Finish;
                    task.LateStart = t.Start;
                }
                #endregion
                /////////////////////////

                if (convertChildren)
                {
                    for (int i = 0; i < t.Children.Count; i++)
                    {
                        // The lookup by Uid spans the whole document. An existing child, like a
                        // new one, is placed under this task at the model's position, then updated.
                        Aspose.Tasks.Task child = proj.GetTaskByUid(t.Children[i].UID);
                        if (child == null)
                        {
                            child = new Aspose.Tasks.Task();
                        }
                        PlaceTask(task, child, i);
                        ConvertTasktoAsposeTaskSectional(t.Children[i], proj, child, Duration, Dates, Costs, Percentages, IsSection, Work, SlackAndLevel, formatsAndmethods, otherSubssections, other, convertChildren);
                    }
                }


                return task;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Puts task at index under parent, taken from the parent it sat under, so that the
        /// document follows the model's tree. Tasks the model no longer holds there end up after
        /// the placed ones.
        /// </summary>
        private static void PlaceTask(Aspose.Tasks.Task parent, Aspose.Tasks.Task task, int index)
        {
            // Removing the task from its old parent first keeps it out of two child lists at once.
            // When the old parent is the same as parent, the removal shifts later siblings before
            // the insert. For example, a task at index 3 placed at index 1 is removed, then
            // inserted at 1, which moves the old tasks at 1 and 2 to 2 and 3.
            if (task.ParentTask != null)
            {
                task.ParentTask.Children.Remove(task);
            }
            parent.Children.Insert(index, task);
            // ParentTask is set after the insert so the task's parent link matches the list that
            // now holds it.
            task.ParentTask = parent;
        }

        /// <summary>
        /// Depth-first prune: each child whose Uid the model does not know is removed together with
        /// its whole subtree, and the children that remain are searched the same way. Only the
        /// presence of the Uid is checked, not where the model holds it.
        /// </summary>
        public static void RemoveOldAsposeTasks(Aspose.Tasks.Task task, ProjIO.Project project)
        {
            for (int i = 0; i < task.Children.Count; i++)
            {
                ProjIO.Task modelTask = project.GetTaskByUID(task.Children[i].Uid);
                if (modelTask == null)
                {
                    task.Children.Remove(task.Children[i]);
                    // The index is stepped back because removal shifts the next child into this
                    // slot.
                    i--;
                    continue;
                }
                RemoveOldAsposeTasks(task.Children[i], project);
            }
        }

        #endregion


        #region Utility Functions
        /// <summary>
        /// Builds a duration string from the whole total hours plus the minute and second
        /// components, so days fold into hours. One day, two hours and thirty minutes gives
        /// "PT26H30M0S". Fractional seconds are dropped.
        /// </summary>
        public static string TimeSpanDurationToString(TimeSpan duration)
        {
            return "PT" + (int)duration.TotalHours + "H" + duration.Minutes + "M" + duration.Seconds + "S";
        }
        /// <summary>
        /// The value is read as milliseconds, so 90000 gives one minute and thirty seconds.
        /// </summary>
        public static TimeSpan TimeSpanFromMPXduration(double time)
        {
            return TimeSpan.FromMilliseconds(time);
        }
        #endregion
        #region Utility Conversions


        /// <summary>
        /// Builds a new baseline from the model one. The model's baseline number is cast
        /// numerically to BaselineType, so model number 1 becomes the BaselineType member whose
        /// value is 1.
        /// </summary>
        public static Aspose.Tasks.TaskBaseline ConvertProjIOBaselineToBaseline(ProjIO.TaskBaseline b)
        {
            Aspose.Tasks.TaskBaseline tn = new Aspose.Tasks.TaskBaseline();
            tn.BaselineNumber = (Aspose.Tasks.BaselineType)b.Number;
            tn.Bcwp = (float)b.BCWP;
            tn.Bcws = (float)b.BCWS;
            tn.Cost = b.Cost;
            tn.Duration = b.Duration;
            tn.DurationFormat = ConvertDurationFormat(b.DurationFormat);
            tn.EstimatedDuration = b.EstimatedDuration;
            tn.Finish = b.Finish;
            tn.FixedCost = (float)b.FixedCost;
            tn.Interim = b.Interim;
            tn.Start = b.Start;

            // A fresh list is created, so the new baseline shares no timephased list with any
            // other object.
            tn.TimephasedData = new List<Aspose.Tasks.TimephasedData>();
            for (int i = 0; i < b.TimephasedData.Count; i++)
            {
                tn.TimephasedData.Add(ConvertProjIOTimephasedDataTypeToTimephasedData(b.TimephasedData[i]));
            }

            tn.Work = b.Work;

            return tn;
        }

        /// <summary>
        /// Builds a new extended attribute from the field id, value, value GUID and duration
        /// format, and sets no other fields.
        /// </summary>
        public static Aspose.Tasks.ExtendedAttribute ConvertProjIOExtendedAttribBaseToExtendedAttrib(ProjIO.ExtendedAttributesBase e)
        {
            Aspose.Tasks.ExtendedAttribute ext = new Aspose.Tasks.ExtendedAttribute();
            ext.FieldId = e.FieldID;
            ext.Value = e.Value;
            ext.ValueGuid = e.ValueGUID;
            ext.DurationFormat = ConvertDurationFormat(e.DurationFormat);
            return ext;
        }

        /// <summary>
        /// Unlike the assignment helper, this keeps each record's own Uid, converts its unit, and
        /// copies its data type.
        /// </summary>
        public static Aspose.Tasks.TimephasedData ConvertProjIOTimephasedDataTypeToTimephasedData(ProjIO.TimephasedDataType t)
        {
            Aspose.Tasks.TimephasedData tpds = new Aspose.Tasks.TimephasedData();
            tpds.Finish = t.Finish;
            tpds.Start = t.Start;
            tpds.Uid = t.UID;
            tpds.Unit = ConvertProjIOTimephasedDataTypeUnitToTimeUnitType(t.Unit);
            tpds.Value = t.Value;
            tpds.TimephasedDataType = t.Type;
            return tpds;
        }

        /// <summary>
        /// ValueID is text parsed with Int32.Parse, which throws FormatException on non-numeric
        /// text and ArgumentNullException on null. Nothing here catches either exception.
        /// </summary>
        public static Aspose.Tasks.OutlineCode ConvertProjIOOutlineCodeBasetoOutlineCode(ProjIO.OutlineCodeBase o)
        {
            Aspose.Tasks.OutlineCode oc = new Aspose.Tasks.OutlineCode();
            oc.FieldId = o.FieldID;
            oc.ValueGuid = o.ValueGUID;
            oc.ValueId = Int32.Parse(o.ValueID);
            return oc;
        }

        /// <summary>
        /// Default rates get no RatesFrom or RatesTo, so they keep whatever a new Rate holds. The
        /// resource converter marks only the first rate of each resource as the default.
        /// </summary>
        public static Aspose.Tasks.Rate ConvertProjIOResourceRatetoRate(ProjIO.ResourceRate r, bool isDefault)
        {
            Aspose.Tasks.Rate ra = new Aspose.Tasks.Rate();
            ra.CostPerUse = r.CostPerUse;
            ra.OvertimeRate = r.OvertimeRate;
            ra.OvertimeRateFormat = r.OvertimeRateFormat;
            ra.RateTable = r.RateTable;
            if (!isDefault)
            {
                ra.RatesFrom = r.RatesFrom;
                ra.RatesTo = r.RatesTo;

            }
            ra.StandardRate = r.StandardRate;
            ra.StandardRateFormat = r.StandardRateFormat;

            return ra;
        }

        /// <summary>
        /// Hour is both the starting value and the result for any unit the switch does not list,
        /// such as an undefined enum value.
        /// </summary>
        public static Aspose.Tasks.TimeUnitType ConvertProjIOTimephasedDataTypeUnitToTimeUnitType(ProjIO.TimephasedDataTypeUnit t)
        {
            Aspose.Tasks.TimeUnitType x = Aspose.Tasks.TimeUnitType.Hour;

            switch (t)
            {
                case ProjIO.TimephasedDataTypeUnit.Day:
                    {
                        x = Aspose.Tasks.TimeUnitType.Day;
                        break;
                    }
                case ProjIO.TimephasedDataTypeUnit.Hour:
                    {
                        x = Aspose.Tasks.TimeUnitType.Hour;
                        break;
                    }
                case ProjIO.TimephasedDataTypeUnit.Minute:
                    {
                        x = Aspose.Tasks.TimeUnitType.Minute;
                        break;
                    }
                case ProjIO.TimephasedDataTypeUnit.Month:
                    {
                        x = Aspose.Tasks.TimeUnitType.Month;
                        break;
                    }
                case ProjIO.TimephasedDataTypeUnit.Week:
                    {
                        x = Aspose.Tasks.TimeUnitType.Week;
                        break;
                    }

                case ProjIO.TimephasedDataTypeUnit.Year:
                    {
                        x = Aspose.Tasks.TimeUnitType.Year;
                        break;
                    }
            }
            return x;
        }

        /// <summary>
        /// Maps each ProjIO format to the Aspose value with the matching name, with Months going to
        /// Month. None, and any value the switch does not list, yields -1 cast to TimeUnitType. The
        /// task-link converter skips this call for None.
        /// </summary>
        public static Aspose.Tasks.TimeUnitType ConvertDurationFormat(ProjIO.DurationFormat d)
        {
            Aspose.Tasks.TimeUnitType t = (Aspose.Tasks.TimeUnitType)(-1);

            switch (d)
            {
                case ProjIO.DurationFormat.Day:
                    {
                        t = Aspose.Tasks.TimeUnitType.Day;
                        break;
                    }
                case ProjIO.DurationFormat.DayEstimated:
                    {
                        t = Aspose.Tasks.TimeUnitType.DayEstimated;
                        break;
                    }
                case ProjIO.DurationFormat.ElapsedDay:
                    {
                        t = Aspose.Tasks.TimeUnitType.ElapsedDay;
                        break;
                    }
                case ProjIO.DurationFormat.ElapsedDayEstimated:
                    {
                        t = Aspose.Tasks.TimeUnitType.ElapsedDayEstimated;
                        break;
                    }
                case ProjIO.DurationFormat.ElapsedHour:
                    {
                        t = Aspose.Tasks.TimeUnitType.ElapsedHour;
                        break;
                    }
                case ProjIO.DurationFormat.ElapsedHourEstimated:
                    {
                        t = Aspose.Tasks.TimeUnitType.ElapsedHourEstimated;
                        break;
                    }
                case ProjIO.DurationFormat.ElapsedMinute:
                    {
                        t = Aspose.Tasks.TimeUnitType.ElapsedMinute;
                        break;
                    }
                case ProjIO.DurationFormat.ElapsedMinuteEstimated:
                    {
                        t = Aspose.Tasks.TimeUnitType.ElapsedMinuteEstimated;
                        break;
                    }
                case ProjIO.DurationFormat.ElapsedMonth:
                    {
                        t = Aspose.Tasks.TimeUnitType.ElapsedMonth;
                        break;
                    }
                case ProjIO.DurationFormat.ElapsedMonthEstimated:
                    {
                        t = Aspose.Tasks.TimeUnitType.ElapsedMonthEstimated;
                        break;
                    }
                case ProjIO.DurationFormat.ElapsedPercent:
                    {
                        t = Aspose.Tasks.TimeUnitType.ElapsedPercent;
                        break;
                    }
                case ProjIO.DurationFormat.ElapsedPercentEstimated:
                    {
                        t = Aspose.Tasks.TimeUnitType.ElapsedPercentEstimated;
                        break;
                    }
                case ProjIO.DurationFormat.ElapsedWeek:
                    {
                        t = Aspose.Tasks.TimeUnitType.ElapsedWeek;
                        break;
                    }
                case ProjIO.DurationFormat.ElapsedWeekEstimated:
                    {
                        t = Aspose.Tasks.TimeUnitType.ElapsedWeekEstimated;
                        break;
                    }
                case ProjIO.DurationFormat.Hour:
                    {
                        t = Aspose.Tasks.TimeUnitType.Hour;
                        break;
                    }
                case ProjIO.DurationFormat.HourEstimated:
                    {
                        t = Aspose.Tasks.TimeUnitType.HourEstimated;
                        break;
                    }
                case ProjIO.DurationFormat.Minute:
                    {
                        t = Aspose.Tasks.TimeUnitType.Minute;
                        break;
                    }
                case ProjIO.DurationFormat.MinuteEstimated:
                    {
                        t = Aspose.Tasks.TimeUnitType.MinuteEstimated;
                        break;
                    }
                case ProjIO.DurationFormat.Months:
                    {
                        t = Aspose.Tasks.TimeUnitType.Month;
                        break;
                    }
                case ProjIO.DurationFormat.MonthEstimated:
                    {
                        t = Aspose.Tasks.TimeUnitType.MonthEstimated;
                        break;
                    }
                case ProjIO.DurationFormat.Null:
                    {
                        t = Aspose.Tasks.TimeUnitType.Null;
                        break;
                    }
                case ProjIO.DurationFormat.Percent:
                    {
                        t = Aspose.Tasks.TimeUnitType.Percent;
                        break;
                    }
                case ProjIO.DurationFormat.PercentEstimated:
                    {
                        t = Aspose.Tasks.TimeUnitType.PercentEstimated;
                        break;
                    }
                case ProjIO.DurationFormat.None:
                    {
                        t = (Aspose.Tasks.TimeUnitType)(-1);
                        break;
                    }
                case ProjIO.DurationFormat.Week:
                    {
                        t = Aspose.Tasks.TimeUnitType.Week;
                        break;
                    }
                case ProjIO.DurationFormat.WeekEstimated:
                    {
                        t = Aspose.Tasks.TimeUnitType.WeekEstimated;
                        break;
                    }
                case ProjIO.DurationFormat.Year:
                    {
                        t = Aspose.Tasks.TimeUnitType.Year;
                        break;
                    }
            }
            return t;
        }
        #endregion
    }
}
