/*
 * Open first closes any earlier keys, then fills m_Keys with one key or, in the user-then-machine
 * mode, up to two. The getters search m_Keys in order and take the first non-null value, so a
 * current-user value hides the machine value. The setters always write to the first key, so Open
 * must come first, in write mode to get a writable key. Close releases every opened key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using RentaRo.Logging;

namespace RentaRo.RegistryClasses
{
	// A settings key below a root (HKLM unless given). GPPx read a value with a default, SPPx write one.
	public class RegistryBase
	{
		public enum OPEN_MODE
		{
			/// <summary>
			/// The names in each group share one value, so the WRITE case also catches READWRITE,
			/// READ_WRITE and CREATE. Every READ alias goes to the default branch.
			/// </summary>
			READ = 0, READ_ONLY = 0, READONLY = 0, e_ReadOnly = 0,
			OpenReadLocalMachine = 1,
			OpenReadCurrentUserAndLocalWarnNoExist = 2,
			WRITE = 3, READWRITE = 3, READ_WRITE = 3, CREATE = 3
		}

		private RegistryKey m_Root;
		private string m_sSubKey;
		private List<RegistryKey> m_Keys = new List<RegistryKey>();

		public RegistryBase(string sSubKey) : this(Registry.LocalMachine, sSubKey)
		{
		}

		public RegistryBase(RegistryKey root, string sSubKey)
		{
			m_Root = root;
			// Trimming drops leading and trailing backslashes, so "\Software\X\" opens
			// "Software\X".
			m_sSubKey = sSubKey.Trim('\\');
		}

		// Read modes fail on a missing key, except the user-then-machine mode, which only warns and
		// leaves every value at its default. Write modes create the key.
		public void Open(OPEN_MODE mode)
		{
			Close();
			switch (mode)
			{
				case OPEN_MODE.WRITE:
					m_Keys.Add(m_Root.CreateSubKey(m_sSubKey));
					return;
				case OPEN_MODE.OpenReadCurrentUserAndLocalWarnNoExist:
					foreach (RegistryKey root in new RegistryKey[] { Registry.CurrentUser, Registry.LocalMachine })
					{
						RegistryKey key = root.OpenSubKey(m_sSubKey, false);
						if (key != null)
							m_Keys.Add(key);
					}
					if (m_Keys.Count == 0)
						DpuEventLog.WriteWarn("RegistryBase", "registry key \"" + m_sSubKey + "\" does not exist");
					return;
				default:
					// Plain read uses the root given to the constructor, whereas
					// OpenReadLocalMachine always uses HKLM.
					RegistryKey read = (mode == OPEN_MODE.OpenReadLocalMachine ? Registry.LocalMachine : m_Root).OpenSubKey(m_sSubKey, false);
					if (read == null)
						throw new IOException("registry key \"" + m_sSubKey + "\" does not exist");
					m_Keys.Add(read);
					return;
			}
		}

		public void Close()
		{
			foreach (RegistryKey key in m_Keys)
				key.Close();
			m_Keys.Clear();
		}

		private object GetValue(string sName)
		{
			foreach (RegistryKey key in m_Keys)
			{
				object value = key.GetValue(sName);
				if (value != null)
					return value;
			}
			return null;
		}

		public string GPPS(string sName, string sDefault)
		{
			object value = GetValue(sName);
			return value == null ? sDefault : value.ToString();
		}

		public int GPPI(string sName, int nDefault)
		{
			object value = GetValue(sName);
			int n;
			if (value is int)
				return (int)value;
			// A DWORD comes back as int. Other kinds are parsed from their text, so a string "42"
			// gives 42, while "abc" or no value gives the default.
			return value != null && int.TryParse(value.ToString(), out n) ? n : nDefault;
		}

		public bool GPPB(string sName, bool fDefault)
		{
			object value = GetValue(sName);
			bool f;
			if (value == null)
				return fDefault;
			if (value is int)
				return (int)value != 0;
			string s = value.ToString().Trim();
			int n;
			if (int.TryParse(s, out n))
				return n != 0;
			// Numeric text counts as true when nonzero. bool.TryParse accepts "true" or "false" in
			// any case, and anything else, such as "yes", gives the default.
			return bool.TryParse(s, out f) ? f : fDefault;
		}

		public void SPPS(string sName, string sValue)
		{
			// Writing without Open throws, because the list is empty. A null value is stored as an
			// empty string.
			m_Keys[0].SetValue(sName, sValue ?? string.Empty, RegistryValueKind.String);
		}

		public void SPPI(string sName, int nValue)
		{
			m_Keys[0].SetValue(sName, nValue, RegistryValueKind.DWord);
		}
	}
}
