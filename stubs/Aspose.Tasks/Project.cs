// Stand-in for the paid MS Project file library (Aspose.Tasks). No served package reads or writes
// MS Project files, so this one writes and reads one plain XML form of its own under every file
// name: real .mpp files do not open with it. Rendering is not rebuilt: a PDF is a blank page, an
// image a blank bitmap, an Excel file empty, and Print does nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Aspose.Tasks.Saving;
using Aspose.Tasks.Visualization;

namespace Aspose.Tasks
{
    public class Project
    {
        public Project()
        {
            RootTask = new Task();
        }

        public string Author { get; set; }
        public bool AreNewTasksEffortDriven { get; set; }
        public bool AreNewTasksEstimated { get; set; }
        public bool Autolink { get; set; }
        public Calendar Calendar { get; set; }
        public bool CanSplitsInProgressTasks { get; set; }
        public string Category { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime CurrentDate { get; set; }
        public int DaysPerMonth { get; set; }
        public int DefaultFixedCostAccrual { get; set; }
        public double DefaultOvertimeRate { get; set; }
        public double DefaultStandardRate { get; set; }
        public TimeUnitType DurationFormat { get; set; }
        public DateTime ExtendedCreationDate { get; set; }
        public DateTime FinishDate { get; set; }
        public bool FiscalYearStart { get; set; }
        public bool HonorConstraints { get; set; }
        public bool IsInsertedProjectsLikeSummary { get; set; }
        public bool IsScheduleFromStart { get; set; }
        public bool IsSpreadActualCost { get; set; }
        public bool IsSpreadPercentComplete { get; set; }
        public DateTime LastSaved { get; set; }
        public string Manager { get; set; }
        public string MicrosoftProjectServerURL { get; set; }
        public int MinutesPerDay { get; set; }
        public int MinutesPerWeek { get; set; }
        public bool MoveCompletedEndsBack { get; set; }
        public bool MoveCompletedEndsForward { get; set; }
        public bool MoveRemainingStartsBack { get; set; }
        public bool MoveRemainingStartsForward { get; set; }
        public bool MultipleCriticalPaths { get; set; }
        public string Name { get; set; }
        public bool NewTasksAreManual { get; set; }
        public bool RemoveFileProperties { get; set; }
        public List<ResourceAssignment> ResourceAssignments { get; set; } = new List<ResourceAssignment>();
        public List<Resource> Resources { get; set; } = new List<Resource>();
        public int Revision { get; set; }
        public Task RootTask { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime StatusDate { get; set; }
        public string Subject { get; set; }
        public List<TaskLink> TaskLinks { get; set; } = new List<TaskLink>();
        public bool TaskUpdatesResource { get; set; }
        public string Title { get; set; }
        public int Uid { get; set; }

        /// <summary>Every task of the tree, the root first, each parent before its children.</summary>
        private IEnumerable<Task> AllTasks()
        {
            Util.ChildTasksCollector collector = new Util.ChildTasksCollector();
            Util.TaskUtils.Apply(RootTask, collector, 0);
            return collector.Tasks;
        }

        public Task GetTaskById(int id) { return AllTasks().FirstOrDefault(t => t.Id == id); }

        public Task GetTaskByUid(int uid) { return AllTasks().FirstOrDefault(t => t.Uid == uid); }

        public Resource GetResourceByUid(int uid) { return Resources.FirstOrDefault(r => r != null && r.Uid == uid); }

        public ResourceAssignment GetResourceAssignmentByUid(int uid) { return ResourceAssignments.FirstOrDefault(a => a.Uid == uid); }

        /// <summary>Sets each task's parent, and ties links and assignments to their tasks and resources by UID.</summary>
        public void UpdateReferences()
        {
            foreach (Task task in AllTasks())
            {
                task.Children.ForEach(child => child.ParentTask = task);
            }
            foreach (TaskLink link in TaskLinks)
            {
                link.PredTask = link.PredTask ?? GetTaskByUid(link.PredTaskUid);
                link.SuccTask = link.SuccTask ?? GetTaskByUid(link.SuccTaskUid);
            }
            foreach (ResourceAssignment assignment in ResourceAssignments)
            {
                assignment.Task = assignment.Task ?? GetTaskByUid(assignment.TaskUid);
                assignment.Resource = assignment.Resource ?? GetResourceByUid(assignment.ResourceUid);
            }
        }

        public void CalcResourceIds()
        {
            for (int i = 0; i < Resources.Count; i++) { Resources[i].Id = i; }
        }

        /// <summary>Gives each resource after the first that has no UID yet the next free one.</summary>
        public void CalcResourceUids()
        {
            foreach (Resource resource in Resources.Skip(1).Where(r => r.Uid <= 0))
            {
                resource.Uid = Resources.Max(r => r.Uid) + 1;
            }
        }

        public void CalcResourceAssignmentIds()
        {
            for (int i = 0; i < ResourceAssignments.Count; i++) { ResourceAssignments[i].Id = i + 1; }
        }

        public void CalcResourceAssignmentUids()
        {
            foreach (ResourceAssignment assignment in ResourceAssignments.Where(a => a.Uid <= 0))
            {
                assignment.Uid = ResourceAssignments.Max(a => a.Uid) + 1;
            }
        }

        public void CalcCalendarUids()
        {
            if (Calendar != null && Calendar.Uid <= 0) { Calendar.Uid = 1; }
        }

        public void Save(string fileName, SaveFileFormat format)
        {
            using (Stream stream = File.Create(fileName))
            {
                Save(stream, format);
            }
        }

        /// <summary>
        /// Only options.Format is used; FitContent, LegendOnEachPage, Timescale and
        /// PresentationFormat are ignored here, whereas Aspose.Tasks applies them when it renders a
        /// view.
        /// </summary>
        public void Save(string fileName, SaveOptions options)
        {
            Save(fileName, options.Format);
        }

        public void Save(Stream stream, SaveOptions options)
        {
            Save(stream, options.Format);
        }

        private void Save(Stream stream, SaveFileFormat format)
        {
            switch (format)
            {
                case SaveFileFormat.XML:
                case SaveFileFormat.MPP:
                    // A link that lacks one of its tasks is not written.
                    TaskLinks.RemoveAll(link => link.PredTask == null || link.SuccTask == null);
                    foreach (TaskLink link in TaskLinks)
                    {
                        link.PredTaskUid = link.PredTask.Uid;
                        link.SuccTaskUid = link.SuccTask.Uid;
                    }
                    foreach (ResourceAssignment assignment in ResourceAssignments)
                    {
                        assignment.TaskUid = assignment.Task == null ? assignment.TaskUid : assignment.Task.Uid;
                        assignment.ResourceUid = assignment.Resource == null ? assignment.ResourceUid : assignment.Resource.Uid;
                    }
                    ProjectReader.Serializer.WriteObject(stream, this);
                    break;
                case SaveFileFormat.PDF:
                case SaveFileFormat.Pdf:
                    WriteBlankPdf(stream);
                    break;
                case SaveFileFormat.Bmp:
                    // A 1 x 1 white 24-bit bitmap.
                    byte[] bitmap = new byte[58];
                    Encoding.ASCII.GetBytes("BM").CopyTo(bitmap, 0);
                    BitConverter.GetBytes(58).CopyTo(bitmap, 2);
                    BitConverter.GetBytes(54).CopyTo(bitmap, 10);
                    BitConverter.GetBytes(40).CopyTo(bitmap, 14);
                    BitConverter.GetBytes(1).CopyTo(bitmap, 18);
                    BitConverter.GetBytes(1).CopyTo(bitmap, 22);
                    BitConverter.GetBytes((short)1).CopyTo(bitmap, 26);
                    BitConverter.GetBytes((short)24).CopyTo(bitmap, 28);
                    BitConverter.GetBytes(4).CopyTo(bitmap, 34);
                    bitmap[54] = bitmap[55] = bitmap[56] = 255;
                    stream.Write(bitmap, 0, bitmap.Length);
                    break;
            }
        }

        /// <summary>
        /// reportType is ignored: every report type gives the same blank one-page PDF, while
        /// Aspose.Tasks builds the chosen report.
        /// </summary>
        public void SaveReport(string fileName, ReportType reportType)
        {
            using (Stream stream = File.Create(fileName))
            {
                WriteBlankPdf(stream);
            }
        }

        public void Print(PrintOptions options)
        {
        }

        /// <summary>Writes a PDF of one blank page.</summary>
        private static void WriteBlankPdf(Stream stream)
        {
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] >>",
            };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            StringBuilder xref = new StringBuilder("xref\n0 4\n0000000000 65535 f \n");
            for (int i = 0; i < objects.Length; i++)
            {
                xref.Append(pdf.Length.ToString("D10")).Append(" 00000 n \n");
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int start = pdf.Length;
            pdf.Append(xref).Append("trailer\n<< /Size 4 /Root 1 0 R >>\nstartxref\n").Append(start).Append("\n%%EOF\n");
            byte[] bytes = Encoding.ASCII.GetBytes(pdf.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }
    }

    public class ProjectReader
    {
        internal static readonly DataContractSerializer Serializer = new DataContractSerializer(typeof(Project));

        public Project Read(string fileName)
        {
            using (Stream stream = File.OpenRead(fileName))
            {
                return Read(stream);
            }
        }

        public Project Read(Stream stream)
        {
            Project project = (Project)Serializer.ReadObject(stream);
            project.UpdateReferences();
            return project;
        }
    }

    public class License
    {
        /// <summary>Takes the licence and does nothing: the stand-in needs none.</summary>
        public void SetLicense(Stream stream)
        {
        }
    }

    public class TasksWritingException : Exception
    {
        public TasksWritingException(string logText) : base(logText)
        {
            LogText = logText;
        }

        public string LogText { get; private set; }
    }
}

namespace Aspose.Tasks.Util
{
    /// <summary>Collects the tasks that TaskUtils.Apply walks.</summary>
    public class ChildTasksCollector
    {
        public List<Task> Tasks { get; } = new List<Task>();
    }

