/*
 * Web methods that update, delete and read a stored sub profile, identified by name, type and
 * version, in the profile database. Each public web method only fixes the function name used in
 * logs and the cryptography method, then calls a shared routine ending in Int. These routines
 * first check the license and the security level, decrypt incoming fields when encryption is
 * active, and then look up the matching DS_Profile rows. After an update or a delete, the stations
 * involved with the profile are passed to SetAliveReturnStateIntern. Every failure is logged and
 * rethrown as a SoapException whose detail node carries function, message and error code. The
 * variants ending in 1 also hand the collected messages back in docMessage.
 */
using System;
using System.Web.Configuration;
using System.Web.Services;
using System.Xml;
using RentaRo;
using RentaRo.LocalStorage;
using RentaRo.Messaging;
using RentaRo.Logging;
using RentaRo.HelpClasses;
using RentaRo.ErrorCodes;
using System.Web.Services.Protocols;
using RentaRo.Exceptions;
using DBLayer.DataManager;
using RentaRo.Crypto;
using RentaRo.License;
using RentaRo.DpuRPC;

namespace DpuWebServiceLayer
{
    public partial class DpuService : System.Web.Services.WebService
    {
        /// <summary>
        /// Single-bit log masks, bit 4 and bit 21, that LogMsg receives to tag entry and leave
        /// traces and success results respectively.
        /// </summary>
        private const uint LogFunctionTrace = 16u;
        private const uint LogFunctionResult = 2097152u;

        private enum DecorationType
        {
            None = 0,
            DateTime_AsString = 1,
            DateTime_AsLong = 2
        }

        /// <summary>
        /// fSecure chooses between Rijndael256 and no encryption, and the change time is the
        /// server's current UTC time rather than a value from the client.
        /// </summary>
        [WebMethod]
        public void ChangeSubProfile(bool fSecure, string sStation, string sUser, string sSName, string sSType,
                                     int nSVersion, string sConfiguration, uint uiAdjustInfo, string sMetaInfo)
        {
            ChangeSubProfileInt(this.GetType().Name + ".ChangeSubProfile()",
                                                                              fSecure ?  Cryptography.Method.Rijndael256 : Cryptography.Method.None,
                                                                              sStation,
                                                                              sUser,
                                                                              sSName,
                                                                              sSType,
                                                                              nSVersion,
                                                                              DateTime.UtcNow,
                                                                              sConfiguration,
                                                                              uiAdjustInfo,
                                                                              sMetaInfo);
        }

        /// <summary>
        /// nSecure is cast directly to Cryptography.Method and reaches CheckSecureLevel like the
        /// value chosen by the bool variant.
        /// </summary>
        [WebMethod]
        public void ChangeSubProfile1(int nSecure, string sStation, string sUser, string sSName, string sSType,
                                      int nSVersion, DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo, ref XmlDocument docMessage)
        {
            ChangeSubProfileInt(this.GetType().Name + ".ChangeSubProfile1()", 
                                                                            (Cryptography.Method)nSecure, 
                                                                            sStation,
                                                                            sUser, 
                                                                            sSName, 
                                                                            sSType, 
                                                                            nSVersion,
                                                                            dtLastChange, 
                                                                            sConfiguration, 
                                                                            uiAdjustInfo, 
                                                                            sMetaInfo);
            // Reached only if ChangeSubProfileInt returned normally; the caller's document is
            // replaced by the message XML from m_MessageContainer.
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }


