using System;

namespace RentaRo.License
{
	// State of the dongle as last read: status (-2 none, -92 version mismatch, -98 in use, -99 expired, 99 emulation,
	// >= 0 ok) and its memory. Without a dongle the memory holds no type, number or version (UInt32.MaxValue).
	public class HardlockStatus
	{
		public int DongleStatus_ = HardLockDriver.HardLockDevice.NO_HARDLOCK;
		public int ActivateStatus_;
		public uint DongleType_, DongleTypeReal_, DongleLimit_, DongleNumber_, DongleNumberReal_;
		public uint DongleDaysMax_, DongleScansLeft_, DongleScansMax_;
		public uint DongleVersionMin_ = UInt32.MaxValue, DongleVersionMax_ = UInt32.MaxValue;
		public uint DongleVersionMinReal_ = UInt32.MaxValue, DongleVersionMaxReal_ = UInt32.MaxValue;
		public bool DongleInitFlag = true;
		public string Random_ = string.Empty;
		public DateTime ExpiringDate = DateTime.MaxValue;

		public bool IsExpired
		{
			get { return DateTime.Now > ExpiringDate; }
		}
	}
}
