/*
 * Load accepts a Project and a GanttControl and does nothing with either.
 */
using TelraLix.Pr0ject.DataModel;
using TelraLix.Pr0ject;
using ProjIO;
using Syncfusion.Windows.Controls.Gantt;

namespace TelraLix.Pr0ject.ViewModel
{
    class LoadData
    {
        public void Load(Project proj, GanttControl gannt)
        {
        }

    }

}
