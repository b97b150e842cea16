using Aspose.Tasks.Saving;
using Aspose.Tasks.Visualization;
using Syncfusion.Windows.PdfViewer;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace TelraLix.Pr0ject.Dialogs
{
    /// <summary>
    /// Interaction logic for ReportViewer.xaml
    /// </summary>
    public partial class ReportViewer : Window
    {
        /// <summary>
        /// Shows a project report as a PDF loaded from a temporary file.
        /// </summary>
        public ReportViewer()
        {
            InitializeComponent();
        }

        public void SetReport(Aspose.Tasks.Project project, Aspose.Tasks.Visualization.ReportType rep)
        {

            try
            {
                // Both methods write the same fixed temp path, so each call overwrites the
                // previous report file.
                string path = Path.GetTempPath() + "report.pdf";
                // Produces a predefined report of the given type. SetPDFPrint instead renders the
                // Gantt view with save options.
                project.SaveReport(path, rep);
                pdfViewer.Load(path);
                pdfViewer.UpdateLayout();
                
                 

            }
            catch (Exception ex)
            {
                // Failures go to the caller; nothing is shown to the user here.
                throw ex;
            }
        }

        public void SetPDFPrint(Aspose.Tasks.Project project, Aspose.Tasks.Visualization.PresentationFormat pf)
        {
            try
            {
                // Same options as the bitmap report window, but the output is a PDF.
                Aspose.Tasks.Saving.SaveOptions so = new ImageSaveOptions(SaveFileFormat.Pdf);
                //Specify the Gantt's scope is the entire project, not the specified time span.
                so.FitContent = true;
                // Specify not to include the legend on each page of the picture report.
                so.LegendOnEachPage = false;
                // Specify the scale units of the timescale will be month.
                so.Timescale = Timescale.Month;
                so.FitContent = true;
                
                so.PresentationFormat = pf;

                // Saves the report.
                string path = Path.GetTempPath() + "report.pdf";
                project.Save(path, so);
                this.pdfViewer.Load(path);
                pdfViewer.UpdateLayout();
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
