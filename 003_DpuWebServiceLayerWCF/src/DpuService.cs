/*
 * Serves the profile operations of the service over WCF: listing the names of profiles and
 * subprofiles, adding, changing, reading and deleting profile rows, and pushing a profile with its
 * subprofiles to another service through a proxy client. Each public operation casts nSecure to
 * Cryptography.Method, builds a function label for logging, calls a matching worker method, and
 * only then replaces sMessage through GetMessageForClient. Each worker checks the license, loads
 * rows through DM_DpuProfile into a fresh DS_Profile, changes them and writes them back with
 * UpdateDataSet. Failures are first turned into DpuException with an error code, then logged and
 * rethrown as FaultException<DpuFaultContainer>. After a profile is stored, changed or deleted,
 * the stations involved with it are given a FORCED_RESCAN alive state.
 */
using System;
using System.Xml;
using System.ServiceModel;

using RentaRo;
using RentaRo.GUI.Translator;
using RentaRo.Files;
using RentaRo.UI;
using RentaRo.Events;
using RentaRo.HelpClasses;
using RentaRo.Common;
using RentaRo.Exceptions;
using RentaRo.ErrorCodes;
using RentaRo.Crypto;

using DBLayer.DataManager;

using DpuProxyLayerWCF;
using DpuProxyLayerWCF.Proxies;

