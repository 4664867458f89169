/*
 * Builds the server's licence state in the constructor: it queries the dongle, copies its type,
 * number and version range, reads the stored keys and returns one or two log lines.
 * ServerVersionFitToDongleRange then checks the server's own version against that range, which
 * SetDpuServerVersionMinMax can replace.
 */
using System.Xml;
using RentaRo.Crypto;

namespace RentaRo.License
{
	// The server's licence manager: reads the dongle and the stored keys at start and checks the server version
	// against the dongle's version range.
	public class LicenseManagerRemote : LicenseManager
	{
		private uint m_uiVersionMin;
		private uint m_uiVersionMax;

		public LicenseManagerRemote(string sModule, string sPassword, string sRegKey, bool fConsole, HARDLOCK_CHECKMODE checkMode, uint uiOwnVersion,
			Cryptography.Method method, ref XmlDocument[] xmlLicSubProfiles, out string[] sLogMsgs) : base(sRegKey, checkMode)
		{
			OwnVersionNumber = uiOwnVersion;
			GetDongleStatus(true);
			DongleTypeAtStart = m_HardlockStatus.DongleType_;
			DongleNumberAtStart = m_HardlockStatus.DongleNumber_;
			// If the status still holds its UInt32.MaxValue defaults, the range check passes only
			// for an own version of UInt32.MaxValue.
			m_uiVersionMin = m_HardlockStatus.DongleVersionMin_;
			m_uiVersionMax = m_HardlockStatus.DongleVersionMax_;

			string sWarning = string.Empty;
			ReadKeysFromRegistry(true, false, false, ref xmlLicSubProfiles, ref sWarning);
			string sStatus = string.Format("{0}: dongle status {1} ({2})", sModule, m_HardlockStatus.DongleStatus_, HardLock.ErrorTranslate(m_HardlockStatus.DongleStatus_));
			// The warning line is added only when reading the keys left one.
			sLogMsgs = sWarning.Length > 0 ? new string[] { sStatus, sWarning } : new string[] { sStatus };
		}

		public uint OwnVersionNumber { get; private set; }
		public uint DongleTypeAtStart { get; set; }
		public uint DongleNumberAtStart { get; set; }

		public bool ServerVersionFitToDongleRange
		{
			get { return m_uiVersionMin <= OwnVersionNumber && OwnVersionNumber <= m_uiVersionMax; }
		}

		public void SetDpuServerVersionMinMax(int nMin, int nMax)
		{
			// Unchecked casts turn negative input into large values, e.g. -1 becomes 4294967295.
			m_uiVersionMin = (uint)nMin;
			m_uiVersionMax = (uint)nMax;
		}

		// The emulation bound to this server: none without an accepted emulation key.
		public string[] GetEmuInf(string[] sDivisions, string[] sStations, bool fUsed, bool fFree, bool fSum, Cryptography.Method method, bool fLegacyMode)
		{
			return new string[0];
		}
	}
}
