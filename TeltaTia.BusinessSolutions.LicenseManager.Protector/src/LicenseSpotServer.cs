using System;
using System.Text;
using System.Net;
using System.IO;
using System.Collections.Generic;
using System.Configuration;
using System.Web;

namespace TeltaTia.BusinessSolutions.LicenseManager.Protector
{
	/// <summary>
	/// Represents a LicenseSpotServer object
	/// </summary>
	public class LicenseSpotServer
	{
		/// <summary>
		/// Contains the URL of the server
		/// </summary>
		private string apiUrl;
		/// <summary>
		/// Contains a optional web proxy object to use in the communications with the server
		/// </summary>
		private IWebProxy proxy;

		/// <summary>
		/// Contains the optional API key sent with every request
		/// </summary>
		private string apiKey;

		/// <summary>
		/// Initializes a new instance of the <see cref="LicenseSpotServer"/> class.
		/// </summary>
		/// <param name="url">The URL; when empty, the appSettings key LicenseSpotApiUrl of the calling program.</param>
		/// <param name="proxy">The proxy.</param>
		public LicenseSpotServer(string url, IWebProxy proxy)
		{
			apiUrl = string.IsNullOrEmpty(url) ? ConfigurationManager.AppSettings["LicenseSpotApiUrl"] : url;
			this.proxy = proxy;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LicenseSpotServer"/> class.
		/// </summary>
		/// <param name="url">The URL.</param>
		/// <param name="proxy">The proxy.</param>
		/// <param name="apiKey">The API key.</param>
		public LicenseSpotServer(string url, IWebProxy proxy, string apiKey)
			: this(url, proxy)
		{
			this.apiKey = apiKey;
		}

		/// <summary>
		/// Builds the request path of an API method from its argument names and values, URL-encoded,
		/// with the API key where one was given, and sends it
		/// </summary>
		private string Call(string method, params string[] namesAndValues)
		{
			StringBuilder path = new StringBuilder(method);
			for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
			{
				path.Append(i == 0 ? "?" : "&").Append(namesAndValues[i]).Append("=").Append(HttpUtility.UrlEncode(namesAndValues[i + 1] ?? string.Empty));
			}
			if (string.IsNullOrEmpty(apiKey) == false)
			{
				path.Append(namesAndValues.Length == 0 ? "?" : "&").Append("apikey=").Append(HttpUtility.UrlEncode(apiKey));
			}
			return SendApiRequest(path.ToString());
		}

		public string IsSubscriptionActive(string serialNumber) { return Call("license/issubscriptionactive", "serialnumber", serialNumber); }

		public string IsGenuine(string serialNumber, string hardwareId) { return Call("license/isgenuine", "serialnumber", serialNumber, "hardwareid", hardwareId); }

		public string Activate(string serialNumber, string hardwareId) { return Call("license/activate", "serialnumber", serialNumber, "hardwareid", hardwareId); }

		public string Deactivate(string serialNumber, string hardwareId) { return Call("license/deactivate", "serialnumber", serialNumber, "hardwareid", hardwareId); }

		public string HeartBeat(string serialNumber, string hardwareId) { return Call("license/heartbeat", "serialnumber", serialNumber, "hardwareid", hardwareId); }

		public string CheckIn(string serialNumber, string hardwareId) { return Call("license/checkin", "serialnumber", serialNumber, "hardwareid", hardwareId); }

		public string CheckOut(string serialNumber, string hardwareId, DateTime checkoutDate) { return Call("license/checkout", "serialnumber", serialNumber, "hardwareid", hardwareId, "date", checkoutDate.ToString("s")); }

		public string LicenseAdd(string customerId, string licenseTemplateId, Dictionary<string, string> properties)
		{
			List<string> args = new List<string> { "customerid", customerId, "templateid", licenseTemplateId };
			foreach (KeyValuePair<string, string> property in properties)
			{
				args.Add(property.Key);
				args.Add(property.Value);
			}
			return Call("license/add", args.ToArray());
		}

		public string LicensesGetByProperty(string propertyName, string propertyValue) { return Call("license/getbyproperty", "name", propertyName, "value", propertyValue); }

		public string LicenseCancelSubscription(string serialNumber) { return Call("license/cancelsubscription", "serialnumber", serialNumber); }

		public string LicenseActivateSubscription(string serialNumber) { return Call("license/activatesubscription", "serialnumber", serialNumber); }

		public string LicenseGet(string serialNumber) { return Call("license/get", "serialnumber", serialNumber); }

		public string LicenseSetProperty(string serialNumber, string name, string val) { return Call("license/setproperty", "serialnumber", serialNumber, "name", name, "value", val); }

		public string CustomerGetByEmail(string email) { return Call("customer/getbyemail", "email", email); }

		public string CustomerGetLicensesByEmail(string email) { return Call("customer/getlicensesbyemail", "email", email); }

		public string CustomerGetLicensesByCustomerId(Guid customerId) { return Call("customer/getlicenses", "customerid", customerId.ToString()); }

		public string CustomerGetAll() { return Call("customer/getall"); }

		public string CustomerGetById(Guid customerId) { return Call("customer/get", "customerid", customerId.ToString()); }

		public string CustomerAdd(string name, string company, string phone, string email, string street1, string street2, string city, string state, string country, string postalCode)
		{
			return Call("customer/add", "name", name, "company", company, "phone", phone, "email", email, "street1", street1, "street2", street2, "city", city, "state", state, "country", country, "postalcode", postalCode);
		}

		/// <summary>
		/// Sends an API XML request
		/// </summary>
		/// <param name="url">The URL to send to the API</param>
		/// <returns>The XML content of the request</returns>
		public string SendApiRequest(string url)
		{
			try
			{
				WebClient webClient = new WebClient();
				webClient.Proxy = this.proxy;
				return webClient.DownloadString(apiUrl + url);
			}
			catch (Exception ex)
			{
				throw new ExtendedLicenseException("The LicenseSpot server cannot be reach at this time");
			}
		}

        public string SendApiRequest2(string url)
        {
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] data = encoding.GetBytes(url);

            WebRequest request;

            request = WebRequest.Create(apiUrl + url);
			request.Method = "POST";
			
			request.ContentType = "application/x-www-form-urlencoded";
			request.Timeout = 180000;
			
			request.ContentLength = data.Length;
			
			if (this.proxy != null)
            {
                request.Proxy = this.proxy;
            }
            else
            {
                request.Proxy = null;
            }

            string tmpString = string.Empty;

            using (WebResponse response = request.GetResponse())
            {
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    tmpString = reader.ReadToEnd();
                    reader.Close();
                }
            }

            return tmpString;
        }
    }
}