namespace DpuWebServiceLayerWCF
{
    public partial class DpuService
    {
        /// <summary>
        /// Returns the names of every profile that refers to the given subprofile name, type and
        /// version, one array entry per row, optionally decorated with last-change time and sync
        /// info. An empty array, never null, is returned when no row matches.
        /// </summary>
        private void GetProfileNamesInt(
            string _sFunction, 
            Cryptography.Method CryptoMethod, 
            string sStation,
            string sUser,
            string sSubProfileName,
            string sSubProfileType,
            int nSubProfileVersion,
            DecorationType DecoType,
            out string[] StrProfileNames)
        {
            // Logged before the license check, so a call that fails the check still leaves an
            // entry record but no leave record.
            LogMsg((uint)LogLevels.DML_PROTOCOL,
                _sFunction +
                " entry function",
                " sStation=\"", sStation,
                "\" sUser=\"", sUser,
                "\" sSubProfileName=\"", sSubProfileName,
                "\" sSubProfileType=\"", sSubProfileType,
                "\" nSubProfileVersion=\"", nSubProfileVersion, "\"");

            // Two try levels: the inner one maps any non-DpuException into a DpuException with
            // ERROR_DB_ACCESSING_DATA, and the outer one logs and turns every exception into the
            // fault type that WCF clients receive.
            try
            {
                #region Check DPU license

                // Runs before any database access; if it throws, the outer catch reports it as a
                // fault and nothing is read.
                CheckLicense(_sFunction);

                #endregion

                try
                {
                    DS_Profile profileDS = new DS_Profile();
                    // The boolean argument and the ref dataset are handed to the data manager,
                    // which fills the PROFILE table of profileDS with the matching rows.
                    new DM_DpuProfile().Fill_DS_Tbl_Profile_bySubProfileName(sSubProfileName, sSubProfileType, nSubProfileVersion, true, ref profileDS);

                    // Array length equals the row count, so entry i always corresponds to row i.
                    int nCount = profileDS.PROFILE.Rows.Count;
                    if (nCount > 0)
                    {
                        StrProfileNames = new string[nCount];
                        for (int i = 0; i < nCount; i++)
                        {
                            DS_Profile.PROFILERow p = (DS_Profile.PROFILERow)profileDS.PROFILE.Rows[i];
                            DateTime dtLastChange = p.LASTCHANGE;
                            // The stored time is passed by ref through DpuDateTime.MarkAsUtc
                            // before it is formatted, so both decorated forms use the adjusted
                            // value.
                            DpuDateTime.MarkAsUtc (ref dtLastChange);
                            switch (DecoType)
                            {
                                // Any DecorationType not listed in this switch leaves the entry
                                // null, because the array is created with null entries.
                                case DecorationType.None:
                                    StrProfileNames[i] = p.PROFILE;
                                    break;

                                // Fields are joined with the "¿" character; for a profile "P" with
                                // SYNCINFO 5 the entry is "P¿" plus the date text plus "¿5".
                                // DateTime.ToString uses the current culture, so the date text
                                // depends on the server's culture settings.
                                case DecorationType.DateTime_AsString:
                                    // Client is telling us, that he will interpret the delivered data as DateTime in UTC.
                                    StrProfileNames[i] = p.PROFILE + "¿" + dtLastChange.ToString() + "¿" + p.SYNCINFO.ToString();
                                    break;

                                // Same layout as the string form, but the middle field is the tick
                                // count of the time as returned by MarkAsUtc, which a client can
                                // rebuild into a DateTime without parsing culture-dependent text.
                                case DecorationType.DateTime_AsLong:
                                    // Client is telling us, that he will interpret the delivered data as DateTime in UTC.
                                    StrProfileNames[i] = p.PROFILE + "¿" + dtLastChange.Ticks.ToString() + "¿" + p.SYNCINFO.ToString();
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // An empty array rather than null, so callers can iterate the result
                        // without a null check.
                        StrProfileNames = new string[0];
                    }

                    LogMsg(LOG_LEVEL_FUNCTION,
                       _sFunction,
                       "successful");
                }
                catch (DpuException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    // The original exception is kept as the inner exception of the DpuException,
                    // and _sActor is given as its source.
                    throw new DpuException(ex, _sActor, _sFunction, ErrorCode.ERROR_DB_ACCESSING_DATA);
                }
            }
            catch (DpuException ex)
            {
                // Both DpuException and other exceptions are logged and wrapped alike; the leave
                // record below is reached only when no exception escapes.
                LogException(_sFunction, ex);
                throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
            }
            catch (Exception ex)
            {
                LogException(_sFunction, ex);
                throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
            }

            LogMsg((uint)LogLevels.DML_PROTOCOL,
                _sFunction +
                " leave function");
        }

        /// <summary>
        /// Inner worker shared by the subprofile listing: it does no license check, no entry or
        /// leave logging and no fault wrapping, so any caller gets a plain DpuException and must do
        /// those steps itself.
        /// </summary>
        private void GetSubProfileNamesInt(
            string _sFunction, 
            string sProfileName, 
            int nProfileVersion,
            DecorationType DecoType,
            out string[] StrNames)
        {
            try
            {
                DS_Profile profileDS = new DS_Profile();
                // Fills the SUBPROFILE table with every subprofile entry that belongs to the given
                // profile name and version.
                new DM_DpuProfile().Fill_DS_Tbl_SubProfile_NameSet(sProfileName, nProfileVersion, true, ref profileDS);

                int nCount = profileDS.SUBPROFILE.Rows.Count;
                if (nCount > 0)
                {
                    StrNames = new string[nCount];
                    for (int i = 0; i < nCount; i++)
                    {
                        DS_Profile.SUBPROFILERow p = (DS_Profile.SUBPROFILERow)profileDS.SUBPROFILE.Rows[i];
                        DateTime dtLastChange = p.LASTCHANGE;
                        // Each row's time goes through MarkAsUtc before the decoration switch, as
                        // in the profile listing.
                        DpuDateTime.MarkAsUtc (ref dtLastChange);
                        switch (DecoType)
                        {
                            case DecorationType.None:
                                StrNames[i] = p.SUBPROFILE;
                                break;

                            case DecorationType.DateTime_AsString:
                                // Client is telling us, that he will interpret the delivered data as DateTime in UTC.
                                StrNames[i] = p.SUBPROFILE + "¿" + dtLastChange.ToString() + "¿" + p.SYNCINFO.ToString();
                                break;

                            // Here the ticks are taken after ToUniversalTime, which converts the
                            // value unless its Kind is already Utc; the profile listing uses the
                            // ticks directly without this call.
                            case DecorationType.DateTime_AsLong:
                                // Client is telling us, that he will interpret the delivered data as DateTime in UTC.
                                StrNames[i] = p.SUBPROFILE + "¿" + dtLastChange.ToUniversalTime().Ticks.ToString() + "¿" + p.SYNCINFO.ToString();
                                break;
                        }
                    }
                }
                else
                {
                    // No matching rows gives an empty array, not null.
                    StrNames = new string[0];
                }

                LogMsg(LOG_LEVEL_FUNCTION,
                   _sFunction,
                   "successful");
            }
            catch (DpuException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Database or other errors become ERROR_DB_ACCESSING_DATA with _sActor as source;
                // an existing DpuException is passed on unchanged by the catch above.
                throw new DpuException(ex, _sActor, _sFunction, ErrorCode.ERROR_DB_ACCESSING_DATA);
            }
        }

        /// <summary>
        /// WCF operation; a true fDecorate selects the string date form, so clients of this
        /// operation never receive the tick form.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetSubProfileNames(
            int nSecure,
            string sStation,
            string sUser,
            string sProfileName,
            int nProfileVersion,
            bool fDecorate,
            out string[] StrNames,
            ref string sMessage)
        {
            // The label ends in GetSubProfileNames2(), and that text is what appears in the log
            // and fault records for this operation.
            GetSubProfileNamesInt(
                GetType().Name + ".GetSubProfileNames2()",
                (Cryptography.Method)nSecure,
                sStation,
                sUser,
                sProfileName,
                nProfileVersion,
                fDecorate == true ? DecorationType.DateTime_AsString : DecorationType.None,
                out StrNames);

            // Runs only when the worker returned normally; if a fault was thrown, the client's
            // sMessage is left as it was sent.
            sMessage = GetMessageForClient(sMessage);
        }
        /// <summary>
        /// Outer overload that adds the license check, the entry and leave logging and the
        /// conversion to FaultException around the inner five-argument worker.
        /// </summary>
        private void GetSubProfileNamesInt(
            string _sFunction,
            Cryptography.Method CryptoMethod,
            string sStation,
            string sUser,
            string sProfileName,
            int nProfileVersion,
            DecorationType DecoType,
            out string[] StrNames)
        {
            try
            {
                #region Check DPU license

                CheckLicense(_sFunction);

                #endregion
                
                // Unlike the other workers, the entry record is written after the license check,
                // so a call rejected by the license check leaves no entry record.
                LogMsg((uint)LogLevels.DML_PROTOCOL,
                _sFunction +
                " entry function",
                " sStation=\"", sStation,
                "\" sUser=\"", sUser,
                "\" sProfileName=\"", sProfileName,
                "\" nProfileVersion=", nProfileVersion, "\"");

                // Overload resolution picks the inner worker by its shorter parameter list; its
                // DpuException, whether its own or wrapped, is caught just below and reported as a
                // fault.
                GetSubProfileNamesInt(
                    _sFunction,
                    sProfileName, 
                    nProfileVersion,
                    DecoType,
                    out StrNames);
            }
            catch (DpuException ex)
            {
                LogException(_sFunction, ex);
                throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
            }
            catch (Exception ex)
            {
                LogException(_sFunction, ex);
                throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
            }

            LogMsg((uint)LogLevels.DML_PROTOCOL,
                _sFunction +
                " leave function");
        }

        /// <summary>
        /// WCF operation that stores a new profile row; the label ends in AddProfile1() in the
        /// logs.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void AddProfile (
            int nSecure,
            string sStation,
            string sUser,
            string sPName,
            int nPVersion,
            DateTime dtLastChange,
            string sConfiguration,
            uint uiAdjustInfo,
            string sMetaInfo,
            ref string sMessage
            ) 
        {
            // The cast of nSecure to the enum does not check its range, so any integer is accepted
            // here.
            AddProfileInt (
                GetType().Name + ".AddProfile1()",
                (Cryptography.Method) nSecure,
                sStation,
                sUser,
                sPName,
                nPVersion,
                dtLastChange,
                sConfiguration,
                uiAdjustInfo,
                sMetaInfo);

            // The client's message is replaced only after the profile is stored and the stations
            // are notified without error.
            sMessage = GetMessageForClient(
                sMessage);
        }

