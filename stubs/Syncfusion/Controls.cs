// Stand-in for the paid Syncfusion WPF controls: each type derives from the WPF class it stands
// for, with only the members the program's code and XAML use, so that they compile. It never runs
// here, and it draws nothing of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Syncfusion.Windows.Controls.Cells;
using Syncfusion.Windows.Controls.Grid;

[assembly: XmlnsDefinition("http://schemas.syncfusion.com/wpf", "Syncfusion.Windows.Tools.Controls")]
[assembly: XmlnsDefinition("http://schemas.syncfusion.com/wpf", "Syncfusion.Windows.Controls.Gantt")]

namespace Syncfusion.Windows.Tools.Controls
{
    public class RibbonWindow : Window { }

    public class Ribbon : TabControl
    {
        public Backstage BackStage { get; set; }
    }

    public class Backstage : ItemsControl { }

    public class RibbonTab : ItemsControl
    {
        public string Caption { get; set; }
        public bool IsChecked { get; set; }
    }

    public class RibbonBar : HeaderedItemsControl { }

    public enum SizeForm { Large, Small }

    public class RibbonButton : Button
    {
        public string Label { get; set; }
        public SizeForm SizeForm { get; set; }
    }

    public class RibbonComboBox : ComboBox { }

    public class RibbonComboBoxItem : ComboBoxItem { }

    public class RibbonCommandProvider
    {
        public RibbonCommandProvider(string category, string text, string image) : this(category, text, image, null) { }

        public RibbonCommandProvider(string category, string text, string image, string toolTip) { }
    }

    public static class RibbonCommandManager
    {
        /// <summary>
        /// Register does nothing and RibbonCommandProvider keeps none of its arguments, so no
        /// ribbon command is set up, unlike in Syncfusion.
        /// </summary>
        public static void Register(ICommand command, RibbonCommandProvider provider) { }
    }

    public class CheckListBox : ListBox { }
}

namespace Syncfusion.Windows.Shared
{
    public class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

namespace Syncfusion.Windows.PdfViewer
{
    public class PdfViewerControl : Control
    {
        /// <summary>
        /// Load does nothing here; the Syncfusion viewer opens and shows the PDF file.
        /// </summary>
        public void Load(string fileName) { }
    }
}

namespace Syncfusion.Windows.Controls.Gantt
{
    public enum ScheduleType { Week, Month, Quarterly }

    public enum TimeUnit { Days, Months, Years }

    public enum GanttTaskRelationship { FinishToStart }

    public class TaskAttributeMapping
    {
        public string TaskIdMapping { get; set; }
        public string TaskNameMapping { get; set; }
        public string ChildMapping { get; set; }
        public string StartDateMapping { get; set; }
        public string FinishDateMapping { get; set; }
        public string DurationMapping { get; set; }
        public string ProgressMapping { get; set; }
        public string ResourceInfoMapping { get; set; }
        public string PredecessorMapping { get; set; }
        public string MileStoneMapping { get; set; }
        public string CostMapping { get; set; }
    }

    /// <summary>
    /// These flags are only stored; nothing here recalculates finish dates, durations or progress
    /// as the Syncfusion Gantt model does when they are set.
    /// </summary>
    public class GanttModel
    {
        public bool CalcFinishFromDuration { get; set; }
        public bool CalcProgressFromChildren { get; set; }
        public bool KeepDatesInline { get; set; }
        public bool CalcDurationFromDates { get; set; }
    }

    public class GanttGrid : Control
    {
        public GridTreeModel Model { get; } = new GridTreeModel();
        public bool AllowDragColumns { get; set; }
        public List<GridTreeColumn> Columns { get; } = new List<GridTreeColumn>();
        public GridTreeControl InternalGrid { get; } = new GridTreeControl();
        public GridTreeStyleManager StyleManager { get; set; }
    }

    public class GanttControl : Control
    {
        public TaskAttributeMapping TaskAttributeMapping { get; set; } = new TaskAttributeMapping();
        /// <summary>
        /// ItemsSource is a plain property here, not a dependency property as in Syncfusion, so it
        /// cannot be a binding target and changing it redraws nothing.
        /// </summary>
        public IEnumerable ItemsSource { get; set; }
        public IList SelectedItems { get; } = new List<object>();
        public GanttGrid GanttGrid { get; } = new GanttGrid();
        public GanttModel Model { get; } = new GanttModel();
        public ScheduleType ScheduleType { get; set; }
    }

    public class ResourceContainerCreatedEventArgs : EventArgs { }

    public class Predecessor
    {
        public GanttTaskRelationship GanttTaskRelationship { get; set; }
        public int GanttTaskIndex { get; set; }
    }

