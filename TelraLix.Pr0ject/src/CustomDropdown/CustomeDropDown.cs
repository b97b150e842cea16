/*
 * Drop-down control whose popup holds a 200-pixel-high CheckListBox, created when the popup
 * content loads. ListBoxPart returns that list, or null before the popup content exists or when
 * the content is not a CheckListBox.
 */
using System.Windows.Controls;
using Syncfusion.Windows.Controls.Grid;
using System.Windows;
using Syncfusion.Windows.Tools.Controls;

using Syncfusion.Windows.Controls.Cells;

namespace TelraLix.Pr0ject.CustomDropdown
{
    public class CustomeDropDown : GridCellDropDownControlBase
    {
        public CheckListBox ListBoxPart // Accessing the CheckListBox part of the Combobox
        {
            get
            {   
                if (PopupContent!=null)
                return PopupContent.Content as CheckListBox;
                return null;
            }
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        protected override void OnContentLoaded(ContentControl popupContent)
        {
            var c = new CheckListBox();
            c.Height = 200;
           // The list is placed before the base call, so base handling runs with it already in the
           // popup.
           popupContent.Content = c; 
            base.OnContentLoaded(popupContent);
        }

        protected override void OnContextMenuClosing(ContextMenuEventArgs e)
        {
           
            base.OnContextMenuClosing(e);
        }
    }
}
