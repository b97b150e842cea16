/*
 * Drives a grid cell whose drop-down is a check list of ProjIO.Resource items and keeps the cell's
 * resource collection in step with the ticks. ArrangeUIElement binds the list to the model's data
 * source, keeps the cell's collection in m_resources and hooks the Loaded and SelectionChanged
 * handlers. Loaded ticks the resources already in the collection and only then sets loaded, so
 * those initial ticks are not copied back. After that, while the cell has focus, SelectionChanged
 * adds newly ticked resources and removes unticked ones. The cell text lists the resource names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Windows.Controls.Grid;
using Syncfusion.Windows.Controls.Cells;
using System.Windows.Media;
using System.Collections.ObjectModel;


namespace TelraLix.Pr0ject.CustomDropdown
{
    public class CustomDropDownRenderer : GridCellDropDownCellRenderer<CustomeDropDown>
    {
        /// <summary>
        /// The cell's own collection, taken from the control value; ticking and unticking change it
        /// in place.
        /// </summary>
        private ObservableCollection<ProjIO.Resource> m_resources;
        private GridRenderStyleInfo m_gstyle;
        /// <summary>
        /// False until ListBoxPart_Loaded has ticked the existing resources. It is reset on content
        /// init and on deactivation, so selection events are ignored in the meantime.
        /// </summary>
        bool loaded = false;
        private bool lostFocus= false;

        // Gives access to the methods defined in CustomDropDownCellModel.
        private CustomeDropDownCellModel CustomDropDownModel
        {
            get
            {
                return this.CellModel as CustomeDropDownCellModel;
            }
        }
        public override void OnInitializeContent(CustomeDropDown dropDownControl, GridRenderStyleInfo style)
        {
            loaded = false;
            if (dropDownControl.ListBoxPart != null)
                dropDownControl.ListBoxPart.SelectionChanged -= new SelectionChangedEventHandler(OnComboBoxSelectionChanged);
            base.OnInitializeContent(dropDownControl, style);
        }

        protected override void OnDeactivated()
        {
            loaded = false;
        }
        protected override void ArrangeUIElement(ArrangeCellArgs aca, CustomeDropDown uiElement, GridRenderStyleInfo style)
        {
            base.ArrangeUIElement(aca, uiElement, style);
            if (style.ItemsSource != null)
            {
                uiElement.ListBoxPart.ItemsSource = CustomDropDownModel.GetDataSource(style);
                uiElement.ListBoxPart.DisplayMemberPath = style.HasDisplayMember ? style.DisplayMember : string.Empty;
                // The cast requires the cell value to be an ObservableCollection of resources; any
                // other type throws here.
                m_resources = (ObservableCollection<ProjIO.Resource>)GetControlValue(style);
                this.m_gstyle = style;
                uiElement.ListBoxPart.SelectedValue = GetControlValue(style);

                if (style.HasValueMember)
                    uiElement.ListBoxPart.SelectedValuePath = style.ValueMember;
            }
            // Taken off first, so repeated arranges leave one subscription of each.
            uiElement.ListBoxPart.Loaded -= ListBoxPart_Loaded;
            uiElement.ListBoxPart.Loaded += ListBoxPart_Loaded;
            uiElement.ListBoxPart.SelectionChanged -= OnComboBoxSelectionChanged;
            uiElement.ListBoxPart.SelectionChanged += OnComboBoxSelectionChanged;
        }

        private void ListBoxPart_Loaded(object sender, RoutedEventArgs e)
        {
            // Each add raises SelectionChanged, which is ignored because loaded is still false.
            foreach (ProjIO.Resource rsc in m_resources)
                CurrentCellUIElement.ListBoxPart.SelectedItems.Add(rsc);
            loaded = true;
            
        }
        protected override void SetSelectedIndex(int index)
        {
            // Assigns only when the index differs, so no extra selection change is raised.
            if (index != this.CurrentCellUIElement.ListBoxPart.SelectedIndex)
                this.CurrentCellUIElement.ListBoxPart.SelectedIndex = index;
        }
        private void OnComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (e.AddedItems.Count > 0 && loaded && IsFocused)
                    foreach (object o in e.AddedItems)
                    {
                        // Already-present resources are skipped, so each resource appears once in
                        // the collection.
                        if (!m_resources.Contains((ProjIO.Resource)o))
                        {
                            m_resources.Add((ProjIO.Resource)o);
                        }
                    }
                if (e.RemovedItems.Count > 0 && loaded && IsFocused)
                {
                    foreach (object o in e.RemovedItems)
                    {
                        if (m_resources.Contains((ProjIO.Resource)o))
                        {
                            m_resources.Remove((ProjIO.Resource)o);
                            // Editing completes once for each removal actually made; additions do
                            // not raise it here.
                            RaiseEditingComplete();
                        }
                        else
                            continue;
                    }
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }     

        /// OnRenderCell. Setting it as readonly.
        protected override void OnRender(DrawingContext dc, RenderCellArgs rca, GridRenderStyleInfo style)
        {
            style.ReadOnly = true;
            base.OnRender(dc, rca, style);
        }


        protected override string GetControlTextCore(GridRenderStyleInfo style, object cellValue)
        {
            return GetResources(style);
        }
        private string GetResources(GridRenderStyleInfo style)
        {
            string resourceList = string.Empty;
            if (!(style.CellValue is IEnumerable<ProjIO.Resource>))
                return string.Empty;
            foreach (ProjIO.Resource rsc in (style.CellValue as IEnumerable<ProjIO.Resource>))
            {
                // Null entries are skipped, so they add neither a name nor a separator.
                if (rsc == null)
                    continue;
                resourceList += resourceList.Length > 0 ? ", " + rsc.Name : rsc.Name;
            }
            return resourceList;
        }


    }

}
