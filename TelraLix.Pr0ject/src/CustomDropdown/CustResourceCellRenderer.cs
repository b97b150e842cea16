/*
 * Renders a read-only text-box grid cell whose text is the names of the ProjIO.Resource items in
 * the cell value, joined with commas. Both the drawn cell and the edit box are forced read-only.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Syncfusion.Windows.Controls.Grid;
using Syncfusion.Windows.Controls.Cells;
using System.Windows.Media;

namespace TelraLix.Pr0ject.CustomDropdown
{
    public class CustResourceCellRenderer:GridCellTextBoxRenderer
    {
       protected override void OnRender(DrawingContext dc, RenderCellArgs rca, GridRenderStyleInfo style)
               {
                   // Set before the base call so the base draws using the read-only style.
                   style.ReadOnly = true;
                   base.OnRender(dc, rca, style);
               }

        public override void OnInitializeContent(TextBox textBox, GridRenderStyleInfo style)
               { 
                   textBox.IsReadOnly = true; 
                   base.OnInitializeContent(textBox, style); 
               } 

        protected override string GetControlTextCore(GridRenderStyleInfo style, object cellValue)
        {
            return GetResources(style);
        }
        private string GetResources(GridRenderStyleInfo style)
        {
                    string resourceList = string.Empty;
                    // Any other cell value, including null, shows as empty text.
                    if (!(style.CellValue is IEnumerable<ProjIO.Resource>))
                        return string.Empty;
                    foreach (ProjIO.Resource  rsc in (style.CellValue as IEnumerable<ProjIO.Resource>))
                    {
                        // A separator is added only before the second and later names, so
                        // resources A, B and C give "A, B, C".
                        resourceList += resourceList.Length > 0 ? ", " + rsc.Name : rsc.Name;
                    }
                    return resourceList;
        }
    }
}
