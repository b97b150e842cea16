using System;

using System.IO;

using System.Xml;
using System.Xml.Schema;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;

namespace TeltaTia.BusinessSolutions.LicenseManager.Protector
{
	/// <summary>
	/// Represents a license file
	/// </summary>
	public class LicenseFile
	{
		/// <summary>
		/// Contains the content of the license file
		/// </summary>
		private XmlDocument licenseContent;
		/// <summary>
		/// Contains the location of the license file
		/// </summary>
		private string location;

		/// <summary>
		/// Contains the original file when the content is an XML string
		/// </summary>
		private string originalLocation;

		/// <summary>
		/// Gets the original location when the content is an XML string
		/// </summary>
		public string OriginalLocation
		{
			get { return originalLocation; }
		}

		/// <summary>
		/// Gets the location of the license file
		/// </summary>
		public string Location
		{
			get { return location; }
		}

		/// <summary>
		/// Gets the license content
		/// </summary>
		internal XmlDocument LicenseContent
		{
			get { return licenseContent; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LicenseFile"/> class.
		/// </summary>
		public LicenseFile()
		{
			// Content stays null until FromXmlString or Load runs. Until then, ToXmlString and
			// Save throw.
			licenseContent = null;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LicenseFile"/> class.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		public LicenseFile(string fileName)
		{
			Load(fileName);
		}

		/// <summary>
		/// Method that allows to set the content of the LicenseFile
		/// </summary>
		/// <param name="content">String, Valid XML with a license</param>
		public void FromXmlString(string content)
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.LoadXml(content);
			}
			catch (Exception ex)
			{
				throw new ExtendedLicenseException("The license file is not valid XML file", ex);
			}

			// Location is not changed here. A later Save() with no name writes to any path loaded
			// earlier, or throws if there is none.
			licenseContent = doc;
		}

		/// <summary>
		/// Method that allows to get the content of the LicenseFile
		/// </summary>
		/// <returns>String, Valid XML with a license</returns>
		public string ToXmlString()
		{
			if (licenseContent == null)
			{
				throw new ExtendedLicenseException("The license file has not been initalized. Please load a license file using the Load method");
			}

			return LicenseContent.OuterXml;
		}

		/// <summary>
		/// Saves this instance.
		/// </summary>
		public void Save()
		{
			if (string.IsNullOrEmpty(location))
			{
				throw new ExtendedLicenseException("The license file has not been initalized. Please load a license file using the Load method");
			}
			Save(location);
		}

		/// <summary>
		/// Saves the specified new file name.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		public void Save(string fileName)
		{
			if (licenseContent == null)
			{
				throw new ExtendedLicenseException("The license file has not been initalized. Please load a license file using the Load method");
			}

			// File.Create truncates an existing file, and WriteLine adds a trailing newline after
			// the XML.
			using (StreamWriter writer = new StreamWriter(File.Create(fileName)))
			{
				writer.WriteLine(LicenseContent.OuterXml);
			}

			// Location moves to the new file only after a successful write. OriginalLocation keeps
			// the path that was loaded.
			location = fileName;
		}

		/// <summary>
		/// Loads the specified file name.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		public void Load(string fileName)
		{
			// An empty name gives ArgumentException. A missing file or invalid XML gives
			// ExtendedLicenseException, with the XML error as the inner exception.
			if (string.IsNullOrEmpty(fileName))
			{
				throw new ArgumentException("The parameter fileName cannot be empty", "fileName");
			}
			if (File.Exists(fileName) == false)
			{
				throw new ExtendedLicenseException("The license file doesn't exists");
			}

			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(fileName);
			}
			catch (Exception ex)
			{
				throw new ExtendedLicenseException("The license file is not valid XML file", ex);
			}

			// Fields are assigned only after a successful parse, so a failed Load keeps the
			// earlier content and location.
			location = fileName;
			originalLocation = fileName;
			licenseContent = doc;
		}
	}
}
