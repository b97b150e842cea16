using System;
using System.Collections.Generic;
using System.Xml;
using System.Security.Cryptography.Xml;

using System.Net;
using System.IO;
using System.Security.Cryptography;

using System.Runtime.InteropServices;

using System.Web;

using Microsoft.Win32;

namespace TeltaTia.BusinessSolutions.LicenseManager.Protector
{
	/// <summary>
	/// Represents a license in XML
	/// </summary>
	public class ExtendedLicense
	{
		/// <summary>
		/// Contains the serial number of the license
		/// </summary>
		private string serialNumber;
		/// <summary>
		/// Contains the License properties
		/// </summary>
		private List<Property> properties;
		/// <summary>
		/// Contains the License limits
		/// </summary>
		private List<Limit> limits;
		/// <summary>
		/// Contains the RSA Public key
		/// </summary>
		private string publicKey;
		/// <summary>
		/// Contains the value of the parsed XML license
		/// </summary>
		private XmlDocument licenseContent;

		/// <summary>
		/// Contains the embedded type
		/// </summary>
		private Type licensedType;

		/// <summary>
		/// Contains the invalidation reason for license
		/// </summary>
		private string invalidReason;
	
		/// <summary>
		/// Contains an optional object instance that is validated against Runtime licenses
		/// </summary>
		private Object instanceObject;

		/// <summary>
		/// Contains the proxy server to use when contacting the API
		/// </summary>
		private IWebProxy proxy;

		/// <summary>
		/// Contains the API URL used
		/// </summary>
		private string apiUrl;

		/// <summary>
		/// Contains the license creation date when it was loaded
		/// </summary>
		private DateTime createdDate;

		/// <summary>
		/// Contains the license file
		/// </summary>
		private LicenseFile licenseFile;

		/// <summary>
		/// Gets the license file
		/// </summary>
		public LicenseFile LicenseFile
		{
			get { return licenseFile; }
		}

		/// <summary>
		/// Gets the license creation date
		/// </summary>
		public DateTime CreatedDate
		{
			get { return createdDate; }
		}

		/// <summary>
		/// Gets or sets the API URL used (for debugging)
		/// </summary>
		public string ApiUrl
		{
			get { return apiUrl; }
			set { apiUrl = value; }
		}

		/// <summary>
		/// Gets or sets the IWebProxy used for Web Requests (may be null)
		/// </summary>
		public IWebProxy Proxy
		{
			get { return proxy; }
			set { proxy = value; }
		}

		/// <summary>
		/// Gets the runtime validation object instance
		/// </summary>
		public Object InstanceObject
		{
			get { return instanceObject; }
		}

		/// <summary>
		/// Gets the invalid reason value (it may not be an error)
		/// </summary>
		public string InvalidReason
		{
			get { return invalidReason; }
			set { invalidReason = value; }
		}

		/// <summary>
		/// Gets the embedded type in the assembly
		/// </summary>
		public Type LicensedType
		{
			get { return licensedType; }
		}

		/// <summary>
		/// Gets or sets the RSA public key
		/// </summary>
		public string PublicKey
		{
			get { return publicKey; }
			set { publicKey = value; }
		}

		/// <summary>
		/// Gets the Limits of the License
		/// </summary>
		public List<Limit> Limits
		{
			get { return limits; }
		}

		/// <summary>
		/// Gets a list of custom license properties
		/// </summary>
		public List<Property> Properties
		{
			get { return properties; }
		}

		/// <summary>
		/// Gets the Serial Number
		/// </summary>
		public string SerialNumber
		{
			get { return serialNumber; }
		}

		/// <summary>
		/// Gets the activiation status of the Activation License (if available and a license was loaded).
		/// </summary>
		/// <value><c>true</c> if this instance is activated; otherwise, <c>false</c>.</value>
		public bool IsActivated
		{
			get
			{
				// The cast cannot fail for a loaded license, because LoadLimits only builds a
				// limit named "Activation" as a LimitActivation. GetLimit matches that name
				// without regard to case.
				LimitActivation limit = (LimitActivation)GetLimit("Activation");
				if (limit == null) { return false; }
				return limit.IsActivated;
			}
		}

