/*
 * Reads and writes profiles, sub-profiles and the PROFILE_ASSIGN links between them for a
 * DS_Profile. Callers pass name, type and version, which ProfileName and SubProfileName turn into
 * the stored name before any query. Fills go through DM_Helper.FillWhere for column equality or
 * DM_Helper.Fill for the subquery selects. UpdateDataSet sends all three tables in one
 * transaction.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;
using RentaRo.HelpClasses;

namespace DBLayer.DataManager
{
    // Profiles and sub-profiles are stored under their ext names ("name¶version",
    // "name¶type¶version"); an empty profile name selects every profile.
    public class DM_DpuProfile : System.ComponentModel.Component
    {
        /// <summary>
        /// The single '?' takes the profile's stored name; sub-profiles come back ordered by name,
        /// as in the unfiltered fill of the same table.
        /// </summary>
        private const string SubProfilesOfProfile = "SELECT * FROM [SUBPROFILE] WHERE [SUBPROFILE] IN (SELECT [SUBPROFILE] FROM [PROFILE_ASSIGN] WHERE [PROFILE] = ?) ORDER BY [SUBPROFILE]";
        private ConnectionManager m_cm;
        private OleDbConnection m_Connection = new OleDbConnection();
        private OleDbDataAdapter m_daProfile;
        private OleDbDataAdapter m_daSubProfile;
        private OleDbDataAdapter m_daProfileAssign;

        public DM_DpuProfile()
        {
            m_cm = new ConnectionManager(ref m_Connection);
            m_daProfile = DM_Helper.Adapter(m_Connection, "PROFILE", 1, "PROFILE", OleDbType.WChar, "CONFIGURATION", OleDbType.WChar,
                "METAINFO", OleDbType.WChar, "SYNCINFO", OleDbType.Integer, "LASTCHANGE", OleDbType.DBTimeStamp);
            m_daSubProfile = DM_Helper.Adapter(m_Connection, "SUBPROFILE", 1, "SUBPROFILE", OleDbType.WChar, "CONFIGURATION", OleDbType.WChar,
                "METAINFO", OleDbType.WChar, "SYNCINFO", OleDbType.Integer, "LASTCHANGE", OleDbType.DBTimeStamp);
            m_daProfileAssign = DM_Helper.Adapter(m_Connection, "PROFILE_ASSIGN", 2, "PROFILE", OleDbType.WChar, "SUBPROFILE", OleDbType.WChar);
        }

        /// <summary>
        /// Returns null for a null or empty name, which FillWhere treats as no filter, and the
        /// version is then ignored; otherwise the version goes in as decimal text, 3 becoming "3".
        /// </summary>
        private static string ProfileName(string sPName, int nPVersion)
        {
            return string.IsNullOrEmpty(sPName) ? null : new ExtProfileName(sPName, nPVersion.ToString()).ExtName;
        }

        /// <summary>
        /// It has no empty-name case, so sub-profile lookups always filter on the built name.
        /// </summary>
        private static string SubProfileName(string sSName, string sSType, int nSVersion)
        {
            return new ExtProfileName(sSName, sSType, nSVersion.ToString()).ExtName;
        }

        // The profile, its assignments and its sub-profiles.
        public void Fill_DS_Tbl_All_byProfileName(string sPName, int nPVersion, ref DS_Profile ds, bool fClear)
        {
            if (fClear)
                ds.Clear();
            string sProfile = ProfileName(sPName, nPVersion);
            // With an empty name sProfile is null, so this fill and the next load every row.
            DM_Helper.FillWhere(m_cm, ds.PROFILE, "[PROFILE]", "PROFILE", sProfile);
            DM_Helper.FillWhere(m_cm, ds.PROFILE_ASSIGN, "[PROFILE], [SUBPROFILE]", "PROFILE", sProfile);
            // fClear is false so the PROFILE and PROFILE_ASSIGN rows just filled stay in ds; the
            // stored name is built again from sPName and nPVersion.
            Fill_DS_Tbl_SubProfile_NameSet(sPName, nPVersion, false, ref ds);
        }

        public void Fill_DS_Tbl_PROFILE_byProfileName(string sPName, int nPVersion, bool fClear, ref DS_Profile ds)
        {
            if (fClear)
                ds.Clear();
            DM_Helper.FillWhere(m_cm, ds.PROFILE, "[PROFILE]", "PROFILE", ProfileName(sPName, nPVersion));
        }

        // The profiles the sub-profile is assigned to.
        public void Fill_DS_Tbl_Profile_bySubProfileName(string sSName, string sSType, int nSVersion, bool fClear, ref DS_Profile ds)
        {
            if (fClear)
                ds.Clear();
            // The subquery picks the profiles linked to the sub-profile in PROFILE_ASSIGN; the
            // PROFILE rows themselves are loaded, not the links.
            DM_Helper.Fill(m_cm, ds.PROFILE, "SELECT * FROM [PROFILE] WHERE [PROFILE] IN (SELECT [PROFILE] FROM [PROFILE_ASSIGN] WHERE [SUBPROFILE] = ?) ORDER BY [PROFILE]",
                SubProfileName(sSName, sSType, nSVersion));
        }

        // The sub-profiles assigned to the profile; all sub-profiles for an empty name.
        public void Fill_DS_Tbl_SubProfile_NameSet(string sPName, int nPVersion, bool fClear, ref DS_Profile ds)
        {
            if (fClear)
                ds.Clear();
            string sProfile = ProfileName(sPName, nPVersion);
            // Null means an empty or null sPName; then every sub-profile is loaded, not just the
            // assigned ones.
            if (sProfile == null)
                DM_Helper.FillWhere(m_cm, ds.SUBPROFILE, "[SUBPROFILE]");
            else
                DM_Helper.Fill(m_cm, ds.SUBPROFILE, SubProfilesOfProfile, sProfile);
        }

        // The sub-profile and its assignments.
        public void Fill_DS_Tbl_SubProfile_Assign_bySubProfileName(string sSName, string sSType, int nSVersion, ref DS_Profile ds, bool fClear)
        {
            if (fClear)
                ds.Clear();
            string sSubProfile = SubProfileName(sSName, sSType, nSVersion);
            DM_Helper.FillWhere(m_cm, ds.SUBPROFILE, "[SUBPROFILE]", "SUBPROFILE", sSubProfile);
            // Both fills filter on the same name, so ds gets the sub-profile row and every link
            // that names it.
            DM_Helper.FillWhere(m_cm, ds.PROFILE_ASSIGN, "[PROFILE], [SUBPROFILE]", "SUBPROFILE", sSubProfile);
        }

        public void Fill_DS_Tbl_SUBPROFILE(string sSName, string sSType, int nSVersion, ref DS_Profile ds, bool fClear)
        {
            if (fClear)
                ds.Clear();
            DM_Helper.FillWhere(m_cm, ds.SUBPROFILE, "[SUBPROFILE]", "SUBPROFILE", SubProfileName(sSName, sSType, nSVersion));
        }

        public void Fill_DS_Tbl_PROFILE_ASSIGN_byProfileName_and_SubProfileName(string sPName, int nPVersion, string sSName, string sSType, int nSVersion, ref DS_Profile ds, bool fClear)
        {
            if (fClear)
                ds.Clear();
            // A null profile name drops the PROFILE filter, leaving every link of the given
            // sub-profile.
            DM_Helper.FillWhere(m_cm, ds.PROFILE_ASSIGN, "[PROFILE], [SUBPROFILE]", "PROFILE", ProfileName(sPName, nPVersion),
                "SUBPROFILE", SubProfileName(sSName, sSType, nSVersion));
        }

        public void UpdateDataSet(DS_Profile ds)
        {
            // The adapter order sets the write order: deletions to PROFILE, SUBPROFILE,
            // PROFILE_ASSIGN, then inserts and updates in that same order.
            DM_Helper.Update(m_cm, ds, m_daProfile, m_daSubProfile, m_daProfileAssign);
        }
    }
}
