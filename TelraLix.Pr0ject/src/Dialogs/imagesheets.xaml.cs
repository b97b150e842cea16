using Aspose.Tasks.Saving;
using Aspose.Tasks.Visualization;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace TelraLix.Pr0ject.Dialogs
{
    /// <summary>
    /// Interaction logic for imagesheets.xaml
    /// </summary>
    public partial class ResourceReport : Window
    {
        /// <summary>
        /// Renders the report when the window is built. A failure shows a message box and leaves
        /// the image empty.
        /// </summary>
        public ResourceReport(Aspose.Tasks.Project project, Aspose.Tasks.Visualization.PresentationFormat pres)
        {
            InitializeComponent();
            ShowReport(project,pres);
            }
        public void ShowReport(Aspose.Tasks.Project project, Aspose.Tasks.Visualization.PresentationFormat pres)
        {
            try
            {
              


                Aspose.Tasks.Saving.SaveOptions so = new ImageSaveOptions(SaveFileFormat.Bmp);
                //Specify the Gantt's scope is the entire project, not the specified time span.
                so.FitContent = true;
                // Specify not to include the legend on each page of the picture report.
                so.LegendOnEachPage = false;
                // Specify the scale units of the timescale will be month.
                so.Timescale = Timescale.Month;
                so.FitContent = true;

                so.PresentationFormat=pres;

                // Saves the report.
                       Stream stream = new MemoryStream();
                       BitmapImage  bm = new BitmapImage();
                       project.Save(stream, so);
                       // Save leaves the stream position at the end; rewinding lets the decoder
                       // read from the start.
                       stream.Position = 0;
                       using (stream)
                        {
                	        bm.BeginInit(); 
                            bm.StreamSource = stream;     
            	           // OnLoad decodes the whole image during EndInit, so disposing the
            	           // stream when the using block ends does not blank the image.
            	           bm.CacheOption = BitmapCacheOption.OnLoad; 
                             bm.EndInit(); 
                             // Freezing makes the bitmap immutable, so other threads can use it.
                             bm.Freeze(); 
             } 
                       ImageBmp.Source = bm;
                       
            }
            catch (Exception ex)
            {
                // The message is this header, blank lines, then ex.Message.
                string errorMessage = "There was a problem loading the specified report:\n\n";

                errorMessage += "\n\nException details:\n\n";
                errorMessage += ex.Message;
               MessageBox.Show(errorMessage);
           }
        }

     }
}
