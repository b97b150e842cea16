namespace TeltaTia.BusinessSolutions.LicenseManager.Protector
{
	/// <summary>
	/// Represents a custom license property
	/// </summary>
	public class Property
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Property"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="value">The value.</param>
		public Property(string name, string value)
		{
			Name = name;
			Value = value;
		}

		/// <summary>
		/// Gets the name of the property
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Gets the value of the property
		/// </summary>
		public string Value { get; private set; }
	}
}
