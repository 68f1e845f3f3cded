// Stand-in for the licence-server client. There is no licence server here: every request is refused,
// and no key is ever stored.
using System;

namespace LicenseKeyManagement
{
	public class LicenseKeyException : Exception
	{
		public LicenseKeyException(string message) : base(message)
		{
		} // LicenseKeyException
	} // LicenseKeyException

	public class LicenseKey
	{
		public DateTime ExpirationDate { get; private set; }
	} // LicenseKey

	public static class LicenseKeyEngine
	{
		/// <summary>
		/// The stored licence key; null, since none is ever stored.
		/// </summary>
		public static LicenseKey StoredLicenseKey => null;

		public static string DownloadLicenseKey(string product, string customerID)
		{
			throw new LicenseKeyException("The license server refused to issue a license key for product \"" + product + "\" and customer ID \"" + customerID + "\".");
		} // DownloadLicenseKey

		public static void StoreLicenseKey(string product, string customerID, string licenseKey)
		{
			throw new LicenseKeyException("The license key could not be verified by the license server.");
		} // StoreLicenseKey
	} // LicenseKeyEngine
} // LicenseKeyManagement