		/// <summary>
		/// Gets the subscription activity status of the Subscription License (if available and a license was loaded)
		/// </summary>
		public bool IsSubscriptionActive
		{
			get
			{
				// Nothing is cached here. Each read of this property makes a new call to the
				// license server.
				LicenseSpotServer server = new LicenseSpotServer(this.ApiUrl, this.Proxy);
				string xml = server.IsSubscriptionActive(serialNumber);
				// A status other than "ok" makes HandleApiResponse throw ExtendedLicenseException,
				// so this property throws in that case instead of returning false.
				xml = HandleApiResponse(xml);
				XmlDocument content = new XmlDocument();
				content.LoadXml(xml);

				// The inner XML is loaded again as a document, so the response must hold exactly
				// one child element. Its first child's text must read "true" or "false" in any
				// letter case, or bool.Parse throws.
				return bool.Parse(content.DocumentElement.ChildNodes[0].InnerText);
			}
		}

		/// <summary>
		/// Determines whether the license is of the Subscription type
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is a subscription; otherwise, <c>false</c>.
		/// </value>
		public bool IsSubscription
		{
			get
			{
				return (GetLimit("Subscription") != null);
			}
		}

		/// <summary>
		/// Determines whether the license is of the Activation type
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is an activation license; otherwise, <c>false</c>.
		/// </value>
		public bool IsActivation
		{
			get
			{
				return (GetLimit("Activation") != null);
			}
		}

		/// <summary>
		/// Determines whether the license is of the Trial type
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is a trial; otherwise, <c>false</c>.
		/// </value>
		public bool IsTrial
		{
			get
			{
				return (GetLimit("Trial") != null);
			}
		}

		/// <summary>
		/// Determines whether the license is of the Beta type
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is a beta; otherwise, <c>false</c>.
		/// </value>
		public bool IsBeta
		{
			get
			{
				return (GetLimit("Beta") != null);
			}
		}