        /// <summary>
        /// Inserts a new profile row, then tells every station involved with the profile to rescan.
        /// The row is written before the notification, so if the notification throws, the row stays
        /// stored even though the client gets a fault.
        /// </summary>
        public void AddProfileInt (
            string _sFunction,
            Cryptography.Method CryptoMethod,
            string sStation,
            string sUser,
            string sPName,
            int nPVersion,
            DateTime dtLastChange,
            string sConfiguration,
            uint uiAdjustInfo,
            string sMetaInfo)
        {
            LogMsg((uint)LogLevels.DML_PROTOCOL,
                   _sFunction +
                   " entry function",
                   " sStation=\"", sStation,
                   "\" sUser=\"", sUser,
                   "\" sPName=\"", sPName,
                   "\" nPVersion=", nPVersion,
                   "\" uiAdjustInfo=", uiAdjustInfo, "\"");

            try
            {
                #region Check DPU license

                CheckLicense(_sFunction);

                #endregion

                // The client time is converted by DpuDateTime.DBDateTime before it is stored, so
                // LASTCHANGE holds the converted value, not the raw parameter.
                dtLastChange = DpuDateTime.DBDateTime(dtLastChange);

                try
                {
                    DM_DpuProfile dm = new DM_DpuProfile();
                    DS_Profile profileDS = new DS_Profile();

                    DS_Profile.PROFILERow p = profileDS.PROFILE.NewPROFILERow();
                    ExtProfileName epn = null;

                    // The PROFILE key is the ExtName built from the name and the version as text;
                    // the same pair is rebuilt below for the station lookup.
                    epn = new ExtProfileName(
                        sPName, 
                        System.Convert.ToString(nPVersion));
                    p.PROFILE = epn.ExtName;
                    // The configuration is stored encoded; GetProfileInt reverses this with
                    // DecodeString, so the two must stay paired.
                    p.CONFIGURATION = EncodeString(sConfiguration);
                    p.METAINFO = sMetaInfo;
                    // Convert.ToInt32 on a uint throws OverflowException above int.MaxValue; for
                    // example 3000000000 is greater than 2147483647, so it raises an exception
                    // that the catch below reports as ERROR_DB_ACCESSING_DATA.
                    p.SYNCINFO = System.Convert.ToInt32(uiAdjustInfo);
                    p.LASTCHANGE = dtLastChange;
                    profileDS.PROFILE.AddPROFILERow(p);
                    // A row with a key that already exists makes this update throw, and that also
                    // ends up as ERROR_DB_ACCESSING_DATA.
                    dm.UpdateDataSet(profileDS);

                    // The lookup runs after the insert, so it sees the profile as it now stands.
                    UniqueStringArray Actors = GetInvolvedStations(
                        new ExtProfileName(
                            sPName, 
                            System.Convert.ToString(nPVersion)));

                    // Each station in the list gets a FORCED_RESCAN alive state so it reloads the
                    // changed profile.
                    SetAliveReturnStateIntern (
                        _sFunction, 
                        sStation, 
                        sUser, 
                        Actors.ToStringArray(), 
                        (int) ALIVEFUNCTION.FORCED_RESCAN,
                        true);

                    LogMsg(LOG_LEVEL_FUNCTION,
                       _sFunction,
                       "successful");
                }
                catch (DpuException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    // The DpuException names "DBLayer" as its source and keeps the original
                    // exception as its inner exception.
                    throw new DpuException(ex, "DBLayer", _sFunction, ErrorCode.ERROR_DB_ACCESSING_DATA);
                }
            }
            catch (DpuException ex)
            {
                LogException(_sFunction, ex);
                throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
            }
            catch (Exception ex)
            {
                LogException(_sFunction, ex);
                throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
            }
            LogMsg((uint)LogLevels.DML_PROTOCOL,
                          _sFunction +
                          " leave function");
        }

        /// <summary>
        /// Changes only the sync info; passing DateTime.MinValue as the time asks the worker to
        /// leave LASTCHANGE unchanged.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void ChangeProfileAdjustInfo1(
            int nSecure,
            string sStation,
            string sUser,
            string sPName,
            int nPVersion,
            uint uiAdjustInfo,
            ref string sMessage)
        {
            // The label ends in ChangeProfileAdjustInfo1() in the logs.
            ChangeProfileAdjustInfoInt (
                GetType().Name + ".ChangeProfileAdjustInfo1()",
                (Cryptography.Method) nSecure,
                sStation,
                sUser,
                sPName,
                nPVersion,
                DateTime.MinValue,
                uiAdjustInfo
                );

            sMessage = GetMessageForClient (
                sMessage);
        }

