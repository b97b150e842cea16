using System;
using System.IO;
using System.Reflection;

using System.Xml;

using System.Web;

namespace TeltaTia.BusinessSolutions.LicenseManager.Protector
{
	/// <summary>
	/// Represents a license manager for the ExtendedLicense object
	/// </summary>
	public class ExtendedLicenseManager
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ExtendedLicenseManager"/> class.
		/// </summary>
		public ExtendedLicenseManager()
		{
		}

		/// <summary>
		/// Gets the license.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="instance">The instance.</param>
		/// <returns>A license object</returns>
		static public ExtendedLicense GetLicense(Type type, Object instance)
		{
			return GetLicense(type, instance, null);
		}

		/// <summary>
		/// Gets the license.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="instance">The instance.</param>
		/// <param name="info">The extra license information required (for web/component use)</param>
		/// <returns>A license object</returns>
		static public ExtendedLicense GetLicense(Type type, Object instance, LicenseValidationInfo info)
		{
			// The public key, type and instance are set before any file is loaded. With no info,
			// the first .lic file that SearchFile finds is used. With info, the LicenseFile is
			// loaded first, and then each search path containing a .lic file replaces it, so the
			// last such path wins.
			ExtendedLicense license = null;

			license = new ExtendedLicense();

			// embebed public key
			license.PublicKey = GetEmbeddedPublicKey(type);
			license.SetTypeAndInstance(type, instance);

			// use the current editor/app license
			if (info == null)
			{
				string fileName = SearchFile();

				if (string.IsNullOrEmpty(fileName) == false)
				{
					XmlDocument xmlContent = new XmlDocument();
					xmlContent.Load(fileName);
					license.FromXmlString(xmlContent.OuterXml);
				}
			}
			else
			{
				if (info.LicenseFile != null)
				{
					license.FromLicenseFile(info.LicenseFile);
				}

				if (info.SearchPaths != null && info.SearchPaths.Length > 0)
				{
					foreach (string path in info.SearchPaths)
					{
						// A missing directory makes GetFiles throw here. Unlike SearchFile, this
						// loop does not catch errors.
						DirectoryInfo di = new DirectoryInfo(path);

						FileInfo[] files = di.GetFiles();
						for (int i = 0; i < files.Length; i++)
						{
							FileInfo fi = files[i];

							// The extension comparison is case-sensitive, so a file ending in
							// ".LIC" is skipped.
							if (fi.Extension == ".lic")
							{
								string fileName = fi.FullName;

								LicenseFile file = new LicenseFile(fileName);
								license.FromLicenseFile(file);
								break;
							}
						}
					}
				}
			}

			return license;
		}

		/// <summary>
		/// Saves the license contents to the file system.
		/// </summary>
		/// <param name="content">The content.</param>
		static public void SaveNewFile(string content)
		{
			// Every .lic file in the folder is deleted before license.lic is written. This leaves
			// a single file for SearchFile to find later. The path is joined with a backslash.
			string fileName = string.Empty;
			string path = string.Empty;

			if (HttpContext.Current != null)
			{
				HttpContext context = HttpContext.Current;
				path = context.Server.MapPath("~/App_Data");
			}
			else
			{
				string assemblyPath = Assembly.GetExecutingAssembly().Location;
				path = Path.GetDirectoryName(assemblyPath);
			}

			DirectoryInfo di = new DirectoryInfo(path);

			FileInfo[] files = di.GetFiles();
			for (int i = 0; i < files.Length; i++)
			{
				FileInfo fi = files[i];

				if (fi.Extension == ".lic")
				{
					fi.Delete();
				}
			}

			using (StreamWriter writer = new StreamWriter(File.Create(di.FullName + @"\license.lic")))
			{
				writer.WriteLine(content);
			}

		}


		#region Private Methods
		/// <summary>
		/// Gets the embedded public key.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>A RSA Public key in XML</returns>
		static private string GetEmbeddedPublicKey(Type type)
		{
			string publicKey = null;

			// The first manifest resource whose name ends in runtime.lic is used as the RSA key
			// XML. Without one, the key stays null.
			Stream stream = GetEmbeddedFile(type, "runtime.lic");

			if (stream != null)
			{
				StreamReader reader = new StreamReader(stream);
				string content = reader.ReadToEnd();
				reader.Close();

				publicKey = content;
			}

			return publicKey;
		}

		/// <summary>
		/// Gets the embedded file.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="fileName">Name of the file.</param>
		/// <returns></returns>
		static private Stream GetEmbeddedFile(Type type, string fileName)
		{
			Stream file = null;

			string[] resources = type.Assembly.GetManifestResourceNames();

			for (int i = 0; i < resources.Length; i++)
			{
				string frame = resources[i];

				if (frame.EndsWith(fileName))
				{
					file = type.Assembly.GetManifestResourceStream(frame);
					break;
				}
			}
			return file;
		}

		/// <summary>
		/// Searches for a license.
		/// </summary>
		/// <returns></returns>
		static private string SearchFile()
		{
			string fileName = string.Empty;
			string path = string.Empty;
			// Web apps look in App_Data; other hosts look in this assembly's folder, not the entry
			// application's.
			if (HttpContext.Current != null)
			{
				HttpContext context = HttpContext.Current;
				path = context.Server.MapPath("~/App_Data");
			}
			else
			{
				string assemblyPath = Assembly.GetExecutingAssembly().Location;
				path = Path.GetDirectoryName(assemblyPath);
			}
			// Any error while reading the folder gives an empty name, which GetLicense treats as
			// no license.
			try
			{
				DirectoryInfo di = new DirectoryInfo(path);

				FileInfo[] files = di.GetFiles();
				for (int i = 0; i < files.Length; i++)
				{
					FileInfo fi = files[i];

					if (fi.Extension == ".lic")
					{
						fileName = fi.FullName;
						break;
					}
				}
			}
			catch (Exception)
			{
			}
			return fileName;
		}
		#endregion
	}
}