		/// <summary>
		/// Determines whether the license is empty.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				// The license counts as empty when no SerialNumber element was loaded or it had no
				// text. Validate then fails before it checks any signature.
				return (string.IsNullOrEmpty(SerialNumber));
			}
		}

		/// <summary>
		/// Determines whether the component is running in a IIS web server
		/// </summary>
		private bool iisIsAvailable;

		/// <summary>
		/// Determines whether the component is running in a IIS web server
		/// </summary>
		internal bool IisIsAvailable
		{
			get
			{
				return iisIsAvailable;
			}
		}

		/// <summary>
		/// Determines whether the component is running in a SharePoint Web App
		/// </summary>
		private bool sharepointIsAvailable;

		/// <summary>
		/// Determines whether the component is running in a SharePoint Web App
		/// </summary>
		internal bool SharePointIsAvailable
		{
			get
			{
				return sharepointIsAvailable;
			}
		}

		/// <summary>
		/// Determines whether the component is running in a web request
		/// </summary>
		internal bool IsWebRequest
		{
			get
			{
				// IisIsAvailable is set once, in the constructor. If no HttpContext existed at
				// that time, this returns false even when called later during a request.
				if (IisIsAvailable == false) return false;
				return (System.Web.HttpContext.Current != null);
			}
		}
		
		/// <summary>
		/// Checks the registry for the SharePoint Server ID which is used for generating the HardwareId when SharePoint is available
		/// </summary>
		private void CheckIfSharePointIsAvailable()
		{
			sharepointIsAvailable = false;

			try
            {
                RegistryKey registryKey;

                // Returning here leaves sharepointIsAvailable false. GetHardwareId then takes its
                // web-request branch and yields an empty id.
                if (IsWebRequest) //não tem como pegar serverid em web request, impossível este componente mesmo rodando com sharepoint ser utilizado na web...
                {
                    return;
                }

                // 12.0 = SharePoint 2007, 14.0 = SharePoint 2010
                registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Shared Tools\Web Server Extensions\12.0");
                
                // The 12.0 key is tried first, so when both keys exist the ServerId comes from
                // 12.0.
                if (registryKey == null)
                {
                    registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Shared Tools\Web Server Extensions\14.0");
                }


                if (registryKey != null)
                {
                    // A key without a ServerId value makes ToString throw, and that exception
                    // leaves the constructor.
                    sharepointServerId = registryKey.GetValue("ServerId").ToString();
                    sharepointIsAvailable = true;
                }
			}
			catch (Exception ex)
			{
				throw ex;
			}
            
		}

		/// <summary>
		/// Checks to see if the class I loaded inside a web application
		/// </summary>
		private void CheckIfIISIsAvailable()
		{
			// Only HttpContext.Current is consulted. Any exception while reading it leaves the
			// flag false.
			iisIsAvailable = false;
			// Check to see if we are in an IIS application
			try
			{
				try {
					if (HttpContext.Current != null) { iisIsAvailable = true; return; }
				} catch (Exception) {
				}
			}
			catch
			{
			}
		}
	

		/// <summary>
		/// Initializes a new instance of the <see cref="ExtendedLicense "/> class.
		/// </summary>
		public ExtendedLicense()
		{
			// Keep the IIS check before the SharePoint check, because the SharePoint check reads
			// IsWebRequest, which depends on the IIS flag.
			properties = new List<Property>();
			limits = new List<Limit>();
			this.proxy = null;

			// Check for IISServer
			this.CheckIfIISIsAvailable();
			// Check for SharePointServer
			this.CheckIfSharePointIsAvailable();
		}

		/// <summary>
		/// Handles the API server response
		/// </summary>
		/// <param name="content"></param>
		/// <returns>The API response InnerXml</returns>
		private string HandleApiResponse(string content)
		{
			// The response must be a root element with a "stat" attribute. On "ok" the root's
			// inner XML is returned. Any other value reads "msg" from the first child, stores it
			// in InvalidReason and throws it.
			string response = string.Empty;

			XmlDocument xml = new XmlDocument();
			
			try
			{
				xml.LoadXml(content);
			}
			catch (System.Exception ex)
			{
				// InvalidReason is set before the throw so callers that catch the exception can
				// still read why it failed.
				this.InvalidReason = "The license response has an invalid format";
				throw new ExtendedLicenseException(this.InvalidReason);
			}

			// verify status of the response
			if (xml.DocumentElement.Attributes["stat"].Value == "ok")
			{
				response = xml.DocumentElement.InnerXml;
			}
			else
			{
				string msg = xml.DocumentElement.ChildNodes[0].Attributes["msg"].Value;
				this.InvalidReason = msg;
				response = xml.DocumentElement.ChildNodes[0].Attributes["code"].Value;
				throw new ExtendedLicenseException(this.InvalidReason);
			}

			return response;
		}

		/// <summary>
		/// Contains the unique identifier for the machine (based on CPU and Volumen Serial number)
		/// </summary>
		/// <returns>A string encoded machine ID</returns>
		internal string GetHardwareId()
		{
			// The SharePoint ServerId takes precedence; otherwise MachineProfile supplies the id
			// outside a web request. In a web request without SharePoint the id stays empty, and
			// that empty string is what gets sent to the server.
			string id = string.Empty;

			if (this.SharePointIsAvailable == true)
			{
				id = this.sharepointServerId;
			}
			else 
			{
				if (this.IsWebRequest == false)
				{
					id = MachineProfile.GetHardwareId();                    
				}
			}
	
			return id;
		}

		/// <summary>
		/// Activates the instance using the license serial number.
		/// </summary>
		public string Activate()
		{
			// This uses the loaded serial number, which is null when no license has been loaded.
			return this.Activate(this.SerialNumber);
		}

		/// <summary>
		/// Activates the instance with the specified serial number.
		/// </summary>
		/// <param name="serialNumber">The serial number.</param>
		public string Activate(string serialNumber)
		{
			// The return value is the inner XML of an "ok" response; server errors surface as
			// ExtendedLicenseException.
			LicenseSpotServer server = new LicenseSpotServer(this.ApiUrl, this.Proxy);
			string hardwareId = this.GetHardwareId();
			string xml = server.Activate(serialNumber, hardwareId);
			xml = HandleApiResponse(xml);
			return xml;
		}

		/// <summary>
		/// Heart-beats the instance.
		/// </summary>
		public string HeartBeat()
		{
			LicenseSpotServer server = new LicenseSpotServer(this.ApiUrl, this.Proxy);
			string hardwareId = this.GetHardwareId();
			string xml = server.HeartBeat(serialNumber, hardwareId);
			xml = HandleApiResponse(xml);
			return xml;
		}

		/// <summary>
		/// Checks-in the instance.
		/// </summary>
		public string CheckIn()
		{
			LicenseSpotServer server = new LicenseSpotServer(this.ApiUrl, this.Proxy);
			string hardwareId = this.GetHardwareId();
			string xml = server.CheckIn(serialNumber, hardwareId);
			xml = HandleApiResponse(xml);
			return xml;
		}

		/// <summary>
		/// Checks-out the instance.
		/// </summary>
		public string CheckOut()
		{
			// When no date is given, the checkout is stamped with Utility.LocalNow.
			return this.CheckOut(Utility.LocalNow);
		}

		/// <summary>
		/// Checks-out the instance.
		/// </summary>
		public string CheckOut(DateTime checkoutDate)
		{
			LicenseSpotServer server = new LicenseSpotServer(this.ApiUrl, this.Proxy);
			string hardwareId = this.GetHardwareId();
			string xml = server.CheckOut(serialNumber, hardwareId, checkoutDate);
			xml = HandleApiResponse(xml);
			return xml;
		}

		/// <summary>
		/// Method that validate the local license. It can be used with any license type
		/// Trial, Beta, Expiration, DateTime, Conditional functions.
		/// </summary>
		/// <returns></returns>
		public bool Validate()
		{
			// Steps run in this order: empty check, storage set-up, signature check, then each
			// limit in file order. The first failing limit stops the loop. The validation date is
			// saved only when every step passes.
			bool validation;

			// checks if there is a license
			if (IsEmpty == true)
			{
				invalidReason = "No license was found";
				return false;
			}

			// do some stateful license initialization
			InitializeStorage();

			// Storage is set up before the signature check. A license with a Time limit therefore
			// records its first use even if its signature then fails.
			validation = VerifyXmlDocument(this.licenseContent);
			if (validation == true)
			{
				//run validation for each limit
				foreach (Limit limit in this.Limits)
				{
					// Type and instance come from SetTypeAndInstance, and both are null if it was
					// never called.
					validation = limit.Validate(this.LicensedType, this.InstanceObject);
					if (validation == false) { break; }
				}
			}
		
			if (validation == true)
			{
				// cache last validation date
				this.SaveLastValidationDate();
			}

			return validation;
		}

		/// <summary>
		/// Saves the LicenseState object with the last validation date and DST flag
		/// </summary>
		private void SaveLastValidationDate()
		{
			// Only licenses with a Time limit keep state. The state is read again from
			// SecureStorage, which InitializeStorage filled earlier in Validate.
			if (this.UseSecureStorage == true)
			{
				LicenseState state = LicenseState;
				state.LastValidation = Utility.LocalNow;
				state.IsDaylightSavingsTime = TimeZoneInfo.Local.IsDaylightSavingTime(Utility.LocalNow);

				SecureStorage storage = new SecureStorage();
				storage.SaveState(state);
			}
		}

		/// <summary>
		/// Determines whether this license is of a type that requires secure storage
		/// </summary>
		/// <returns>true if secure storage is needed; otherwise false</returns>
		private bool CheckForSecureStorage()
		{
			// This compares the limit name exactly and with case, unlike GetLimit, so only "Time"
			// turns on secure storage.
			bool result = false;

			foreach (Limit limit in this.Limits)
			{
				if (limit.Name == "Time")
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Gets the secure license storage or returns null if there is none
		/// </summary>
		internal LicenseState LicenseState
		{
			get
			{
				// Each read builds a new SecureStorage and reloads the state. Changes made to the
				// returned object persist only through SaveState.
				SecureStorage storage = new SecureStorage();
				return storage.GetState();
			}
		}

		/// <summary>
		/// Makes some stateful changes to the license status
		/// </summary>
		private void InitializeStorage()
		{
			if (this.UseSecureStorage == true)
			{
				// Existing state is left as it is here, so FirstUse and Uses keep the values from
				// the first validation.
				if (this.LicenseState == null)
				{
					LicenseState newState = new LicenseState();
					newState.FirstUse = Utility.LocalNow;
					newState.Uses = 1;
					newState.LastValidation = Utility.LocalNow;
					newState.IsDaylightSavingsTime = TimeZoneInfo.Local.IsDaylightSavingTime(Utility.LocalNow);

					SecureStorage storage = new SecureStorage();
					storage.SaveState(newState);
				}
			}
		}

		/// <summary>
		/// Sets the type and instance values of the class
		/// </summary>
		/// <param name="type"></param>
		/// <param name="instance"></param>
		internal void SetTypeAndInstance(Type type, object instance)
		{
			this.licensedType = type;
			this.instanceObject = instance;
		}

		/// <summary>
		/// Verifies the XML document
		/// </summary>
		/// <param name="doc">The XML document to verify</param>
		/// <returns>true if is a valid document; otherwise false</returns>
		private bool VerifyXmlDocument(XmlDocument doc)
		{
			return this.VerifyXmlDocument(doc, null);
		}

		/// <summary>
		/// Verifies the XML document
		/// </summary>
		/// <param name="doc">The XML document to verify</param>
		/// <param name="publicKey">The RSA public key to be used</param>
		/// <returns>true if is a valid document; otherwise false</returns>
		private bool VerifyXmlDocument(XmlDocument doc, string publicKey)
		{
			bool result = false;
			RSA key = RSA.Create();

			// An explicit key takes precedence. A null or empty key falls back to PublicKey, which
			// GetLicense fills from the embedded runtime.lic resource.
			if (string.IsNullOrEmpty(publicKey)) { publicKey = this.PublicKey; }

			if (string.IsNullOrEmpty(publicKey) == false)
			{
				
				// This call sits outside the try, so a malformed key string throws to the caller
				// instead of returning false.
				key.FromXmlString(publicKey);
				// Exceptions raised while checking the signature give false and leave
				// invalidReason unchanged.
				try
				{
					if (VerifyXmlDocument(key, doc) == true)
					{
						result = true;
					}
					else
					{
						invalidReason = "The signature is invalid";
					}
				}
				catch
				{

				}
			}
			else
			{
				invalidReason = "The public key is invalid";
			}

			return result;
		}

		/// <summary>
		/// Verifies the XML document
		/// </summary>
		/// <param name="key">The RSA key to use for the verification pass</param>
		/// <param name="doc">The XML document to verify</param>
		/// <returns>true if is a valid document; otherwise false</returns>
		private bool VerifyXmlDocument(RSA key, XmlDocument doc)
		{
			SignedXml signedXml = new SignedXml(doc);

			// Find signature node and create signed xml object.
			try
			{
				// Only the first element named Signature anywhere in the document is checked. A
				// document without one returns false.
				XmlNode signature = doc.GetElementsByTagName("Signature")[0];
				signedXml.LoadXml((XmlElement)signature);
			}
			catch (Exception)
			{
				return false;
			}


			// Check the signature and return the result.
			return signedXml.CheckSignature(key);
		}


		/// <summary>
		/// Sets the ExtendedLicense object from an XML String
		/// </summary>
		/// <param name="xml">The XML content of a license</param>
		public void FromXmlString(string xml)
		{
			// XML parse errors propagate. The result of LoadFromXml is not checked here, so a bad
			// CreatedDate leaves properties and limits from any earlier load in place.
			XmlDocument doc = new XmlDocument();

			doc.LoadXml(xml);
			this.licenseContent = doc;
			this.LoadFromXml(doc.DocumentElement);
		}

		/// <summary>
		/// Sets the License file
		/// </summary>
		internal void FromLicenseFile(LicenseFile file)
		{
			this.licenseFile = file;
			// The file's XML is serialized and parsed again, so this object holds its own
			// XmlDocument, separate from the LicenseFile's.
			this.FromXmlString(file.LicenseContent.OuterXml);
		}

		/// <summary>
		/// Gets a property from the property list provided the name
		/// </summary>
		/// <param name="name">Name of the property</param>
		/// <returns>A string value for the property</returns>
		public string GetProperty(string name)
		{
			foreach (Property prop in this.properties)
			{
				// Names match without regard to case, using the current culture. With duplicate
				// names the first match wins; a missing name gives null.
				if (prop.Name.ToLower() == name.ToLower())
				{
					return prop.Value;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the Trial Limit in case the license is a standard trial license
		/// </summary>
		/// <returns>A Trial Limit if the license is a trial; otherwise null</returns>
		public LimitTrial GetTrialLimit()
		{
			return (LimitTrial)GetLimit("Trial");
		}
		
		/// <summary>
		/// Gets a limit from the list of limits provided the name
		/// </summary>
		/// <param name="name">name of the limit to get</param>
		/// <returns>The limit requested or null if it doesn't exists</returns>
		private Limit GetLimit(string name)
		{
			// Matching is case-insensitive and the first match wins, so IsTrial and similar checks
			// accept a limit named in any case.
			foreach (Limit limit in this.limits)
			{
				if (limit.Name.ToLower() == name.ToLower())
				{
					return limit;
				}
			}
			return null;
		}

		/// <summary>
		/// Contains the SharePoint server id used as hardware id when SharePoint is available
		/// </summary>
		private string sharepointServerId;

		/// <summary>
		/// Contains the state of the license (for store in file or database. without changing the license signature)
		/// </summary>
		private LicenseState licenseState;

		[DllImport("kernel32.dll", EntryPoint = "LoadLibraryExW", SetLastError = true)]
		private static extern IntPtr LoadLibraryExW([MarshalAs(UnmanagedType.LPWStr)] string filename, IntPtr hFile, uint flags);

		[DllImport("kernel32.dll", EntryPoint = "FreeLibrary", SetLastError = true)]
		private static extern int FreeLibrary(IntPtr hModule);

		/// <summary>
		/// Loads this object from an XML node
		/// </summary>
		/// <param name="node">The XML node that represent the ExtendedLicense object</param>
		/// <returns>true if the XML node was correctly loaded; otherwise false</returns>
		private bool LoadFromXml(XmlNode node)
		{
			try
			{
				// SerialNumber and CreatedDate are both optional. CreatedDate is parsed with the
				// current culture; if parsing fails, the method returns false and skips properties
				// and limits.
				if (node["SerialNumber"] != null) { this.serialNumber = node["SerialNumber"].InnerText; }
				if (node["CreatedDate"] != null) { this.createdDate = DateTime.Parse(node["CreatedDate"].InnerText); }
			}
			catch
			{
				return false;
			}

			// A Limits element is expected, because LoadLimits walks its children directly.
			LoadProperties(node);
			LoadLimits(node["Limits"]);

			return true;
		}
		
		/// <summary>
		/// Loads this the limits associated with this object from an XML node
		/// </summary>
		/// <param name="node">The XML node that represent the ExtendedLicense Limit list</param>
		private void LoadLimits(XmlNode node)
		{
			// Clearing first makes a reload replace the earlier limits instead of adding to them.
			this.limits.Clear();

			// Each child needs a "type" attribute. Unknown types are skipped. Every limit is named
			// after its type, which is the name GetLimit and the Is* properties look for.
			foreach (XmlNode limitNode in node.ChildNodes)
			{
				if (limitNode.Attributes["type"].Value == "Trial")
				{
					LimitTrial limit = new LimitTrial(this, "Trial");
					limit.LoadFromXml(limitNode);
					this.limits.Add(limit);
				}
				else if (limitNode.Attributes["type"].Value == "Beta")
				{
					LimitBeta limit = new LimitBeta(this, "Beta");
					limit.LoadFromXml(limitNode);
					this.limits.Add(limit);
				}
				else if (limitNode.Attributes["type"].Value == "Activation")
				{
					LimitActivation limit = new LimitActivation(this, "Activation");
					limit.LoadFromXml(limitNode);
					this.limits.Add(limit);
				}
				else if (limitNode.Attributes["type"].Value == "Subscription")
				{
					LimitSubscription limit = new LimitSubscription(this, "Subscription");
					limit.LoadFromXml(limitNode);
					this.limits.Add(limit);
				}
				else if (limitNode.Attributes["type"].Value == "Time")
				{
					LimitTime limit = new LimitTime(this, "Time");
					limit.LoadFromXml(limitNode);
					this.limits.Add(limit);
				}
			}
		}

		/// <summary>
		/// Checks if the Subscription is active by calling the license server. Does not validate using public key.
		/// </summary>
		/// <param name="serialNumber">The serial number of the subscription</param>
		/// <returns>True if the subscription is active; otherwise false</returns>
		public bool IsSubscriptionActiveSerial(string serialNumber)
		{
			return IsSubscriptionActiveSerial(serialNumber, false, null);
		}

		/// <summary>
		/// Checks if the Subscription is active by calling the license server
		/// </summary>
		/// <param name="serialNumber">The serial number of the subscription</param>
		/// <param name="validate">true if the XML response should be validate agains the RSA public key; otherwise false</param>
		/// <param name="publicKey">The RSA public key or null if there is no public key. If publicKey is null, the component tries to retrieve the embedded resource.</param>
		/// <returns>True if the subscription is active; otherwise false</returns>
		public bool IsSubscriptionActiveSerial(string serialNumber, bool validate, string publicKey)
		{
			bool result = false;
			LicenseSpotServer server = new LicenseSpotServer(this.ApiUrl, this.Proxy);
			string xml = server.IsSubscriptionActive(serialNumber);
			xml = HandleApiResponse(xml);
			XmlDocument content = new XmlDocument();

			content.LoadXml(xml);

	
				// With validation on, the flag is read only when the response's signature checks
				// out. A failed check returns false without reading it.
				if (validate == true)
				{
					result = VerifyXmlDocument(content, publicKey);
				}
				
			if (validate == false || result == true)
			{
				result = bool.Parse(content.DocumentElement.ChildNodes[0].InnerText);
			}

			return result;
		}

		/// <summary>
		/// Checks if the serial number is valid by calling the license server. Does not validate using public key.
		/// </summary>
		/// <returns>True if the serial number is valid; otherwise false</returns>
		public bool IsGenuine()
		{
			return this.IsGenuine(false, null);
		}

		/// <summary>
		/// Deactivates a license. 
		/// </summary>
		/// <returns>True if the license was deactivated successfully; otherwise false</returns>
		public bool Deactivate()
		{
			bool result = false;
			LicenseSpotServer server = new LicenseSpotServer(this.ApiUrl, this.Proxy);
			string hardwareId = GetHardwareId();
			// A hardware id stored in an Activation limit replaces the local id, so deactivation
			// targets the machine recorded at activation. If there are several, the last one wins.
			foreach (Limit limit in this.Limits)
			{
				if (limit is LimitActivation)
				{
					LimitActivation activation = (LimitActivation)limit;
					hardwareId = activation.HardwareId;
				}
			}

			
			string xml = server.Deactivate(serialNumber, hardwareId);
			xml = HandleApiResponse(xml);
			XmlDocument content = new XmlDocument();

			content.LoadXml(xml);

			result = bool.Parse(content.DocumentElement.ChildNodes[0].InnerText);

			return !result;
		}

		/// <summary>
		/// Checks if the serial number is valid by calling the license server. Public Key validation can be turned on and off on the
		/// validate parameter.
		/// </summary>
		/// <param name="validate">true if the XML response should be validate agains the RSA public key; otherwise false</param>
		/// <param name="publicKey">The RSA public key or null if there is no public key.</param>
		/// <returns>True if the serial number is valid; otherwise false</returns>
		public bool IsGenuine(bool validate, string publicKey)
		{
			bool result = false;
			LicenseSpotServer server = new LicenseSpotServer(this.ApiUrl, this.Proxy);
			string hardwareId = GetHardwareId();
			// The local hardware id is sent with the serial number, so the same serial number can
			// get a different answer on another machine.
			string xml = server.IsGenuine(serialNumber, hardwareId);
			xml = HandleApiResponse(xml);
			XmlDocument content = new XmlDocument();
			
			content.LoadXml(xml);

			if (validate == true)
			{
				result = VerifyXmlDocument(content, publicKey);
			}

			if (validate == false || result == true)
			{
				result = bool.Parse(content.DocumentElement.ChildNodes[0].InnerText);
			}

			return result;
		}

		/// <summary>
		/// Loads the license properties
		/// </summary>
		/// <param name="node">The parent node that contains the properties </param>
		private void LoadProperties(XmlNode node)
		{
			this.properties.Clear();

			List<string> particularNames = new List<string>();
			particularNames.AddRange(new string[] { "SerialNumber", "Limits" });

			// Every direct child except SerialNumber and Limits becomes a property, CreatedDate
			// included. The name check here is case-sensitive.
			foreach (XmlNode property in node.ChildNodes)
			{
				if (particularNames.Contains(property.Name) == false)
				{
					Property propertyObj = new Property(property.Name, property.InnerText);
					properties.Add(propertyObj);
				}
			}
		}

		/// <summary>
		/// Determines whether the license requires secure storage
		/// </summary>
		internal bool UseSecureStorage
		{
			get {
				
				// This is worked out again from Limits on every read, so it tracks the most recent
				// load.
				return this.CheckForSecureStorage();
			}
		}

		/// <summary>
		/// Gets the alphanumeric hardware id
		/// </summary>
		public string HardwareID
		{
			get
			{
				return this.GetHardwareId();
			}
		}
	}
}