    public class GanttScheduleRowInfo
    {
        public TimeUnit TimeUnit { get; set; }
        public double CellsPerUnit { get; set; }
        public double PixelsPerUnit { get; set; }
    }
}

namespace Syncfusion.Windows.Controls.Cells
{
    public class RenderCellArgs : EventArgs { }

    public class ArrangeCellArgs : EventArgs { }
}

namespace Syncfusion.Windows.Controls.Grid
{
    public enum GridDropDownStyle { Exclusive }

    public class GridStyleInfo
    {
        public string CellType { get; set; }
        public GridDropDownStyle DropDownStyle { get; set; }
        public IEnumerable ItemsSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public bool HasDisplayMember { get { return !string.IsNullOrEmpty(DisplayMember); } }
        public bool HasValueMember { get { return !string.IsNullOrEmpty(ValueMember); } }
        public object CellValue { get; set; }
        public Type CellValueType { get; set; }
        public bool ReadOnly { get; set; }
    }

    public class GridRenderStyleInfo : GridStyleInfo { }

    public class GridTreeColumn
    {
        public string MappingName { get; set; }
        public string HeaderText { get; set; }
        public double Width { get; set; }
        public GridStyleInfo StyleInfo { get; set; }
    }

    public class GridModelOptions
    {
        public Brush HighlightSelectionBackground { get; set; }
        public bool ShowCurrentCell { get; set; }
    }

    public class GridTreeModel
    {
        public Dictionary<string, GridCellModelBase> CellModels { get; } = new Dictionary<string, GridCellModelBase>();
        public GridModelOptions Options { get; } = new GridModelOptions();
    }

    public class GridTreeControl
    {
        /// <summary>
        /// Both methods do nothing; in Syncfusion they rebuild the tree's rows from its source and
        /// redraw the cells.
        /// </summary>
        public void PopulateGridNodes(bool reset) { }
        public void InvalidateCells() { }
    }

    public class TreeHeaderAppearance
    {
        public Brush HeaderHoverBackgroundBrush { get; set; }
    }

    public class GridTreeStyleManager
    {
        public TreeHeaderAppearance HeaderAppearance { get; set; }
    }

    public class GridDataControl : Control
    {
        public bool AllowEdit { get; set; }
        public IEnumerable ItemsSource { get; set; }
    }

    public class GridCellTextEventArgs : EventArgs
    {
        public GridStyleInfo Style { get; set; }
        public object Value { get; set; }
        public string Text { get; set; }
        public bool Handled { get; set; }
    }

    public class GridCellModelBase
    {
        /// <summary>
        /// Always returns true without storing the text in the cell value, whereas Syncfusion
        /// parses the text into the style's CellValue.
        /// </summary>
        public virtual bool ApplyFormattedText(GridStyleInfo style, string text, int textInfo) { return true; }
    }

    public class GridCellModel<TRenderer> : GridCellModelBase { }

    public class GridCellDropDownCellModel<TRenderer> : GridCellModel<TRenderer>
    {
        public IEnumerable GetDataSource(GridStyleInfo style) { return style.ItemsSource; }
    }

    public class GridCellRendererBase
    {
        public GridCellModelBase CellModel { get; set; }
        protected virtual void OnRender(DrawingContext dc, RenderCellArgs rca, GridRenderStyleInfo style) { }
        protected virtual string GetControlTextCore(GridRenderStyleInfo style, object cellValue) { return Convert.ToString(cellValue); }
        protected object GetControlValue(GridRenderStyleInfo style) { return style.CellValue; }
        protected virtual void OnDeactivated() { }
        /// <summary>
        /// Raises nothing here; in Syncfusion it signals that editing of the current cell has
        /// finished.
        /// </summary>
        protected void RaiseEditingComplete() { }
        public bool IsFocused { get; set; }
    }

    public class GridCellTextBoxRenderer : GridCellRendererBase
    {
        public virtual void OnInitializeContent(TextBox textBox, GridRenderStyleInfo style) { }
    }

    public class GridCellDropDownControlBase : ComboBox
    {
        public ContentControl PopupContent { get; set; }
        protected virtual void OnContentLoaded(ContentControl popupContent) { PopupContent = popupContent; }
    }

    public class GridCellDropDownCellRenderer<TControl> : GridCellRendererBase where TControl : GridCellDropDownControlBase
    {
        public TControl CurrentCellUIElement { get; set; }
        public virtual void OnInitializeContent(TControl dropDownControl, GridRenderStyleInfo style) { }
        protected virtual void ArrangeUIElement(ArrangeCellArgs aca, TControl uiElement, GridRenderStyleInfo style) { }
        protected virtual void SetSelectedIndex(int index) { }
    }
}
