using System;
using System.Text;
using System.Net;
using System.IO;

namespace TeltaTia.BusinessSolutions.LicenseManager.Protector
{
	/// <summary>
	/// Represents a LicenseServer object
	/// </summary>
	public class LicenseServer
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
		/// Initializes a new instance of the <see cref="LicenseServer"/> class.
		/// </summary>
		/// <param name="url">The URL.</param>
		/// <param name="proxy">The proxy.</param>
		public LicenseServer(string url, IWebProxy proxy)
		{
			apiUrl = url;
			this.proxy = proxy;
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
