using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Microsoft.Win32;

namespace RentaRo.HelpClasses
{
	public static class PoolFunctions
	{
		// The first address of a host, IPv4 unless fIPv6; throws when the host cannot be resolved.
		public static string CalcIP(string sHost, bool fIPv6)
		{
			AddressFamily family = fIPv6 ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork;
			IPAddress address = Dns.GetHostAddresses(sHost).FirstOrDefault(a => a.AddressFamily == family);
			if (address == null)
				throw new ArgumentException("no address for host " + sHost);
			return address.ToString();
		}

		// Windows keeps it in the registry; elsewhere the machine id stands for it.
		public static string GetWindowsProductID()
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
			{
				object value = key == null ? null : key.GetValue("ProductId");
				if (value != null)
					return value.ToString();
			}
			return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : string.Empty;
		}

		// "XX-XX-XX-XX-XX-XX" of the first working network adapter other than loopback.
		public static string GetMacAddress()
		{
			NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n =>
				n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
				n.GetPhysicalAddress().GetAddressBytes().Length == 6);
			return nic == null ? string.Empty : BitConverter.ToString(nic.GetPhysicalAddress().GetAddressBytes());
		}
	}
}
