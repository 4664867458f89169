using System;

namespace RentaRo.License
{
	// Licence types from their numeric ids (licence subprofile names "<base>_<sub>") or their names.
	public static class LicTypeParser
	{
		public static LicenseSlot._LicBaseType BaseTypeFromID(uint uiID)
		{
			return LicenseSlot.TypeFromID(uiID);
		}

		public static LicenseSlot._LicGLSubType SubTypeFromID(uint uiID)
		{
			return Enum.IsDefined(typeof(LicenseSlot._LicGLSubType), uiID) ? (LicenseSlot._LicGLSubType)uiID : LicenseSlot._LicGLSubType.LIC_SUB_TYPE_UNAVAILIABLE;
		}

		public static LicenseSlot._LicTypeVector TypeVectorFromBase(LicenseSlot._LicBaseType baseType, LicenseSlot._LicGLSubType subType)
		{
			return (LicenseSlot._LicTypeVector)(int)baseType;
		}

		public static LicenseSlot._LicBaseType GetBaseType(string sType)
		{
			uint uiID;
			LicenseSlot._LicBaseType baseType;
			if (uint.TryParse(sType, out uiID))
			{
				return BaseTypeFromID(uiID);
			}
			return Enum.TryParse(sType, true, out baseType) && Enum.IsDefined(typeof(LicenseSlot._LicBaseType), baseType) ? baseType : LicenseSlot._LicBaseType.LICENSE_BASE_TYPE_UNKNOWN;
		}

		public static LicenseSlot._LicGLSubType GetSubType(LicenseSlot._LicBaseType baseType, string sSubType)
		{
			uint uiID;
			LicenseSlot._LicGLSubType subType;
			if (uint.TryParse(sSubType, out uiID))
			{
				return LicenseSlot.SubTypeFromID(baseType, uiID);
			}
			return baseType != LicenseSlot._LicBaseType.LICENSE_BASE_TYPE_UNKNOWN && Enum.TryParse(sSubType, true, out subType) && Enum.IsDefined(typeof(LicenseSlot._LicGLSubType), subType) ? subType : LicenseSlot._LicGLSubType.LIC_SUB_TYPE_UNAVAILIABLE;
		}
	}
}
