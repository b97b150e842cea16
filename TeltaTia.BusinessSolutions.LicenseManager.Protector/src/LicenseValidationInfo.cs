namespace TeltaTia.BusinessSolutions.LicenseManager.Protector
{
	/// <summary>
	/// Contains the extra license information required (for web/component use)
	/// </summary>
	public class LicenseValidationInfo
	{
		/// <summary>
		/// Gets or sets the license file to use
		/// </summary>
		public LicenseFile LicenseFile { get; set; }

		/// <summary>
		/// Gets or sets the folders searched for a .lic file
		/// </summary>
		public string[] SearchPaths { get; set; }
	}
}
