using System.Collections.Generic;
using System.Linq;

namespace ProjIO
{
    public static class StructureUtil
    {
        /// <summary>
        /// Sets Parent, OutlineLevel and OutlineNumber from the tree, renumbers IDs 1, 2, ... in
        /// display order (links follow their predecessors' new IDs, a link whose predecessor is
        /// gone is dropped, UIDs never change), marks summary tasks, gives the root task the same
        /// children as RootTask.Children, and drops the assignments of tasks that are gone.
        /// </summary>
        public static Project fixStructure(Project project)
        {
            Task root = project.RootTask.RootTask;
            Dictionary<int, Task> oldIds = project.TasksById();
            root.Children = project.RootTask.Children;
            root.Parent = null;
            root.OutlineLevel = 0;
            root.ID = 0;
            root.IsSummary = root.Children.Count > 0;
            int id = 0;
            Fix(root, string.Empty, ref id);
            foreach (Task task in project.AllTasks())
            {
                // A tick or untick in the task's Resources cell makes or takes its assignment.
                task.Resources.CollectionChanged -= project.ResourcesChanged;
                task.Resources.CollectionChanged += project.ResourcesChanged;
                foreach (TaskLink link in task.PredecessorLink.ToList())
                {
                    if (oldIds.ContainsKey(link.PredecessorUID))
                    {
                        link.PredecessorUID = oldIds[link.PredecessorUID].ID;
                    }
                    else
                    {
                        task.PredecessorLink.Remove(link);
                    }
                }
            }
            // A deleted task's assignments, and those of its subtasks, go with it.
            foreach (Assignment assignment in project.Assignments.Where(a => project.GetTaskByUID(a.TaskUID) == null).ToList())
            {
                project.Assignments.Remove(assignment);
            }
            return project;
        }

        private static void Fix(Task parent, string prefix, ref int id)
        {
            for (int i = 0; i < parent.Children.Count; i++)
            {
                Task task = parent.Children[i];
                task.Parent = parent;
                task.OutlineLevel = parent.OutlineLevel + 1;
                task.OutlineNumber = prefix + (i + 1);
                task.ID = ++id;
                task.IsSummary = task.Children.Count > 0;
                Fix(task, task.OutlineNumber + ".", ref id);
            }
        }
    }
}
