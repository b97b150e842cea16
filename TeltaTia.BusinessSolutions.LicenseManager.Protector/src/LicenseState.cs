using System;

namespace TeltaTia.BusinessSolutions.LicenseManager.Protector
{
	/// <summary>
	/// Contains the state of the license, stored apart from the signed license
	/// </summary>
	public class LicenseState
	{
		/// <summary>
		/// Gets or sets the date of the first validation
		/// </summary>
		public DateTime FirstUse { get; set; }

		/// <summary>
		/// Gets or sets the number of uses
		/// </summary>
		public int Uses { get; set; }

		/// <summary>
		/// Gets or sets the date of the last successful validation
		/// </summary>
		public DateTime LastValidation { get; set; }

		/// <summary>
		/// Gets or sets whether the last validation fell in daylight saving time
		/// </summary>
		public bool IsDaylightSavingsTime { get; set; }
	}
}