        /// <summary>
        /// Updates SYNCINFO, and LASTCHANGE when a time is given, of an existing profile row.
        /// Unlike ChangeProfileInt, it does not notify the involved stations.
        /// </summary>
        public void ChangeProfileAdjustInfoInt(
            string _sFunction,
            Cryptography.Method CryptoMethod,
            string sStation,
            string sUser,
            string sPName,
            int nPVersion,
            DateTime dtLastChange,
            uint uiAdjustInfo)
        {

            LogMsg((uint)LogLevels.DML_PROTOCOL,
                   _sFunction +
                   " entry function",
                   " sStation=\"", sStation,
                   "\" sUser=\"", sUser,
                   "\" sPName=\"", sPName,
                   "\" nPVersion=", nPVersion,
                   "\" uiAdjustInfo=", uiAdjustInfo, "\"");

            try
            {
                #region Check DPU license

                CheckLicense(_sFunction);

                #endregion

                // The MinValue test below runs on the converted value, so LASTCHANGE is left
                // unchanged only when DBDateTime returns DateTime.MinValue.
                dtLastChange = DpuDateTime.DBDateTime(dtLastChange);

                try
                {
                    DM_DpuProfile dm = new DM_DpuProfile();
                    DS_Profile profileDS = new DS_Profile();

                    // Loads the profile row for the name and version into profileDS.
                    dm.Fill_DS_Tbl_All_byProfileName(sPName, nPVersion, ref profileDS, true);

                    // Rows[0] is read without a count check; when no profile matches, the indexer
                    // throws and the generic catch reports ERROR_DB_ACCESSING_DATA, not
                    // ERROR_PROFILE_NOT_FOUND. A uiAdjustInfo above int.MaxValue makes the next
                    // line throw and is reported the same way.
                    DS_Profile.PROFILERow p = (DS_Profile.PROFILERow)profileDS.PROFILE.Rows[0];
                    p.SYNCINFO = System.Convert.ToInt32(uiAdjustInfo);
                    // DateTime.MinValue means "no time given" and keeps the stored LASTCHANGE.
                    if (dtLastChange != DateTime.MinValue)
                    {
                        p.LASTCHANGE = dtLastChange;
                    }
                    dm.UpdateDataSet(profileDS);

                    LogMsg(LOG_LEVEL_FUNCTION,
                       _sFunction,
                       "successful");
                }
                catch (DpuException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    // The original exception is kept as the inner exception, with "DBLayer" as
                    // source.
                    throw new DpuException(ex, "DBLayer", _sFunction, ErrorCode.ERROR_DB_ACCESSING_DATA);
                }
            }
            catch (DpuException ex)
            {
                LogException(_sFunction, ex);
                throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
            }
            catch (Exception ex)
            {
                LogException(_sFunction, ex);
                throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
            }

            LogMsg((uint)LogLevels.DML_PROTOCOL,
                          _sFunction +
                          " leave function");
        }

        /// <summary>
        /// WCF operation that replaces the configuration, meta info, sync info and time of an
        /// existing profile; the label ends in ChangeProfile1().
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void ChangeProfile(
            int nSecure,
            string sStation,
            string sUser,
            string sPName,
            int nPVersion,
            DateTime dtLastChange,
            string sConfiguration,
            uint uiAdjustInfo,
            string sMetaInfo,
            ref string sMessage
            ) 
        {
            // The client's sMessage is updated only after the worker returns normally.
            ChangeProfileInt (
                GetType().Name + ".ChangeProfile1()",
                (Cryptography.Method) nSecure,
                sStation,
                sUser,
                sPName,
                nPVersion,
                dtLastChange,
                sConfiguration,
                uiAdjustInfo,
                sMetaInfo
                );

            sMessage = GetMessageForClient (
                sMessage);
        }

