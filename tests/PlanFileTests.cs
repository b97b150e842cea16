/*
 * Round-trips plans between Aspose.Tasks projects and the ProjIO model. A template or a written
 * .mpp is read and converted by AsposeProjToProjIO. It is then edited through the ProjIOTests
 * helpers and converted back by ProjIOToAsposeProj onto a base project, then written as XML or
 * MPP. Open, Save, Template and TempFile are shared with ProjIOTests. Save recalculates costs,
 * percent and dates before converting, and renumbers ids and uids after putting a blank resource
 * first. The tests check structure, links, resources, assignments, report output, date defaults
 * and links whose predecessor is missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Tasks.Saving;
using Aspose.Tasks.Visualization;
using ProjIO;
using TelraLix.Pr0ject.Utilities;
using Xunit;
using Task = ProjIO.Task;

namespace Pr0ject.Tests
{
    /// <summary>
    /// Start, open, save and reports through the Aspose.Tasks stand-in, as MainWindow joins them.
    /// </summary>
    public class PlanFileTests
    {
        /// <summary>
        /// Reads the embedded base2010 bytes through a new reader and stream on each call, so every
        /// caller gets its own project to convert or save onto.
        /// </summary>
        internal static Aspose.Tasks.Project Template()
        {
            return new Aspose.Tasks.ProjectReader().Read(new MemoryStream(TelraLix.Pr0ject.Properties.Resources.base2010));
        }

        /// <summary>loadfixedfile</summary>
        private static Project NewPlan()
        {
            // The template brings the plan's name and minutes per day. One task is then added at
            // the end, with no selection, so a new plan holds exactly one top-level task with ID
            // 1.
            Project plan = AsposeProjToProjIO.Convert(Template());
            plan.ShowResourcesasTasks = false;
            plan.FileLoadCompleted = true;
            ProjIOTests.AddTask(plan, null);
            return plan;
        }

        /// <summary>OpenCommandExecute with OpenProject</summary>
        internal static Project Open(string file)
        {
            Project plan = AsposeProjToProjIO.Convert(new Aspose.Tasks.ProjectReader().Read(file));
            // Structure is only fixed when the file has top-level tasks. An empty file is returned
            // as read.
            if (plan.RootTask.Children.Count > 0)
            {
                StructureUtil.fixStructure(plan);
            }
            plan.ShowResourcesasTasks = false;
            // Fills each task's Resources from the assignments, so the Open test finds Bob on
            // Sketch.
            plan.AddAssignedResources();
            return plan;
        }

        /// <summary>SaveFile onto a base: the template, or the original read again.</summary>
        internal static void Save(Project plan, Aspose.Tasks.Project baseProject, string file)
        {
            // Rolls cost, percent and dates up first, so the converted project carries the
            // recalculated values rather than those last read.
            plan.CalcTaskCost_Percent_And_Dates();
            // True keeps the base project's objects, updating them by UID and dropping what the
            // plan no longer holds, as the KeepOriginals test shows.
            Aspose.Tasks.Project project = ProjIOToAsposeProj.Convert(plan, baseProject, true);
            // A blank resource goes in at index 0, which is why a reopened file lists the names
            // null, Ann, Bob.
            project.Resources.Insert(0, new Aspose.Tasks.Resource());
            // After the insert, references are refreshed and resource, assignment and calendar ids
            // and uids are recalculated before writing.
            project.UpdateReferences();
            project.CalcResourceIds();
            project.CalcResourceUids();
            project.CalcResourceAssignmentIds();
            project.CalcResourceAssignmentUids();
            project.CalcCalendarUids();
            // The extension is upper-cased, so ".xml" and ".XML" both write XML. Every other
            // extension, ".mpp" included, writes MPP.
            project.Save(file, Path.GetExtension(file).ToUpper() == ".XML" ? SaveFileFormat.XML : SaveFileFormat.MPP);
        }

        internal static string TempFile(string extension)
        {
            // A new GUID names each file, so tests never share a temp file. The files are left in
            // place afterwards.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
        }

        /// <summary>A file with two levels of tasks, a link, two resources and an assignment.</summary>
        private static string WriteFile()
        {
            // The tasks are: Design (Uid 1) holding Sketch (Uid 2), then Build (Uid 3) at the top
            // level. Ann is resource 0, Bob is resource 1.
            Aspose.Tasks.Project project = new Aspose.Tasks.Project { Name = "Plan", StartDate = new DateTime(2026, 3, 2), FinishDate = new DateTime(2026, 3, 10) };
            DateTime day = new DateTime(2026, 3, 2, 8, 0, 0);
            Aspose.Tasks.Task design = new Aspose.Tasks.Task { Uid = 1, Id = 1, Name = "Design", Start = day, Finish = day.AddDays(3) };
            // Although Duration is set to 8 hours, Open reports Sketch's Duration as 24 hours, the
            // length of its one-day Start to Finish span.
            Aspose.Tasks.Task sketch = new Aspose.Tasks.Task { Uid = 2, Id = 2, Name = "Sketch", Start = day, Finish = day.AddDays(1), Duration = TimeSpan.FromHours(8) };
            Aspose.Tasks.Task build = new Aspose.Tasks.Task { Uid = 3, Id = 3, Name = "Build", Start = day.AddDays(3), Finish = day.AddDays(5) };
            // One baseline entry of eight hours, which Open exposes as a single timephased item
            // with an 8-hour Duration.
            sketch.Baseline.Add(new Aspose.Tasks.TaskBaseline { TimephasedData = new List<Aspose.Tasks.TimephasedData> { new Aspose.Tasks.TimephasedData { Start = day, Finish = day.AddHours(8) } } });
            design.Children.Add(sketch);
            project.RootTask.Children.Add(design);
            project.RootTask.Children.Add(build);
            project.TaskLinks.Add(new Aspose.Tasks.TaskLink(sketch, build, Aspose.Tasks.TaskLinkType.FS));
            project.Resources.Add(new Aspose.Tasks.Resource { Uid = 1, Name = "Ann", StandardRate = 10 });
            project.Resources.Add(new Aspose.Tasks.Resource { Uid = 2, Name = "Bob" });
            // Resources[1] is Bob. The assignment runs from 8:00 to 8:00 the next day with 8 hours
            // of work, and the tests check that Finish after each round trip.
            project.ResourceAssignments.Add(new Aspose.Tasks.ResourceAssignment { Uid = 1, Task = sketch, Resource = project.Resources[1], Start = day, Finish = day.AddDays(1), Work = TimeSpan.FromHours(8) });
            string file = TempFile(".mpp");
            project.Save(file, SaveFileFormat.MPP);
            return file;
        }

        [Fact]
        public void StartMakesANewPlanFromTheTemplateWithOneTask()
        {
            Project plan = NewPlan();
            Task task = Assert.Single(plan.RootTask.Children);
            Assert.Equal(1, task.ID);
            // The new task gets a UID different from the root summary task's, and that summary
            // becomes its Parent.
            Assert.NotEqual(plan.RootTask.RootTask.UID, task.UID);
            Assert.Same(plan.RootTask.RootTask, task.Parent);
            // The name and the 480 minutes per day come from the template, not from AddTask.
            Assert.Equal("Project1", plan.Name);
            Assert.Equal(480, plan.MinutesPerDay);
        }

        [Fact]
        public void OpenReadsTasksLinksResourcesAndAssignments()
        {
            Project plan = Open(WriteFile());
            Task design = plan.RootTask.Children[0], sketch = design.Children[0], build = plan.RootTask.Children[1];
            Assert.Equal(new[] { "Design", "Build" }, plan.RootTask.Children.Select(t => t.Name));
            Assert.Equal("Sketch", sketch.Name);
            Assert.Equal(2, sketch.OutlineLevel);
            Assert.Equal("1.1", sketch.OutlineNumber);
            Assert.Same(design, sketch.Parent);
            Assert.Equal(TimeSpan.FromHours(24), sketch.Duration);
            Assert.Equal(TimeSpan.FromHours(8), Assert.Single(Assert.Single(sketch.Baseline).TimephasedData).Duration);

            TaskLink link = Assert.Single(build.PredecessorLink);
            // After Open the link holds the predecessor's ID (Sketch is 2), not its UID.
            // FixTaskLinkIDtoUID turns it into a UID only before saving.
            Assert.Equal(sketch.ID, link.PredecessorUID);
            Assert.Same(sketch, link.Predecessor);

            Assert.Equal(new[] { "Ann", "Bob" }, plan.Resources.Select(r => r.Name));
            Assignment assignment = Assert.Single(plan.Assignments);
            Assert.Same(plan.Resources[1], assignment.Resource);
            Assert.Same(sketch, assignment.Task);
            Assert.Equal(new DateTime(2026, 3, 3, 8, 0, 0), assignment.Finish);
            Assert.Equal(new[] { plan.Resources[1] }, sketch.Resources);
        }

        [Fact]
        public void SavedPlanOpensAgainWithTheSameTasksLinksResourcesAndAssignments()
        {
            Project plan = Open(WriteFile());
            // Build is top-level at index 1, so "Test" is inserted at index 1, between Design and
            // Build.
            ProjIOTests.AddTask(plan, plan.RootTask.Children[1]).Name = "Test";
            foreach (string extension in new[] { ".xml", ".mpp" })
            {
                string file = TempFile(extension);
                Save(plan, Template(), file);
                Project again = Open(file);
                // Skip(1) drops the root summary task, which AllTasks lists first.
                Assert.Equal(new[] { "Design", "Sketch", "Test", "Build" }, again.AllTasks().Skip(1).Select(t => t.Name));
                // Every UID, the root's included, survives the write and the read in both formats.
                Assert.Equal(plan.AllTasks().Select(t => t.UID), again.AllTasks().Select(t => t.UID));
                Task build = again.RootTask.Children[2];
                // Build moved to index 2 after the insert. Sketch is still ID 2 in the order
                // Design, Sketch, Test, Build.
                Assert.Equal(2, Assert.Single(build.PredecessorLink).PredecessorUID);
                // The leading null is the blank resource that Save put first.
                Assert.Equal(new string[] { null, "Ann", "Bob" }, again.Resources.Select(r => r.Name));
                Assignment assignment = Assert.Single(again.Assignments);
                Assert.Equal("Bob", assignment.Resource.Name);
                Assert.Same(again.RootTask.Children[0].Children[0], assignment.Task);
                Assert.Equal(TimeSpan.FromHours(8), assignment.Work);
                Assert.Equal(new DateTime(2026, 3, 3, 8, 0, 0), assignment.Finish);
            }
        }

        [Fact]
        public void IndentedAndInsertedTasksKeepTheirPlaceWhenSavedOntoTheOriginal()
        {
            string file = WriteFile();
            Project plan = Open(file);
            Task build = plan.RootTask.Children[1];
            // Build goes under Design, after Sketch. At level 2, AddTask then inserts "Test" at
            // Build's sibling index 1 inside Design.
            ProjIOTests.Indent(plan, build);
            ProjIOTests.AddTask(plan, build).Name = "Test";
            // The original file is read again as the base and then overwritten, so tasks kept by
            // UID and new ones must land in model order.
            Save(plan, new Aspose.Tasks.ProjectReader().Read(file), file);
            Project again = Open(file);
            Assert.Equal("1:Design 2:Sketch 3:Test 4:Build", ProjIOTests.Ids(again));
            Assert.Equal(new[] { "1", "1.1", "1.2", "1.3" }, again.AllTasks().Skip(1).Select(t => t.OutlineNumber));
        }

        [Fact]
        public void ADeletedTaskTakesItsSubtasksAssignmentsOutOfTheSavedOriginal()
        {
            string file = WriteFile();
            Project plan = Open(file);
            // Removing Design takes Sketch with it. The only assignment was on Sketch, so none
            // should be left in the saved original.
            plan.RootTask.Children.RemoveAt(0);
            StructureUtil.fixStructure(plan);
            Save(plan, new Aspose.Tasks.ProjectReader().Read(file), file);
            Project again = Open(file);
            Assert.Equal("1:Build", ProjIOTests.Ids(again));
            Assert.Empty(again.Assignments);
        }

        [Fact]
        public void ReportsExportAPdfAndPreviewABitmap()
        {
            // False with an empty base writes the plan onto a blank project without keeping any
            // originals.
            Aspose.Tasks.Project project = ProjIOToAsposeProj.Convert(NewPlan(), new Aspose.Tasks.Project(), false);
            string chart = TempFile(".pdf"), report = TempFile(".pdf");
            project.Save(chart, new ImageSaveOptions(SaveFileFormat.PDF) { PresentationFormat = PresentationFormat.GanttChart });
            project.SaveReport(report, ReportType.CostOverview);
            // Each output is recognised by its signature: "%PDF-" at the start and "%%EOF" at the
            // end of a PDF, and "BM" as the first two bytes of a bitmap.
            Assert.StartsWith("%PDF-", File.ReadAllText(chart));
            Assert.EndsWith("%%EOF\n", File.ReadAllText(report));
            MemoryStream image = new MemoryStream();
            project.Save(image, new ImageSaveOptions(SaveFileFormat.Bmp));
            Assert.Equal("BM", Encoding.ASCII.GetString(image.ToArray(), 0, 2));
        }

        [Fact]
        public void KeepOriginalsUpdatesByUidAndDropsWhatTheModelNoLongerHolds()
        {
            string file = WriteFile();
            Project plan = Open(file);
            plan.RootTask.Children[0].Name = "Design 2";
            plan.RootTask.Children.RemoveAt(1);
            plan.Resources.RemoveAt(0);
            plan.Assignments.Clear();
            StructureUtil.fixStructure(plan);

            Aspose.Tasks.Project original = new Aspose.Tasks.ProjectReader().Read(file);
            // The Aspose task object is held before conversion, so Assert.Same can prove it was
            // updated in place rather than replaced.
            Aspose.Tasks.Task design = original.RootTask.Children[0];
            Aspose.Tasks.Project project = ProjIOToAsposeProj.Convert(plan, original, true);
            Assert.Same(design, Assert.Single(project.RootTask.Children));
            Assert.Equal("Design 2", design.Name);
            Assert.Equal("Sketch", Assert.Single(design.Children).Name);
            Assert.Equal("Bob", Assert.Single(project.Resources).Name);
            Assert.Empty(project.ResourceAssignments);
            // Build was removed, so the Sketch to Build link has no successor left and is dropped.
            Assert.Empty(project.TaskLinks);
        }

        [Fact]
        public void UnsetDatesKeepTheModelsDefaultsAndAStartAfterTheFinishIsMended()
        {
            Aspose.Tasks.Project project = Template();
            // Only the start date is set. The model's finish comes out one day later, the status
            // date stays MinValue, and DaysPerMonth is 20.
            project.StartDate = new DateTime(2026, 5, 10);
            project.Resources.Add(new Aspose.Tasks.Resource { Uid = 1 });
            Project plan = AsposeProjToProjIO.Convert(project);
            Assert.Equal(new DateTime(2026, 5, 11), plan.FinishDate);
            Assert.Equal(DateTime.MinValue, plan.StatusDate);
            Assert.Equal(20, plan.DaysPerMonth);

            ProjIOTests.AddTask(plan, null);
            Task task = plan.RootTask.Children[0];
            Aspose.Tasks.Project saved = ProjIOToAsposeProj.Convert(plan, new Aspose.Tasks.Project(), false);
            // AddTask set Start and Finish to the same time. After conversion the model task's
            // Finish sits nine hours after its Start, and the written Aspose task carries that
            // same Finish.
            Assert.Equal(task.Start.AddHours(9), task.Finish);
            Assert.Equal(task.Finish, saved.RootTask.Children[0].Finish);
        }

        [Fact]
        public void ALinkWhosePredecessorIsMissingIsNotWritten()
        {
            Project plan = NewPlan();
            // No task has ID or UID 99, so the link points at nothing.
            plan.RootTask.Children[0].PredecessorLink.Add(new TaskLink { PredecessorUID = 99 });
            Aspose.Tasks.Project project = ProjIOToAsposeProj.Convert(plan, Template(), true);
            // Conversion still emits the link, but with a null predecessor task.
            Assert.Null(Assert.Single(project.TaskLinks).PredTask);

            string file = TempFile(".xml");
            project.Save(file, SaveFileFormat.XML);
            // Once written as XML and read back, the dangling link is gone from the task.
            Project again = Open(file);
            Assert.Empty(again.RootTask.Children[0].PredecessorLink);
        }
    }
}
