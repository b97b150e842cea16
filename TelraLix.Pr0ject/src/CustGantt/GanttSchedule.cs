/*
 * Builds the row settings for the Gantt chart's schedule header at three zoom levels. Each method
 * returns a new two-row list: a coarser top row and a finer bottom row, and only the bottom row
 * sets a pixel width per unit.
 */
using Syncfusion.Windows.Controls.Gantt;
using System.Collections.Generic;
using System.Windows;


namespace TelraLix.Pr0ject.CustGantt
{
    class GanttSchedule
    {

      /// <summary>
      /// Month view shows months over days at 60 pixels per day, so a 30-day month spans 30 × 60 =
      /// 1800 pixels. Each call builds fresh objects, so a caller may change the returned rows
      /// without affecting later calls.
      /// </summary>
      public IList<GanttScheduleRowInfo> GetMonthSchedule()
        {
            // Returns GanttScheduleRowInfo object to intialize Schedule Header
            return new List<GanttScheduleRowInfo>()
            {
                new GanttScheduleRowInfo()
                    {
                        TimeUnit = TimeUnit.Months,
                        CellsPerUnit = 1,
                    },
                new GanttScheduleRowInfo()
                    {
                        TimeUnit = TimeUnit.Days,
                        CellsPerUnit = 1,
                        PixelsPerUnit = 60
                    }
            };
        }

        /// <summary>
        /// Both rows use months. The top row has four cells per unit and the bottom row has one
        /// 60-pixel cell per month.
        /// </summary>
        public IList<GanttScheduleRowInfo> GetQuarterSchedule()
        {
            // Returns GanttScheduleRowInfo object to intialize Schedule Header
            return new List<GanttScheduleRowInfo>()
            {
                new GanttScheduleRowInfo()
                    {
                        TimeUnit = TimeUnit.Months, 
                        CellsPerUnit = 4.0,
                    },
                new GanttScheduleRowInfo()
                    {
                            TimeUnit = TimeUnit.Months, 
                            CellsPerUnit = 1,
                            PixelsPerUnit = 60
                    }
            };
        }

        /// <summary>
        /// Year view shows years over months. Each month is split into three cells at 10 pixels per
        /// unit, the narrowest month of the three views.
        /// </summary>
        public IList<GanttScheduleRowInfo> GetYearSchedule()
        {
            return new List<GanttScheduleRowInfo>()
            {
                new GanttScheduleRowInfo()
                    {
                        TimeUnit = TimeUnit.Years,
                        CellsPerUnit = 1,
                    },
                new GanttScheduleRowInfo()
                    {
                        TimeUnit = TimeUnit.Months,
                        CellsPerUnit = 3,
                        PixelsPerUnit = 10
                    }
            };
        }
    }
}
