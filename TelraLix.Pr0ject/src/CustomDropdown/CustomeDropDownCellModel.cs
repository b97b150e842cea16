/*
 * Cell model pairing CustomDropDownRenderer with the grid; returning false from ApplyFormattedText
 * declines formatted text.
 */
using Syncfusion.Windows.Controls.Grid;
using Syncfusion.Windows.Controls.Cells;
using System.Windows;

namespace TelraLix.Pr0ject.CustomDropdown
{
    public class CustomeDropDownCellModel : Syncfusion.Windows.Controls.Grid.GridCellDropDownCellModel<CustomDropDownRenderer>
    {
        public override bool ApplyFormattedText(GridStyleInfo style, string text, int textInfo)
        {
            return false;
        }
    }
}
