using System.IO;

namespace TelraLix.Pr0ject.Properties
{
    /// <summary>
    /// The files embedded in the program: the blank plan template and the Aspose licence.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The blank plan that every new plan and every save starts from.
        /// </summary>
        internal static byte[] base2010
        {
            get { return Read("base2010"); }
        }

        /// <summary>
        /// The Aspose licence: an empty placeholder.
        /// </summary>
        internal static byte[] Aspose_Tasks
        {
            get { return Read("Aspose_Tasks"); }
        }

        private static byte[] Read(string name)
        {
            using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("TelraLix.Pr0ject.Resources." + name))
            using (MemoryStream bytes = new MemoryStream())
            {
                stream.CopyTo(bytes);
                return bytes.ToArray();
            }
        }
    }
}