    public static class TaskUtils
    {
        /// <summary>Walks the tree under root depth-first, each parent before its children.</summary>
        public static void Apply(Task root, ChildTasksCollector collector, int depth)
        {
            collector.Tasks.Add(root);
            foreach (Task child in root.Children)
            {
                Apply(child, collector, depth + 1);
            }
        }
    }
}

namespace Aspose.Tasks.Saving
{
    public enum SaveFileFormat { XML, MPP, PDF, XLSX, Pdf, Bmp }

    public class SaveOptions
    {
        public SaveFileFormat Format { get; protected set; }
        public bool FitContent { get; set; }
        public bool LegendOnEachPage { get; set; }
        public Visualization.Timescale Timescale { get; set; }
        public Visualization.PresentationFormat PresentationFormat { get; set; }
    }

    public class ImageSaveOptions : SaveOptions
    {
        public ImageSaveOptions(SaveFileFormat format)
        {
            Format = format;
        }
    }

    public class PrintOptions : SaveOptions
    {
    }
}

namespace Aspose.Tasks.Visualization
{
    public enum PresentationFormat { GanttChart, ResourceSheet, ResourceUsage, TaskUsage }

    public enum Timescale { Month, ThirdsOfMonths }

    public enum ReportType
    {
        ProjectOverview, ResourceCostOverview, CostOverview, WorkOverview, CriticalTasks, Milestones, LateTasks, ResourceOverview,
        CostOverruns, UpcomingTask, TaskCostOverview, OverallocatedResources, SlippingTasks, BestPracticeAnalyzer, Burndown, CashFlow
    }
}
