/*
 * Holds the data of one licence slot as plain properties, and adds static helpers that turn
 * numeric IDs into a base type, a subtype and a type vector. Subtypes and type vectors are worked
 * out by LicTypeParser. The computed properties only read the stored fields, to format the dongle
 * number and the version range and to tell whether the slot is claimed or has buddies.
 */
using System;

namespace RentaRo.License
{
	// One licence of the licence manager, as claimed by a station, and the licence types it can be.
	public class LicenseSlot
	{
		// Dongle licences have the vector of their base type, emulations that plus EMULATION_OFFSET (008 takes
		// g.lictype >= 55 as a soft licence).
		public enum _LicTypeVector
		{
			LIC_NONE = 0
		}

		public enum _LicBaseType : uint
		{
			LICENSE_BASE_TYPE_UNKNOWN = 0, license_undefined = 0,
			Modules = 1, lbtEGL = 2, lbtNCSIL = 3, lbtNCLAMP = 4, lbtGLSeated = 5, lbtSWEEP = 6
		}

		// The value of a galvano subtype is its size.
		public enum _LicGLSubType : uint
		{
			LIC_SUB_TYPE_UNAVAILIABLE = 0, license_name_undefined = 0,
			gbGalvano10 = 10, gbGalvano12 = 12, gbGalvano16 = 16, gbGalvano20 = 20, gbGalvano25 = 25, gbGalvano32 = 32,
			gbGalvano40 = 40, gbGalvano50 = 50, gbGalvano60 = 60, gbGalvano64 = 64, gbGalvano70 = 70, gbGalvano75 = 75,
			gbGalvano80 = 80, gbGalvano100 = 100, gbGalvano120 = 120, gbGalvano128 = 128, gbGalvano130 = 130,
			gbGalvano140 = 140, gbGalvano150 = 150, gbGalvano160 = 160, gbGalvano180 = 180, gbGalvano200 = 200,
			gbGalvano256 = 256, gbGalvanoHyscan = 1000, MaxSubType = 0xFFFF
		}

		public enum _LicSource
		{
			LICENSE_SOURCE_CRYSTAL = 0, LICENSE_SOURCE_EMULATION = 1, LICENSE_SOURCE_DPUSCALE_UPGRADE = 2
		}

		public enum _TypeBy
		{
			TYPE_BY_USERBITS = 1
		}

		public enum _Cloneable
		{
			CLONEABLE = 1
		}

		private const int EMULATION_OFFSET = 55;

		public static _LicBaseType TypeFromID(uint uiID)
		{
			// An ID with no member, for example 7, gives unknown rather than an undefined enum
			// value. The check works because uiID is a uint, the enum's own underlying type, and
			// Enum.IsDefined requires the two types to match.
			return Enum.IsDefined(typeof(_LicBaseType), uiID) ? (_LicBaseType)uiID : _LicBaseType.LICENSE_BASE_TYPE_UNKNOWN;
		}

		public static _LicGLSubType SubTypeFromID(_LicBaseType baseType, uint uiID)
		{
			// An unknown base type short-circuits to unavailable, so the parser is asked only for
			// known types.
			return baseType == _LicBaseType.LICENSE_BASE_TYPE_UNKNOWN ? _LicGLSubType.LIC_SUB_TYPE_UNAVAILIABLE : LicTypeParser.SubTypeFromID(uiID);
		}

		public static _LicTypeVector GetLicType(_LicBaseType baseType, _LicGLSubType subType, _LicSource source)
		{
			_LicTypeVector type = LicTypeParser.TypeVectorFromBase(baseType, subType);
			// Only a real vector gets the offset, so an unknown licence stays LIC_NONE even as an
			// emulation; an emulated vector v becomes v + 55, which is usually not a named member.
			return (type != _LicTypeVector.LIC_NONE && source == _LicSource.LICENSE_SOURCE_EMULATION) ? type + EMULATION_OFFSET : type;
		}

		public _LicBaseType Type { get; set; }
		public _LicGLSubType SubType { get; set; }
		public _LicSource Source { get; set; }
		public _TypeBy TypeByUserBits { get; set; }
		public _Cloneable Cloneable { get; set; }
		public string LicTypeString { get; set; }
		public string LicTypeID { get; set; }
		public string Key { get; set; }
		public string KeyGuidString { get; set; }
		public string Manufacturer { get; set; }
		public string Module { get; set; }
		public bool ModuleEmpty { get; set; }
		public string UsedBy { get; set; }
		public string UsedByDivision { get; set; }
		public string UsedBySession { get; set; }
		public string UsedByUser { get; set; }
		public string UserInfo { get; set; }
		public string BitmapPath { get; set; }
		public string ErrorText { get; set; }
		public string DongleText { get; set; }
		public string ForcedScanner { get; set; }
		public string BaseSequenceGUI { get; set; }
		public string BuddySequenceGUI { get; set; }
		public bool Enabled { get; set; }
		public bool DongleInitflag { get; set; }
		public int LicCount { get; set; }
		public int Error { get; set; }
		public int ProcessID { get; set; }
		public int PlugInDongleType { get; set; }
		public int ExplicitType { get; set; }
		public uint DongleNumber_ { get; set; }
		public uint VersionMin_ { get; set; }
		public uint VersionMax_ { get; set; }
		public uint DaysMax { get; set; }
		public uint DaysLeft { get; set; }
		public uint ScansMax { get; set; }
		public uint ScansLeft { get; set; }
		public uint UserBits { get; set; }
		public uint BitmapCRC32 { get; set; }
		public DateTime ExpiringDate { get; set; }
		public DateTime ClaimDate { get; set; }
		public DateTime FeedBackDate { get; set; }
		public LicenseSlot[] Buddies { get; set; }

		public bool IsInUse
		{
			// Both null and an empty UsedBy count as a free slot.
			get { return !string.IsNullOrEmpty(UsedBy); }
		}

		public bool HasBuddies
		{
			// Both a null array and an empty array give false.
			get { return Buddies != null && Buddies.Length > 0; }
		}

		public string DongleNumber
		{
			// Pads to at least four digits: 42 gives "0042", while 12345 stays "12345".
			get { return DongleNumber_.ToString("0000"); }
		}

		// Versions are held as major*100+minor; UInt32.MaxValue is "no version".
		public string VersionMin
		{
			get { return FormatVersion(VersionMin_); }
		}

		public string VersionMax
		{
			get { return FormatVersion(VersionMax_); }
		}

		public string VersionRange
		{
			// Only the minimum decides the lone dash; with min 105 and max 212 this gives
			// "1.05-2.12", and a set minimum with an unset maximum gives "1.05--".
			get { return VersionMin_ == UInt32.MaxValue ? "-" : VersionMin + "-" + VersionMax; }
		}

		private static string FormatVersion(uint uiVersion)
		{
			// Integer division splits the value: 1203 gives "12.03" and 5 gives "0.05".
			return uiVersion == UInt32.MaxValue ? "-" : string.Format("{0}.{1:00}", uiVersion / 100, uiVersion % 100);
		}
	}
}
