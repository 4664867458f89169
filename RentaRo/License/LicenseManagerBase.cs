namespace RentaRo.License
{
	// The dongle side of the licence manager: asks the hardlock for its state (not at all in the no-dongle mode).
	public class LicenseManagerBase
	{
		public enum HARDLOCK_CHECKMODE
		{
			CHECK_HARDLOCK_NORMAL = 0,
			CHECK_HARDLOCK_USE_NO_HARDLOCK_DONGLE = 1
		}

		public HardlockStatus m_HardlockStatus = new HardlockStatus();
		private HARDLOCK_CHECKMODE m_CheckMode;
		private int m_nHardlockPosition = -1;

		public LicenseManagerBase(HARDLOCK_CHECKMODE checkMode)
		{
			m_CheckMode = checkMode;
		}

		public void GetDongleStatus(bool fQueryDevice)
		{
			if (fQueryDevice && m_CheckMode == HARDLOCK_CHECKMODE.CHECK_HARDLOCK_NORMAL)
			{
				lock (m_HardlockStatus)
				{
					m_HardlockStatus.DongleStatus_ = HardLock.Query(out m_nHardlockPosition);
				}
			}
		}

		public int GetHardlockPosition()
		{
			return m_nHardlockPosition;
		}
	}
}
