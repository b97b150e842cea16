using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;

namespace TeltaTia.BusinessSolutions.LicenseManager.Protector
{
	/// <summary>
	/// Represents the LicenseSpot API wrapper
	/// </summary>
	public class LicenseSpotAPI
	{
		/// <summary>
		/// Contains the LicenseServer Object
		/// </summary>
		private LicenseSpotServer server;

		/// <summary>
		/// Initializes a new instance of the <see cref="LicenseSpotAPI"/> class.
		/// </summary>
		/// <param name="apiKey">The API key.</param>
		public LicenseSpotAPI(string apiKey)
			: this(string.Empty, null, apiKey)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LicenseSpotAPI"/> class.
		/// </summary>
		/// <param name="url">The URL.</param>
		/// <param name="proxy">The proxy.</param>
		public LicenseSpotAPI(string url, IWebProxy proxy)
			: this(url, proxy, string.Empty)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="LicenseSpotAPI"/> class.
		/// </summary>
		/// <param name="url">The URL.</param>
		/// <param name="proxy">The proxy.</param>
		/// <param name="apiKey">The API key.</param>
		public LicenseSpotAPI(string url, IWebProxy proxy, string apiKey)
		{
			// Every call goes through this one server instance, so URL, proxy and API key are
			// fixed for the life of the wrapper.
			server = new LicenseSpotServer(url, proxy, apiKey);
		}

		/// <summary>
		/// Checks if the Subscription is active by calling the license server.  Does not validate using public key.
		/// </summary>
		/// <param name="serialNumber">The serial number of the subscription</param>
		/// <returns>The license xml from the api</returns>
		public string IsSubscriptionActive(string serialNumber)
		{
			// Each method here returns the inner XML of an "ok" response and throws
			// ExtendedLicenseException otherwise. No signature check is made on the response.
			string xml = server.IsSubscriptionActive(serialNumber);
			return HandleApiResponse(xml);
		}

		/// <summary>
		/// Determines whether the specified serial number is genuine.
		/// </summary>
		/// <param name="serialNumber">The serial number.</param>
		/// <param name="hardwareId">The hardware id.</param>
		/// <returns>The license xml from the api</returns>
		public string IsGenuine(string serialNumber, string hardwareId)
		{
			// The caller supplies the hardware id; ExtendedLicense.HardwareID gives the one for
			// the local machine.
			string xml = server.IsGenuine(serialNumber, hardwareId);
			return HandleApiResponse(xml);
		}
		
		/// <summary>
		/// Deactivates the specified serial number.
		/// </summary>
		/// <param name="serialNumber">The serial number.</param>
		/// <param name="hardwareId">The hardware id.</param>
		/// <returns>The license xml from the api</returns>
		public string Deactivate(string serialNumber, string hardwareId)
		{
			// Because the hardware id is passed in as given, the Activation-limit override used by
			// ExtendedLicense.Deactivate does not apply here.
			string xml = server.Deactivate(serialNumber, hardwareId);
			return HandleApiResponse(xml);
		}

		/// <summary>
		/// Activates the specified serial number.
		/// </summary>
		/// <param name="serialNumber">The serial number.</param>
		/// <param name="hardwareId">The hardware id.</param>
		/// <returns>The license xml from the api</returns>
		public string Activate(string serialNumber, string hardwareId)
		{
			string xml = server.Activate(serialNumber, hardwareId);
			return HandleApiResponse(xml);
		}

		/// <summary>
		/// Licenses the add.
		/// </summary>
		/// <param name="customerId">The customer id.</param>
		/// <param name="licenseTemplateId">The license template id.</param>
		/// <param name="properties">The properties.</param>
		/// <returns>The license xml from the api</returns>
        public string LicenseAdd(string customerId, string licenseTemplateId, Dictionary<string, string> properties)
		{
			// The properties dictionary is handed to the server as it is, and this wrapper does
			// not validate its keys.
			string xml = server.LicenseAdd(customerId, licenseTemplateId, properties);
			return HandleApiResponse(xml);
		}

		/// <summary>
		/// Licenses get by property.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="propertyValue">The property value.</param>
		/// <returns>The license xml from the api</returns>
		public string LicensesGetByProperty(string propertyName, string propertyValue)
		{
			string xml = server.LicensesGetByProperty(propertyName, propertyValue);
			return HandleApiResponse(xml);
		}

		/// <summary>
		/// Licenses the cancel subscription.
		/// </summary>
		/// <param name="serialNumber">The serial number.</param>
		/// <returns>The license xml from the api</returns>
		public string LicenseCancelSubscription(string serialNumber)
		{
			string xml = server.LicenseCancelSubscription(serialNumber);
			return HandleApiResponse(xml);
		}

