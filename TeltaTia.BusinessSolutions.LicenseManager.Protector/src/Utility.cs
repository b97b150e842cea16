using System;

namespace TeltaTia.BusinessSolutions.LicenseManager.Protector
{
	/// <summary>
	/// Contains helper members
	/// </summary>
	internal static class Utility
	{
		/// <summary>
		/// Gets the local date and time
		/// </summary>
		public static DateTime LocalNow
		{
			get { return DateTime.Now; }
		}
	}
}
