/*
 * Unit tests for shared helpers: string encryption, '¶'-separated extended profile names, a string
 * list without duplicates that has set operators, reading values from the registry, and logging
 * filtered by a mask. The registry and log tests each create their own GUID-named key or file and
 * remove it in finally, so a rerun starts clean.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;
using RentaRo.Crypto;
using RentaRo.HelpClasses;
using RentaRo.Logging;
using RentaRo.RegistryClasses;
using Xunit;

public class CryptographyTests
{
	[Fact]
	public void RoundTripWrongPasswordAndPassThrough()
	{
		// Text encrypted with Rijndael must come back unchanged when decrypted with SYMMETRIC.
		string sCipher = Cryptography.Encrypt("STATION-01", "secret", Cryptography.Method.Rijndael);
		Assert.NotEqual("STATION-01", sCipher);
		Assert.Equal("STATION-01", Cryptography.Decrypt(sCipher, "secret", Cryptography.Method.SYMMETRIC));
		string[] texts = Cryptography.Encrypt(new[] { "a", "ä¶b" }, "secret", Cryptography.Method.Secure);
		// Method 1 must decrypt what Secure encrypted; the array overload keeps order, non-ASCII
		// text and '¶'.
		Assert.Equal(new[] { "a", "ä¶b" }, Cryptography.Decrypt(texts, "secret", (Cryptography.Method)1));
		// With a wrong password, Decrypt throws CryptographicException.
		Assert.Throws<CryptographicException>(() => Cryptography.Decrypt(sCipher, "other", Cryptography.Method.Secure));
		Assert.Equal("plain", Cryptography.Encrypt("plain", "secret", Cryptography.Method.NoSecure));
		Assert.Equal("plain", Cryptography.Decrypt("plain", "secret", (Cryptography.Method)0));
	}
}

public class ExtProfileNameTests
{
	[Fact]
	public void ParseAndBuild()
	{
		// Three fields, name, type and version, make a sub-profile.
		ExtProfileName sub = new ExtProfileName("20_0¶LIC¶101");
		Assert.Equal(ExtProfileName.BASETYPE.SUBPROFILE, sub.BaseType);
		Assert.Equal("20_0", sub.Name);
		Assert.Equal("LIC", sub.Type);
		Assert.Equal(101, sub.Version_);
		// Two fields, name and version, make a profile with an empty type.
		ExtProfileName profile = new ExtProfileName("Orders¶3");
		Assert.Equal(ExtProfileName.BASETYPE.DPUPROFILE, profile.BaseType);
		Assert.Equal("", profile.Type);
		Assert.Equal(3, profile.Version_);
		// A fourth field is a sequence number and makes a group; ExtName gives back the same text.
		ExtProfileName group = new ExtProfileName("20_0¶LIC¶101¶2");
		Assert.Equal(ExtProfileName.BASETYPE.GROUP, group.BaseType);
		Assert.Equal(2, group.Sequence_);
		Assert.Equal("20_0¶LIC¶101¶2", group.ExtName);
		// A name without version is refused with ArgumentException.
		Assert.Throws<ArgumentException>(() => new ExtProfileName("Orders"));

		Assert.Equal("Orders¶3", new ExtProfileName("Orders", "3").ExtName);
		// The parts are set as strings, and Build joins them for the chosen base type.
		ExtProfileName built = new ExtProfileName();
		built.Name = "20_0";
		built.Type = "LIC";
		built.Version = "101";
		built.Build(ExtProfileName.BASETYPE.SUBPROFILE);
		Assert.Equal("20_0¶LIC¶101", built.ExtName);
	}
}

public class UniqueStringArrayTests
{
	[Fact]
	public void SetOperationsAndEquality()
	{
		// The duplicate 'B' is dropped and first-seen order is kept.
		UniqueStringArray a = new UniqueStringArray(new[] { "A", "B", "C", "B" });
		Assert.Equal(new[] { "A", "B", "C" }, a.ToStringArray());
		// 'd' added with UpperOnly is stored as 'D', so adding 'D' again is a duplicate and the
		// count stays 4.
		a.Add("d", UniqueStringArray.ConvertEnum.UpperOnly);
		a.Add("D");
		Assert.Equal(4, a.Count);
		UniqueStringArray b = new UniqueStringArray(new[] { "B", "E" });
		// Minus removes B; E, which a does not contain, is ignored.
		Assert.Equal(new[] { "A", "C", "D" }, (a - b).ToStringArray());
		// Plus appends E once, and B stays single.
		Assert.Equal(new[] { "A", "B", "C", "D", "E" }, (a + b).ToStringArray());
		// Equals ignores order but needs the same members and the same count.
		Assert.True(UniqueStringArray.Equals(new UniqueStringArray(new[] { "X", "Y" }), new UniqueStringArray(new[] { "Y", "X" })));
		Assert.False(UniqueStringArray.Equals(new UniqueStringArray(new[] { "X", "Y" }), new UniqueStringArray(new[] { "X" })));
		Assert.False(UniqueStringArray.Equals(new UniqueStringArray(new[] { "X", "Y" }), new UniqueStringArray(new[] { "X", "Z" })));
	}
}

public class RegistryTests
{
	[Fact]
	public void ConnectionStringPlainOrEncodedAndDefaults()
	{
		string sSubKey = @"Software\DalroLor\RentaRoTests" + Guid.NewGuid().ToString("N");
		try
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(sSubKey))
			{
				// The X- value holds Base64 of the UTF-16 bytes of the connection string;
				// GetConnectionStringFromRegistry decodes it.
				key.SetValue("X-DBConnectionString", Convert.ToBase64String(Encoding.Unicode.GetBytes("Data Source=enc.db")));
				key.SetValue("TimeOut", 42);
				key.SetValue("Flag", "true");
			}
			RegistryValues values = new RegistryValues(sSubKey + "\\");
			values.Open(RegistryBase.OPEN_MODE.READ);
			Assert.Equal("Data Source=enc.db", values.GetConnectionStringFromRegistry());
			// GPPI, GPPB and GPPS read an int, a bool from the text 'true', and a string, and
			// return the given default when the name is missing.
			Assert.Equal(42, values.GPPI("TimeOut", 5));
			Assert.True(values.GPPB("Flag", false));
			Assert.Equal("def", values.GPPS("Missing", "def"));
			values.Close();

			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(sSubKey, true))
				key.SetValue("DBConnectionString", "Data Source=plain.db");
			values.Open(RegistryBase.OPEN_MODE.OpenReadLocalMachine);
			Assert.Equal("Data Source=plain.db", values.GetConnectionStringFromRegistry());
			values.Close();
		}
		finally
		{
			// false: no exception if the key is already gone.
			Registry.LocalMachine.DeleteSubKeyTree(sSubKey, false);
		}
		RegistryBase missing = new RegistryBase(sSubKey);
		// With the key deleted, e_ReadOnly refuses to open it with IOException, while the
		// WarnNoExist mode opens and GPPI falls back to its default of 7.
		Assert.Throws<IOException>(() => missing.Open(RegistryBase.OPEN_MODE.e_ReadOnly));
		missing.Open(RegistryBase.OPEN_MODE.OpenReadCurrentUserAndLocalWarnNoExist);
		Assert.Equal(7, missing.GPPI("TimeOut", 7));
	}
}

public class LogMaskTests
{
	[Fact]
	public void OnlyEnabledLinesOfTheMaskAreWritten()
	{
		string sFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".log");
		try
		{
			// The mask enables only FCT_ENTRY and GLOBAL_MASK_END, so the EXCEPTION line is
			// filtered out.
			DpuLogManager mgr = new DpuLogManager(sFile, MSGTYPES.FCT_ENTRY | LogMaskDefs.GLOBAL_MASK_END, true);
			DpuLogging log = new DpuLogging(mgr, "Test");
			log.LogMsg(MSGTYPES.FCT_ENTRY, "F()", " entry");
			log.LogMsg(MSGTYPES.EXCEPTION, "F()", " exception");
			log.LogMsg(LogMaskDefs.GLOBAL_MASK_END, "F()", " successful");
			// Switching off the module drops its line; after it is switched back on, the manager
			// switch drops the next line.
			log.EnableLogging(false);
			log.LogMsg(MSGTYPES.FCT_ENTRY, "F()", " module off");
			log.EnableLogging(true);
			mgr.Enable(false);
			log.LogMsg(MSGTYPES.FCT_ENTRY, "F()", " manager off");
			string[] lines = mgr.GetCurrLogFileContent().ToStringArray();
			// Two lines remain, each ending in '|module|function text'.
			Assert.Equal(2, lines.Length);
			Assert.EndsWith("|Test|F() entry", lines[0]);
			Assert.EndsWith("|Test|F() successful", lines[1]);
			// LogClear empties the current log file.
			mgr.LogClear();
			Assert.Equal(0, mgr.GetCurrLogFileContent().Count);
		}
		finally
		{
			File.Delete(sFile);
		}
	}
}
