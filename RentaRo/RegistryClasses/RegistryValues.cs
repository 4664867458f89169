using System;
using System.Text;
using Microsoft.Win32;

namespace RentaRo.RegistryClasses
{
	public class RegistryValues : RegistryBase
	{
		public RegistryValues(string sSubKey) : base(sSubKey)
		{
		}

		// The plain DBConnectionString wins; else X-DBConnectionString holds it as Base64 of UTF-16LE.
		public string GetConnectionStringFromRegistry()
		{
			string sConnection = GPPS("DBConnectionString", "");
			if (sConnection.Length > 0)
				return sConnection;
			string sEncoded = GPPS("X-DBConnectionString", "");
			return sEncoded.Length == 0 ? "" : Encoding.Unicode.GetString(Convert.FromBase64String(sEncoded));
		}
	}
}