        /// <summary>
        /// Overwrites an existing profile row and notifies the involved stations with
        /// FORCED_RESCAN. A missing profile gives ERROR_PROFILE_NOT_FOUND with a translated message
        /// built from the name and version.
        /// </summary>
        public void ChangeProfileInt (
            string _sFunction,
            Cryptography.Method CryptoMethod,
            string sStation,
            string sUser,
            string sPName,
            int nPVersion,
            DateTime dtLastChange,
            string sConfiguration,
            uint uiAdjustInfo,
            string sMetaInfo
            ) 
        {                        

            LogMsg((uint)LogLevels.DML_PROTOCOL,
                   _sFunction +
                   " entry function",
                   " sStation=\"", sStation,
                   "\" sUser=\"", sUser,
                   "\" sPName=\"", sPName,
                   "\" nPVersion=", nPVersion,
                   "\" uiAdjustInfo=", uiAdjustInfo, "\"");

            try
            {
                #region Check DPU license

                CheckLicense(_sFunction);

                #endregion

                dtLastChange = DpuDateTime.DBDateTime(dtLastChange);

                try
                {
                    DM_DpuProfile profilemap = new DM_DpuProfile();
                    DS_Profile profileDS = new DS_Profile();

                    profilemap.Fill_DS_Tbl_All_byProfileName(
                        sPName, 
                        nPVersion, 
                        ref profileDS, 
                        true);

                    // Checked before Rows[0] is read, so a missing profile produces the not-found
                    // error instead of an index exception.
                    if (profileDS.PROFILE.Rows.Count > 0)
                    {
                        DS_Profile.PROFILERow p = (DS_Profile.PROFILERow)profileDS.PROFILE.Rows[0];
                        p.CONFIGURATION = EncodeString(sConfiguration);
                        p.METAINFO = sMetaInfo;
                        p.SYNCINFO = System.Convert.ToInt32(uiAdjustInfo);
                        p.LASTCHANGE = dtLastChange;
                        profilemap.UpdateDataSet(profileDS);

                        // Stations are looked up and notified only after UpdateDataSet has
                        // succeeded, so no rescan is requested for a change that was not stored.
                        UniqueStringArray Actors = GetInvolvedStations(
                                new ExtProfileName(
                                    sPName, 
                                    System.Convert.ToString(nPVersion)));

                        SetAliveReturnStateIntern (
                            _sFunction, 
                            sStation, 
                            sUser, 
                            Actors.ToStringArray(), 
                            (int) ALIVEFUNCTION.FORCED_RESCAN,
                            true);
                    }
                    else
                    {
                        // The resource text is formatted with the profile name as {0} and the
                        // version as {1}.
                        throw new DpuException(
                            "DBLayer",
                            _sFunction,
                            string.Format (
                                m_Translator.GetResourceString("TXT_ROW_DOES_NOT_EXIST1"),
                                sPName,
                                nPVersion),
                            ErrorCode.ERROR_PROFILE_NOT_FOUND);
                    }
                    LogMsg(LOG_LEVEL_FUNCTION,
                       _sFunction,
                       "successful");
                }
                catch (DpuException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    // Other exceptions are reported as ERROR_NETWORK_CONTACT with only their
                    // message text; the original exception object is not attached.
                    throw new DpuException(
                        _sActor,
                        _sFunction,
                        ex.Message,
                        ErrorCode.ERROR_NETWORK_CONTACT);
                }
            }
            catch (DpuException ex)
            {
                LogException(_sFunction, ex);
                throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
            }
            catch (Exception ex)
            {
                LogException(_sFunction, ex);
                throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
            }

            LogMsg((uint)LogLevels.DML_PROTOCOL,
                          _sFunction +
                          " leave function");
        }

