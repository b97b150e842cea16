/*
 * Appends one line per call to a text error log, by default in a subfolder of local application
 * data that the first constructor creates, or at any path the second constructor receives.
 */
using System;
using System.IO;
using System.Linq;

namespace TelraLix.Pr0ject
{
    class Logger
    {
        private string fileName;

        public Logger()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string root = Path.Combine(path, "Pr0ject");
            if(!Directory.Exists(root))
                Directory.CreateDirectory(root);
            fileName = root + "\\Pr0jectError.txt";
        }

        public Logger(string fileName)
        {
            this.fileName = fileName;
        }

        public void MyLogFile(string strCategory,string strMessage)
        {
            // Append mode creates the file if missing; each call opens and closes it.
            using (StreamWriter sw = new StreamWriter(new FileStream(fileName, FileMode.Append)))
            {
                // Category and message are joined with no separator.
                sw.WriteLine("{0}{1}", strCategory, strMessage);
            }
        }
    }
}
