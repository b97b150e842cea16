/*
 * Repeats editing actions on a ProjIO Project: add, indent, outdent, delete, rename, assign and
 * link. Each structural change ends with StructureUtil.fixStructure, which renumbers IDs, outline
 * levels and outline numbers. Plan builds an n-task plan by adding tasks at the end, and Ids gives
 * a compact "ID:Name" view for assertions. The tests cover UID stability, links that follow their
 * task, change notification, assignments created from task Resources, cost and percent roll-up,
 * and lookups on an empty plan. AddTask, Indent and Ids are shared with PlanFileTests, and the
 * save test borrows its Template, Save and Open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using ProjIO;
using Xunit;
using Task = ProjIO.Task;

namespace Pr0ject.Tests
{
    /// <summary>
    /// Each editing job through the ProjIO calls that its MainWindow handler makes, in its order.
    /// </summary>
    public class ProjIOTests
    {
        /// <summary>AddTask: a new task above the selected one, or at the end without a selection.</summary>
        internal static Task AddTask(Project plan, Task selected)
        {
            Task task = new Task { Name = "<New Task>", IsActive = true };
            // Gives the task its UID and defaults before it is placed. On an empty plan the first
            // UID is 1.
            plan.AssignDefaultTaskInfo(task);
            // Without a selection both dates are today at 8:00. Otherwise they copy the selected
            // task's Start.
            task.Start = task.Finish = selected == null ? DateTime.Today.AddHours(8) : selected.Start;
            if (selected == null)
            {
                plan.RootTask.Children.Add(task);
            }
            else if (selected.OutlineLevel == 1)
            {
                // Math.Max keeps the index at least 1. With the first task selected (index 0) the
                // new task goes below it, while a task at index 2 gets the new one above it at 2.
                plan.RootTask.Children.Insert(Math.Max(1, plan.GetIndex(selected)), task);
            }
            else
            {
                // For a nested task the new one takes its sibling index in the same parent, above
                // it.
                selected.Parent.Children.Insert(plan.GetIndex(selected), task);
            }
            // Renumbering must follow every insert, or IDs and outline numbers keep their old
            // values.
            StructureUtil.fixStructure(plan);
            return task;
        }

        internal static Project Plan(int tasks)
        {
            Project plan = new Project();
            for (int i = 0; i < tasks; i++)
            {
                // Tasks are named T1..Tn in order, each appended at the end.
                AddTask(plan, null).Name = "T" + (i + 1);
            }
            return plan;
        }

        /// <summary>IndentSelectedTask for a top-level task.</summary>
        internal static void Indent(Project plan, Task task)
        {
            // The previous top-level sibling becomes the parent, so the task must not be first:
            // GetIndex - 1 would then be -1.
            Task newParent = plan.RootTask.Children[plan.GetIndex(task) - 1];
            plan.RootTask.Children.Remove(task);
            newParent.Children.Add(task);
            // Parent is assigned here by hand, as well as the task being moved into the new
            // parent's children.
            task.Parent = newParent;
            StructureUtil.fixStructure(plan);
        }

        internal static string Ids(Project plan)
        {
            // Skips the root summary, for example "1:T1 2:T2 3:T3".
            return string.Join(" ", plan.AllTasks().Skip(1).Select(t => t.ID + ":" + t.Name));
        }

        [Fact]
        public void AddTaskInsertsAboveTheSelectionAndRenumbers()
        {
            Project plan = Plan(3);
            int[] uids = plan.RootTask.Children.Select(t => t.UID).ToArray();
            Task added = AddTask(plan, plan.RootTask.Children[2]);
            Assert.Equal("1:T1 2:T2 3:<New Task> 4:T3", Ids(plan));
            // The new task gets a fresh UID, and the existing tasks keep theirs in the same order.
            Assert.DoesNotContain(added.UID, uids);
            Assert.Equal(uids, plan.RootTask.Children.Where(t => t != added).Select(t => t.UID));
            Assert.Same(plan.RootTask.RootTask, added.Parent);
            // The plan's top-level list and the root summary's children are the same collection.
            Assert.Same(plan.RootTask.Children, plan.RootTask.RootTask.Children);
            Assert.Equal(1, added.OutlineLevel);
            Assert.Equal("3", added.OutlineNumber);

            // The first task selected: the new one still goes below it.
            AddTask(plan, plan.RootTask.Children[0]);
            Assert.Equal("1:T1 2:<New Task> 3:T2 4:<New Task> 5:T3", Ids(plan));
        }

        [Fact]
        public void DeleteTaskRemovesItAndRenumbersButKeepsTheLastTopLevelTask()
        {
            Project plan = Plan(3);
            // T2 takes T1 as its predecessor by ID 1.
            plan.RootTask.Children[1].PredecessorLink.Add(new TaskLink { PredecessorUID = 1 });
            Indent(plan, plan.RootTask.Children[2]);
            Task child = plan.RootTask.Children[1].Children[0];
            child.Parent.Children.Remove(child);
            StructureUtil.fixStructure(plan);
            Assert.Equal("1:T1 2:T2", Ids(plan));
            // Deleting its only child turns T2 back into a plain task.
            Assert.False(plan.RootTask.Children[1].IsSummary);

            Task first = plan.RootTask.Children[0];
            plan.RootTask.Children.Remove(first);
            StructureUtil.fixStructure(plan);
            Assert.Equal("1:T2", Ids(plan));
            // The link to the deleted task goes with it.
            Assert.Empty(plan.RootTask.Children[0].PredecessorLink);
            // Lookups by UID no longer find the deleted task.
            Assert.Null(plan.GetTaskByUID(first.UID));
        }

        [Fact]
        public void IndentAndOutdentMoveATaskAcrossLevels()
        {
            Project plan = Plan(4);
            Task t3 = plan.RootTask.Children[2];
            Indent(plan, t3);
            Task t4 = plan.RootTask.Children[2];
            Indent(plan, t4);
            Task t2 = plan.RootTask.Children[1];
            Assert.Equal(new[] { t3, t4 }, t2.Children);
            Assert.True(t2.IsSummary);
            Assert.Equal(2, t4.OutlineLevel);
            Assert.Equal("2.2", t4.OutlineNumber);
            Assert.Same(t2, t4.Parent);

            // Indent a subtask under its previous sibling: three levels.
            int index = plan.GetIndex(t4);
            // GetIndex is the position among siblings: t4 is T2's second child.
            Assert.Equal(1, index);
            t4.Parent.Children.Remove(t4);
            t3.Children.Add(t4);
            StructureUtil.fixStructure(plan);
            Assert.Equal("2.1.1", t4.OutlineNumber);
            Assert.Equal(3, t4.OutlineLevel);

            // Outdent from the third level: after its former parent, one level up.
            int parentIndex = plan.GetIndex(t4.Parent);
            t4.Parent.Children.Remove(t4);
            t3.Parent.Children.Insert(parentIndex + 1, t4);
            StructureUtil.fixStructure(plan);
            Assert.Equal("2.2", t4.OutlineNumber);

            // Outdent from the second level to the top, after its former parent.
            parentIndex = plan.GetIndex(t3.Parent);
            t3.Parent.Children.Remove(t3);
            plan.RootTask.Children.Insert(parentIndex + 1, t3);
            // The top-level parent is the root summary, reached through any top-level task's
            // Parent.
            t3.Parent = plan.RootTask.Children[0].Parent;
            StructureUtil.fixStructure(plan);
            Assert.Equal("1:T1 2:T2 3:T4 4:T3", Ids(plan));
            Assert.Equal(1, t3.OutlineLevel);
            Assert.Same(plan.RootTask.RootTask, t3.Parent);
        }

        [Fact]
        public void PercentCompleteAndNameShowInTheChart()
        {
            Project plan = Plan(2);
            Task task = plan.RootTask.Children[0];
            List<string> changed = new List<string>();
            ((INotifyPropertyChanged)task).PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            task.PercentComplete = 25;
            task.Name = "Renamed";
            // Events arrive in assignment order, named after the changed property.
            Assert.Equal(new[] { "PercentComplete", "Name" }, changed);
        }

        [Fact]
        public void AddedResourceIsInThePlan()
        {
            Project plan = Plan(1);
            // With no resources yet, UID is 0 + 1 = 1, and ID mirrors it.
            ProjIO.Resource resource = new ProjIO.Resource { UID = plan.Resources.Count + 1, Name = "New Resource" };
            resource.ID = resource.UID;
            plan.Resources.Add(resource);
            Assert.Same(resource, plan.GetResourceByUID(1));
        }

        internal static Assignment Assign(Project plan, ProjIO.Resource resource, Task task, double hours)
        {
            Assignment assignment = plan.AddAssignment(task, resource);
            assignment.Work = TimeSpan.FromHours(hours);
            // Refreshes each task's Resources from the assignments after the new one is added.
            plan.AddAssignedResources();
            return assignment;
        }

        [Fact]
        public void AssignedResourceShowsOnceOnItsTask()
        {
            Project plan = Plan(2);
            ProjIO.Resource resource = new ProjIO.Resource { UID = 1, Name = "Ann" };
            plan.Resources.Add(resource);
            Task task = plan.RootTask.Children[1];
            Assign(plan, resource, task, 8);
            Assign(plan, resource, task, 2);
            // Two assignments of the same resource still list it once on the task.
            Assert.Equal(new[] { resource }, task.Resources);
            Assert.Empty(plan.RootTask.Children[0].Resources);
            // The second assignment gets UID 2 and sits at index 1.
            Assert.Same(plan.Assignments[1], plan.GetAssignmentByUID(2));
        }

        [Fact]
        public void ATickedResourceIsAnAssignmentThatCostsAndIsSavedAndAnUntickRemovesIt()
        {
            Project plan = Plan(2);
            Task dig = plan.RootTask.Children[0], water = plan.RootTask.Children[1];
            ProjIO.Resource gardener = new ProjIO.Resource { UID = 1, Name = "Gardener", StandardRate = 20 };
            ProjIO.Resource digger = new ProjIO.Resource { UID = 2, Name = "Digger", StandardRate = 50 };
            plan.Resources.Add(gardener);
            plan.Resources.Add(digger);
            dig.Resources.Add(digger);
            water.Resources.Add(gardener);
            // Adding to a task's Resources creates an assignment, and removing it deletes that
            // assignment, so only Water's remains.
            dig.Resources.Remove(digger);
            Assert.Same(water, Assert.Single(plan.Assignments).Task);

            dig.Resources.Add(digger);
            plan.AddAssignedResources();
            // UID 1 went with the removed assignment and is not reused. Water's keeps 2 and the
            // new Digger assignment gets 3.
            Assert.Equal(new[] { 2, 3 }, plan.Assignments.Select(a => a.UID));
            plan.CalcTaskCost_Percent_And_Dates();
            // Each ticked assignment costs eight hours of its rate: 50 × 8 = 400 for Dig, and 20 ×
            // 8 = 160 for Water.
            Assert.Equal(400, dig.Cost);
            Assert.Equal(160, water.Cost);

            string file = PlanFileTests.TempFile(".mpp");
            PlanFileTests.Save(plan, PlanFileTests.Template(), file);
            Project again = PlanFileTests.Open(file);
            // The blank resource that Save adds holds no assignment, so only Gardener and Digger
            // appear.
            Assert.Equal(new[] { "Gardener", "Digger" }, again.Assignments.Select(a => a.Resource.Name));
            Assert.Equal("Digger", Assert.Single(again.RootTask.Children[0].Resources).Name);
        }

        [Fact]
        public void PredecessorLinkFollowsItsTaskAndBecomesAUidForSaving()
        {
            Project plan = Plan(3);
            Task t1 = plan.RootTask.Children[0], t3 = plan.RootTask.Children[2];
            t1.UID = 10;
            // The link refers to T1 by ID 1, while T1's UID is 10.
            TaskLink link = new TaskLink { PredecessorUID = t1.ID, Type = TaskLinkType.FinishToStart, LinkLag = 0, LagFormat = DurationFormat.Day };
            t3.PredecessorLink.Add(link);

            AddTask(plan, plan.RootTask.Children[1]);
            // After the insert above T2 the order is T1, new, T2, T3. The move puts the new task
            // first, so T1 becomes ID 2 and the link's value follows it to 2.
            plan.RootTask.Children.Move(0, 1);
            StructureUtil.fixStructure(plan);
            Assert.Equal(2, t1.ID);
            Assert.Equal(2, link.PredecessorUID);

            Project clone = (Project)plan.SerialClone();
            // Converting the clone's links to UIDs gives 10 and leaves the original link at ID 2.
            clone.FixTaskLinkIDtoUID();
            Assert.Equal(10, clone.RootTask.Children[3].PredecessorLink[0].PredecessorUID);
            Assert.Equal(2, link.PredecessorUID);
            string file = Path.GetTempFileName();
            clone.Save(file);
            Assert.Contains("<UID>10</UID>", File.ReadAllText(file));
        }

        [Fact]
        public void RecalculateCostRollsCostDatesAndPercentUpThroughEveryLevel()
        {
            Project plan = Plan(3);
            Task t1 = plan.RootTask.Children[0], t2 = plan.RootTask.Children[1], t3 = plan.RootTask.Children[2];
            // Both indents take T1 as the parent, since each indented task's previous top-level
            // sibling is T1.
            Indent(plan, t2);
            Indent(plan, t3);
            DateTime day = new DateTime(2026, 3, 2, 8, 0, 0);
            t2.Start = day; t2.Finish = day.AddDays(1); t2.PercentComplete = 100; t2.FixedCost = 5;
            t3.Start = day.AddDays(1); t3.Finish = day.AddDays(4); t3.PercentComplete = 0; t3.Cost = 7;
            ProjIO.Resource ann = new ProjIO.Resource { UID = 1, StandardRate = 10, CostPerUse = 3 };
            ProjIO.Resource bob = new ProjIO.Resource { UID = 2, StandardRate = 99 };
            // Bob's rate table entry of 2 is what his cost uses, not his StandardRate of 99.
            bob.Rates.Add(new ResourceRate { StandardRate = 2 });
            plan.Resources.Add(ann);
            plan.Resources.Add(bob);
            Assign(plan, ann, t2, 8);
            Assign(plan, bob, t2, 5);

            plan.CalcTaskCost_Percent_And_Dates();
            // Ann costs 10 × 8 + 3 per use = 83, Bob costs 2 × 5 = 10, and T2's fixed cost is 5,
            // giving 98.
            Assert.Equal(98, t2.Cost);
            Assert.Equal(7, t3.Cost);
            // T1 sums its children: 98 + 7 = 105, spanning the earliest start to the latest
            // finish.
            Assert.Equal(105, t1.Cost);
            Assert.Equal(day, t1.Start);
            Assert.Equal(day.AddDays(4), t1.Finish);
            Assert.Equal(TimeSpan.FromDays(4), t1.Duration);
            // Percent is weighted by duration: (1 day × 100 + 3 days × 0) / 4 = 25.
            Assert.Equal(25, t1.PercentComplete);
            Assert.Equal(105, plan.RootTask.RootTask.Cost);
            Assert.Equal(25, plan.RootTask.RootTask.PercentComplete);
        }

        [Fact]
        public void EmptyPlanAndMissedLookups()
        {
            Project plan = new Project();
            // On an empty plan fixStructure returns the same plan, and the recalculation and
            // assignment calls run without tasks.
            Assert.Same(plan, StructureUtil.fixStructure(plan));
            plan.CalcTaskCost_Percent_And_Dates();
            plan.AddAssignedResources();
            Assert.Null(plan.GetTaskByUID(5));
            Assert.Null(plan.GetResourceByUID(5));
            Assert.Null(plan.GetAssignmentByUID(5));
            Task task = new Task();
            plan.AssignDefaultTaskInfo(task);
            Assert.Equal(1, task.UID);
            // A task that is not in the tree has index -1.
            Assert.Equal(-1, plan.GetIndex(task));
        }
    }
}
