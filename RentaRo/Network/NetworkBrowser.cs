using System;
using System.DirectoryServices;
using RentaRo.HelpClasses;

namespace RentaRo.Network
{
	public class NetworkBrowser
	{
		// The computers the Windows network announces, domain by domain; none where there is no
		// such network.
		public UniqueStringArray getNetworkComputers()
		{
			UniqueStringArray computers = new UniqueStringArray();
			try
			{
				using (DirectoryEntry network = new DirectoryEntry("WinNT:"))
					foreach (DirectoryEntry domain in network.Children)
						foreach (DirectoryEntry entry in domain.Children)
							if (entry.SchemaClassName == "Computer")
								computers.Add(entry.Name);
			}
			catch (Exception)
			{
			}
			return computers;
		}
	}
}