        /// <summary>
        /// Updates configuration, meta info, adjust info and change time of the first sub profile
        /// row matching name, type and version; if no row matches, DATABASE_ENTRY_NOT_EXIST is
        /// raised. It forms a round trip with GetSubProfileInt: configuration passes through
        /// EncodeString here and DecodeString there, and uiAdjustInfo is stored as Int32, so a
        /// value of 5 reads back as 5.
        /// </summary>
        public void ChangeSubProfileInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string sUser, string sSName, string sSType,
                                      int nSVersion, DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo)
        {
            // Logged before decryption, so with encryption active the logged name and type are the
            // cipher text as received.
            LogMsg(LogFunctionTrace,
                   _sFunction + " entry function",
                   " sStation=\"", sStation,
                   "\" sUser=\"", sUser,
                   "\" sSName=\"", sSName,
                   "\" sSType=\"", sSType,
                   "\" sSVersion=\"", nSVersion,
                   "\" uiAdjustInfo=\"", uiAdjustInfo, "\"");


            try
            {
                // License and security level are checked before anything is decrypted or read, so
                // a rejected call touches no profile data.
                CheckLicense(_sFunction);
                CheckSecureLevel(_sFunction, CryptoMethod);

                dtLastChange = DpuDateTime.DBDateTime(dtLastChange);


                // Decryption follows the m_CryptoMethod field with key m_sW2C, not the
                // CryptoMethod argument, and station and user are used as received. Any decryption
                // error is rewrapped as a DpuException with CRYPT_ERROR, which the outer catch
                // turns into a SoapException.
                if (m_CryptoMethod != Cryptography.Method.None)
                {
                    try
                    {
                        sSName = Cryptography.Decrypt(sSName, m_sW2C, m_CryptoMethod);
                        sSType = Cryptography.Decrypt(sSType, m_sW2C, m_CryptoMethod);
                        sConfiguration = Cryptography.Decrypt(sConfiguration, m_sW2C, m_CryptoMethod);
                        sMetaInfo = Cryptography.Decrypt(sMetaInfo, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception ex)
                    {
                        throw new DpuException(_sActor, _sFunction, ex.Message, ErrorCode.CRYPT_ERROR);
                    }
                }

                DM_DpuProfile DM = new DM_DpuProfile();
                DS_Profile DSProfile = new DS_Profile();

                // Only the first SUBPROFILE row loaded here is changed, even if several rows are
                // returned.
                DM.Fill_DS_Tbl_SubProfile_Assign_bySubProfileName(sSName, sSType, nSVersion, ref DSProfile, true);

                // When no row exists, the error text joins name, type and version with ¶; for
                // example, name A, type B and version 3 give row "A¶B¶3" does not exist.
                if (DSProfile.SUBPROFILE.Rows.Count > 0)
                {
                    DS_Profile.SUBPROFILERow Row = (DS_Profile.SUBPROFILERow)DSProfile.SUBPROFILE.Rows[0];
                    // Stored encoded; GetSubProfileInt reverses this with DecodeString.
                    Row.CONFIGURATION = EncodeString(sConfiguration);
                    Row.METAINFO = sMetaInfo;
                    // Convert.ToInt32 throws OverflowException for values above Int32.MaxValue,
                    // for example 0x80000000. That exception ends in the generic catch as a
                    // SYSTEM_ERROR SoapException before UpdateDataSet runs, so nothing is written.
                    Row.SYNCINFO = Convert.ToInt32(uiAdjustInfo);

                    Row.LASTCHANGE = dtLastChange;
                    DM.UpdateDataSet(DSProfile);

                    // The involved stations are looked up after the update is stored, and they are
                    // reported together with the calling station and user.
                    UniqueStringArray uniqueStations = GetInvolvedStations(new ExtProfileName(sSName, sSType, Convert.ToString(nSVersion)));

                    SetAliveReturnStateIntern(_sFunction, sStation, sUser, uniqueStations.ToStringArray(), 0, true);
                }
                else
                    throw new DpuException("DBLayer", _sFunction, string.Format("row \"{0}¶{1}¶{2}\" does not exist", sSName, sSType, nSVersion), ErrorCode.DATABASE_ENTRY_NOT_EXIST);


                LogMsg(LogFunctionResult, _sFunction , "successful");

            }
            catch (DpuException DpuEx)
            {
                // A DpuException keeps its own actor, function and error code in the SOAP detail.
                LogException(_sFunction, DpuEx);
                throw new SoapException(DpuEx.Message, SoapException.ServerFaultCode, DpuEx.Actor, CreateSoapDetailNode(DpuEx.Function, DpuEx.Message, DpuEx.ErrorCode), DpuEx.InnerException);
            }
            catch (Exception Ex)
            {
                // Any other exception is reported under _sActor and this function name with
                // SYSTEM_ERROR.
                LogException(_sFunction, Ex);
                throw new SoapException(Ex.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode(_sFunction, Ex.Message, ErrorCode.SYSTEM_ERROR), Ex.InnerException);
            }


            // Reached only on success, because both catch blocks always throw; a failed call
            // therefore logs no leave trace.
            LogMsg(LogFunctionTrace, _sFunction + " leave function");

        }

        /// <summary>
        /// Unlike ChangeSubProfile, fSecure here selects the configured m_CryptoMethod rather than
        /// a fixed Rijndael256.
        /// </summary>
        [WebMethod]
        public void DeleteSubProfile(bool fSecure, string sStationC, string sUserC, string sSNameC, string sSTypeC,
                                     int nSVersion)
        {
            DeleteSubProfileInt(this.GetType().Name + ".DeleteSubProfile()",
                                                                                fSecure ? m_CryptoMethod : Cryptography.Method.None,
                                                                                sStationC,
                                                                                sUserC,
                                                                                sSNameC,
                                                                                sSTypeC,
                                                                                nSVersion);
        }

        [WebMethod]
        public void DeleteSubProfile1(int nCryptoMethod, string sStation, string sUser, string sSName, string sSType,
                                     int nSVersion, ref XmlDocument docMessage)
        {
            DeleteSubProfileInt(this.GetType().Name + ".DeleteSubProfile1()",
                                                                                (Cryptography.Method)nCryptoMethod,
                                                                                sStation,
                                                                                sUser,
                                                                                sSName,
                                                                                sSType,
                                                                                nSVersion);
            // As in ChangeSubProfile1, the messages are handed back only after a successful
            // delete.
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }

        /// <summary>
        /// Marks every SUBPROFILE and PROFILE_ASSIGN row that GetSubProfileDSInt returns for name,
        /// type and version as deleted, then writes the change through UpdateDataInt; if no sub
        /// profile row is found, DATABASE_ENTRY_NOT_EXIST is raised.
        /// </summary>
        public void DeleteSubProfileInt(string _sFunction, Cryptography.Method CryptoMethod, string sStationC, string sUserC, string sSNameC, string sSTypeC,
                                     int nSVersion)
        {
            try
            {
                CheckLicense(_sFunction);
                CheckSecureLevel(_sFunction, CryptoMethod);

                // These copies are replaced by decrypted values when encryption is active, and
                // they feed the station lookup and the error text. GetSubProfileDSInt still
                // receives the values as they arrived, together with CryptoMethod.
                string sSName = sSNameC;
                string sSType = sSTypeC;

                if (m_CryptoMethod != Cryptography.Method.None)
                {
                    // With encryption active only a short trace is written, so no parameter values
                    // reach the log; the plain branch logs them all.
                    LogMsg(LogFunctionTrace, _sFunction + " entry function (encrypted parameters)");

                    try
                    {
                        // The decrypted station and user are not kept; later calls receive
                        // sStationC and sUserC as they arrived.
                        Cryptography.Decrypt(sStationC, m_sW2C, m_CryptoMethod);
                        Cryptography.Decrypt(sUserC, m_sW2C, m_CryptoMethod);
                        sSName = Cryptography.Decrypt(sSNameC, m_sW2C, m_CryptoMethod);
                        sSType = Cryptography.Decrypt(sSTypeC, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception ex)
                    {
                        throw new DpuException(_sActor, _sFunction, ex.Message, ErrorCode.CRYPT_ERROR);
                    }
                }
                else
                {
                    LogMsg(LogFunctionTrace, _sFunction + " entry function",
                    " sStation=\"", sStationC,
                    "\" sUser=\"", sUserC,
                    "\" sSName=\"", sSNameC,
                    "\" sSType=\"", sSTypeC,
                    "\" sSVersion=\"", nSVersion, "\"");
                }


                // The involved stations are determined before UpdateDataInt writes the deletion
                // back.
                UniqueStringArray uniqueStations = GetInvolvedStations(new ExtProfileName(sSName, sSType, Convert.ToString(nSVersion)));
                DM_DpuProfile DM = new DM_DpuProfile();
                DS_Profile DSProfile = new DS_Profile();


                // Replaces the empty data set created above with the rows GetSubProfileDSInt
                // returns for the received, possibly encrypted, identifiers.
                DSProfile = GetSubProfileDSInt(_sFunction, CryptoMethod, sStationC, sUserC, sSNameC, sSTypeC, nSVersion);

                if (DSProfile.SUBPROFILE.Rows.Count > 0)
                {
                    // Rows are only marked for deletion here; the database changes when
                    // UpdateDataInt writes the data set.
                    foreach (DS_Profile.SUBPROFILERow Row in DSProfile.SUBPROFILE)
                    {
                        Row.Delete();
                    }

                    foreach (DS_Profile.PROFILE_ASSIGNRow Row in DSProfile.PROFILE_ASSIGN.Rows)
                    {
                        Row.Delete();
                    }

                    UpdateDataInt(_sFunction, CryptoMethod, sStationC, sUserC, DSProfile);

                    SetAliveReturnStateIntern(_sFunction, sStationC, sUserC, uniqueStations.ToStringArray(), 0, true);
                }
                else
                    throw new DpuException("DBLayer", _sFunction, string.Format("row \"{0}¶{1}¶{2}\" does not exist", sSName, sSType, nSVersion), ErrorCode.DATABASE_ENTRY_NOT_EXIST);


                LogMsg(LogFunctionResult, _sFunction , "successful");

            }
            catch (DpuException DpuEx)
            {
                LogException(_sFunction, DpuEx);
                throw new SoapException(DpuEx.Message, SoapException.ServerFaultCode, DpuEx.Actor, CreateSoapDetailNode(DpuEx.Function, DpuEx.Message, DpuEx.ErrorCode), DpuEx.InnerException);
            }
            catch (Exception Ex)
            {
                LogException(_sFunction, Ex);
                throw new SoapException(Ex.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode(_sFunction, Ex.Message, ErrorCode.SYSTEM_ERROR), Ex.InnerException);
            }

            LogMsg(LogFunctionTrace, _sFunction + " leave function");

        }


        /// <summary>
        /// Reads configuration, meta info, adjust info and change time of the first matching sub
        /// profile row into the ref parameters. Incoming name and type are decrypted first, and
        /// when encryption is active, configuration and meta info are encrypted again before they
        /// are returned.
        /// </summary>
        public void GetSubProfileInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string sUser, string sSName, string sSType,
                             int nSVersion, ref string sConfiguration, ref uint uiAdjustInfo, ref string sMetaInfo, ref DateTime dtLastChange)
        {
            LogMsg(LogFunctionTrace,
                   _sFunction + " entry function",
                   " sStation=\"", sStation,
                   "\" sUser=\"", sUser,
                   "\" sSName=\"", sSName,
                   "\" sSType=\"", sSType,
                   "\" nSVersion=\"", nSVersion, "\"");


            try
            {
                CheckLicense(_sFunction);
                CheckSecureLevel(_sFunction, CryptoMethod);



                if (m_CryptoMethod != Cryptography.Method.None)
                {
                    try
                    {
                        sSName = Cryptography.Decrypt(sSName, m_sW2C, m_CryptoMethod);
                        sSType = Cryptography.Decrypt(sSType, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception ex)
                    {
                        throw new DpuException(_sActor, _sFunction, ex.Message, ErrorCode.CRYPT_ERROR);
                    }
                }


                DM_DpuProfile DM = new DM_DpuProfile();
                DS_Profile DSProfile = new DS_Profile();
                DM.Fill_DS_Tbl_SubProfile_Assign_bySubProfileName(sSName, sSType, nSVersion, ref DSProfile, true);

                if (DSProfile.SUBPROFILE.Rows.Count > 0)
                {
                    DS_Profile.SUBPROFILERow Row = (DS_Profile.SUBPROFILERow)DSProfile.SUBPROFILE.Rows[0];


                    // The ref parameters are assigned one by one, so if a later step fails, for
                    // example during encryption, the values already assigned stay in the caller's
                    // variables even though a SoapException follows.
                    sConfiguration = DecodeString(Row.CONFIGURATION);

                    dtLastChange = Row.LASTCHANGE;
                    DpuDateTime.MarkAsUtc(ref dtLastChange);
                    


                    // A NULL METAINFO becomes an empty string, and that empty string is what gets
                    // encrypted below.
                    if (Row.IsMETAINFONull())
                        sMetaInfo = "";
                    else
                        sMetaInfo = Row.METAINFO;


                    // Convert.ToUInt32 throws OverflowException for a negative stored value such
                    // as -1, which reaches the caller as a SYSTEM_ERROR SoapException.
                    uiAdjustInfo = Convert.ToUInt32(Row.SYNCINFO);


                    // Outgoing values use the same field-selected method and key as the
                    // decryption; the change time and adjust info are returned unencrypted.
                    if (m_CryptoMethod != Cryptography.Method.None)
                    {
                        try
                        {
                            sConfiguration = Cryptography.Encrypt(sConfiguration, m_sW2C, m_CryptoMethod);
                            sMetaInfo = Cryptography.Encrypt(sMetaInfo, m_sW2C, m_CryptoMethod);
                        }
                        catch (Exception ex)
                        {
                            throw new DpuException(_sActor, _sFunction, ex.Message, ErrorCode.CRYPT_ERROR);
                        }
                    }
                }
                else
                    throw new DpuException("DBLayer", _sFunction,
                                           string.Format("row \"{0}¶{1}¶{2}\" does not exist", sSName, sSType,
                                                         nSVersion), ErrorCode.DATABASE_ENTRY_NOT_EXIST);


                LogMsg(LogFunctionResult, _sFunction, "successful");

            }
            catch (DpuException DpuEx)
            {
                LogException(_sFunction, DpuEx);
                throw new SoapException(DpuEx.Message, SoapException.ServerFaultCode, DpuEx.Actor, CreateSoapDetailNode(DpuEx.Function, DpuEx.Message, DpuEx.ErrorCode), DpuEx.InnerException);
            }
            catch (Exception Ex)
            {
                LogException(_sFunction, Ex);
                throw new SoapException(Ex.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode(_sFunction, Ex.Message, ErrorCode.SYSTEM_ERROR), Ex.InnerException);
            }


            LogMsg(LogFunctionTrace, _sFunction + " leave function");

        }

    }

}
