/*
 * Drives the main window of a project scheduling editor. A ProjIO.Project model is bound to a
 * Syncfusion Gantt control, edited through ribbon buttons and a task context menu, and read and
 * written with Aspose.Tasks. Opening a file converts what Aspose reads into the model and rebinds
 * the Gantt. Saving converts the model back onto a base Aspose project and falls back to SaveRetry
 * if that fails. Editing commands first refresh the shared selectedTask and selectedIndex through
 * SetSelectedTask, then change the task tree and run StructureUtil.fixStructure. Saving,
 * previewing, printing and PDF export need a license loaded from a file in the local application
 * data folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.IO;
using Syncfusion.Windows.Controls.Gantt;
using Syncfusion.Windows.Tools.Controls;
using TelraLix.Pr0ject.Utilities;
using TelraLix.Pr0ject.Dialogs;
using Aspose.Tasks;
using Aspose.Tasks.Visualization;
using Task = ProjIO.Task;
using Resource = ProjIO.Resource;
using Syncfusion.Windows.Controls.Grid;
using System.Diagnostics;
using System.Security.Principal;
using TeltaTia.BusinessSolutions.LicenseManager.Protector;

namespace TelraLix.Pr0ject
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RibbonWindow
    {
        private bool isDropDown;
        /// <summary>
        /// _proj is the model the Gantt grid is bound to. Every edit, save and report starts from
        /// it, and OpenCommandExecute and loadfixedfile replace it as a whole.
        /// </summary>
        ProjIO.Project _proj;    //This is the ProjIO Object
        /// <summary>
        /// origProject holds the Aspose project last read. That is the opened MPP itself, or the
        /// embedded blank base when a non-MPP file is opened or a new plan starts. SaveFile
        /// converts the model onto it.
        /// </summary>
        Aspose.Tasks.Project origProject; //This is the Aspose Object
        /// <summary>
        /// Set true for an opened MPP or a new plan, and false for any other opened format.
        /// </summary>
        private bool MppLoaded;
        /// <summary>
        /// BtnShowResourceSchedule creates this grid and adds it to the GanntGrid panel in place of
        /// the hidden Gantt.
        /// </summary>
        GridDataControl ResGrid;
        /// <summary>
        /// Full path of the file the plan was opened from. It is empty for a new plan, which makes
        /// a plain Save ask for a name. OpenProject sets it only after the file has been read.
        /// </summary>
        String OriginalFileName = "";
        /// <summary>
        /// This is set whenever a save dialog picks a file and is cleared by loadfixedfile and Open.
        /// While it is non-empty, a plain Save writes to it and gives no overwrite warning.
        /// </summary>
        String NewFileName = "";
        /// <summary>
        /// The task menu is built once by InitializeContextMenus and assigned there as the Gantt's
        /// ContextMenu.
        /// </summary>
        private ContextMenu ctxMnuTask;
        private ContextMenu ctxMnuResource;
        /// <summary>
        /// selectedTask and selectedIndex are shared scratch state. SetSelectedTask overwrites them
        /// from the grid's first selected item before a command runs, and AddTask, DeleteTask,
        /// IndentSelectedTask and OutdentSelectedTask read them afterwards. A null selectedTask
        /// comes with selectedIndex 0.
        /// </summary>
        private ProjIO.Task selectedTask;
        /// <summary>
        /// Receives the task picked in the Select_Task dialog, which mnuAddPred_Click then links as
        /// the predecessor.
        /// </summary>
        private ProjIO.Task returnedTask;
        private ProjIO.Resource selectedResource;
        private ProjIO.Resource returnedResource;
        private int selectedIndex = 0;
        /// <summary>
        /// Refreshed only in PGannt_ContextMenuOpening, together with selectedTask and
        /// selectedIndex.
        /// </summary>
        private int selectedUID = 0;
        /// <summary>
        /// Each catch block writes its failed action and stack trace through this logger.
        /// </summary>
        private Logger logger = new Logger();
        /// <summary>
        /// Folder under local application data that holds the license file Pr0ject.Lic and the
        /// error log Pr0jectError.txt. The constructor creates it, and ActivateLicenseAdmin and
        /// btnEmail_click build the same path again.
        /// </summary>
        String path = "";
        /// <summary>
        /// Starts as a license object with nothing loaded. LoadLicense and the activation methods
        /// replace it, and SaveFile, BtnPreview, BtnPrint and BtnPDF stop with a message unless its
        /// Validate returns true.
        /// </summary>
        private ExtendedLicense license = new ExtendedLicense();

        /// <summary>
        /// The order of the steps matters. Controls must exist before any handler or menu is
        /// attached, and the Aspose license is set before loadfixedfile reads the embedded base
        /// plan. loadfixedfile gets false because Gantt_Loaded adds the resource columns later. Any
        /// exception is logged with its stack trace and shown in a message box, and the window is
        /// still created with whatever steps had finished.
        /// </summary>
        public MainWindow()
        {
            try
            {
                // Initialize component Must be first , before everything else.
                this.InitializeComponent();
                // The folder is created when missing, so later license writes and error-log reads
                // have a place to go.
                string localAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                path = Path.Combine(localAppDataPath, "Pr0ject");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                // Initiate License to allow us to read files.  
                // This isn't an actual License to save files, that's a seperate license
                Aspose.Tasks.License aspLicense = new Aspose.Tasks.License();
                // The Aspose license is read from an embedded resource through a memory stream, so
                // no license file has to ship beside the program.
                MemoryStream MSLicenseToLoad = new MemoryStream(TelraLix.Pr0ject.Properties.Resources.Aspose_Tasks);
                aspLicense.SetLicense(MSLicenseToLoad);
                this.InitializeRibbonCommandManager();
                this.InitializeRibbonsReport();
                this.PGannt.Loaded += new System.Windows.RoutedEventHandler(Gantt_Loaded);
                InitializeContextMenus();
                // The Boolean result is ignored here. The call matters because it replaces the
                // license field when a license file exists.
                LoadLicense();
                loadfixedfile(false);
            }
            catch (Exception ex)
            {
                // The log line carries only the stack trace, and the message box shows only the
                // exception text.
                logger.MyLogFile("    *** FAILED Action:  load '", "' error '" + ex.StackTrace + "'");
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        //CONTROL FUNCTIONS
        ///////////////////////////////////////////////////////////////////////////////

        #region "Pan and Scrolling Functions"
        private void PGannt_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void sPGannt_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void PGannt_Drop(object sender, DragEventArgs e)
        {

        }

        private void PGannt_DragLeave(object sender, DragEventArgs e)
        {

        }

        /// <summary>
        /// Double-clicking the chart only shows a fixed message box.
        /// </summary>
        private void PGannt_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            MessageBox.Show("show task details");
        }

        /// <summary>
        /// Runs as the Gantt's context menu opens, but only when the event source is the
        /// GanttControl itself and an earlier command has already set selectedTask. If the first
        /// selected row is a ProjIO.Task, it then reloads selectedTask, selectedUID and
        /// selectedIndex from that row. The checks compare full type-name strings, so renaming
        /// these types stops the match.
        /// </summary>
        private void PGannt_ContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
        {
            // Get context menu(with specific options) on mouse up.
            if ((e.Source.GetType().ToString() == "Syncfusion.Windows.Controls.Gantt.GanttControl") && (selectedTask != null))
            {
                if ((this.PGannt.SelectedItems.Count > 0))
                {
                    if ((this.PGannt.SelectedItems[0].GetType().ToString() == "ProjIO.Task"))
                    {
                        selectedTask = (Task)this.PGannt.SelectedItems[0];
                        selectedUID = selectedTask.UID;
                        selectedIndex = _proj.GetIndex(selectedTask);
                        // Subproject rows skip the assignment. The Gantt's ContextMenu is
                        // ctxMnuTask from InitializeContextMenus in either case.
                        if (((selectedTask.IsSubproject) == false))
                        {
                            this.PGannt.ContextMenu = ctxMnuTask;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the report combo box in display order and hooks up its selection handler.
        /// cmbReports_SelectionChanged, BtnPreview, BtnPrint and BtnPDF match on each item's
        /// Content text rather than its Tag. Any Content string changed here must therefore be
        /// changed in their case labels too.
        /// </summary>
        private void InitializeRibbonsReport()
        {
            this.cmbReports.SelectionChanged += new SelectionChangedEventHandler(cmbReports_SelectionChanged);
            RibbonComboBoxItem item;
            
            item = new RibbonComboBoxItem();
            item.Content = "Gantt Chart";
            item.Tag = PresentationFormat.GanttChart;
            this.cmbReports.Items.Add(item);
            
            item = new RibbonComboBoxItem();
            item.Content = "Resource Sheet";
            item.Tag = PresentationFormat.ResourceSheet;
            this.cmbReports.Items.Add(item);

            item = new RibbonComboBoxItem();
            item.Content = "Resource Usage";
            item.Tag = PresentationFormat.ResourceUsage;
            this.cmbReports.Items.Add(item);

            item = new RibbonComboBoxItem();
            item.Content = "Task Usage";
            item.Tag = PresentationFormat.TaskUsage;
            this.cmbReports.Items.Add(item);

            item = new RibbonComboBoxItem();
            item.Content = "Project Overview";
            // From here on the tags are report types rather than presentation formats. BtnPreview
            // opens these in a ReportViewer, and BtnPDF writes them through SaveReport.
            item.Tag = ReportType.ProjectOverview;
            this.cmbReports.Items.Add(item);

            item = new RibbonComboBoxItem();
            item.Content = "Resource Cost Overview";
            item.Tag = ReportType.ResourceCostOverview;
            this.cmbReports.Items.Add(item);

            item = new RibbonComboBoxItem();
            item.Content = "Cost Overview";
            item.Tag = ReportType.CostOverview;
            this.cmbReports.Items.Add(item);

            item = new RibbonComboBoxItem();
            item.Content = "Work Overview";
            item.Tag = ReportType.WorkOverview;
            this.cmbReports.Items.Add(item);

            item = new RibbonComboBoxItem();
            item.Content = "Critical Tasks";
            item.Tag = ReportType.CriticalTasks;
            this.cmbReports.Items.Add(item);
           
            item = new RibbonComboBoxItem();
            item.Content = "Milestones";
            item.Tag = ReportType.Milestones;
            this.cmbReports.Items.Add(item);

            item = new RibbonComboBoxItem();
            item.Content = "Late Tasks";
            item.Tag = ReportType.LateTasks;
            this.cmbReports.Items.Add(item);

            item = new RibbonComboBoxItem();
            item.Content = "Resource Overview";
            item.Tag = ReportType.ResourceOverview;
            this.cmbReports.Items.Add(item);
            
            item = new RibbonComboBoxItem();
            item.Content = "Cost Overruns";
            item.Tag = ReportType.CostOverruns;
            this.cmbReports.Items.Add(item);

            item = new RibbonComboBoxItem();
            item.Content = "Upcoming Task";
            item.Tag = ReportType.UpcomingTask;
            this.cmbReports.Items.Add(item);

            item = new RibbonComboBoxItem();
            item.Content = "Task Cost Overview";
            item.Tag = ReportType.TaskCostOverview;
            this.cmbReports.Items.Add(item);

            item = new RibbonComboBoxItem();
            item.Content = "Overallocated Resources";
            item.Tag = ReportType.OverallocatedResources;
            this.cmbReports.Items.Add(item);

            item = new RibbonComboBoxItem();
            item.Content = "Slipping Tasks";
            item.Tag = ReportType.SlippingTasks;
            this.cmbReports.Items.Add(item);

            item = new RibbonComboBoxItem();
            item.Content = "Best Practice Analyzer";
            item.Tag = ReportType.BestPracticeAnalyzer;
            this.cmbReports.Items.Add(item);

            item = new RibbonComboBoxItem();
            item.Content = "Burndown";
            item.Tag = ReportType.Burndown;
            this.cmbReports.Items.Add(item);

            item = new RibbonComboBoxItem();
            item.Content = "Cash Flow";
            item.Tag = ReportType.CashFlow;
            this.cmbReports.Items.Add(item);
        }

        /// <summary>
        /// Enables printing only for the four presentation formats, because BtnPrint_Click handles
        /// no other names. The text tested is the item's ToString, which contains its Content. For
        /// example, selecting "Cost Overview" disables the button, since none of the four names
        /// occurs in it.
        /// </summary>
        private void cmbReports_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.cmbReports.SelectedItem.ToString().Contains("Gantt Chart") | this.cmbReports.SelectedItem.ToString().Contains("Resource Sheet")
                | this.cmbReports.SelectedItem.ToString().Contains("Resource Usage") | this.cmbReports.SelectedItem.ToString().Contains("Task Usage"))
            {
                this.BtnPrint.IsEnabled = true;
            }
            else
            {
                this.BtnPrint.IsEnabled = false;
            }
        }

        /// <summary>
        /// Builds the task menu in four groups with separators between them: insert and delete,
        /// indent and outdent, predecessor and resource assignment, then task details. Each item's
        /// handler reads the grid selection itself, so the menu keeps no state of its own.
        /// </summary>
        private void InitializeContextMenus()
        {
            ctxMnuTask = new ContextMenu();

            System.Windows.Controls.MenuItem mnuAddTask = new System.Windows.Controls.MenuItem();
            mnuAddTask.Header = "Insert Task";
            mnuAddTask.Click += new RoutedEventHandler(mnuAddTask_Click);
            this.ctxMnuTask.Items.Add(mnuAddTask);

            System.Windows.Controls.MenuItem mnuDeleteTask = new System.Windows.Controls.MenuItem();
            mnuDeleteTask.Header = "Delete Task";
            mnuDeleteTask.Click += new RoutedEventHandler(mnuDeleteTask_Click);
            ctxMnuTask.Items.Add(mnuDeleteTask);

            ctxMnuTask.Items.Add(new System.Windows.Controls.Separator());

            System.Windows.Controls.MenuItem mnuIndentTask = new System.Windows.Controls.MenuItem();
            mnuIndentTask.Header = "Indent Task";
            mnuIndentTask.Click += new RoutedEventHandler(mnuIndentTask_Click);
            ctxMnuTask.Items.Add(mnuIndentTask);

            System.Windows.Controls.MenuItem mnuOutdentTask = new System.Windows.Controls.MenuItem();
            mnuOutdentTask.Header = "Outdent Task";
            mnuOutdentTask.Click += new RoutedEventHandler(mnuOutdentTask_Click);
            ctxMnuTask.Items.Add(mnuOutdentTask);

            ctxMnuTask.Items.Add(new System.Windows.Controls.Separator());

            System.Windows.Controls.MenuItem mnuAddPred = new System.Windows.Controls.MenuItem();
            mnuAddPred.Header = "Add Predecessor";
            mnuAddPred.Click += new RoutedEventHandler(mnuAddPred_Click);
            ctxMnuTask.Items.Add(mnuAddPred);

            System.Windows.Controls.MenuItem mnuAddRes = new System.Windows.Controls.MenuItem();
            mnuAddRes.Header = "Assign Resource";
            mnuAddRes.Click += new RoutedEventHandler(mnuAddRes_Click);
            ctxMnuTask.Items.Add(mnuAddRes);

            ctxMnuTask.Items.Add(new System.Windows.Controls.Separator());

            System.Windows.Controls.MenuItem mnuShowTaskInfo = new System.Windows.Controls.MenuItem();
            mnuShowTaskInfo.Header = "Task Details";
            mnuShowTaskInfo.Click += new RoutedEventHandler(mnuShowTaskInfo_Click);
            ctxMnuTask.Items.Add(mnuShowTaskInfo);

            // Assigned here so the menu is available from start-up, before any ContextMenuOpening
            // event runs.
            this.PGannt.ContextMenu = ctxMnuTask;
        }

        // TASK CONTEXT MENU ACTIONS
        private void mnuShowTaskInfo_Click(object sender, RoutedEventArgs e)
        {
            // The selection is read at click time. With nothing selected, the dialog is given
            // null.
            SetSelectedTask();
            Dialogs.TaskDetails frmTaskDetails = new Dialogs.TaskDetails(this.selectedTask);
            frmTaskDetails.ShowDialog();
        }

        private void mnuOutdentTask_Click(object sender, RoutedEventArgs e)
        {
            OutdentSelectedTask();
        }

        private void mnuIndentTask_Click(object sender, RoutedEventArgs e)
        {
            IndentSelectedTask();
        }

        // mnuAddPred_Click
        // -> Add Predecessor for the highlighted task
        private void mnuAddPred_Click(object sender, RoutedEventArgs e)
        {
            // Set the task we're current on.  This is so we know what to add Pred to or to indent/dedent.
            SetSelectedTask();

            // retvalTask will return the task we're linking to.  SelectedTask is the one we're lining to.
            Dialogs.Select_Task frmSelectTask = new Dialogs.Select_Task(_proj.RootTask, selectedTask);
            // The dialog is modal, so Selectedtask is read only after it closes. If no task comes
            // back, AddPredecessor fails on the null value and only logs the error.
            frmSelectTask.ShowDialog();
            returnedTask = frmSelectTask.Selectedtask;
            // The link is finish-to-start: selectedTask gains returnedTask as the task it waits
            // on.
            AddPredecessor(selectedTask, returnedTask, ProjIO.TaskLinkType.FinishToStart);
        }

        #region Resource Management
        private void mnuAddRes_Click(object sender, RoutedEventArgs e)
        {
            SetSelectedTask();
            // The dialog lists the plan's current resources. The resource picked is passed on, and
            // AddResourceAssignment does nothing when it is null.
            Dialogs.Select_Resource frmSelectResource = new Dialogs.Select_Resource(_proj.Resources);
            frmSelectResource.ShowDialog();
            AddResourceAssignment(frmSelectResource.Selectedresource, selectedTask);
        }
        #endregion


        // mnuDeleteTask_Click
        // -> Delete the highlighted task
        private void mnuDeleteTask_Click(object sender, RoutedEventArgs e)
        {
            DeleteTask(false);
        }

        // mnuAddTask_Click
        // -> Add a task
        private void mnuAddTask_Click(object sender, RoutedEventArgs e)
        {
            // true makes AddTask read the selection itself and fix the structure afterwards.
            AddTask(true);
        }
        #endregion

        #region "Gannt Functions"

        // Initialize_Gantt_Mapping
        // -> Map our Project (_Proj) to the Syncfusion Gantt Chart
        private void initializeGanntMapping()
        {
            this.PGannt.TaskAttributeMapping.TaskIdMapping = "ID";
            this.PGannt.TaskAttributeMapping.TaskNameMapping = "Name";
            this.PGannt.TaskAttributeMapping.ChildMapping = "Children";
            this.PGannt.TaskAttributeMapping.StartDateMapping = "Start";
            this.PGannt.TaskAttributeMapping.FinishDateMapping = "Finish";
            this.PGannt.TaskAttributeMapping.DurationMapping = "Duration";
            this.PGannt.TaskAttributeMapping.ProgressMapping = "PercentComplete";
            this.PGannt.TaskAttributeMapping.ResourceInfoMapping = "Resources";
            this.PGannt.TaskAttributeMapping.PredecessorMapping = "PredecessorLink";
            this.PGannt.TaskAttributeMapping.MileStoneMapping = "IsMilestone";
            this.PGannt.TaskAttributeMapping.CostMapping = "Cost";

        }

        // -> Add event handlers for the Gantt Chart
        private void AddEventHandler()
        {
            // Called from Gantt_Loaded, so the context-menu handler is attached only once the
            // control has loaded.
            this.PGannt.ContextMenuOpening += new System.Windows.Controls.ContextMenuEventHandler(PGannt_ContextMenuOpening);
        }

        private void GanttGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking the grid refreshes the shared selection from the first selected row.
            SetSelectedTask();
            Dialogs.TaskDetails frmTaskDetails = new Dialogs.TaskDetails(this.selectedTask);
        }

        #endregion

        //ACTION FUNCTIONS
        /////////////////////////////////////////////////////////////////

        #region "Main Action Functions"


        public void InitializeRibbonCommandManager()
        {

            //Add Command Binding for Open and Save, which are not already registered with the Ribbon's Command Manager
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Open, OpenCommandExecute));
            // Open and Save are the only commands bound to handlers here. The Register calls below
            // give the ribbon a category, caption, icon and, for some, a tooltip for each command,
            // but attach no behaviour.
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Save, SaveCommandExecute));

            //Register the ApplicationCommand with RibbonCommandManager
            RibbonCommandManager.Register(ApplicationCommands.Close, new RibbonCommandProvider("Document Commands", "Close", "/Resources/Close32.png", "Close the Ribbon"));
            RibbonCommandManager.Register(ApplicationCommands.Copy, new RibbonCommandProvider("Clipboard Commands", "Copy", "/Resources/Copy16.png", "Copy the selection and put it on the Clipboard."));
            RibbonCommandManager.Register(ApplicationCommands.Cut, new RibbonCommandProvider("Clipboard Commands", "Cut", "/Resources/Cut16.png", "Cut the selection from the document and put it on the Clipboard."));
            RibbonCommandManager.Register(ApplicationCommands.Find, new RibbonCommandProvider("Editing Commands", "Find:", "/Resources/Find16.png", "Finds text in the text editor."));
            RibbonCommandManager.Register(ApplicationCommands.Help, new RibbonCommandProvider("Help Commands", "About Ribbon", "/Resources/Help16.png", "See the About window for this product."));
            RibbonCommandManager.Register(ApplicationCommands.New, new RibbonCommandProvider("Document Commands", "New", "/Resources/New32.png"));
            RibbonCommandManager.Register(ApplicationCommands.Open, new RibbonCommandProvider("Document Commands", "Open", "/Resources/Open32.png"));
            RibbonCommandManager.Register(ApplicationCommands.Paste, new RibbonCommandProvider("Clipboard Commands", "Paste", "/Resources/Paste16.png"));
            RibbonCommandManager.Register(ApplicationCommands.Redo, new RibbonCommandProvider("Editing Commands", "Redo", "/Resources/Redo16.png"));
            RibbonCommandManager.Register(ApplicationCommands.Save, new RibbonCommandProvider("Document Commands", "Save", "/Resources/Save16.png", "Save the document"));
        }

        private void SaveCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // A plain Save asks for a name only when the plan has no file yet.
            SaveFile(false);
        }


        /// <summary>
        /// Returns true when the current Windows identity is in the built-in Administrators role.
        /// Under UAC this holds only for an elevated process.
        /// </summary>
        internal bool IsRunAsAdmin()
        {
            WindowsIdentity id = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new System.Security.Principal.WindowsPrincipal(id);

            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        #region Check License

        /// <summary>
        /// Loads or activates the license and shows the license path and each step in message
        /// boxes. If Pr0ject.Lic exists, it is loaded and validated into the license field and no
        /// dialog is shown. Otherwise the Activate dialog runs; on OK the serial number is
        /// activated, the result written to a new license file, and that file loaded back. Failures
        /// in that branch are logged and shown.
        /// </summary>
        private void ActivateLicenseAdmin()
        {
            MessageBox.Show("path" + path + "\\Pr0ject.Lic");
            if (File.Exists(path + "\\Pr0ject.Lic"))
            {
                MessageBox.Show("license found");
                var licenseFile = new LicenseFile();
                licenseFile.Load(path + "\\Pr0ject.Lic");
                var licenseValidationInfo = new LicenseValidationInfo();
                licenseValidationInfo.LicenseFile = licenseFile; 
                license = ExtendedLicenseManager.GetLicense(typeof(MainWindow), this, licenseValidationInfo);

                MessageBox.Show("License is Active");
                
            }
            else
            {

                var frmActivate = new Activate();
                frmActivate.ShowDialog();

                // DialogResult is null when the window closed without setting it and false on
                // cancel. Only true goes on to activation.
                if (frmActivate.DialogResult.HasValue)
                {
                    if (frmActivate.DialogResult.Value)
                    {
                        try
                        {
                            MessageBox.Show("start");
                            // The folder path is rebuilt from local application data here instead
                            // of reading the field set in the constructor.
                            string localAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                            path = Path.Combine(localAppDataPath, "Pr0ject");
                            MessageBox.Show(path);
                            if (File.Exists(path + "\\Pr0ject.Lic"))
                            {
                                // Any old file is removed first, so File.Create below starts from
                                // an empty file.
                                File.Delete(path + "\\Pr0ject.Lic");
                            }

                            MessageBox.Show(path + "\\Pr0ject.Lic");
                            // Activate returns the license text. It is written as the file's only
                            // line and then read back through LicenseFile.Load.
                            string rslt = license.Activate(frmActivate.SerialNumber);
                            using (StreamWriter sw = new StreamWriter(File.Create(path + "\\Pr0ject.Lic")))
                                sw.WriteLine(rslt);

                            MessageBox.Show("written" + path + "\\Pr0ject.Lic");
                            var licenseFile = new LicenseFile();
                            licenseFile.Load(path + "\\Pr0ject.Lic");
                            var licenseValidationInfo = new LicenseValidationInfo();
                            licenseValidationInfo.LicenseFile = licenseFile;

                            license = ExtendedLicenseManager.GetLicense(typeof(MainWindow), this, licenseValidationInfo);

                            MessageBox.Show("The application has been activated. " + license.IsActivated + " and " + license.InvalidReason);
                        }
                        catch (Exception ex)
                        {
                            logger.MyLogFile("    *** FAILED Action:  Activate '", "' error '" + ex.StackTrace + "'");
                            System.Windows.MessageBox.Show(ex.Message);
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Activation from the ribbon button. A license that already validates is reported and left
        /// alone. A license file that exists but fails validation is reported, and the Activate
        /// dialog is shown anyway. On OK, any old file is deleted, the serial number activated and
        /// its result written as Pr0ject.Lic. LoadLicense then runs again to report whether the new
        /// license validates. Exceptions are logged and shown.
        /// </summary>
        private void ActivateLicense()
        {
            if (LoadLicense())
            {
                MessageBox.Show("The application has already been activated. " + license.Validate());
                return;
            }
            if (File.Exists(path + "\\Pr0ject.Lic"))
            {

                System.Windows.MessageBox.Show("Theres a issue with the license. " + license.IsActivated + " and " + license.InvalidReason);

            }
            var frmActivate = new Activate();


            frmActivate.ShowDialog();

            if (frmActivate.DialogResult.HasValue)
            {
                if (frmActivate.DialogResult.Value)
                {
                    try
                    {
                        if (File.Exists(path + "\\Pr0ject.Lic"))
                        {
                            File.Delete(path + "\\Pr0ject.Lic");
                        }
                        string rslt = license.Activate(frmActivate.SerialNumber);
                        using (StreamWriter sw = new StreamWriter(File.Create(path + "\\Pr0ject.Lic")))
                            sw.WriteLine(rslt);

                        if (LoadLicense())
                        {
                            System.Windows.MessageBox.Show("The application has been activated. " + license.IsActivated);
                        }
                        else
                        {
                            System.Windows.MessageBox.Show("Theres a issue with the license. " + license.IsActivated + " and " + license.InvalidReason);
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.MyLogFile("    *** FAILED Action:  Activate '", "' error '" + ex.StackTrace + "'");
                        System.Windows.MessageBox.Show(ex.Message);
                    }

                }
            }

        }
        /// <summary>
        /// Loads Pr0ject.Lic into the license field and returns whether it validates. With no file
        /// it returns false and leaves the license field unchanged, so a license loaded earlier
        /// stays in the field.
        /// </summary>
        private bool LoadLicense()
        {
            if (File.Exists(path + "\\Pr0ject.Lic"))
            {

                var licenseFile = new LicenseFile();
                licenseFile.Load(path + "\\Pr0ject.Lic");
                var licenseValidationInfo = new LicenseValidationInfo();
                licenseValidationInfo.LicenseFile = licenseFile;
                license = ExtendedLicenseManager.GetLicense(typeof(MainWindow), this, licenseValidationInfo);
                return license.Validate();

            }
            return false;
        }
        

   
        #endregion
        //'/////////////////////////////////////////////////////////

        // SAVE TASK
        

        #region "Save"

        private void SaveAsButton_Click(object sender, RoutedEventArgs e)
        {
            // Save As opens the file dialog whether or not the plan already has a file.
            SaveFile(true);
        }

        /// <summary>
        /// Returns whether the plan was written, here or by SaveRetry.
        /// </summary>
        private bool SaveFile(bool SaveAs)
        {
            // Nothing is written without a validated license. The save then runs in stages: pick
            // the target name, warn if that name is the opened file itself, convert the model onto
            // a base Aspose project, and write by extension. Any exception in the try block,
            // including a failed re-read of the original file, passes the same target to
            // SaveRetry.
            if (!license.Validate())
            {
                System.Windows.MessageBox.Show(this, "Saving requires an upgrade to Standard edition.  Starting at $39.95, you can upgrade immediately by clicking the upgrade button", "Activate");
                return false;
            }
            string saveFileName = "";
            Boolean overwriteOriginal = false;
            
            Microsoft.Win32.SaveFileDialog saveDialog = new Microsoft.Win32.SaveFileDialog();
            // The filter only offers types. The format actually written follows the extension of
            // the chosen name.
            saveDialog.Filter = "MS Project (*.mpp)|*.mpp|Project XML (*.xml)|*.xml|PDF (*.pdf)|*.pdf|Excel (*.XLSX)|*.XLSX";

            // The dialog opens for Save As and for a plan with no original file. Otherwise the
            // last Save As name is reused without asking, or the opened file when there is none.
            if (SaveAs | OriginalFileName == "" )  
            {
                
                bool? result = saveDialog.ShowDialog();

                if ((result != true))
                    return false;
                saveFileName = saveDialog.FileName;
                NewFileName = saveFileName; //Store New FileName

            }
            else
            {
                //Existing File, or the file last chosen in Save As
                saveFileName = NewFileName == "" ? OriginalFileName : NewFileName;
            }
            try
            {
                //Check to see if we are saving over the original file or not and then confirm with user we really want to do this
                
                if (saveFileName.ToUpper() == OriginalFileName.ToUpper() && NewFileName == "")
                {
                   
                    // The name check ignores case, so C:\Plans\A.MPP matches c:\plans\a.mpp, and
                    // it applies only while NewFileName is empty, that is until the next Save As
                    // or Open. overwriteOriginal is set before the user answers and stays true
                    // after Yes picks a new name. A later SaveRetry would then still add Copy.mpp
                    // to that new name for an MPP.
                    overwriteOriginal = true;
                    MessageBoxButton button = MessageBoxButton.YesNoCancel;
                    MessageBoxImage image = MessageBoxImage.Exclamation;
                    string messageBoxText = "We strongly recommend that you do not overwrite your original MPP file.  Altough in many cases it's fine to update the file and we do our best to support all the functionilty of MPP files, it is possible loss of data or corruption may occur.  For that reason we strongly recommend doing a SAVE AS and save the MPP as a new file.  Would you like to do a SAVE AS instead?";
                    MessageBoxResult rsltMessageBox = System.Windows.MessageBox.Show(messageBoxText, "MPP Overwrite Warning", button, image);

                    // Cancel, and a cancelled forced Save As, both return false without writing.
                    // No falls through and writes over the opened file.
                    switch (rsltMessageBox)
                    {
                        case MessageBoxResult.Cancel:
                            return false;
                        case MessageBoxResult.Yes:
                            //Force a SAVE AS to handle any data loss
                                  bool? result = saveDialog.ShowDialog();

                                  if ((result != true))
                                  {
                                      return false;
                                  }
                                  else
                                  {
                                      saveFileName = saveDialog.FileName;
                                      NewFileName = saveFileName;  //Store New FileName
                                  }
                            break;
                        case MessageBoxResult.No:
                            break;  //Continue To Save 
                    }
                }

                // The format follows the name settled above, the forced Save As included.
                string Extension = Path.GetExtension(saveFileName);


                // The wait cursor is cleared in the finally block. That block runs only after any
                // SaveRetry has returned, so the wait cursor also stays on through the retry.
                Mouse.OverrideCursor = Cursors.Wait;

                Aspose.Tasks.Project project = new Aspose.Tasks.Project();

                // Costs, percentages and dates are recomputed on the model before conversion, so
                // the written file carries the recomputed values.
                _proj.CalcTaskCost_Percent_And_Dates();

                // A new plan starts from the embedded blank base. An opened plan re-reads its
                // original file through OpenProject, which refreshes origProject. The model
                // OpenProject returns is dropped here, so _proj stays as edited, and a non-MPP
                // original leaves origProject as the blank base again.
                if (OriginalFileName == "")
                {
                    //Build Blank MPP to start with for simple Easy Export
                    Aspose.Tasks.ProjectReader m_Projectreader = new Aspose.Tasks.ProjectReader();
                    MemoryStream MSBase = new MemoryStream(TelraLix.Pr0ject.Properties.Resources.base2010);
                    project = m_Projectreader.Read(MSBase);
                }

                else
                {
                    //WE HAVE an original file saved, we only filled origProject for MPP's
                    //So as long as its an MPP Open it to get blank MPP, otherwise load the project from ProjIO
                    OpenProject(OriginalFileName);
                    project = origProject;

                }
                // Every format, XML included, is written from the model converted onto the base.
                {
                    // true is passed here, while SaveRetry and the report paths pass false. What
                    // the flag changes is decided inside ProjIOToAsposeProj.Convert.
                    project = TelraLix.Pr0ject.Utilities.ProjIOToAsposeProj.Convert(_proj, project, true);

                    // really not sure why the AddResource Doesn't work in the loadXML
                    // but it doesn't so I add the blank one by default and then call
                    // other like UID/IDs to our fix function to make things work.
                    Aspose.Tasks.Resource resource = new Aspose.Tasks.Resource();
                    project.Resources.Insert(0, resource);
                    // These recalculations run after the blank resource is inserted at position 0,
                    // so they cover the list with that resource included.
                    project.UpdateReferences();
                    project.CalcResourceIds();
                    project.CalcResourceUids();
                    project.CalcResourceAssignmentIds();
                    project.CalcResourceAssignmentUids();
                    project.CalcCalendarUids();


                }


                // The extension comes from the chosen file name, as read above, and is compared in
                // upper case. An extension not listed here writes nothing and shows no message.
                switch (Extension.ToUpper())
                {
                    case ".XML":
                        project.Save(saveFileName, Aspose.Tasks.Saving.SaveFileFormat.XML);
                        break;
                    case ".MPP":
                        try
                        {
                            // A writing failure is logged with the library's log text and rethrown
                            // as a plain exception carrying that text. The outer catch then turns
                            // it into a SaveRetry.
                            project.Save(saveFileName, Aspose.Tasks.Saving.SaveFileFormat.MPP);
                        }
                        catch (Aspose.Tasks.TasksWritingException ex)
                        {
                            Exception newEx = new Exception(ex.LogText);
                            logger.MyLogFile("Save MPP", ex.LogText);
                            throw newEx;
                        }
                        break;
                    case ".PDF":
                        project.Save(saveFileName, Aspose.Tasks.Saving.SaveFileFormat.PDF);
                        break;
                    case ".XLSX":
                        project.Save(saveFileName, Aspose.Tasks.Saving.SaveFileFormat.XLSX);
                        break;
                }
                // true is also returned for an unlisted extension, where nothing was written.
                return true;
            }         
            catch (Exception ex)
            {
                // The retry uses the same target name, and SaveFile returns whatever SaveRetry
                // reports.
                return SaveRetry(saveFileName, overwriteOriginal);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Second attempt at a save. It always starts from the embedded blank base rather than the
        /// opened file, and passes false to Convert. Save carries SaveFile's overwriteOriginal; for
        /// an MPP it sends the write to a copy beside the original and tells the user so. Every
        /// exception, including a rewrapped writing failure, is logged with the target name and
        /// shown, and false is returned.
        /// </summary>
        private bool SaveRetry(string saveFileName, Boolean Save)
        {
            try
            {
                string Extension = Path.GetExtension(saveFileName);
                Aspose.Tasks.Project project = new Aspose.Tasks.Project();
                //Build Blank MPP to start with for simple Easy Export
                Aspose.Tasks.ProjectReader m_Projectreader = new Aspose.Tasks.ProjectReader();
                MemoryStream MSBase = new MemoryStream(TelraLix.Pr0ject.Properties.Resources.base2010);
                project = m_Projectreader.Read(MSBase);

                // Every format, XML included, is written from the model converted onto the base.
                {
                    // The same blank-resource insertion and id recalculation as in SaveFile
                    // follow, so both paths produce resource and assignment ids the same way.
                    project = TelraLix.Pr0ject.Utilities.ProjIOToAsposeProj.Convert(_proj, project, false);

                    // really not sure why the AddResource Doesn't work in the loadXML
                    // but it doesn't so I add the blank one by default and then call
                    // other like UID/IDs to our fix function to make things work.
                    Aspose.Tasks.Resource resource = new Aspose.Tasks.Resource();
                    project.Resources.Insert(0, resource);
                    project.UpdateReferences();
                    project.CalcResourceIds();
                    project.CalcResourceUids();
                    project.CalcResourceAssignmentIds();
                    project.CalcResourceAssignmentUids();
                    project.CalcCalendarUids();
                }


                switch (Extension.ToUpper())
                {
                    case ".XML":
                        project.Save(saveFileName, Aspose.Tasks.Saving.SaveFileFormat.XML);
                        break;
                    case ".MPP":
                        try
                        {
                            // Only MPP output is redirected. XML, PDF and XLSX retries write to
                            // the chosen name even when it is the original file.
                            if (Save)
                            {
                                // "Copy.mpp" is added to the end, so the copy lands beside the
                                // original. For example, "C:\plans\a.mpp" becomes "C:\plans\a.mppCopy.mpp".
                                saveFileName = saveFileName + "Copy.mpp";
                            }
                            project.Save(saveFileName, Aspose.Tasks.Saving.SaveFileFormat.MPP);
                            if (Save)
                            {
                                System.Windows.MessageBox.Show("There was too much potential loss of old file data, and we couldn't risk it, so your file has been saved as " + saveFileName + ".  According to our math though it's still a fully readable MPP that will work in Project and show the same schedule, tasks, costs, resources etc that you saw in Pr0ject.");
                            }
                        }
                        catch (Aspose.Tasks.TasksWritingException ex)
                        {
                            Exception newEx = new Exception(ex.LogText);
                            logger.MyLogFile("Save MPP", ex.LogText);
                            throw newEx;
                        }
                        break;
                    case ".PDF":
                        project.Save(saveFileName, Aspose.Tasks.Saving.SaveFileFormat.PDF);
                        break;
                    case ".XLSX":
                        project.Save(saveFileName, Aspose.Tasks.Saving.SaveFileFormat.XLSX);
                        break;
                }
                return true;
            }
            catch (Exception ex)
            {
                // The message reuses the loading wording and adds the file name and the exception
                // text.
                logger.MyLogFile("    *** FAILED Action:  Save '" + saveFileName, "' error '" + ex.StackTrace + "'");
                String messageString = "There was a problem loading the specified file:\n\n";
                messageString += saveFileName;
                messageString += "\n\nException details:\n\n";
                messageString += ex.Message;
                System.Windows.MessageBox.Show(messageString);
                return false;
            }
        }
        /// <summary>
        /// Runs FixTaskLinkIDtoUID on the object that SerialClone returns and writes that object
        /// with ProjIO's own Save, without going through Aspose.
        /// </summary>
        private void SaveProjIOXml(string filename)
        {
            var clonedProject = (ProjIO.Project)_proj.SerialClone();
            clonedProject.FixTaskLinkIDtoUID();
            clonedProject.Save(filename);

        }
        #endregion

        #region "Open"
        // Load from MSP or MPP
        private void OpenCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Offers XML, MPP and MPX, plus all files. Whether the chosen file can be read is left
            // to the Aspose reader.
            Microsoft.Win32.OpenFileDialog openDialog = new Microsoft.Win32.OpenFileDialog();
            openDialog.Filter = "Project Files (*.xml, *.mpp, *.mpx )|*.xml;*.mpp;*.mpx;|All Files (*.*)|*.*";

            if (openDialog.ShowDialog() != true)
                return;

            try
            {
                // On failure, OpenProject has already shown its own message and rethrown. The
                // catch below then shows a second message, and _proj keeps the previous plan.
                _proj = OpenProject(openDialog.FileName);
                // A Save As name chosen for the previous plan is not a plain Save's target for this one.
                NewFileName = "";
                // Assigned resources are attached to the new model before the grid is rebound to
                // its root's children. The resource columns are rebuilt last, so their drop-down
                // lists point at the new plan's resources.
                _proj.ShowResourcesasTasks = false;
                _proj.AddAssignedResources();
                _proj.FileLoadCompleted = true;
                PGannt.GanttGrid.AllowDrop = true;
                PGannt.GanttGrid.AllowDragColumns = true;
                PGannt.ItemsSource = _proj.RootTask.Children;
                AddResourceColumns();
            }
            catch (Exception ex)
            {
                logger.MyLogFile("    *** FAILED Action:  Save '", "' error '" + ex.StackTrace + "'");
                String messageString = "There was a problem loading the specified file:\n\n";
                messageString += openDialog.FileName;
                messageString += "\n\nException details:\n\n";
                messageString += ex.Message;
                System.Windows.MessageBox.Show(messageString);

            }
        }



        /// <summary>
        /// Reads a file with Aspose, converts it to a ProjIO model, and fixes its structure when it
        /// has any top-level tasks. For any extension other than .mpp, origProject is replaced by
        /// the blank base, so a later save converts onto a full MPP base. The wait cursor is
        /// cleared on every path, and failures are logged, shown and rethrown to the caller.
        /// </summary>
        private ProjIO.Project OpenProject(String filename)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                ProjIO.Project projioOpenProject;

                // Read the file and store it in proj
                Aspose.Tasks.ProjectReader reader = new Aspose.Tasks.ProjectReader();
                origProject = reader.Read(filename);
                projioOpenProject = AsposeProjToProjIO.Convert(origProject);
                // A plan with no top-level tasks skips fixStructure.
                if (projioOpenProject.RootTask.Children.Count > 0)
                {
                    ProjIO.StructureUtil.fixStructure(projioOpenProject);
                }
                if (Path.GetExtension(filename).ToUpper() != ".MPP")
                {
                    //They Just opened a file like XML in Original format that we need to build so we can populate MPP Fields that XML doesn't have
                    MemoryStream MSBase = new MemoryStream(TelraLix.Pr0ject.Properties.Resources.base2010);
                    // The extension test ignores case, so .mpp and .MPP both keep the file just
                    // read as origProject.
                    origProject = reader.Read(MSBase);
                    MppLoaded = false;
                }
                else
                {
                    //They opened MPP so we can use it for save later.  ACTUALLY we could do this from ProjIO now for XML but not going to for now.
                    MppLoaded = true;
                }

                // OriginalFileName is set only once the file has been read, so a failed open
                // leaves the previous plan's Save target. SaveFile uses it both to choose the
                // target for a plain Save and to decide whether to warn about overwriting.
                OriginalFileName = filename;
                return projioOpenProject;

            }
            catch (Exception ex)
            {
                logger.MyLogFile("    *** FAILED Action:  Open '", "' error '" + ex.StackTrace + "'");
                MessageBox.Show("Error Opening: " + ex.Message);
                throw ex;

            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }


        #endregion

        // Zoom in or out on Gantt
        private void Zoom_ValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private void cmbScale_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PGannt != null)
            {
                CustGantt.GanttSchedule schedule = new CustGantt.GanttSchedule();
            }
        }

        private void Gantt_ResourceContainerCreated(object sender, Syncfusion.Windows.Controls.Gantt.ResourceContainerCreatedEventArgs args)
        {
        }

        /// <summary>
        /// Finishes the setup that needs the loaded control: the context-menu handler, the two
        /// custom cell models, the resource columns and the colours. The cell models must be
        /// registered before AddResourceColumns, whose column uses the "CustomDropDown" cell type.
        /// </summary>
        private void Gantt_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            AddEventHandler();
            // These cells are only used for Resource assignment on the Gantt Chart.
            this.PGannt.GanttGrid.Model.CellModels.Add("CustomDropDown", new CustomDropdown.CustomeDropDownCellModel());
            this.PGannt.GanttGrid.Model.CellModels.Add("CustomResource", new CustomDropdown.CustResourceCellModel());
            this.AddResourceColumns();
            SetColors();

            // The control does not derive finish dates from durations or durations from dates, so
            // the model's dates are kept; progress does roll up from child tasks.
            this.PGannt.Model.CalcFinishFromDuration = false;
            this.PGannt.Model.CalcProgressFromChildren = true;
            this.PGannt.Model.KeepDatesInline = true;
            this.PGannt.Model.CalcDurationFromDates = false;
        }

        private void removeColumns()
        {
            // This removes any column headed "Resource Names" or "Resources" (the one that
            // AddResourceColumns inserted for the previous plan) and any column mapped to "Add New
            // Column". It runs from the end, so a removal never shifts a column still to be read.
            for (int i = PGannt.GanttGrid.Columns.Count - 1; i >= 0; i--)
            {
                if (PGannt.GanttGrid.Columns[i].HeaderText == "Resource Names" || PGannt.GanttGrid.Columns[i].HeaderText == "Resources")
                {
                    PGannt.GanttGrid.Columns.RemoveAt(i);
                }
                else if (PGannt.GanttGrid.Columns[i].MappingName == "Add New Column")
                {
                    PGannt.GanttGrid.Columns.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Sets a grey selection highlight, hides the current-cell marker and gives header hover a
        /// transparent background.
        /// </summary>
        private void SetColors()
        {
            System.Windows.Media.Brush myBrush = (System.Windows.Media.Brush)new BrushConverter().ConvertFromString("#FFB9B9B9");
            this.PGannt.GanttGrid.Model.Options.HighlightSelectionBackground = myBrush;
            this.PGannt.GanttGrid.Model.Options.ShowCurrentCell = false;
            this.PGannt.GanttGrid.StyleManager = new GridTreeStyleManager() { HeaderAppearance = new TreeHeaderAppearance() { HeaderHoverBackgroundBrush = new SolidColorBrush(Colors.Transparent) } };
        }

        /// <summary>
        /// Rebuilds the resource column for the current plan. removeColumns first drops the
        /// previous plan's column, then a drop-down column bound to _proj.Resources and showing
        /// each Name is inserted at column index 5. ItemsSource holds the _proj.Resources list
        /// current at this point, so this must run again whenever _proj is replaced.
        /// </summary>
        private void AddResourceColumns()
        {
            removeColumns();
            GridTreeColumn ResCol = new GridTreeColumn
            {
                MappingName = "Resources",
                HeaderText = "Resources",
                Width = 100,

                StyleInfo = new Syncfusion.Windows.Controls.Grid.GridStyleInfo
                {
                    CellType = "CustomDropDown",
                    DropDownStyle = GridDropDownStyle.Exclusive,
                    ItemsSource = _proj.Resources,
                    DisplayMember = "Name",
                    ValueMember = "Resource"

                }
            };

            this.PGannt.GanttGrid.Columns.Insert(5, ResCol);
             
            // This is another Resource Column with the right dropboxes.

            Syncfusion.Windows.Controls.Grid.GridTreeColumn resourceNamesColumn = new Syncfusion.Windows.Controls.Grid.GridTreeColumn()
            {
                MappingName = "Resources",
                HeaderText = "Resources dd",
                Width = 100
            };
            resourceNamesColumn.StyleInfo = new Syncfusion.Windows.Controls.Grid.GridStyleInfo
            {
                CellType = "CustomResource",
                
            };
            

            // Repopulating the grid nodes and invalidating the cells makes the grid redraw with
            // the new column.
            this.PGannt.GanttGrid.InternalGrid.PopulateGridNodes(false);
            this.PGannt.GanttGrid.InternalGrid.InvalidateCells();
        }

        // Here are the Functions 
        ////////////////////////////////////////////////////////////////////////

        #region "Tasks and Resource Add/Delete Functions"

        private void AddTask(bool calcIDs)
        {
            try
            {
                // calcIDs true means an interactive insert: the selection is read again first and
                // the structure fixed afterwards. loadfixedfile passes false after clearing
                // selectedTask, so its task is appended to the root list.
                if (calcIDs)
                {
                    SetSelectedTask();
                }
                ProjIO.Task newTask = new ProjIO.Task();
                newTask.Name = "<New Task>";
                newTask.IsActive = true;
                // The dates below are set after these defaults, so they override any dates the
                // defaults assign.
                _proj.AssignDefaultTaskInfo(newTask);

                if (selectedTask != null)
                {
                    // For a top-level selection, the new task copies the selected task's dates and
                    // goes into the root list at selectedIndex. An index of 0 is raised to 1, so
                    // selecting the first row inserts the task at position 1, not at position 0.
                    if (selectedTask.OutlineLevel == 1)
                    {
                        if (this.selectedIndex == 0)
                        {
                            this.selectedIndex = 1;
                        }
                        newTask.Start = selectedTask.Start;
                        newTask.Finish = selectedTask.Finish;
                        _proj.RootTask.Children.Insert(this.selectedIndex, newTask);
                    }
                    else if (selectedTask.Parent != null)
                    {
                        // For a nested selection, the task is inserted into the same parent's
                        // children at selectedIndex and copies the selected task's dates.
                        newTask.Start = selectedTask.Start;
                        newTask.Finish = selectedTask.Finish;
                        selectedTask.Parent.Children.Insert(this.selectedIndex, newTask);
                    }
                    else
                    {
                        // When the selected task has no parent, and likewise when nothing is
                        // selected, Start and Finish are both set to 08:00 today and the task is
                        // appended. For example, at 15:30 both become 08:00 of that same day.
                        newTask.Start = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 8, 0, 0);
                        newTask.Finish = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 8, 0, 0);
                        _proj.RootTask.Children.Add(newTask);
                    }
                }
                else
                {
                    newTask.Start = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 8, 0, 0);
                    newTask.Finish = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 8, 0, 0);

                    _proj.RootTask.Children.Add(newTask);
                }

                if (calcIDs)
                {
                    // fixStructure's result replaces _proj. The selection is cleared so the next
                    // command reads a fresh one.
                    _proj = ProjIO.StructureUtil.fixStructure(_proj);
                    this.PGannt.SelectedItems.Clear();
                    this.PGannt.UpdateLayout();
                }

            }

            catch (Exception ex)
            {
                // Failures are logged and rethrown to the caller, which shows no message of its
                // own.
                logger.MyLogFile("    *** FAILED Action:  Add task '", "' error '" + ex.StackTrace + "'");
                throw ex;
            }
        }

        /// <summary>
        /// Removes the selected task from its parent's children. When the parent is at outline
        /// level 0, the task is removed from the root list instead, but only while that list holds
        /// more than one task, so the last top-level task remains. The structure is fixed
        /// afterwards, and with no selection a message is shown. A task with no Parent makes the
        /// level check throw; that is logged and rethrown.
        /// </summary>
        private void DeleteTask(bool prompt)
        {
            try
            {
                SetSelectedTask();
                if (selectedTask != null)
                {
                    if ((selectedTask.Parent.OutlineLevel != 0))
                    {
                        selectedTask.Parent.Children.Remove(selectedTask);
                    }
                    else if (_proj.RootTask.Children.Count > 1)
                    {
                        _proj.RootTask.Children.Remove(selectedTask);
                    }
                    ProjIO.StructureUtil.fixStructure(_proj);
                }
                else
                {
                    System.Windows.MessageBox.Show("No Task selected to remove");
                }
                this.PGannt.UpdateLayout();
            }
            catch (Exception ex)
            {
                logger.MyLogFile("    *** FAILED Action:  Delete task '", "' error '" + ex.StackTrace + "'");
                throw ex;
            }
        }

        /// <summary>
        /// Creates a resource and a one-day assignment for it. The assignment starts at the
        /// selected task's start, or at _proj.RootTask.RootTask's start when the selected task has
        /// no parent or nothing is selected. Both are added only when no assignment already pairs
        /// that task UID with the new resource's UID. Errors are logged and shown, not rethrown.
        /// </summary>
        private void AddResource()
        {
            try
            {
                {
                    ProjIO.Resource newRes = new ProjIO.Resource();
                    ProjIO.Assignment newAss = new ProjIO.Assignment();
                    // Ids are taken one above the highest UID in use. For example, resources with
                    // UIDs 1, 2 and 5 give ID and UID 6, so gaps left by deletions are never reused.
                    newRes.ID = _proj.Resources.Select(r => r.UID).DefaultIfEmpty().Max() + 1;
                    newRes.UID = newRes.ID;
                    newRes.Name = "<New Resource>";
                    // Assignment UIDs follow the same rule on their own list. An empty list gives
                    // UID 1, because DefaultIfEmpty supplies 0.
                    newAss.UID = _proj.Assignments.Select(a => a.UID).DefaultIfEmpty().Max() + 1;

                    if ((selectedTask != null))
                    {
                        if ((selectedTask.Parent != null))
                        {
                            newAss.Start = selectedTask.Start;
                            // For example, a task starting Monday 08:00 gets an assignment from
                            // Monday 08:00 to Tuesday 08:00.
                            newAss.Finish = selectedTask.Start.AddDays(1);
                            newAss.TaskUID = selectedTask.UID;

                            newAss.Resource = newRes;
                            if (!_proj.Assignments.Any(a => (a.TaskUID == newAss.TaskUID && a.ResourceUID == newRes.UID)))
                            {
                                _proj.Assignments.Add(newAss);
                                if (!_proj.Resources.Contains(newRes))
                                {
                                    _proj.Resources.Add(newRes);
                                }
                            }
                        }
                        else
                        {
                            newAss.Start = _proj.RootTask.RootTask.Start;
                            newAss.Finish = _proj.RootTask.RootTask.Start.AddDays(1);
                            newAss.TaskUID = _proj.RootTask.RootTask.UID;
                            newAss.Resource = newRes;
                            if (!_proj.Assignments.Any(a => (a.TaskUID == newAss.TaskUID && a.ResourceUID == newRes.UID)))
                            {
                                _proj.Assignments.Add(newAss);
                                if (!_proj.Resources.Contains(newRes))
                                {
                                    _proj.Resources.Add(newRes);
                                }
                            }
                        }
                    }
                    else
                    {
                        newAss.Start = _proj.RootTask.RootTask.Start;
                        newAss.Finish = _proj.RootTask.RootTask.Start.AddDays(1);
                        newAss.TaskUID = _proj.RootTask.RootTask.UID;
                        newAss.Resource = newRes;
                        if (!_proj.Assignments.Any(a => (a.TaskUID == newAss.TaskUID && a.ResourceUID == newRes.UID)))
                        {
                            _proj.Assignments.Add(newAss);
                            if (!_proj.Resources.Contains(newRes))
                            {
                                _proj.Resources.Add(newRes);
                            }
                        }
                    }
                }
                this.PGannt.UpdateLayout();
            }
            catch (Exception ex)
            {
                logger.MyLogFile("    *** FAILED Action:  Add Resource '", "' error '" + ex.StackTrace + "'");
                MessageBox.Show("Error adding resource" + ex.Message);
            }
        }

        private void AddResourceAssignment(ProjIO.Resource resource, ProjIO.Task task)
        {
            try
            {
                // Targets the shared selectedTask, which mnuAddRes_Click has just refreshed.
                // Nothing happens when it or the resource is null, or when the task has no parent.
                // Errors are only logged.
                if ((selectedTask != null && resource != null))
                {
                    if ((selectedTask.Parent != null))
                    {
                        // One day from the task's start, a working day's work and a free UID.
                        _proj.AddAssignment(selectedTask, resource);
                        // The task's Resources column shows the new assignment at once.
                        _proj.AddAssignedResources();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.MyLogFile("    *** FAILED Action:  Add Resource Assignment '", "' error '" + ex.StackTrace + "'");
            }
        }

        private void DeleteResource()
        {
            try
            {
                this.PGannt.UpdateLayout();

            }
            catch (Exception ex)
            {
                logger.MyLogFile("    *** FAILED Action:  Delete resouce '", "' error '" + ex.StackTrace + "'");
                throw ex;
            }
        }

        /// <summary>
        /// Appends a link of the given type, with zero lag counted in days, to selectTask's
        /// predecessor list. A null predTask throws on the ID read, and that error is logged and
        /// otherwise ignored.
        /// </summary>
        private void AddPredecessor(ProjIO.Task selectTask, ProjIO.Task predTask, ProjIO.TaskLinkType tltype)
        {
            try
            {
                ProjIO.TaskLink newTaskLink = new ProjIO.TaskLink();
                newTaskLink.PredecessorUID = predTask.ID;
                newTaskLink.Type = tltype;
                newTaskLink.LinkLag = 0;
                newTaskLink.LagFormat = ProjIO.DurationFormat.Day;
                selectTask.PredecessorLink.Add(newTaskLink);
            }
            catch (Exception ex)
            {
                logger.MyLogFile("    *** FAILED Action:  Add Pred '", "' error '" + ex.StackTrace + "'");
            }

        }
        #endregion

        #region "Misc Functions"

        /// <summary>
        /// Copies the grid's first selected item into selectedTask and asks the model for its
        /// index. With nothing selected, it sets selectedTask to null and selectedIndex to 0. Most
        /// editing commands call it first, so it decides which task they act on. The cast expects a
        /// ProjIO.Task, and any other item type in the selection throws.
        /// </summary>
        private void SetSelectedTask()
        {
            if (this.PGannt.SelectedItems.Count > 0)
            {
                selectedTask = (Task)this.PGannt.SelectedItems[0];
                selectedIndex = _proj.GetIndex(selectedTask);
            }
            else
            {
                selectedTask = null;
                selectedIndex = 0;
            }
            // This also covers a selected item that is itself null, which the cast passes through
            // as null.
            if (selectedTask == null)
            {
                selectedIndex = 0;
            }
        }

        /// <summary>
        /// Moves the selected task one outline level up; a top-level task is refused with a
        /// message. A task whose parent is top-level goes into the root list just after its parent,
        /// so a parent at root index 2 puts the task at index 3. A deeper task goes into its
        /// grandparent's children at the parent's index plus one. The structure is fixed and the
        /// selection cleared.
        /// </summary>
        private void OutdentSelectedTask()
        {
            SetSelectedTask();
            if (selectedTask != null)
            {

                if ((selectedTask.OutlineLevel == 1))
                {
                    //Already at the highest level cannot outdent
                    System.Windows.MessageBox.Show("Already Outdented to the highest level");
                }
                else if ((selectedTask.Parent.OutlineLevel == 1))
                {
                    //We are one level deep, moving from subtask to root task
                    
                    int parentIndex = _proj.GetIndex(selectedTask.Parent);
                    Task parent = selectedTask.Parent;
                    parent.Children.Remove(selectedTask);
                    _proj.RootTask.Children.Insert(parentIndex + 1, selectedTask);
                    // The new Parent is taken from the first root child's Parent, so it matches
                    // that of its new siblings.
                    selectedTask.Parent = _proj.RootTask.Children[0].Parent;
                    ProjIO.StructureUtil.fixStructure(_proj);

                    this.PGannt.SelectedItems.Clear();

                }
                else if ((selectedTask.Parent.Parent != null))
                {
                    //We're more than one level deep
                    int parentIndex = _proj.GetIndex(selectedTask.Parent);
                    // The grandparent and parent are captured before the move, because the removal
                    // below changes selectedTask's place in the tree.
                    Task grandparent = selectedTask.Parent.Parent;
                    Task parent = selectedTask.Parent;
                   if ((selectedTask.Parent.Parent != null))
                    {
                        parent.Children.Remove(selectedTask);
                        grandparent.Children.Insert(parentIndex + 1, selectedTask);
                        selectedTask.Parent = grandparent;
                        ProjIO.StructureUtil.fixStructure(_proj);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Already Outdented to the highest level");
                    }

                    this.PGannt.SelectedItems.Clear();
                }
                this.PGannt.SelectedItems.Clear();
            }
        }

        /// <summary>
        /// Makes the selected task the last child of the sibling just above it, found at
        /// selectedIndex − 1 in its current list. For example, selectedIndex 3 moves it under the
        /// sibling at index 2. At index 0 there is no sibling above, and a message is shown
        /// instead.
        /// </summary>
        private void IndentSelectedTask()
        {
            SetSelectedTask();

            if ((selectedTask != null))
            {
                if ((selectedTask.OutlineLevel != 1))
                {
                       // We are the subtask, so there is a parent.
                   
                  if ((selectedIndex > 0))
                    {
                        //so there is going to be a child after which we are adding.
                        Task newParent = selectedTask.Parent.Children[selectedIndex - 1];
                        // For a nested task, fixStructure runs before Parent is set. The top-level
                        // branch below sets Parent first.
                        Task origParent = selectedTask.Parent;
                        origParent.Children.Remove(selectedTask);
                        newParent.Children.Add(selectedTask);
                        ProjIO.StructureUtil.fixStructure(_proj);
                        // By settin the this.selectedItem.Parent, it'll allow for the copying of the original Gantt Structure
                        selectedTask.Parent = newParent;
                        this.PGannt.SelectedItems.Clear();
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Already indented to the lowest level");
                    }
                }
                else
                {
                    //Process a Task (only 1 level deep)
                    if ((selectedIndex > 0))
                    {
                        //Need to get the index of the below Index.
                        Task newParent = _proj.RootTask.Children[selectedIndex - 1];
                        // The previous root sibling is read before the removal, while
                        // selectedIndex still points at the selected task's own position.
                        _proj.RootTask.Children.Remove(selectedTask);
                        
                        newParent.Children.Add(selectedTask);

                        // By settin the this.selectedItem.Parent, it'll allow for the copying of the original Gantt Structure
                                selectedTask.Parent = newParent;
                             ProjIO.StructureUtil.fixStructure(_proj);
                        this.PGannt.SelectedItems.Clear();
                        this.PGannt.UpdateLayout();
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Already indented to the lowest level");
                    }
                }

            }
        }
        #endregion

        #region "Toolbox/Ribbon"
        // Toolbox invoked functions
        // **********************************************



        private void BtnCalcTaskCosts_Click(object sender, RoutedEventArgs e)
        {
            // Recalculates costs, percentages and dates on the model. BtnRecalcCost_Click does the
            // same.
            _proj.CalcTaskCost_Percent_And_Dates();
        }

        #region "Task Percent Complete Controls"

        /// <summary>
        /// Sets the selected task to 100 percent and refreshes the layout. The 25, 50 and 75
        /// buttons set their values the same way, and of those only the 75 button repopulates the
        /// grid nodes afterwards.
        /// </summary>
        private void BtnComplete_Click(object sender, RoutedEventArgs e)
        {
            SetSelectedTask();
            if (selectedTask != null)
            {
                selectedTask.PercentComplete = 100;
            }
            PGannt.UpdateLayout();
        }

        private void BtnIndent_Click(object sender, RoutedEventArgs e)
        {
            IndentSelectedTask();
        }

        private void BtnOutdent_Click(object sender, RoutedEventArgs e)
        {
            OutdentSelectedTask();
        }

        private void BtnSet25_Click(object sender, RoutedEventArgs e)
        {
            SetSelectedTask();
            if (selectedTask != null)
            {
                selectedTask.PercentComplete = 25;
            }
        }

        private void BtnSet50_Click(object sender, RoutedEventArgs e)
        {
            SetSelectedTask();
            if (selectedTask != null)
            {
                selectedTask.PercentComplete = 50;
            }
        }

        private void BtnSet75_Click(object sender, RoutedEventArgs e)
        {
            SetSelectedTask();
            if (selectedTask != null)
            {
                selectedTask.PercentComplete = 75;
            }
            this.PGannt.GanttGrid.InternalGrid.PopulateGridNodes(false);
        }
        #endregion
        private void BtnNewTask_Click(object sender, RoutedEventArgs e)
        {
            AddTask(true);
        }

        private void BtnDeleteTask_Click(object sender, RoutedEventArgs e)
        {
            DeleteTask(false);
        }

        private void BtnShowResources_Click(object sender, RoutedEventArgs e)
        {
 
            // The Resources dialog is given the plan's resource list and shown modally.
            Dialogs.Resources frmResources = new Dialogs.Resources(_proj.Resources);
            frmResources.ShowDialog();
        }

        private void BtnShowGannt_Click(object sender, RoutedEventArgs e)
        {
        }

        private void BtnTaskDetails_Click(object sender, RoutedEventArgs e)
        {
            SetSelectedTask();
            // With nothing selected, the dialog is given null.
            Dialogs.TaskDetails frmTaskDetails = new Dialogs.TaskDetails(this.selectedTask);
            frmTaskDetails.ShowDialog();
        }


        #region "Toolbox 2.0"

        private void BtnSetQuaters_Click(object sender, RoutedEventArgs e)
        {
            // These buttons change only the Gantt's timescale; the model is not touched.
            PGannt.ScheduleType = ScheduleType.Quarterly;
        }

        private void BtnSetMonths_Click(object sender, RoutedEventArgs e)
        {
            PGannt.ScheduleType = ScheduleType.Month;
        }

        private void BtnSetWeeks_Click(object sender, RoutedEventArgs e)
        {
            PGannt.ScheduleType = ScheduleType.Week;

        }

        #region Experimental Code


        /// <summary>
        /// Hides the Gantt and adds a new editable data grid to the GanntGrid panel; each click
        /// adds another grid. Rows come from assignments that have a resource, a task and at least
        /// one timephased entry, sorted by resource then task name. They are grouped on resource
        /// name, task name, work hours and timephased data. Each row carries those values plus its
        /// timephased entries as StartDate and TaskHours pairs.
        /// </summary>
        private void BtnShowResourceSchedule_Click(object sender, RoutedEventArgs e)
        {
            PGannt.Visibility = System.Windows.Visibility.Hidden;

            ResGrid = new Syncfusion.Windows.Controls.Grid.GridDataControl();
            ResGrid.AllowEdit = true;
            GanntGrid.Children.Add(ResGrid);

            var list = _proj.Assignments.Where(a =>
                a.Resource != null && a.Task != null && a.TimephasedData.Any()).
                OrderBy(a => a.Resource.Name).ThenBy(a => a.Task.Name).
                GroupBy(a => new { ResourceName = a.Resource.Name, TaskName = a.Task.Name, a.WorkHours, a.TimephasedData }).
                Select(ac => new
                {
                    ac.Key.ResourceName,
                    ac.Key.TaskName,
                    ac.Key.WorkHours,
                    Data = ac.Key.TimephasedData.Select(t => new {StartDate = t.Start, TaskHours = t.WorkHours})
                });

            ResGrid.DataContext = this;
            ResGrid.ItemsSource = list;
        }

        /// <summary>
        /// Shows TimeSpan cells as minutes and seconds only, without padding. For example, 1 h 5
        /// min 30 s shows as "5:30" and 2 min 5 s as "2:5". Marking the event handled makes the
        /// grid use this text.
        /// </summary>
        private void Model_QueryCellFormattedText(object sender, GridCellTextEventArgs e)
        {
            if (e.Style.CellValueType == typeof(TimeSpan))
            {
                TimeSpan spana = (TimeSpan)e.Value;
                string days = String.Format("{0}:{1}",
                    spana.Minutes, spana.Seconds);
                e.Text = days;
                e.Handled = true;
            }
        }


        #endregion
        #endregion

        /// <summary>
        /// Replaces the current plan with the embedded blank base. origProject is read from the
        /// base, both file names are cleared so the next Save asks for a name, and the model is
        /// converted from it with one default task added. The constructor passes false because
        /// Gantt_Loaded adds the columns; btnNew_Click passes true to allow dragging again and
        /// rebuild the resource columns for the new model.
        /// </summary>
        private void loadfixedfile(bool initialized)
        {
            Aspose.Tasks.ProjectReader m_Projectreader = new Aspose.Tasks.ProjectReader();
            MemoryStream MSBase = new MemoryStream(TelraLix.Pr0ject.Properties.Resources.base2010);
            origProject = m_Projectreader.Read(MSBase);
            MppLoaded = true;

            OriginalFileName = "";
            NewFileName = "";

            _proj = AsposeProjToProjIO.Convert(origProject);
            _proj.ShowResourcesasTasks = false;
            _proj.FileLoadCompleted = true;
            // The default task is added before the grid is bound, so the grid is never shown an
            // empty list. The selection of the previous plan is cleared first, so the task goes to
            // the end of the new plan; passing false leaves structure fixing to the call below.
            selectedTask = null;
            AddTask(false);

            this.PGannt.ItemsSource = _proj.RootTask.Children;
            ProjIO.StructureUtil.fixStructure(_proj);
            if (initialized)
            {
                this.PGannt.GanttGrid.AllowDrop = true;
                this.PGannt.GanttGrid.AllowDragColumns = true;
                AddResourceColumns();
            }
            this.PGannt.UpdateLayout();
        }

        private void btnActivate_click(object sender, RoutedEventArgs e)
        {
            ActivateLicense();
        }

        /// <summary>
        /// Opens the upgrade window without blocking, at a fixed 950 by 600 size that cannot be
        /// resized.
        /// </summary>
        private void btnUpgrade_click(object sender, RoutedEventArgs e)
        {
            Upgrade upgrade = new Upgrade();
            upgrade.Width = 950;
            upgrade.Height = 600;
            upgrade.ResizeMode = ResizeMode.NoResize;
            upgrade.Show();
        }

        private void MyRibbon_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void BtnRecalcCost_Click(object sender, RoutedEventArgs e)
        {
            _proj.CalcTaskCost_Percent_And_Dates();
        }

        /// <summary>
        /// Previews the report chosen in the combo box once the license and selection checks pass.
        /// The model is converted onto a new empty Aspose project, not the blank base used for
        /// saving. The four presentation formats open a modal ResourceReport. The report types open
        /// a ReportViewer that is shown before SetReport loads it. The wait cursor is cleared in
        /// finally on every path.
        /// </summary>
        private void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            if (!license.Validate())
            {
                System.Windows.MessageBox.Show(this, "Saving requires an upgrade to Standard edition.  Starting at $39.95, you can upgrade immediately by clicking the upgrade button", "Activate");
                return;
            }
            if (this.cmbReports.SelectedItem == null)
            {
                System.Windows.MessageBox.Show("Please select a report from the dropdown to the left before previewing");
                return;
            }
            Mouse.OverrideCursor = Cursors.Wait;

            try
            {
                // Removing this prefix from the item's ToString leaves its Content text, for
                // example "Cost Overview", which the case labels match.
                String reportName = this.cmbReports.SelectedItem.ToString().Replace("Syncfusion.Windows.Tools.Controls.RibbonComboBoxItem: ", "");
                Aspose.Tasks.Project project = new Aspose.Tasks.Project();
                project = TelraLix.Pr0ject.Utilities.ProjIOToAsposeProj.Convert(_proj, project, false);

                switch (reportName)
                {
                    case "Gantt Chart":
                        ResourceReport frmResourceReport01 = new ResourceReport(project, Aspose.Tasks.Visualization.PresentationFormat.GanttChart);
                        frmResourceReport01.ShowDialog();
                        break;
                    case "Resource Sheet":
                        ResourceReport frmResourceReport02 = new ResourceReport(project, Aspose.Tasks.Visualization.PresentationFormat.ResourceSheet);
                        frmResourceReport02.ShowDialog();
                        break;
                    case "Resource Usage":
                        ResourceReport frmResourceReport03 = new ResourceReport(project, Aspose.Tasks.Visualization.PresentationFormat.ResourceUsage);
                        frmResourceReport03.ShowDialog();
                        break;
                    case "Task Usage":
                        ResourceReport frmResourceReport04 = new ResourceReport(project, Aspose.Tasks.Visualization.PresentationFormat.TaskUsage);
                        frmResourceReport04.ShowDialog();
                        break;
                    case "Project Overview":
                        // The viewer is shown first and given its report afterwards, and the
                        // method returns without waiting for it to close.
                        ReportViewer ProjectOverviewRpt = new ReportViewer();
                        ProjectOverviewRpt.Show();
                        ProjectOverviewRpt.SetReport(project, Aspose.Tasks.Visualization.ReportType.ProjectOverview);
                        break;
                    case "Resource Cost Overview":
                        ReportViewer ResCostOverviewRpt = new ReportViewer();
                        ResCostOverviewRpt.Show();
                        ResCostOverviewRpt.SetReport(project, Aspose.Tasks.Visualization.ReportType.ResourceCostOverview);
                        break;
                    case "Cost Overview":
                        ReportViewer CostOverviewRpt = new ReportViewer();
                        CostOverviewRpt.Show();
                        CostOverviewRpt.SetReport(project, Aspose.Tasks.Visualization.ReportType.CostOverview);
                        break;
                    case "Work Overview":
                        ReportViewer WorkOverviewRpt = new ReportViewer();
                        WorkOverviewRpt.Show();
                        WorkOverviewRpt.SetReport(project, Aspose.Tasks.Visualization.ReportType.WorkOverview);
                        break;
                    case "Critical Tasks":
                        ReportViewer CriticalTasksRpt = new ReportViewer();
                        CriticalTasksRpt.Show();
                        CriticalTasksRpt.SetReport(project, Aspose.Tasks.Visualization.ReportType.CriticalTasks);
                        break;
                    case "Milestones":
                        ReportViewer MilestonesRpt = new ReportViewer();
                        MilestonesRpt.Show();
                        MilestonesRpt.SetReport(project, Aspose.Tasks.Visualization.ReportType.Milestones);
                        break;
                    case "Late Tasks":
                        ReportViewer LateTasksRpt = new ReportViewer();
                        LateTasksRpt.Show();
                        LateTasksRpt.SetReport(project, Aspose.Tasks.Visualization.ReportType.LateTasks);
                        break;
                    case "Resource Overview":
                        ReportViewer ResOverviewRpt = new ReportViewer();
                        ResOverviewRpt.Show();
                        ResOverviewRpt.SetReport(project, Aspose.Tasks.Visualization.ReportType.ResourceOverview);
                        break;
                    case "Cost Overruns":
                        ReportViewer CostOverrunsRpt = new ReportViewer();
                        CostOverrunsRpt.Show();
                        CostOverrunsRpt.SetReport(project, Aspose.Tasks.Visualization.ReportType.CostOverruns);
                        break;
                    case "Upcoming Task":
                        ReportViewer UpcomingTasksRpt = new ReportViewer();
                        UpcomingTasksRpt.Show();
                        UpcomingTasksRpt.SetReport(project, Aspose.Tasks.Visualization.ReportType.UpcomingTask);
                        break;
                    case "Task Cost Overview":
                        ReportViewer TaskCostOverviewRpt = new ReportViewer();
                        TaskCostOverviewRpt.Show();
                        TaskCostOverviewRpt.SetReport(project, Aspose.Tasks.Visualization.ReportType.TaskCostOverview);
                        break;
                    case "Overallocated Resources":
                        ReportViewer OverallocatedResourcesRpt = new ReportViewer();
                        OverallocatedResourcesRpt.Show();
                        OverallocatedResourcesRpt.SetReport(project, Aspose.Tasks.Visualization.ReportType.OverallocatedResources);
                        break;
                    case "Slipping Tasks":
                        ReportViewer SlippingTasksRpt = new ReportViewer();
                        SlippingTasksRpt.Show();
                        SlippingTasksRpt.SetReport(project, Aspose.Tasks.Visualization.ReportType.SlippingTasks);
                        break;
                    case "Best Practice Analyzer":
                        ReportViewer BestPracticeAnalyzerRpt = new ReportViewer();
                        BestPracticeAnalyzerRpt.Show();
                        BestPracticeAnalyzerRpt.SetReport(project, Aspose.Tasks.Visualization.ReportType.BestPracticeAnalyzer);
                        break;
                    case "Burndown":
                        ReportViewer BurndownRpt = new ReportViewer();
                        BurndownRpt.Show();
                        BurndownRpt.SetReport(project, Aspose.Tasks.Visualization.ReportType.Burndown);
                        break;
                    case "Cash Flow":
                        ReportViewer CashFlowRpt = new ReportViewer();
                        CashFlowRpt.Show();
                        CashFlowRpt.SetReport(project, Aspose.Tasks.Visualization.ReportType.CashFlow);
                        break;
                }
            }
            catch (Exception ex)
            {
                logger.MyLogFile("    *** FAILED Action:  Print '", "' error '" + ex.StackTrace + "'");
                String messageString = "There was a problem loading the specified report:\n\n";
                messageString += "\n\nException details:\n\n";
                messageString += ex.Message;
                System.Windows.MessageBox.Show(messageString);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Prints one of the four presentation formats through the library's print call. Each is
        /// fitted to content, uses a thirds-of-months timescale and omits the legend from every
        /// page. Other report names match no case and print nothing, which is why
        /// cmbReports_SelectionChanged disables the button for them. No wait cursor is set here.
        /// </summary>
        private void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            if (!license.Validate())
            {
                System.Windows.MessageBox.Show(this, "Saving requires an upgrade to Standard edition.  Starting at $39.95, you can upgrade immediately by clicking the upgrade button", "Activate");
                return;
            }
            try
            {
                if (this.cmbReports.SelectedItem == null)
                {
                    System.Windows.MessageBox.Show("Please select a report from the dropdown to the left before printing");
                }
                else
                {
                    Aspose.Tasks.Project project = new Aspose.Tasks.Project();
                    project = TelraLix.Pr0ject.Utilities.ProjIOToAsposeProj.Convert(_proj, project, false);

                    // The same prefix stripping as in BtnPreview gives the Content text that the
                    // cases compare.
                    String reportName = this.cmbReports.SelectedItem.ToString().Replace("Syncfusion.Windows.Tools.Controls.RibbonComboBoxItem: ", "");
                    switch (reportName)
                    {
                        case "Gantt Chart":
                            Aspose.Tasks.Saving.PrintOptions optionsR01 = new Aspose.Tasks.Saving.PrintOptions();
                            optionsR01.PresentationFormat = Aspose.Tasks.Visualization.PresentationFormat.GanttChart;
                            optionsR01.FitContent = true;
                            optionsR01.LegendOnEachPage = false;
                            optionsR01.Timescale = Aspose.Tasks.Visualization.Timescale.ThirdsOfMonths;
                            optionsR01.FitContent = true;
                            project.Print(optionsR01);
                            break;
                        case "Resource Sheet":
                            Aspose.Tasks.Saving.PrintOptions optionsR02 = new Aspose.Tasks.Saving.PrintOptions();
                            optionsR02.PresentationFormat = Aspose.Tasks.Visualization.PresentationFormat.ResourceSheet;
                            optionsR02.FitContent = true;
                            optionsR02.LegendOnEachPage = false;
                            optionsR02.Timescale = Aspose.Tasks.Visualization.Timescale.ThirdsOfMonths;
                            optionsR02.FitContent = true;
                            project.Print(optionsR02);
                            break;
                        case "Resource Usage":
                            Aspose.Tasks.Saving.PrintOptions optionsR03 = new Aspose.Tasks.Saving.PrintOptions();
                            optionsR03.PresentationFormat = Aspose.Tasks.Visualization.PresentationFormat.ResourceUsage;
                            optionsR03.FitContent = true;
                            optionsR03.LegendOnEachPage = false;
                            optionsR03.Timescale = Aspose.Tasks.Visualization.Timescale.ThirdsOfMonths;
                            optionsR03.FitContent = true;
                            project.Print(optionsR03);
                            break;
                        case "Task Usage":
                            Aspose.Tasks.Saving.PrintOptions optionsR04 = new Aspose.Tasks.Saving.PrintOptions();
                            optionsR04.PresentationFormat = Aspose.Tasks.Visualization.PresentationFormat.TaskUsage;
                            optionsR04.FitContent = true;
                            optionsR04.LegendOnEachPage = false;
                            optionsR04.Timescale = Aspose.Tasks.Visualization.Timescale.ThirdsOfMonths;
                            optionsR04.FitContent = true;
                            project.Print(optionsR04);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.MyLogFile("    *** FAILED Action:  Report '", "' error '" + ex.StackTrace + "'");
                String messageString = "There was a problem loading the specified report:\n\n";
                messageString += "\n\nException details:\n\n";
                messageString += ex.Message;
                System.Windows.MessageBox.Show(messageString);
            }
        }

        /// <summary>
        /// Creates a blank project
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            // Cancel keeps the current project. Yes saves through Save As, and loads the blank
            // project only when that save wrote the current one.
            MessageBoxButton button = MessageBoxButton.YesNoCancel;
            MessageBoxResult rsltMessageBox = System.Windows.MessageBox.Show("All Changes will be Lost. Would you like to save the current Project before opening a new Project?", "All Changes will be lost", button);

            if(rsltMessageBox == MessageBoxResult.Yes)
            {
                if (SaveFile(true))
                    loadfixedfile(true);
            }
            else if(rsltMessageBox == MessageBoxResult.No)
            {
                loadfixedfile(true);
            }
        }

        /// <summary>
        /// Exports the chosen item to a PDF file picked in a save dialog. The four presentation
        /// formats go through PDF image save options with the same settings as printing, and the
        /// report types go through SaveReport. Cancelling the dialog writes nothing, and errors are
        /// logged and shown.
        /// </summary>
        private void BtnPDF_Click(object sender, RoutedEventArgs e)
        {
            if (!license.Validate())
            {
                System.Windows.MessageBox.Show(this, "Saving requires an upgrade to Standard edition.  Starting at $39.95, you can upgrade immediately by clicking the upgrade button", "Activate");
                return;
            }
            if (this.cmbReports.SelectedItem == null)
            {
                System.Windows.MessageBox.Show("Please select a report from the dropdown to the left before exporting to pdf");
                return;
            }
            try
            {
                Aspose.Tasks.Project project = new Aspose.Tasks.Project();
                project = TelraLix.Pr0ject.Utilities.ProjIOToAsposeProj.Convert(_proj, project, false);

                String reportName = this.cmbReports.SelectedItem.ToString().Replace("Syncfusion.Windows.Tools.Controls.RibbonComboBoxItem: ", "");
                Microsoft.Win32.SaveFileDialog saveDialog = new Microsoft.Win32.SaveFileDialog();
                saveDialog.Filter = "PDF files (*.pdf)|*.pdf";
                bool? result = saveDialog.ShowDialog();
                {
                    if (result == true)
                    {
                        string saveFileName = saveDialog.FileName;
                        switch (reportName)
                        {
                            case "Gantt Chart":
                                // The chosen file name is used as given, whatever extension it
                                // carries.
                                Aspose.Tasks.Saving.ImageSaveOptions ImageSaveOptions01 = new Aspose.Tasks.Saving.ImageSaveOptions(Aspose.Tasks.Saving.SaveFileFormat.PDF);
                                ImageSaveOptions01.PresentationFormat = Aspose.Tasks.Visualization.PresentationFormat.GanttChart;
                                ImageSaveOptions01.FitContent = true;
                                ImageSaveOptions01.LegendOnEachPage = false;
                                ImageSaveOptions01.Timescale = Aspose.Tasks.Visualization.Timescale.ThirdsOfMonths;
                                ImageSaveOptions01.FitContent = true;
                                project.Save(saveFileName, ImageSaveOptions01);
                                break;
                            case "Resource Sheet":
                                Aspose.Tasks.Saving.ImageSaveOptions ImageSaveOptions02 = new Aspose.Tasks.Saving.ImageSaveOptions(Aspose.Tasks.Saving.SaveFileFormat.PDF);
                                ImageSaveOptions02.PresentationFormat = Aspose.Tasks.Visualization.PresentationFormat.ResourceSheet;
                                ImageSaveOptions02.FitContent = true;
                                ImageSaveOptions02.LegendOnEachPage = false;
                                ImageSaveOptions02.Timescale = Aspose.Tasks.Visualization.Timescale.ThirdsOfMonths;
                                ImageSaveOptions02.FitContent = true;
                                project.Save(saveFileName, ImageSaveOptions02);
                                break;
                            case "Resource Usage":
                                Aspose.Tasks.Saving.ImageSaveOptions ImageSaveOptions03 = new Aspose.Tasks.Saving.ImageSaveOptions(Aspose.Tasks.Saving.SaveFileFormat.PDF);
                                ImageSaveOptions03.PresentationFormat = Aspose.Tasks.Visualization.PresentationFormat.ResourceUsage;
                                ImageSaveOptions03.FitContent = true;
                                ImageSaveOptions03.LegendOnEachPage = false;
                                ImageSaveOptions03.Timescale = Aspose.Tasks.Visualization.Timescale.ThirdsOfMonths;
                                ImageSaveOptions03.FitContent = true;
                                project.Save(saveFileName, ImageSaveOptions03);
                                break;
                            case "Task Usage":
                                Aspose.Tasks.Saving.ImageSaveOptions ImageSaveOptions04 = new Aspose.Tasks.Saving.ImageSaveOptions(Aspose.Tasks.Saving.SaveFileFormat.PDF);
                                ImageSaveOptions04.PresentationFormat = Aspose.Tasks.Visualization.PresentationFormat.TaskUsage;
                                ImageSaveOptions04.FitContent = true;
                                ImageSaveOptions04.LegendOnEachPage = false;
                                ImageSaveOptions04.Timescale = Aspose.Tasks.Visualization.Timescale.ThirdsOfMonths;
                                ImageSaveOptions04.FitContent = true;
                                project.Save(saveFileName, ImageSaveOptions04);
                                break;
                            case "Project Overview":
                                project.SaveReport(saveFileName, Aspose.Tasks.Visualization.ReportType.ProjectOverview);
                                break;
                            case "Resource Cost Overview":
                                project.SaveReport(saveFileName, Aspose.Tasks.Visualization.ReportType.ResourceCostOverview);
                                break;
                            case "Cost Overview":
                                project.SaveReport(saveFileName, Aspose.Tasks.Visualization.ReportType.CostOverview);
                                break;
                            case "Work Overview":
                                project.SaveReport(saveFileName, Aspose.Tasks.Visualization.ReportType.WorkOverview);
                                break;
                            case "Critical Tasks":
                                project.SaveReport(saveFileName, Aspose.Tasks.Visualization.ReportType.CriticalTasks);
                                break;
                            case "Milestones":
                                project.SaveReport(saveFileName, Aspose.Tasks.Visualization.ReportType.Milestones);
                                break;
                            case "Late Tasks":
                                project.SaveReport(saveFileName, Aspose.Tasks.Visualization.ReportType.LateTasks);
                                break;
                            case "Resource Overview":
                                project.SaveReport(saveFileName, Aspose.Tasks.Visualization.ReportType.ResourceOverview);
                                break;
                            case "Cost Overruns":
                                project.SaveReport(saveFileName, Aspose.Tasks.Visualization.ReportType.CostOverruns);
                                break;
                            case "Upcoming Task":
                                project.SaveReport(saveFileName, Aspose.Tasks.Visualization.ReportType.UpcomingTask);
                                break;
                            case "Task Cost Overview":
                                project.SaveReport(saveFileName, Aspose.Tasks.Visualization.ReportType.TaskCostOverview);
                                break;
                            case "Overallocated Resources":
                                project.SaveReport(saveFileName, Aspose.Tasks.Visualization.ReportType.OverallocatedResources);
                                break;
                            case "Slipping Tasks":
                                project.SaveReport(saveFileName, Aspose.Tasks.Visualization.ReportType.SlippingTasks);
                                break;
                            case "Best Practice Analyzer":
                                project.SaveReport(saveFileName, Aspose.Tasks.Visualization.ReportType.BestPracticeAnalyzer);
                                break;
                            case "Burndown":
                                project.SaveReport(saveFileName, Aspose.Tasks.Visualization.ReportType.Burndown);
                                break;
                            case "Cash Flow":
                                project.SaveReport(saveFileName, Aspose.Tasks.Visualization.ReportType.CashFlow);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.MyLogFile("    *** FAILED Action:  Print '", "' error '" + ex.StackTrace + "'");
                String messageString = "There was a problem loading the specified report:\n\n";
                messageString += "\n\nException details:\n\n";
                messageString += ex.Message;
                System.Windows.MessageBox.Show(messageString);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }


        /// <summary>
        /// Opens a feedback mail by passing a mailto link to Process.Start. When the error log
        /// exists in the app folder, its text is escaped and placed in the body after a short note;
        /// otherwise the body is empty. An activated license appends its serial number to the
        /// subject directly after "Licensed", with no separator.
        /// </summary>
        private void btnEmail_click(object sender, RoutedEventArgs e)
        {
            string localAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            path = Path.Combine(localAppDataPath, "Pr0ject");


            string errFile = path + "\\Pr0jectError.txt";
            string errCont = "";
            if (File.Exists(errFile))
            {
                using (StreamReader sr = new StreamReader(errFile))
                {
                    errCont = sr.ReadToEnd();
                }
                // "%0D%0A" is a URL-encoded CR LF, so the mail body begins with four line breaks,
                // followed by the note and then the log contents, escaped so that characters such
                // as & or # in the log do not end the body.
                errCont = "%0D%0A" + "%0D%0A" + "%0D%0A" + "%0D%0A" +
                    "Errors you've encountered are autmatically included. " + "%0D%0A" +
                    "You may simply delete this information if you do not want to share this information. " + "%0D%0A" +
                    Uri.EscapeDataString(errCont);
            }
            Process feedbackMail = new Process();
            // IsActivated alone chooses the subject, even when the license would not validate.
            if (license.IsActivated) {
                feedbackMail.StartInfo.FileName = "mailto:support@feedback.example?subject=Pr0ject Feedback - Licensed" + license.SerialNumber
                                                  + "&body=" + errCont;
            } else {
                feedbackMail.StartInfo.FileName = "mailto:support@feedback.example?subject=Pr0ject Feedback"
                                                  + "&body=" + errCont;

            }
            feedbackMail.Start();
        }


        #endregion

        #endregion

    }
}