		/// <summary>
		/// Licenses the activate subscription.
		/// </summary>
		/// <param name="serialNumber">The serial number.</param>
		/// <returns>The license xml from the api</returns>
		public string LicenseActivateSubscription(string serialNumber)
		{
			string xml = server.LicenseActivateSubscription(serialNumber);
			return HandleApiResponse(xml);
		}

		/// <summary>
		/// Customers the get by email.
		/// </summary>
		/// <param name="email">The email.</param>
		/// <returns>The license xml from the api</returns>
		public string CustomerGetByEmail(string email)
		{
			string xml = server.CustomerGetByEmail(email);
			return HandleApiResponse(xml);
		}

		/// <summary>
		/// Customers the get licenses by email.
		/// </summary>
		/// <param name="email">The email.</param>
		/// <returns>The license xml from the api</returns>
		public string CustomerGetLicensesByEmail(string email)
		{
			string xml = server.CustomerGetLicensesByEmail(email);
			return HandleApiResponse(xml);
		}

		/// <summary>
		/// Customers the get licenses by customer id.
		/// </summary>
		/// <param name="customerId">The customer id.</param>
		/// <returns>The license xml from the api</returns>
		public string CustomerGetLicensesByCustomerId(Guid customerId)
		{
			string xml = server.CustomerGetLicensesByCustomerId(customerId);
			return HandleApiResponse(xml);
		}

		/// <summary>
		/// Customers the get all.
		/// </summary>
		/// <returns>The license xml from the api</returns>
		public string CustomerGetAll()
		{
			string xml = server.CustomerGetAll();
			return HandleApiResponse(xml);
		}

		/// <summary>
		/// Customers the get by id.
		/// </summary>
		/// <param name="customerId">The customer id.</param>
		/// <returns>The license xml from the api</returns>
		public string CustomerGetById(Guid customerId)
		{
			string xml = server.CustomerGetById(customerId);
			return HandleApiResponse(xml);
		}

		/// <summary>
		/// Licenses the get.
		/// </summary>
		/// <param name="serialNumber">The serial number.</param>
		/// <returns>The license xml from the api</returns>
		public string LicenseGet(string serialNumber)
		{
			string xml = server.LicenseGet(serialNumber);
			return HandleApiResponse(xml);
		}

		/// <summary>
		/// Licenses the set property.
		/// </summary>
		/// <param name="serialNumber">The serial number.</param>
		/// <param name="name">The name.</param>
		/// <param name="val">The val.</param>
		/// <returns>The license xml from the api</returns>
		public string LicenseSetProperty(string serialNumber, string name, string val)
		{
			string xml = server.LicenseSetProperty(serialNumber, name, val);
			return HandleApiResponse(xml);
		}

		/// <summary>
		/// Customers the add.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="company">The company.</param>
		/// <param name="phone">The phone.</param>
		/// <param name="email">The email.</param>
		/// <param name="street1">The street1.</param>
		/// <param name="street2">The street2.</param>
		/// <param name="city">The city.</param>
		/// <param name="state">The state.</param>
		/// <param name="country">The country.</param>
		/// <param name="postalCode">The postal code.</param>
		/// <returns>The license xml from the api</returns>
		public string CustomerAdd(string name, string company, string phone, string email, string street1, string street2, string city, string state, string country, string postalCode)
		{
			// The ten string fields are passed by position in the server method's order. Swapping
			// two of them still compiles, so keep both lists in the same order.
			string xml = server.CustomerAdd(name, company, phone, email, street1, street2, city, state, country, postalCode);
			return HandleApiResponse(xml);
		}

		/// <summary>
		/// Handles the API response checking for errors and generating exceptions when there are error has been reported
		/// </summary>
		/// <param name="content">content of the xml</param>
		/// <returns>the api response</returns>
		private string HandleApiResponse(string content)
		{
			// This works the same way as ExtendedLicense.HandleApiResponse except that no
			// InvalidReason is recorded. The root must carry a "stat" attribute.
			string response = string.Empty;

			XmlDocument xml = new XmlDocument();

			try
			{
				xml.LoadXml(content);
			}
			catch (System.Exception ex)
			{
				throw new ExtendedLicenseException("The license response has an invalid format");
			}

			// verify status of the response
			if (xml.DocumentElement.Attributes["stat"].Value == "ok")
			{
				// The inner XML can hold several sibling elements, so it is not always a document
				// by itself. Callers that load it again need a single child.
				response = xml.DocumentElement.InnerXml;
			}
			else
			{
				// Error responses carry "msg" on their first child element, and it becomes the
				// exception message.
				string msg = xml.DocumentElement.ChildNodes[0].Attributes["msg"].Value;
				response = xml.DocumentElement.ChildNodes[0].Attributes["code"].Value;
				throw new ExtendedLicenseException(msg);
			}

			return response;
		}
	}
}
