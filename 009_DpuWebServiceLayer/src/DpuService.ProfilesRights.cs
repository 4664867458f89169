/*
 * Exposes SOAP web methods that read and delete stored profiles and publish or read access rights,
 * each wrapping a worker method that does the real work. The public entry points only pick a
 * crypto method, either from a bool flag or by casting an int, and the numbered "1" variants also
 * return the collected messages through m_MessageContainer. Every worker follows the same order:
 * log entry, check the license and secure level, decrypt inputs when the service crypto method is
 * set, then access the data layer. Errors are gathered as DpuException and turned into a
 * SoapException at the outer boundary, so callers see one fault type with a detail node carrying
 * function, message and error code. Rights rows keep the right ID and a client ID together in one
 * RIGHTID column, joined by the '¶' character.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Configuration;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.Data;

using DBLayer.DataManager;

using RentaRo;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;
using RentaRo.HelpClasses;
using RentaRo.Crypto;
using RentaRo.Messaging;
using RentaRo.GUI.Translator;


namespace DpuWebServiceLayer
{
    public partial class DpuService : WebService
    {
        /// <summary>
        /// Get the profile information from the data layer by using the function
        /// 'GetProfileInt'
        /// </summary>
        /// <remarks>
        /// If the profile information is to encrypt and the encryption is a faliure
        /// the 'SoapException' with the error code 'ERR_DECRYPTION' is raised.
        /// </remarks>
        /// <param name="_sFunction">name of worker function</param>
        /// <param name="CryptoMethod">crypto method</param>
        /// <param name="sStation">station name with version identifier</param>
        /// <param name="sUser">user information of calling instance</param>
        /// <param name="sPName">profile name</param>
        /// <param name="nPVersion">profile version</param>
        /// <param name="sConfiguration">the XML string of the configuration</param>
        /// <param name="uiAdjustInfo">the adjusting info of this profile</param>
        /// <param name="sMetaInfo">the XML string with the meta information of the profile configurations</param>
        /// <param name="dtLastChange">the date time of the last modification</param>
        public void GetProfileInt(
            string _sFunction,
            Cryptography.Method CryptoMethod,
            string sStation,
            string sUser,
            string sPName,
            int nPVersion,
            ref string sConfiguration,
            ref uint uiAdjustInfo,
            ref string sMetaInfo,
            ref DateTime dtLastChange)
        {
            // Logs the parameters as they arrived, so when encryption is active sPName appears
            // here still encrypted. Only uiAdjustInfo's incoming value is logged among the ref
            // parameters.
            LogMsg(DpuEvtLogFlags.LOG_FUNCTION_BORDERS, _sFunction + " entry function"
                , " sStation=\""
                , sStation
                , "\" sUser=\""
                , sUser
                , "\" sPName=\""
                , sPName
                , "\" nPVersion="
                , nPVersion
                , "\" uiAdjustInfo="
                , uiAdjustInfo
                , "\""
            ); // LogMsg(...)
            // The outer try turns any DpuException or other exception into a SoapException. Both
            // catch blocks rethrow, so the leave-function log at the end only runs on success.
            try
            {
                // Both checks run before any decryption or database access; a failure here skips
                // all data work and ends in the SoapException handlers below.
                CheckLicense(_sFunction);
                CheckSecureLevel(_sFunction, CryptoMethod);
                // Whether decryption and encryption happen depends on the service-wide
                // m_CryptoMethod field; the caller's CryptoMethod argument is only passed to
                // CheckSecureLevel.
                if (m_CryptoMethod != Cryptography.Method.NONE)
                {
                    try
                    {
                        // Only the profile name is decrypted; nPVersion is an int and is used as
                        // received.
                        sPName = Cryptography.Decrypt(sPName, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception e)
                    {
                        // A failed decryption becomes a DpuException with ERR_DECRYPTION, which
                        // the outer catch turns into a SoapException carrying that code.
                        throw new DpuException(
                            _sActor,
                            _sFunction,
                            e.Message,
                            DpuErrorCodes.ERR_DECRYPTION
                        ); // new DpuException(...)
                    } // catch
                } // if

                // The data manager fills the typed DS_Profile dataset; the trailing true argument
                // is passed through to the data layer as given.
                DM_DpuProfile dmProfile = new DM_DpuProfile();
                DS_Profile dsProfile = new DS_Profile();
                try
                {
                    dmProfile.Fill_DS_Tbl_All_byProfileName(
                        sPName,
                        nPVersion,
                        ref dsProfile,
                        true);
                    

                    // Only the first PROFILE row is used; any further rows for the same name and
                    // version are ignored.
                    if (dsProfile.PROFILE.Rows.Count > 0)
                    {
                        DS_Profile.PROFILERow rowProfile = (DS_Profile.PROFILERow)dsProfile.PROFILE.Rows[0];
                        // The encrypted branch sends CONFIGURATION and METAINFO encrypted as
                        // stored, while the plain branch runs CONFIGURATION through DecodeString
                        // and maps a null METAINFO to an empty string.
                        if (m_CryptoMethod != Cryptography.Method.NONE)
                        {
                            try
                            {
                                sConfiguration = Cryptography.Encrypt(rowProfile.CONFIGURATION, m_sW2C, m_CryptoMethod);
                                sMetaInfo = Cryptography.Encrypt(rowProfile.METAINFO, m_sW2C, m_CryptoMethod);
                            }
                            catch (Exception e)
                            {
                                // Any failure while encrypting the outgoing values is reported
                                // with the ERR_DECRYPTION code as well.
                                throw new DpuException(
                                    _sActor,
                                    _sFunction,
                                    e.Message,
                                    DpuErrorCodes.ERR_DECRYPTION
                                ); // new DpuException(...)
                            } // catch

                            // Convert.ToUInt32 throws OverflowException for a negative SYNCINFO,
                            // which the generic catch below reports as ERR_GETTING_PROFILE.
                            uiAdjustInfo = Convert.ToUInt32(rowProfile.SYNCINFO);
                            dtLastChange = rowProfile.LASTCHANGE;
                        }
                        // if
                        else
                        {
                            // DecodeString is applied only in the unencrypted branch; encrypted
                            // callers receive the stored configuration text encrypted without this
                            // step.
                            sConfiguration = DecodeString(rowProfile.CONFIGURATION);
                            // The typed row accessor for a null column is avoided by checking
                            // IsMETAINFONull first, so callers get "" instead of an exception.
                            if (rowProfile.IsMETAINFONull())
                            {
                                sMetaInfo = "";
                            }
                            // if
                            else
                            {
                                sMetaInfo = rowProfile.METAINFO;
                            } // else
                            uiAdjustInfo = Convert.ToUInt32(rowProfile.SYNCINFO);
                            dtLastChange = rowProfile.LASTCHANGE;
                        } // else
                        // Runs for both branches, so dtLastChange is marked as UTC whether or not
                        // encryption was used.
                        DpuDateTime.MarkAsUtc(ref dtLastChange);
                    }
                    // if
                    else
                    {
                        // No matching row is reported as ERR_UNKNOWN_PROFILE with a translated
                        // message built from the name and version, e.g. profile "A" version 3.
                        throw new DpuException(
                            _sActor,
                            _sFunction,
                            String.Format(
                                m_Translator.GetResourceString("TXT_ROW_DOES_NOT_EXIST1"),
                                sPName,
                                nPVersion
                            ), // String.Format(...)
                            DpuErrorCodes.ERR_UNKNOWN_PROFILE
                        ); // new DpuException(...)
                    } // else
                }
                catch (DpuException e)
                {
                    // A DpuException raised inside this block, such as ERR_UNKNOWN_PROFILE or
                    // ERR_DECRYPTION, passes on unchanged so its own error code reaches the SOAP
                    // fault.
                    throw e;
                }
                catch (Exception e)
                {
                    // Any other failure, typically from the data layer or the conversions, is
                    // wrapped with actor "DBLayer" and ERR_GETTING_PROFILE.
                    throw new DpuException(
                        "DBLayer",
                        _sFunction,
                        e.Message,
                        DpuErrorCodes.ERR_GETTING_PROFILE
                        ); // new DpuException(...)
                }                
                LogMsg(DpuEvtLogFlags.LOG_INFO, _sFunction, "successful");
            }
            catch (DpuException e)
            {
                // The DpuException's actor, function and error code go into the fault detail node,
                // so the client sees the code chosen inside the method.
                LogException(_sFunction, e);
                throw new SoapException(
                    e.Message,
                    SoapException.ServerFaultCode,
                    e.Actor,
                    CreateSoapDetailNode(e.Function, e.Message, e.ErrorCode),
                    e.InnerException
                ); // throw new SoapException(...)
            }
            catch (System.Exception e)
            {
                // Exceptions that are not DpuException are reported with the service actor and the
                // ERR_GETTING_RIGHTS code.
                LogException(_sFunction, e);
                throw new SoapException(
                   e.Message,
                   SoapException.ServerFaultCode,
                   _sActor,
                   CreateSoapDetailNode(_sFunction, e.Message, DpuErrorCodes.ERR_GETTING_RIGHTS),
                   e.InnerException
                ); // throw new SoapException(...)
            }
            LogMsg(DpuEvtLogFlags.LOG_FUNCTION_BORDERS, _sFunction + " leave function");
        } // GetProfileInt(...)




        /// <summary>
        /// Web method that maps fSecure to the SIMPLE crypto flag or to NONE and passes everything
        /// else unchanged to DeleteProfileInt.
        /// </summary>
        [WebMethod]
        public void DeleteProfile(
            bool fSecure,
            string sStation,
            string sUser,
            string sPName,
            int nPVersion)
        {
            DeleteProfileInt(
                this.GetType().Name + ".DeleteProfile()",
                (fSecure? (Cryptography.Method)DpuCryptoFlags.SIMPLE: Cryptography.Method.NONE),
                sStation,
                sUser,
                sPName,
                nPVersion
            ); // DeleteProfileInt(...)
        } // DeleteProfile(...)

        /// <summary>
        /// Variant taking the crypto method as a raw int cast to Cryptography.Method, and returning
        /// collected messages in docMessage.
        /// </summary>
        [WebMethod]
        public void DeleteProfile1(
            int nSecure,
            string sStation,
            string sUser,
            string sPName,
            int    nPVersion,
            ref XmlDocument docMessage
        ) // DeleteProfile1(...)
        {
            DeleteProfileInt(
                this.GetType().Name + ".DeleteProfile1()",
                (Cryptography.Method)nSecure,
                sStation,
                sUser,
                sPName,
                nPVersion
            ); // DeleteProfileInt(...)
            // Only reached when DeleteProfileInt returned normally; on a SoapException docMessage
            // is not refreshed.
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        } // DeleteProfile1(...)



        /// <summary>
        /// Delete the profile with the given name and version.
        /// </summary>
        /// <param name="_sFunction">name of worker function</param>
        /// <param name="CryptoMethod">crypto method</param>
        /// <param name="sStation">station name with version identifier</param>
        /// <param name="sUser">user information of calling instance</param>
        /// <param name="sPName">profile name</param>
        /// <param name="nPVersion">profile version</param>
        public void DeleteProfileInt(
            string _sFunction,
            Cryptography.Method CryptoMethod,
            string sStation,
            string sUser,
            string sPName,
            int nPVersion)
        {
            // Logs entry parameters in plain form; unlike the other workers this one does not
            // decrypt any parameter.
            LogMsg(DpuEvtLogFlags.LOG_FUNCTION_BORDERS, _sFunction + " entry function"
                , " sStation=\""
                , sStation
                , "\" sUser=\""
                , sUser
                , "\" sPName=\""
                , sPName
                , "\" nPVersion="
                , nPVersion
                , "\""
            ); // LogMsg(...)
            try
            {
                CheckLicense(_sFunction);
                CheckSecureLevel(_sFunction, CryptoMethod);

                // The set of stations that use the profile is looked up before the rows are
                // removed, so it can still be found through the profile name and version.
                UniqueStringArray cInvolvedStations = new UniqueStringArray();

                try
                {
                    // The version is converted to a string because ExtProfileName takes both parts
                    // as strings, e.g. ("A", 3) becomes ("A", "3").
                    cInvolvedStations = GetInvolvedStations(new ExtProfileName(sPName, Convert.ToString(nPVersion)));                                        
                }
                catch (Exception e)
                {
                	throw e;
                }

                // Every exception in this block, including the ERR_UNKNOWN_PROFILE raised below,
                // is logged and rewrapped as ERR_DELETING_PROFILE with actor "DBLayer".
                try
                {
                    DM_DpuProfile dmProfile = new DM_DpuProfile();
                    // The profile rows are loaded through GetProfileDSInt with the same function
                    // name, crypto method, station and user.
                    DS_Profile dsProfile = GetProfileDSInt(
                        _sFunction,
                        CryptoMethod,
                        sStation,
                        sUser,
                        sPName,
                        nPVersion
                    ); // GetProfileDSInt(...)
                    

                    if (dsProfile.PROFILE.Rows.Count > 0)
                    {
                        foreach (DS_Profile.PROFILERow rowProfile in dsProfile.PROFILE.Rows)
                        {
                            // Delete only marks each loaded row as deleted; the rows are removed
                            // from the database when UpdateDataInt writes the dataset back.
                            rowProfile.Delete();                            
                        }
                        // Update the database
                        UpdateDataInt(
                            _sFunction,
                            CryptoMethod,
                            sStation,
                            sUser,
                            dsProfile
                        ); // UpdateDataInt(...)

                        // Set the data flag for all stations involved
                        SetAliveReturnStateIntern(
                            _sFunction,
                            sStation,
                            sUser,
                            cInvolvedStations.ToStringArray(),
                            0,
                            true
                        ); // SetAliveReturnStateIntern(...) 
                    }
                    // if
                    else
                    {
                        // An unknown profile becomes a DpuException here, but the catch below
                        // wraps it again, so the client sees ERR_DELETING_PROFILE rather than
                        // ERR_UNKNOWN_PROFILE.
                        throw new DpuException(
                            "DBLayer",
                            _sFunction,
                            String.Format(
                                m_Translator.GetResourceString("TXT_ROW_DOES_NOT_EXIST1"),
                                sPName,
                                nPVersion
                            ), // String.Format(...)
                            DpuErrorCodes.ERR_UNKNOWN_PROFILE
                        ); // new DpuException(...)
                    } // else
                }
                catch (Exception e)
                {
                    // The exception is logged here and, once wrapped, logged again by the outer
                    // catch before it becomes a SoapException.
                    LogException(_sFunction, e);
                    throw new DpuException(
                        e,
                        "DBLayer",
                        _sFunction,
                        DpuErrorCodes.ERR_DELETING_PROFILE
                    ); // new DpuException(...)
                }
                LogMsg(DpuEvtLogFlags.LOG_INFO, _sFunction, "successful");
            }
            catch (DpuException e)
            {
                // Wraps the DpuException from the inner catch into a SoapException with its actor,
                // function and ERR_DELETING_PROFILE code.
                LogException(_sFunction, e);
                throw new SoapException(
                    e.Message,
                    SoapException.ServerFaultCode,
                    e.Actor,
                    CreateSoapDetailNode(e.Function, e.Message, e.ErrorCode),
                    e.InnerException
                ); // throw new SoapException(...)
            }
            catch (System.Exception e)
            {
                // Failures outside the inner block, such as from CheckLicense, CheckSecureLevel or
                // GetInvolvedStations when it throws a non-DpuException, get the
                // ERR_GETTING_RIGHTS code.
                LogException(_sFunction, e);
                throw new SoapException(
                   e.Message,
                   SoapException.ServerFaultCode,
                   _sActor,
                   CreateSoapDetailNode(_sFunction, e.Message, DpuErrorCodes.ERR_GETTING_RIGHTS),
                   e.InnerException
                ); // throw new SoapException(...)
            }
            LogMsg(DpuEvtLogFlags.LOG_FUNCTION_BORDERS, _sFunction + " leave function");
        } // DeleteProfileInt(...)



        /// <summary>
        /// Changes the last change timestamp of the given profile identified by its name and its version
        /// </summary>
        /// <param name="sPName">profile name</param>
        /// <param name="nPVersion">profile version</param>
        /// <param name="dtLastChange">profile timestamp</param>
        private void ChangeProfileLastChange(
            string sPName, Int32 nPVersion, DateTime dtLastChange
        ) // void ChangeProfileLastChange(...)
        {
            // Unlike the web-facing workers, this private helper does not log or build a
            // SoapException; it raises DpuException and leaves reporting to its caller.
            try
            {
                DM_DpuProfile dmProfile = new DM_DpuProfile();
                DS_Profile dsProfile = new DS_Profile();
                dmProfile.Fill_DS_Tbl_All_byProfileName(sPName, nPVersion, ref dsProfile, true);
                // The timestamp is converted with DpuDateTime.DBDateTime before it is stored,
                // matching how PublishRightsInt prepares its LASTCHANGE values.
                dtLastChange = DpuDateTime.DBDateTime(dtLastChange);
                // When no row exists for the name and version, nothing is changed, yet
                // UpdateDataSet is still called with the unchanged dataset.
                if (dsProfile.PROFILE.Rows.Count > 0)
                {
                    dsProfile.PROFILE[0].LASTCHANGE = dtLastChange;
                }
                dmProfile.UpdateDataSet(dsProfile);
            }
            catch (DpuException e)
            {
                // DpuException from the data layer passes through unchanged; any other exception
                // is wrapped with ERR_DELETING_PROFILE.
                throw e;
            }
            catch (Exception e)
            {
                throw new DpuException(
                    _sActor,
                    "ChangeProfileLastChange",
                    e.Message,
                    DpuErrorCodes.ERR_DELETING_PROFILE
                ); // new DpuException(...)
            }
        } // ChangeProfileLastChange(...)



        /// <summary>
        /// Exposes the given rights for all used rights clients.
        /// </summary>
        /// <param name="fSecure">use secure communication</param>
        /// <param name="sStation">station name with version identifier</param>
        /// <param name="sUser">user information of calling instance</param>
        /// <param name="nodeRights">rights datastructure with the given default rights</param>
        /// <param name="nodeControl">control datastructure</param>
        [WebMethod]
        public void PublishRights(
            bool fSecure,
            string sStation,
            string sUser,
            XmlNode nodeRights,
            XmlNode nodeControl
        ) // PublishRights(...)
        {
            // This wrapper uses the service-wide m_CryptoMethod when fSecure is true, while the
            // other bool wrappers use the SIMPLE flag.
            PublishRightsInt(
                this.GetType().Name + ".PublishRights()",
                (fSecure? m_CryptoMethod: Cryptography.Method.NONE),
                sStation,
                sUser,
                nodeRights,
                nodeControl
        );
        } // PublishRights(...)


        /// <summary>
        /// Variant taking the crypto method as a raw int, returning collected messages in
        /// docMessage after a successful publish.
        /// </summary>
        [WebMethod]
        public void PublishRights1(
            int nSecure,
            string sStation,
            string sUser,
            XmlNode nodeRights,
            XmlNode nodeControl,
            ref XmlDocument docMessage)
        {
            PublishRightsInt(
                this.GetType().Name + ".PublishRights1()",
                (Cryptography.Method)nSecure,
                sStation,
                sUser,
                nodeRights,
                nodeControl
            ); // PublishRightsInt(...)
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        } // PublishRights1(...)



        /// <summary>
        /// Exposes the given rights for all used rights clients.
        /// </summary>
        /// <param name="_sFunction">name of working function</param>
        /// <param name="CryptoMethod">crypto method</param>
        /// <param name="sStation">station name with version identifier</param>
        /// <param name="sUser">user information of calling instance</param>
        /// <param name="nodeRights">rights datastructure with the given default rights</param>
        /// <param name="nodeControl">control datastructure</param>
        public void PublishRightsInt(
            string _sFunction,
            Cryptography.Method CryptoMethod,
            string sStation,
            string sUser,
            XmlNode nodeRights,
            XmlNode nodeControl)
        {
            // Reads the whole rights table into memory, merges the published entries into it with
            // sorted lookup lists, then writes the dataset back in one UpdateDataSet call at the
            // end.
            try
            {
                CheckLicense(_sFunction);
                CheckSecureLevel(_sFunction, CryptoMethod);
                // Here the branch is chosen by the CryptoMethod argument, but the values are
                // decrypted with m_CryptoMethod; station and user are not logged when encrypted.
                if (CryptoMethod != Cryptography.Method.NONE)
                {
                    LogMsg(DpuEvtLogFlags.LOG_FUNCTION_BORDERS, _sFunction + " entry function (parameters encrypted)");
                    try
                    {
                        // Only station and user are decrypted; nodeRights and nodeControl are read
                        // as plain XML.
                        sStation = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception e)
                    {
                        throw new DpuException(
                            _sActor, _sFunction, e.Message, DpuErrorCodes.ERR_DECRYPTION
                        ); // new DpuException(...)
                    } // catch                    
                }
                // if
                else
                {
                    LogMsg(DpuEvtLogFlags.LOG_FUNCTION_BORDERS, _sFunction + " entry function"
                        , " sStation=\""
                        , sStation
                        , "\" sUser=\""
                        , sUser
                        , "\""
                    ); // LogMsg(...)                   
                }
                // else
                DM_RIGHT dmRight = new DM_RIGHT();
                DS_RIGHTS dsRights = new DS_RIGHTS();
                // Loads every right and description, with "*" in all four filter positions, so
                // that existing rows can be found and updated instead of being added twice.
                dmRight.Fill_DS("*", "*", "*", "*", ref dsRights, true);
                List<MultiKeyListItem<DS_RIGHTS.RIGHTSRow>> listRights
                    = new List<MultiKeyListItem<DS_RIGHTS.RIGHTSRow>>();
                // Rows marked deleted are skipped so they cannot be matched and updated below.
                foreach (DS_RIGHTS.RIGHTSRow rowRight in dsRights.RIGHTS.Rows)
                {
                    if (rowRight.RowState != DataRowState.Deleted)
                    {
                        // The lookup key uses only the part of RIGHTID before '¶', so the stored
                        // value "R1¶5" is keyed as "R1" with its group and module, and the client
                        // ID is not part of the key.
                        listRights.Add(new MultiKeyListItem<DS_RIGHTS.RIGHTSRow>(
                            rowRight.RIGHTID.Split('¶')[0], rowRight.USERGROUP, rowRight.MODULE, rowRight
                        )); // listRights.Add(...)
                    } // if
                } // foreach

                // Sorting is required because the loop below finds entries with BinarySearch,
                // which only works on a sorted list.
                listRights.Sort();
                List<MultiKeyListItem<DS_RIGHTS.RIGHTSDESCRIPTIONRow>>
                    listDescriptions = new List<MultiKeyListItem<DS_RIGHTS.RIGHTSDESCRIPTIONRow>>();
                // Records which right and module pairs already had their descriptions written
                // during this call.
                List<MultiKeyListItem<Int32>> listLastChanges
                    = new List<MultiKeyListItem<Int32>>();
                foreach (DS_RIGHTS.RIGHTSDESCRIPTIONRow rowDescription
                    in dsRights.RIGHTSDESCRIPTION.Rows
                ) // foreach (...)
                {
                    if (rowDescription.RowState != DataRowState.Deleted)
                    {
                        // Descriptions are keyed by the full RIGHTID including the client ID, the
                        // language as a string, and the module, the same three values used to
                        // search for them below.
                        listDescriptions.Add(new MultiKeyListItem<DS_RIGHTS.RIGHTSDESCRIPTIONRow>(
                            rowDescription.RIGHTID,
                            rowDescription.LANGUAGE.ToString(),
                            rowDescription.MODULE,
                            rowDescription
                        )); // listDescriptions.Add(...)
                    } // if
                } // foreach

                listDescriptions.Sort();

                // Default XPath used when none of the three publish attributes is the "*"
                // wildcard; {0}, {1} and {2} are filled with module, right ID and group.
                const string c_sRightNodeLocatorByPath = "module[@name='{0}']/right[@name='{1}']/group[@name='{2}']";
                // One timestamp is taken for the whole call, so every row written by one publish
                // gets the same LASTCHANGE value.
                DateTime dtUtcNow = DpuDateTime.DBDateTime(DateTime.UtcNow);

                // Each in/publish element of the control node selects which parts of nodeRights
                // are stored; GetAttribute returns "" for a missing attribute.
                foreach (XmlElement nodePublish in nodeControl.SelectNodes("in/publish"))
                {
                    string sModule = nodePublish.GetAttribute("module");
                    string sGroup = nodePublish.GetAttribute("group");
                    string sRightID = nodePublish.GetAttribute("rightid");
                    string sAdjustInfo = nodePublish.GetAttribute("adjustinfo");
                    bool fAllModules = (sModule == "*");
                    bool fAllGroups = (sGroup == "*");
                    bool fAllRightIDs = (sRightID == "*");
                    // Any single "*" switches to a path built step by step, where wildcard steps
                    // lose their name filter and the matched names are then read back from the
                    // XML.
                    bool fAll = fAllModules | fAllGroups | fAllRightIDs;
                    string sRightNodePath = c_sRightNodeLocatorByPath;
                    if (fAll)
                    {
                        // The first Format only chooses the step texts and keeps the placeholders
                        // intact; for module "*", right "R1" and group "G" the second Format below
                        // yields "module/right[@name='R1']/group[@name='G']".
                        sRightNodePath = String.Format(
                            "{0}/{1}/{2}",
                            (fAllModules? "module": "module[@name='{0}']"),
                            (fAllRightIDs? "right": "right[@name='{1}']"),
                            (fAllGroups? "group": "group[@name='{2}']")
                        ); // String.Format(...)
                    } // if
                    string sSearchPath = String.Format(
                        sRightNodePath,
                        sModule,
                        sRightID,
                        sGroup
                    ); // String.Format(...)

                    // Despite the variable names, each matched element is the innermost group
                    // element and its parent is the right element; the group element's text holds
                    // the permission value.
                    foreach (XmlElement nodeRight in nodeRights.SelectNodes(sSearchPath))
                    {
                        XmlElement nodeGroup = (XmlElement)nodeRight.ParentNode;

                        if (fAll)
                        {
                            // For wildcard paths the names come from the matched elements, since
                            // the attribute values may be "*"; these overwrite sModule, sRightID
                            // and sGroup for the rest of this publish element.
                            sModule = ((XmlElement)nodeGroup.ParentNode).GetAttribute("name");
                            sRightID = nodeGroup.GetAttribute("name");
                            sGroup = nodeRight.GetAttribute("name");
                        } // if
                        // The search key has the same order as the list keys built above: right ID
                        // without client ID, group, module.
                        MultiKeyListItem<DS_RIGHTS.RIGHTSRow> thisRight = new MultiKeyListItem<DS_RIGHTS.RIGHTSRow>(sRightID, sGroup, sModule);
                        Int32 iIndex = listRights.BinarySearch(thisRight);

                        bool fNewRight = false;
                        if (iIndex < 0)
                        {
                            fNewRight = true;

                            // A negative BinarySearch result is the complement of the insertion
                            // point, e.g. -3 gives index 2, so inserting there keeps listRights
                            // sorted for later searches.
                            iIndex = -iIndex - 1;
                            // A new detached row is created and kept in the list, so a later match
                            // on the same key within this call updates this row instead of
                            // creating another.
                            listRights.Insert(
                                iIndex,
                                new MultiKeyListItem<DS_RIGHTS.RIGHTSRow>(
                                    sRightID, sGroup, sModule, dsRights.RIGHTS.NewRIGHTSRow())
                            );
                        }
                        // The client ID comes from the right element's cid attribute and defaults
                        // to "0", so RIGHTID is stored as e.g. "R1¶0".
                        string sCID = nodeGroup.GetAttribute("cid");
                        DS_RIGHTS.RIGHTSRow rowRight = listRights[iIndex].Tag;
                        if (sCID.Length == 0)
                        {
                            sCID = "0";
                        }
                        string sRIGHTID = String.Format("{0}¶{1}", sRightID, sCID);
                        rowRight.MODULE = sModule;
                        rowRight.USERGROUP = sGroup;
                        rowRight.RIGHTID = sRIGHTID;
                        // Convert.ToInt32 throws FormatException for empty or non-numeric
                        // permission text or a missing adjustinfo attribute, ending the call in
                        // the generic catch without writing anything.
                        rowRight.PERMISSION = Convert.ToInt32(nodeRight.InnerText);
                        rowRight.SYNCINFO = Convert.ToInt32(sAdjustInfo);
                        rowRight.LASTCHANGE = dtUtcNow;

                        // Existing rows are changed in place and their edits are written by
                        // UpdateDataSet; only new rows must be added to the table.
                        if (fNewRight)
                        {
                            dsRights.RIGHTS.AddRIGHTSRow(rowRight);
                        }
                        MultiKeyListItem<Int32> thisLastChanges
                            = new MultiKeyListItem<int>(sRightID, sModule, 0);
                        // Descriptions are written only for the first group seen for a given right
                        // and module within this call; later groups of the same right skip this
                        // block.
                        iIndex = listLastChanges.BinarySearch(thisLastChanges);

                        if (iIndex < 0)
                        {
                            iIndex = -iIndex - 1;
                            listLastChanges.Insert(iIndex, thisLastChanges);
                            foreach (XmlElement nodeDescription in nodeGroup.SelectNodes("description"))
                            {
                                string sLanguage = nodeDescription.GetAttribute("language");
                                string sDescription = nodeDescription.InnerText;
                                // A missing language attribute defaults to "0"; a non-numeric
                                // language throws when converted to an int below.
                                if (sLanguage.Length == 0)
                                {
                                    sLanguage = "0";
                                }
                                MultiKeyListItem<DS_RIGHTS.RIGHTSDESCRIPTIONRow> thisDescription =
                                    new MultiKeyListItem<DS_RIGHTS.RIGHTSDESCRIPTIONRow>(
                                        sRIGHTID, sLanguage, sModule
                                    );
                                // Looks up the description by full RIGHTID, language and module; a
                                // new row is inserted at the complemented index so
                                // listDescriptions stays sorted.
                                iIndex = listDescriptions.BinarySearch(thisDescription);

                                bool fNewDescription = false;
                                if (iIndex < 0)
                                {
                                    fNewDescription = true;

                                    iIndex = -iIndex - 1;
                                    listDescriptions.Insert(
                                        iIndex,
                                        new MultiKeyListItem<DS_RIGHTS.RIGHTSDESCRIPTIONRow>(
                                            sRIGHTID,
                                            sLanguage,
                                            sModule,
                                            dsRights.RIGHTSDESCRIPTION.NewRIGHTSDESCRIPTIONRow())
                                    );
                                }
                                DS_RIGHTS.RIGHTSDESCRIPTIONRow rowDescription = listDescriptions[iIndex].Tag;
                                rowDescription.MODULE = sModule;
                                rowDescription.RIGHTID = sRIGHTID;
                                rowDescription.LANGUAGE = Convert.ToInt32(sLanguage);
                                rowDescription.DESCRIPTION = sDescription;
                                rowDescription.LASTCHANGE = dtUtcNow;

                                // As with rights, only newly created description rows are added to
                                // the table; found rows were already edited in place.
                                if (fNewDescription)
                                {
                                    dsRights.RIGHTSDESCRIPTION.AddRIGHTSDESCRIPTIONRow(rowDescription);
                                } // if
                            } // foreach
                        } // if
                    } // foreach
                } // foreach
                // All inserts and updates from every publish element are written here in a single
                // call; an exception earlier in the loop means none of them are written.
                dmRight.UpdateDataSet(dsRights, m_fConsoleOutput);

                LogMsg(8388608u, _sFunction, "successful");
            }
            catch (DpuException e)
            {
                LogException(_sFunction, e);
                throw new SoapException(
                    e.Message,
                    SoapException.ServerFaultCode,
                    e.Actor,
                    CreateSoapDetailNode(e.Function, e.Message, e.ErrorCode),
                    e.InnerException
                ); // throw new SoapException(...)
            }
            catch (System.Exception e)
            {
                LogException(_sFunction, e);
                throw new SoapException(
                   e.Message,
                   SoapException.ServerFaultCode,
                   _sActor,
                   CreateSoapDetailNode(_sFunction, e.Message, DpuErrorCodes.ERR_GETTING_RIGHTS),
                   e.InnerException
                ); // throw new SoapException(...)
            }

            // Reached only on success, since both catch blocks rethrow.
            LogMsg(DpuEvtLogFlags.LOG_FUNCTION_BORDERS, _sFunction + " leave function");
        }



        /// <summary>
        /// Returns the requested rights.
        /// </summary>
        /// <param name="fSecure">use secure communication</param>
        /// <param name="sStation">station name with version identifier</param>
        /// <param name="sUser">user information of calling instance</param>
        /// <param name="sModule">module name</param>
        /// <param name="sGroup">group name</param>
        /// <param name="sRightsID">right ID</param>
        /// <param name="sLanguage">language</param>
        /// <param name="nodeRights">rights datastructure for the requested rights</param>
        [WebMethod]
        public void GetRights(
            bool fSecure,
            string sStation, string sUser,
            string sModule, string sGroup, string sRightsID, string sLanguage,
            ref XmlNode nodeRights)
        {
            // Maps fSecure to the SIMPLE crypto flag or NONE and forwards all filters to
            // GetRightsInt.
            GetRightsInt(
                this.GetType().Name + ".GetRights()",
                (fSecure? (Cryptography.Method)DpuCryptoFlags.SIMPLE: Cryptography.Method.NONE),
                sStation,
                sUser,
                sModule,
                sGroup,
                sRightsID,
                sLanguage,
                ref nodeRights
            ); // GetRightsInt(...)
        } // GetRights(...)

        /// <summary>
        /// Variant taking the crypto method as a raw int and returning collected messages in
        /// docMessage.
        /// </summary>
        [WebMethod]
        public void GetRights1(
            int   nSecure,
            string sStation,
            string sUser,
            string sModule,
            string sGroup,
            string sRightsID,
            string sLanguage,
            ref XmlNode nodeRights,
            ref XmlDocument docMessage)
        {
            GetRightsInt(
                this.GetType().Name + ".GetRights1()",
                (Cryptography.Method)nSecure,
                sStation,
                sUser,
                sModule,
                sGroup,
                sRightsID,
                sLanguage,
                ref nodeRights
            ); // GetRightsInt(...)
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        } // GetRights1(...)



        /// <summary>
        /// Returns the requested rights.
        /// </summary>
        /// <param name="_sFunction">name of working function</param>
        /// <param name="CryptoMethod">crypto method</param>
        /// <param name="sStation">station name with version identifier</param>
        /// <param name="sUser">user information of calling instance</param>
        /// <param name="sModule">module name</param>
        /// <param name="sGroup">group name</param>
        /// <param name="sRightsID">right ID</param>
        /// <param name="sLanguage">language</param>
        /// <param name="nodeRights">rights datastructure for the requested rights</param>
        public void GetRightsInt(
            string _sFunction,
            Cryptography.Method CryptoMethod,
            string sStation, string sUser,
            string sModule, string sGroup, string sRightsID, string sLanguage,
            ref XmlNode nodeRights)
        {
            // Reads the filtered rights and descriptions from the data layer and builds a new XML
            // tree that replaces the caller's nodeRights.
            try
            {
                CheckLicense(_sFunction);
                CheckSecureLevel(_sFunction, CryptoMethod);

                // Decryption of all six string parameters depends on the service-wide
                // m_CryptoMethod, not on the CryptoMethod argument.
                if (m_CryptoMethod != Cryptography.Method.NONE)
                {
                    LogMsg(DpuEvtLogFlags.LOG_FUNCTION_BORDERS, _sFunction + " entry function (parameters encrypted)");
                    try
                    {
                        sStation = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                        sModule = Cryptography.Decrypt(sModule, m_sW2C, m_CryptoMethod);
                        sGroup = Cryptography.Decrypt(sGroup, m_sW2C, m_CryptoMethod);
                        sRightsID = Cryptography.Decrypt(sRightsID, m_sW2C, m_CryptoMethod);
                        sLanguage = Cryptography.Decrypt(sLanguage, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception e)
                    {
                        throw new DpuException(
                            _sActor, _sFunction, e.Message, DpuErrorCodes.ERR_DECRYPTION
                        ); // new DpuException(...)
                    } // catch                    
                } // if
                else
                {
                    LogMsg(DpuEvtLogFlags.LOG_FUNCTION_BORDERS, _sFunction + " entry function"
                        , " sStation=\""
                        , sStation
                        , "\" sUser=\""
                        , sUser
                        , "\" sModule=\""
                        , sModule
                        , "\" sGroup=\""
                        , sGroup
                        , "\" sRightsID=\""
                        , sRightsID
                        , "\" sLanguage=\""
                        , sLanguage
                        , "\""
                    ); // LogMsg(...)                   
                }
                // else
                if (nodeRights == null)
                {
                    throw new DpuException(
                        _sActor,
                        _sFunction,
                        "nodeRights == null",
                        DpuErrorCodes.ERR_NULL_REFERENCE
                    ); // new DpuException
                } // if
                DM_RIGHT dmRight = new DM_RIGHT();
                DS_RIGHTS dsRights = new DS_RIGHTS();
                // Module, group, right ID and language are passed as filters to the data layer,
                // where PublishRightsInt uses "*" to load everything.
                dmRight.Fill_DS(sModule, sGroup, sRightsID, sLanguage, ref dsRights, true);

                // The result has the shape rights, containing one rights element with right
                // children and one descriptions element with description children.
                XmlDocument docResult = new XmlDocument();
                
                XmlElement nodeResult = docResult.CreateElement("rights");
                docResult.AppendChild(nodeResult);

                XmlElement nodeRights1 = docResult.CreateElement("rights");
                nodeResult.AppendChild(nodeRights1);

                foreach (DS_RIGHTS.RIGHTSRow rowRight in dsRights.RIGHTS.Rows)
                {
                    XmlElement nodeRight = docResult.CreateElement("right");
                    // RIGHTID is split on '¶'; the first part becomes the name attribute and a
                    // second part, when present, the cid attribute, so "R1¶0" yields name "R1" and
                    // cid "0".
                    string[] asRightKeys = rowRight.RIGHTID.Split('¶');

                    DateTime dtlastchange = rowRight.LASTCHANGE;                    
                    // The stored value is marked as UTC before ToUniversalTime, so the "o"
                    // round-trip format shows it without being shifted by the server's local time
                    // zone.
                    DpuDateTime.MarkAsUtc(ref dtlastchange);
                    nodeRight.SetAttribute("name", asRightKeys[0]);
                    nodeRight.SetAttribute("group", rowRight.USERGROUP);
                    nodeRight.SetAttribute("module", rowRight.MODULE);
                    nodeRight.SetAttribute("permission", rowRight.PERMISSION.ToString());
                    nodeRight.SetAttribute("adjustinfo", rowRight.SYNCINFO.ToString());
                    nodeRight.SetAttribute("lastchange", dtlastchange.ToUniversalTime().ToString("o"));
                    if (asRightKeys.Length > 1)
                    {
                        nodeRight.SetAttribute("cid", asRightKeys[1]);
                    }
                    nodeRights1.AppendChild(nodeRight);
                }

                XmlElement nodeDescriptions = docResult.CreateElement("descriptions");
                nodeResult.AppendChild(nodeDescriptions);
                foreach (DS_RIGHTS.RIGHTSDESCRIPTIONRow rowDescription in dsRights.RIGHTSDESCRIPTION.Rows)
                {
                    // Description rows whose DESCRIPTION is null are left out of the result.
                    if (rowDescription.DESCRIPTION != null)
                    {
                        XmlElement nodeDescription = docResult.CreateElement("description");
                        string[] asRightKeys = rowDescription.RIGHTID.Split('¶');

                        nodeDescription.SetAttribute("name", asRightKeys[0]);
                        nodeDescription.SetAttribute("module", rowDescription.MODULE.ToString());
                        nodeDescription.SetAttribute("language", rowDescription.LANGUAGE.ToString());
                        // Description timestamps are not marked as UTC first, unlike the right
                        // timestamps above.
                        nodeDescription.SetAttribute("lastchange", rowDescription.LASTCHANGE.ToUniversalTime().ToString("o"));                    
                        nodeDescription.InnerText = rowDescription.DESCRIPTION;
                        nodeDescriptions.AppendChild(nodeDescription);
                    } // if
                }

                // The root element is cloned and assigned to the ref parameter, so the caller
                // receives the full rights tree and its own node is not modified.
                nodeRights = nodeResult.Clone();
                
                LogMsg(8388608u, _sFunction, "successful");
            }
            catch (DpuException e)
            {
                LogException(_sFunction, e);
                throw new SoapException(
                    e.Message,
                    SoapException.ServerFaultCode,
                    e.Actor,
                    CreateSoapDetailNode(e.Function, e.Message, e.ErrorCode),
                    e.InnerException
                ); // throw new SoapException(...)
            }
            catch (System.Exception e)
            {
                LogException(_sFunction, e);
                throw new SoapException(
                   e.Message,
                   SoapException.ServerFaultCode,
                   _sActor,
                   CreateSoapDetailNode(_sFunction, e.Message, DpuErrorCodes.ERR_GETTING_RIGHTS),
                   e.InnerException
                ); // throw new SoapException(...)
            }
            LogMsg(DpuEvtLogFlags.LOG_FUNCTION_BORDERS, _sFunction + " leave function");
        }



        /// <summary>
        /// Removes the requested rights.
        /// </summary>
        /// <param name="fSecure">use secure communication</param>
        /// <param name="sStation">station name with version identifier</param>
        /// <param name="sUser">user information of calling instance</param>
        /// <param name="nodeRemoves">removing condition</param>
        [WebMethod]
        public void RemoveRights(
            bool fSecure,
            string sStation,
            string sUser,
            ref XmlNode nodeRemoves)
        {
            // Maps fSecure to the SIMPLE crypto flag or NONE and forwards the removal condition to
            // RemoveRightsInt.
            RemoveRightsInt(
                this.GetType().Name + ".RemoveRights()",
                (fSecure? (Cryptography.Method)DpuCryptoFlags.SIMPLE: Cryptography.Method.NONE),
                sStation,
                sUser,
                ref nodeRemoves
            ); // RemoveRightsInt(...)
        } // RemoveRights(...)

        /// <summary>
        /// Variant taking the crypto method as a raw int and returning collected messages in
        /// docMessage.
        /// </summary>
        [WebMethod]
        public void RemoveRights1(
            int   nSecure,
            string sStation,
            string sUser,
            ref XmlNode nodeRemoves,
            ref XmlDocument docMessage)
        {
            RemoveRightsInt(
                this.GetType().Name + ".RemoveRights1()",
                (Cryptography.Method)nSecure,
                sStation,
                sUser,
                ref nodeRemoves
            ); // RemoveRightsInt(...)
            // Only reached when RemoveRightsInt returned normally, so docMessage is left as passed
            // in when the removal raises a fault.
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        } // RemoveRights1(...)
    }
}