        /// <summary>
        /// WCF operation that reads one profile into the ref parameters; the worker is called with
        /// SILENT_ON, which enables its logging.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetProfile(
            int nSecure,
            string sStation,
            string sUser,
            string sPName,
            int nPVersion,
            ref string sConfiguration,
            ref uint uiAdjustInfo,
            ref string sMetaInfo,
            ref DateTime dtLastChange,
            ref string sMessage
            ) 
        {            
            // On success every ref output is overwritten; on a fault the outputs and sMessage keep
            // the values the client sent.
            GetProfileInt (
                GetType().Name + ".GetProfile1()",
                (Cryptography.Method) nSecure,
                sStation,
                sUser,
                sPName,
                nPVersion,
                Enums.SILENT_MODE.SILENT_ON,
                ref sConfiguration,
                ref uiAdjustInfo,
                ref sMetaInfo,
                ref dtLastChange);

            sMessage = GetMessageForClient (
                sMessage);
        }

        /// <summary>
        /// Overload that splits the ExtProfileName into its Name and Version_ and forwards them to
        /// the string and int overload.
        /// </summary>
        public void GetProfileInt(
            string _sFunction,
            Cryptography.Method CryptoMethod,
            string sStation,
            string sUser,
            ExtProfileName PName,
            Enums.SILENT_MODE SilentMode,
            ref string sConfiguration,
            ref uint uiAdjustInfo,
            ref string sMetaInfo,
            ref DateTime dtLastChange)
        {
            GetProfileInt (
                _sFunction,
                CryptoMethod,
                sStation,
                sUser,
                PName.Name,
                PName.Version_,
                SilentMode,
                ref sConfiguration,
                ref uiAdjustInfo,
                ref sMetaInfo,
                ref dtLastChange);
        }

        /// <summary>
        /// Reports whether a profile with this name and version can be read: true when
        /// GetProfileInt returns without throwing, false on any exception, including a failed
        /// license check or a database error.
        /// </summary>
        private bool CheckProfileExits(
            ExtProfileName PName)
        {
            bool fRetVal = false;

            try
            {
                string sConfiguration = string.Empty;
                string sMetaInfo = string.Empty;
                uint uiAdjustInfo = 0;
                DateTime dtLastChange = DateTime.MinValue;

                // SILENT_OFF suppresses all logging in GetProfileInt, so checking for a profile
                // that does not exist leaves no exception record in the log.
                GetProfileInt(
                    "MirrorProfile",
                    Cryptography.Method.NONE,
                    System.Environment.MachineName,
                    System.Environment.UserName,
                    PName,
                    Enums.SILENT_MODE.SILENT_OFF,
                    ref sConfiguration,
                    ref uiAdjustInfo,
                    ref sMetaInfo,
                    ref dtLastChange);

                // Reached only when the read succeeded; both catches below leave fRetVal false.
                fRetVal = true;
            }
            catch (FaultException)
            {
            }
            catch (Exception)
            {
            }

            return fRetVal;
        }

        /// <summary>
        /// Reads one profile row and decodes its configuration. SilentMode decides whether anything
        /// is logged: SILENT_ON writes the entry, success, exception and leave records, while
        /// SILENT_OFF writes none of them but still throws the same faults.
        /// </summary>
        public void GetProfileInt(
            string _sFunction,
            Cryptography.Method CryptoMethod,
            string sStation,
            string sUser,
            string sPName,
            int nPVersion,
            Enums.SILENT_MODE SilentMode,
            ref string sConfiguration,
            ref uint uiAdjustInfo,
            ref string sMetaInfo,
            ref DateTime dtLastChange)
        {
            // The uiAdjustInfo logged here is the value passed in by the caller, not the stored
            // one.
            if (SilentMode == Enums.SILENT_MODE.SILENT_ON)
            {
                LogMsg((uint)LogLevels.DML_PROTOCOL,
                    _sFunction +
                    " entry function",
                    " sStation=\"", sStation,
                    "\" sUser=\"", sUser,
                    "\" sPName=\"", sPName,
                    "\" nPVersion=", nPVersion,
                    "\" uiAdjustInfo=", uiAdjustInfo, "\"");
            }

            try
            {
                #region Check DPU license

                CheckLicense(_sFunction);

                #endregion

                DM_DpuProfile profileMap = new DM_DpuProfile();
                DS_Profile profileDS = new DS_Profile();

                try
                {
                    profileMap.Fill_DS_Tbl_All_byProfileName(
                        sPName,
                        nPVersion,
                        ref profileDS,
                        true);
                    // Only the first matching row is read; a missing profile raises
                    // ERROR_PROFILE_NOT_FOUND with _sActor as source.
                    if (profileDS.PROFILE.Rows.Count > 0)
                    {

                        DS_Profile.PROFILERow p = (DS_Profile.PROFILERow)profileDS.PROFILE.Rows[0];
                        // Reverses the EncodeString applied when the profile was added or changed.
                        sConfiguration = DecodeString(p.CONFIGURATION);
                        // A null METAINFO column becomes an empty string, so callers never get
                        // null from the database here.
                        if (p.IsMETAINFONull())
                        {
                            sMetaInfo = "";
                        }
                        else
                        {
                            sMetaInfo = p.METAINFO;
                        }
                        // Convert.ToUInt32 throws OverflowException for a negative SYNCINFO, which
                        // the generic catch reports as ERROR_DB_ACCESSING_DATA.
                        uiAdjustInfo = System.Convert.ToUInt32(p.SYNCINFO);
                        // The stored time is returned after MarkAsUtc, matching the times shown in
                        // the name listings.
                        dtLastChange = p.LASTCHANGE;
                        DpuDateTime.MarkAsUtc (ref dtLastChange);
                    }
                    else
                    {
                        // A DpuException thrown here passes through the next catch unchanged, so
                        // its ERROR_PROFILE_NOT_FOUND code reaches the fault.
                        throw new DpuException(
                                _sActor,
                                _sFunction,
                                string.Format (
                                    m_Translator.GetResourceString("TXT_ROW_DOES_NOT_EXIST1"),
                                    sPName,
                                    nPVersion),
                                ErrorCode.ERROR_PROFILE_NOT_FOUND);
                    }
                }
                catch (DpuException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    // Non-Dpu errors keep only their message text and are reported as
                    // ERROR_DB_ACCESSING_DATA from "DBLayer".
                    throw new DpuException(
                        "DBLayer",
                        _sFunction,
                        ex.Message,
                        ErrorCode.ERROR_DB_ACCESSING_DATA);
                }

                // The success record depends on the same mode flag as the entry record.
                if (SilentMode == Enums.SILENT_MODE.SILENT_ON)
                {
                    LogMsg(LOG_LEVEL_FUNCTION,
                       _sFunction,
                       "successful");
                }
            }
            catch (DpuException ex)
            {
                if (SilentMode == Enums.SILENT_MODE.SILENT_ON)
                {
                    LogException(_sFunction, ex);
                }
                // The fault is thrown whatever the mode; only the logging depends on SilentMode.
                throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
            }
            catch (Exception ex)
            {
                if (SilentMode == Enums.SILENT_MODE.SILENT_ON)
                {
                    LogException(_sFunction, ex);
                }
                throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
            }
            if (SilentMode == Enums.SILENT_MODE.SILENT_ON)
            {
                LogMsg((uint)LogLevels.DML_PROTOCOL,
                          _sFunction +
                          " leave function");
            }
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void DeleteProfile(
            int nSecure,
            string sStation,
            string sUser,
            string sPName,
            int nPVersion,
            ref string sMessage)
        {
            DeleteProfileInt(
                GetType().Name + ".DeleteProfile1()",
                (Cryptography.Method) nSecure,
                sStation,
                sUser,
                sPName,
                nPVersion);

            sMessage = GetMessageForClient (
                sMessage);
        }

        /// <summary>
        /// Deletes all rows returned for the profile and requests a FORCED_RESCAN from the stations
        /// involved with it. The station list is gathered first, while the profile is still stored,
        /// and used after the rows are gone.
        /// </summary>
        public void DeleteProfileInt(
            string _sFunction,
            Cryptography.Method CryptoMethod,
            string sStation,
            string sUser,
            string sPName,
            int nPVersion)
        {
            LogMsg((uint)LogLevels.DML_PROTOCOL,
                   _sFunction +
                   " entry function",
                   " sStation=\"", sStation,
                   "\" sUser=\"", sUser,
                   "\" sPName=\"", sPName,
                   "\" nPVersion=", nPVersion, "\"");

            try
            {
                #region Check DPU license

                CheckLicense(_sFunction);

                #endregion

                // Starts out empty so the variable is always assigned, even though the next call
                // either replaces it or throws.
                UniqueStringArray Actors = new UniqueStringArray();
                try
                {
                    // Any exception from the lookup is rethrown and stops the deletion before any
                    // row is touched.
                    Actors = GetInvolvedStations (                            
                            new ExtProfileName(
                                sPName, 
                                System.Convert.ToString(nPVersion)));
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                try
                {
                    DM_DpuProfile dm = new DM_DpuProfile();
                    // GetProfileDSInt receives the same label, crypto method, station and user,
                    // and returns the dataset that is checked and deleted below.
                    DS_Profile profileDS = GetProfileDSInt(_sFunction, CryptoMethod, sStation, sUser, sPName, nPVersion);
                    if (profileDS.PROFILE.Rows.Count > 0)
                    {
                        // Delete marks each row for removal; nothing leaves the database until
                        // UpdateDataInt writes the dataset back.
                        foreach (DS_Profile.PROFILERow r in profileDS.PROFILE.Rows)
                        {
                            r.Delete();
                        }
                        // Writes the deletions; the rescan is requested only after this call
                        // returns.
                        UpdateDataInt(_sFunction, CryptoMethod, sStation, sUser, profileDS);

                        // Uses the station list taken before the rows were deleted.
                        SetAliveReturnStateIntern (
                            _sFunction, 
                            sStation, 
                            sUser, 
                            Actors.ToStringArray(), 
                            (int) ALIVEFUNCTION.FORCED_RESCAN,
                            true);
                    }
                    else
                    {
                        // This not-found exception is caught by the catch just below, so the
                        // caller sees it only as the inner exception of an ERROR_NETWORK_CONTACT
                        // DpuException.
                        throw new DpuException(
                            "DBLayer",
                            _sFunction,
                            string.Format (
                                m_Translator.GetResourceString("TXT_ROW_DOES_NOT_EXIST1"),
                                sPName,
                                nPVersion),
                            ErrorCode.ERROR_PROFILE_NOT_FOUND);
                    }
                }
                catch (Exception ex)
                {
                    // Every exception from this block is logged here, and the outer catch logs the
                    // wrapping DpuException again.
                    LogException(_sFunction, ex);
                    // The original exception, including ERROR_PROFILE_NOT_FOUND, is kept as the
                    // inner exception.
                    throw new DpuException(ex, "DBLayer", _sFunction, ErrorCode.ERROR_NETWORK_CONTACT);
                }

                LogMsg(LOG_LEVEL_FUNCTION,
                   _sFunction,
                   "successful");
            }
            catch (DpuException ex)
            {
                LogException(_sFunction, ex);
                throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
            }
            catch (Exception ex)
            {
                LogException(_sFunction, ex);
                throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
            }
            LogMsg((uint)LogLevels.DML_PROTOCOL,
                      _sFunction +
                      " leave function");
        }


        /// <summary>
        /// Setzt den Zeitpunkt der »letzten Änderung« fuer das Profil mit dem
        /// entsprechenden Namen und Version auf den uebergebenen Zeitpunkt.
        /// </summary>
        private void ChangeProfileLastChange(
            string sPName,
            int nPVersion,
            DateTime dtLastChange)
        {
            // Has no license check, no logging and no fault wrapping, so callers receive
            // DpuException directly.
            try
            {
                DM_DpuProfile profilemap = new DM_DpuProfile();
                DS_Profile profileDS = new DS_Profile();

                // Loads the profile row for the name and version, as in the other workers.
                profilemap.Fill_DS_Tbl_All_byProfileName(
                    sPName,
                    nPVersion,
                    ref profileDS,
                    true);

                // Converted with DBDateTime, as in AddProfileInt and ChangeProfileInt, so stored
                // times pass through the same conversion.
                dtLastChange = DpuDateTime.DBDateTime(dtLastChange);
                // When no row matches, nothing is changed and the update below writes an
                // unmodified dataset, so a missing profile gives no error.
                if (profileDS.PROFILE.Rows.Count > 0)
                {
                    ((DS_Profile.PROFILERow)profileDS.PROFILE.Rows[0]).LASTCHANGE = dtLastChange;
                }
                // Runs whether or not a row was found.
                profilemap.UpdateDataSet(profileDS);
            }
            catch (DpuException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Non-Dpu errors become ERROR_NETWORK_CONTACT with the literal function label and
                // only the message text.
                throw new DpuException(
                        _sActor,
                        "ChangeProfileLastChange",
                        ex.Message,
                        ErrorCode.ERROR_NETWORK_CONTACT);
            }            
        }


        /// <summary>
        /// Reads a local profile and every subprofile listed in its configuration, packs them into
        /// one transfer object and sends it through the given client's MirrorProfile. A missing
        /// profile or subprofile throws before anything is sent.
        /// </summary>
        private void MirrorProfileHelper(
            DpuServiceClient cl,
            string sStation,
            string sUser,
            int nSecure, 
            ExtProfileName epn)
        {
            // The transfer type comes from the proxy layer, so its fields must match what the
            // receiving service expects.
            DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceTransProfile dstp = new DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceTransProfile();

            string sConfiguration = string.Empty;
            string sMetaInfo = string.Empty;
            uint uiAdjustInfo = 0;
            DateTime dtLastChange = DateTime.MinValue;

            // Logging is on (SILENT_ON) and the profile is read through the ExtProfileName
            // overload.
            GetProfileInt("MirrorProfileHelper", (Cryptography.Method) nSecure, sStation, sUser, epn, RentaRo.Common.Enums.SILENT_MODE.SILENT_ON, ref sConfiguration, ref uiAdjustInfo, ref sMetaInfo, ref dtLastChange);

            dstp.sName = epn.Name;
            dstp.nVersion = epn.Version_;
            // Each *Specified flag is set to true so that the matching value-type field is written
            // when the object is serialized; with the flag left false the value would be dropped.
            dstp.nVersionSpecified = true;

            dstp.sConfiguration = sConfiguration;
            dstp.uiAdjustInfo = uiAdjustInfo;
            dstp.uiAdjustInfoSpecified = true;
            dstp.sMetaInfo = sMetaInfo;
            dstp.dtLastChange = dtLastChange;
            dstp.dtLastChangeSpecified = true;

            XmlDocument xmlDoc = new XmlDocument();
            // The decoded configuration must be well-formed XML; an empty or malformed string
            // makes LoadXml throw XmlException and nothing is sent.
            xmlDoc.LoadXml(sConfiguration);

            // Relative to the document node, this path selects the subprofile elements directly
            // under a root element named "uses"; for "<uses><subprofile name=\"A\" type=\"T\"
            // version=\"2\"/></uses>" it finds one node, so one subprofile A, T, 2 is fetched.
            string strPath = "uses/subprofile";
            XmlNodeList nl = xmlDoc.SelectNodes(strPath);
            dstp.SubProfiles = new DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceTransSubProfile[nl.Count];

            int i = 0;
            foreach (XmlNode xNode in nl)
            {
                dstp.SubProfiles[i] = new DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceTransSubProfile();

                // All three attributes are read without null checks; a subprofile element missing
                // any of them throws when InnerText is read.
                XmlAttribute xAName = xNode.Attributes["name"];
                XmlAttribute xAType = xNode.Attributes["type"];
                XmlAttribute xAVersion = xNode.Attributes["version"];

                string sSubConfiguration = string.Empty;
                string sSubMetaInfo = string.Empty;
                uint uiSubAdjustInfo = 0;
                DateTime dtSubLastChange = DateTime.MinValue;

                // Each listed subprofile is read from the local store first; a missing one ends
                // the mirror with a fault before cl.MirrorProfile is called.
                this.GetSubProfileInt("MirrorProfiles", (Cryptography.Method)nSecure, sStation, sUser, xAName.InnerText, xAType.InnerText,
                                        System.Convert.ToInt32(xAVersion.InnerText), RentaRo.Common.Enums.SILENT_MODE.SILENT_ON, ref sSubConfiguration,
                                        ref uiSubAdjustInfo, ref sSubMetaInfo, ref dtSubLastChange);

                dstp.SubProfiles[i].sName = xAName.InnerText;
                dstp.SubProfiles[i].sType = xAType.InnerText;
                // The version text is parsed a second time with Parser.Int32 for the transfer
                // object, after Convert.ToInt32 was used for the lookup above.
                dstp.SubProfiles[i].nVersion = Parser.Int32(xAVersion.InnerText);
                dstp.SubProfiles[i].nVersionSpecified = true;

                dstp.SubProfiles[i].sConfiguration = sSubConfiguration;
                dstp.SubProfiles[i].uiAdjustInfo = uiSubAdjustInfo;
                dstp.SubProfiles[i].uiAdjustInfoSpecified = true;
                dstp.SubProfiles[i].sMetaInfo = sSubMetaInfo;
                dstp.SubProfiles[i].dtLastChange = dtSubLastChange;
                dstp.SubProfiles[i].dtLastChangeSpecified = true;

                i++;
            }

            // Sent only after the profile and every listed subprofile were read and packed without
            // error.
            cl.MirrorProfile(sStation, sUser, dstp);
        }

        /// <summary>
        /// Mirrors a single subprofile: reads it locally by name, type and version, copies it into
        /// a transfer object and sends it through MirrorSubProfile.
        /// </summary>
        private void MirrorSubProfileHelper(DpuServiceClient cl, string sStation, string sUser, int nSecure, ExtProfileName epn)
        {
            DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceTransSubProfile dstp = new DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceTransSubProfile();

            string sConfiguration = string.Empty;
            string sMetaInfo = string.Empty;
            uint uiAdjustInfo = 0;
            DateTime dtLastChange = DateTime.MinValue;

            // A missing subprofile throws here, so nothing is sent to the client.
            this.GetSubProfileInt("MirrorSubProfileHelper", (Cryptography.Method)nSecure, sStation, sUser, epn.Name, epn.Type,
                                        epn.Version_, RentaRo.Common.Enums.SILENT_MODE.SILENT_ON, ref sConfiguration,
                                        ref uiAdjustInfo, ref sMetaInfo, ref dtLastChange);

            dstp.sName = epn.Name;
            dstp.sType = epn.Type;
            dstp.nVersion = epn.Version_;
            dstp.nVersionSpecified = true;

            dstp.sConfiguration = sConfiguration;
            dstp.uiAdjustInfo = uiAdjustInfo;
            dstp.uiAdjustInfoSpecified = true;
            dstp.sMetaInfo = sMetaInfo;
            dstp.dtLastChange = dtLastChange;
            dstp.dtLastChangeSpecified = true;

            // The *Specified flags above are all set to true, so the version, sync info and time
            // are included in what is sent.
            cl.MirrorSubProfile(sStation, sUser, dstp);
        }
    }
}
