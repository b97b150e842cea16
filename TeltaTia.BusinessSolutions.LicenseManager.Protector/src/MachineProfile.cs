using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace TeltaTia.BusinessSolutions.LicenseManager.Protector
{
	/// <summary>
	/// Identifies the machine the license runs on
	/// </summary>
	internal static class MachineProfile
	{
		[DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
		private static extern bool GetVolumeInformation(string rootPath, StringBuilder volumeName, int volumeNameSize, out uint serialNumber, out uint maxComponentLength, out uint flags, StringBuilder fileSystemName, int fileSystemNameSize);

		/// <summary>
		/// Gets a stable id of this machine from its processor and system volume, where the system tells them, else from what it does tell
		/// </summary>
		/// <returns>A hexadecimal machine id</returns>
		public static string GetHardwareId()
		{
			string processor = Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? Environment.ProcessorCount + (Environment.Is64BitOperatingSystem ? "x64" : "x86");
			string volume = Environment.MachineName;
			uint serial, length, flags;
			if (Environment.OSVersion.Platform == PlatformID.Win32NT && GetVolumeInformation(Path.GetPathRoot(Environment.SystemDirectory), null, 0, out serial, out length, out flags, null, 0))
			{
				volume = serial.ToString("X8");
			}
			else if (File.Exists("/etc/machine-id"))
			{
				volume = File.ReadAllText("/etc/machine-id").Trim();
			}

			using (SHA1 sha = SHA1.Create())
			{
				byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(processor + "|" + volume));
				return BitConverter.ToString(hash, 0, 10).Replace("-", string.Empty);
			}
		}
	}
}
