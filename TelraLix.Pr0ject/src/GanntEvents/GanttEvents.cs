/*
 * GanttControl subclass that adds no members, so it behaves exactly as the base control.
 */
using Syncfusion.Windows.Controls.Gantt;
using System.Windows;

namespace TelraLix.Pr0ject.GanntEvents
{
    class GanttEvents:GanttControl
    {

    }
}
