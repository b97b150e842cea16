/*
 * Grid cell model that pairs cells with CustResourceCellRenderer and declines formatted text by
 * returning false.
 */
using Syncfusion.Windows.Controls.Grid;

namespace TelraLix.Pr0ject.CustomDropdown
{
    public class CustResourceCellModel : GridCellModel<CustResourceCellRenderer>
    {
        public override bool ApplyFormattedText(GridStyleInfo style, string text, int textInfo)
        {
            return false;
        }     
        
    }
}
