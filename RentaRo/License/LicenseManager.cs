using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Win32;
using RentaRo.Crypto;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;

namespace RentaRo.License
{
	// Licence keys and slots. No key is validated here, so no key is accepted and no slot is ever granted:
	// claims are refused, and no slot, licence subprofile or upgrade key comes into being.
	public class LicenseManager : LicenseManagerBase
	{
		private const string ACTOR = "LicenseManager";
		private const ErrorCode REFUSED = ErrorCode.ERROR_CODES_NO_HL;
		private string m_sRegKey;

		public LicenseManager(string sRegKey, HARDLOCK_CHECKMODE checkMode) : base(checkMode)
		{
			m_sRegKey = sRegKey;
		}

		public uint UsedDpuScanLics
		{
			get { return 0; }
		}

		public uint MaxDpuScanLics
		{
			get { return 0; }
		}

		public bool IsDpuServerUpgradeKey(string sKey)
		{
			return false;
		}

		public bool IsHardlockEmulationKey(string sKey)
		{
			return false;
		}

		public ErrorCode InitSoftLock(string sKey, uint uiVersion, bool fCheck)
		{
			return REFUSED;
		}

		// Each result is "code¶key"; the code is never ERROR_CODES_OK.
		public void AddKeys(string[] sKeys, bool fUpgrade, bool fToRegistry, out string[] sResults, ref XmlDocument[] xmlLicSubProfiles,
			ref string sUpdateInstruction, LicenseSlot._LicSource source)
		{
			sResults = new string[sKeys.Length];
			for (int n = 0; n < sKeys.Length; n++)
			{
				sResults[n] = string.Format("{0}¶{1}", (int)REFUSED, sKeys[n]);
			}
			xmlLicSubProfiles = new XmlDocument[0];
		}

		// Upgrade keys wait here only after AddKeys accepted one.
		public void HandleUpgradeKeysWithAddToRegistry()
		{
		}

		public void SetSoftKeyToRegistry(string sModule, string sKey)
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(m_sRegKey))
			{
				key.SetValue(sModule, sKey);
			}
		}

		public void ReadKeysFromRegistry(bool fInit, bool fUpgrade, bool fToRegistry, ref XmlDocument[] xmlLicSubProfiles, ref string sWarning)
		{
			List<string> keys = new List<string>();
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(m_sRegKey))
			{
				if (key != null)
				{
					foreach (string sName in key.GetValueNames())
					{
						keys.Add(Convert.ToString(key.GetValue(sName)));
					}
				}
			}
			string[] sResults;
			string sUpdateInstruction = string.Empty;
			AddKeys(keys.ToArray(), fUpgrade, fToRegistry, out sResults, ref xmlLicSubProfiles, ref sUpdateInstruction, LicenseSlot._LicSource.LICENSE_SOURCE_CRYSTAL);
			if (sResults.Length > 0)
			{
				sWarning = string.Format("{0} stored licence key(s) not accepted: {1}", sResults.Length, HardLock.ErrorTranslate(m_HardlockStatus.DongleStatus_));
			}
		}

		public Guid ClaimLicense(string sStation, string sUser, string sManufacturer, string sModule, string sVersion, LicenseSlot._LicBaseType baseType,
			LicenseSlot._LicGLSubType subType, LicenseSlot._LicTypeVector[] stationTypes, ref LicenseSlot slot, ref string sWarning)
		{
			throw new DpuException(ACTOR, "ClaimLicense", string.Format("no licence for module '{0}' of station '{1}': {2}", sModule, sStation,
				HardLock.ErrorTranslate(m_HardlockStatus.DongleStatus_)), ErrorCode.LicenseNoLicenseAllowed);
		}

		public void ReleaseLicense(string sStation, string sUser, Guid guid, int nReason)
		{
			throw NoSlot("ReleaseLicense", guid);
		}

		public void FeedBackLicense(string sStation, string sUser, Guid guid)
		{
			throw NoSlot("FeedBackLicense", guid);
		}

		public bool CheckServerLic(Guid guid)
		{
			return false;
		}

		// Frees the slots whose last feedback is older than the timeout; there are none.
		public void CheckAllLicenses(int nTimeOut)
		{
		}

		public string[] GetOverView(string[] sDivisions, string[] sStations, bool fUsed, bool fFree, bool fSum, Cryptography.Method method, bool fLegacyMode)
		{
			return new string[0];
		}

		private DpuException NoSlot(string sFunction, Guid guid)
		{
			return new DpuException(ACTOR, sFunction, string.Format("no licence slot {0}", guid), ErrorCode.e_NoSlotAllocated);
		}
	}
}
