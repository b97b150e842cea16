using System;
using System.IO;
using System.Xml.Serialization;

namespace TeltaTia.BusinessSolutions.LicenseManager.Protector
{
	/// <summary>
	/// Keeps the LicenseState in the user's local application data
	/// </summary>
	public class SecureStorage
	{
		/// <summary>
		/// Gets the file that holds the state
		/// </summary>
		internal static string FileName
		{
			get { return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TeltaTia"), "license.state"); }
		}

		/// <summary>
		/// Gets the stored state
		/// </summary>
		/// <returns>The state, or null where nothing is stored yet</returns>
		public LicenseState GetState()
		{
			if (File.Exists(FileName) == false) { return null; }
			using (Stream stream = File.OpenRead(FileName))
			{
				return (LicenseState)new XmlSerializer(typeof(LicenseState)).Deserialize(stream);
			}
		}

		/// <summary>
		/// Stores the state
		/// </summary>
		/// <param name="state">The state.</param>
		public void SaveState(LicenseState state)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FileName));
			using (Stream stream = File.Create(FileName))
			{
				new XmlSerializer(typeof(LicenseState)).Serialize(stream, state);
			}
		}
	}
}
