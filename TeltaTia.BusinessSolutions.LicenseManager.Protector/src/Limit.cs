using System;
using System.Globalization;
using System.Xml;

namespace TeltaTia.BusinessSolutions.LicenseManager.Protector
{
	/// <summary>
	/// Represents a limit of a license, read from its &lt;Limit type="..."&gt; node
	/// </summary>
	public abstract class Limit
	{
		/// <summary>
		/// Contains the license the limit belongs to
		/// </summary>
		protected ExtendedLicense license;

		/// <summary>
		/// Initializes a new instance of the <see cref="Limit"/> class.
		/// </summary>
		/// <param name="license">The license.</param>
		/// <param name="name">The name.</param>
		protected Limit(ExtendedLicense license, string name)
		{
			this.license = license;
			Name = name;
		}

		/// <summary>
		/// Gets the name of the limit
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Loads the values under the limit node
		/// </summary>
		/// <param name="node">The limit node</param>
		public abstract void LoadFromXml(XmlNode node);

		/// <summary>
		/// Validates the limit, setting the license's InvalidReason when it refuses
		/// </summary>
		/// <param name="type">The licensed type.</param>
		/// <param name="instance">The licensed instance.</param>
		/// <returns>true if the limit holds; otherwise false</returns>
		public abstract bool Validate(Type type, object instance);

		/// <summary>
		/// Sets the license's InvalidReason and refuses
		/// </summary>
		protected bool Refuse(string reason)
		{
			license.InvalidReason = reason;
			return false;
		}

		/// <summary>
		/// Reads a date value under the limit node
		/// </summary>
		protected static DateTime ReadDate(XmlNode node, string name)
		{
			return DateTime.Parse(node[name].InnerText, CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// Represents a limit that ends at a date
	/// </summary>
	public abstract class LimitEndDate : Limit
	{
		/// <summary>
		/// Contains the reason given once the date has passed
		/// </summary>
		private string expiredReason;

		/// <summary>
		/// Initializes a new instance of the <see cref="LimitEndDate"/> class.
		/// </summary>
		protected LimitEndDate(ExtendedLicense license, string name, string expiredReason)
			: base(license, name)
		{
			this.expiredReason = expiredReason;
		}

		/// <summary>
		/// Gets the date the limit ends
		/// </summary>
		public DateTime EndDate { get; private set; }

		/// <summary>
		/// Reads the EndDate value
		/// </summary>
		public override void LoadFromXml(XmlNode node)
		{
			EndDate = ReadDate(node, "EndDate");
		}

		/// <summary>
		/// Refuses once the end date has passed
		/// </summary>
		public override bool Validate(Type type, object instance)
		{
			return Utility.LocalNow <= EndDate || Refuse(expiredReason);
		}
	}

	/// <summary>
	/// Represents a trial license limit
	/// </summary>
	public class LimitTrial : LimitEndDate
	{
		public LimitTrial(ExtendedLicense license, string name) : base(license, name, "The trial period has expired") { }
	}

	/// <summary>
	/// Represents a beta license limit
	/// </summary>
	public class LimitBeta : LimitEndDate
	{
		public LimitBeta(ExtendedLicense license, string name) : base(license, name, "The beta period has expired") { }
	}

	/// <summary>
	/// Represents a subscription license limit
	/// </summary>
	public class LimitSubscription : LimitEndDate
	{
		public LimitSubscription(ExtendedLicense license, string name) : base(license, name, "The subscription has expired") { }
	}

	/// <summary>
	/// Represents an activation license limit, bound to the machine it was activated on
	/// </summary>
	public class LimitActivation : Limit
	{
		public LimitActivation(ExtendedLicense license, string name) : base(license, name) { }

		/// <summary>
		/// Gets the hardware id the license was activated for
		/// </summary>
		public string HardwareId { get; private set; }

		/// <summary>
		/// Gets whether the license was activated for this machine
		/// </summary>
		public bool IsActivated
		{
			get { return string.IsNullOrEmpty(HardwareId) == false && HardwareId == license.HardwareID; }
		}

		/// <summary>
		/// Reads the HardwareId value
		/// </summary>
		public override void LoadFromXml(XmlNode node)
		{
			HardwareId = node["HardwareId"] == null ? null : node["HardwareId"].InnerText;
		}

		/// <summary>
		/// Refuses on any machine but the activated one
		/// </summary>
		public override bool Validate(Type type, object instance)
		{
			return IsActivated || Refuse("The license is not activated on this machine");
		}
	}

	/// <summary>
	/// Represents a limit of a number of days from the first use
	/// </summary>
	public class LimitTime : Limit
	{
		public LimitTime(ExtendedLicense license, string name) : base(license, name) { }

		/// <summary>
		/// Gets the number of days allowed
		/// </summary>
		public int Days { get; private set; }

		/// <summary>
		/// Reads the Days value
		/// </summary>
		public override void LoadFromXml(XmlNode node)
		{
			Days = int.Parse(node["Days"].InnerText, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Refuses a clock set back before the last validation, and any day past the allowed ones
		/// </summary>
		public override bool Validate(Type type, object instance)
		{
			LicenseState state = license.LicenseState;
			if (state == null) { return Refuse("The license state is missing"); }
			if (Utility.LocalNow < state.LastValidation) { return Refuse("The system clock has been set back"); }
			return Utility.LocalNow <= state.FirstUse.AddDays(Days) || Refuse("The time limit has expired");
		}
	}
}
