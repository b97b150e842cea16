using System;

namespace TeltaTia.BusinessSolutions.LicenseManager.Protector
{
	/// <summary>
	/// Use this class to throw ExtendedLicense related exceptions 
	/// </summary>
	public class ExtendedLicenseException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ExtendedLicenseException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public ExtendedLicenseException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ExtendedLicenseException"/> class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="innerException">The exception that is the immediate cause of the current exception, or a null reference (Nothing in Visual Basic) if no inner exception is specified.</param>
		public ExtendedLicenseException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
