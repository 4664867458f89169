/*
 * Exposes SOAP web methods on the DpuService partial class for reading and clearing rows of the
 * G_VARIABLE table, importing licence keys, and reporting licence, emulation and hardlock
 * information. Each public web method comes in a bool-flag form and an int-flag "1" form. Both
 * forward to an ...Int worker with a function label and a Cryptography.Method, and the "1" form
 * then adds the message container's XML to docMessage. The workers share one shape: decrypt and
 * trace the inputs with m_sW2C when m_CryptoMethod is not NO_CRYPTO, do the work (licence work
 * under a lock on m_LicMgr), encrypt returned arrays where they do so, and turn any failure into a
 * SoapException whose detail node carries function, message and error code. Shared state is the
 * crypto fields, m_LicMgr, m_MessageContainer and the m_fReadKeys flag raised during key import.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.Services.Description;
using System.Reflection;
using System.Diagnostics;

using RentaRo;
using RentaRo.License;
using RentaRo.Logging;
using RentaRo.Messaging;
using RentaRo.Exceptions;
using RentaRo.Crypto;
using RentaRo.ErrorCodes;
using RentaRo.HelpClasses;
using RentaRo.DpuSingleton;
using DBLayer.DataManager;

#pragma warning disable 1591

namespace DpuWebServiceLayer {
    public partial class DpuService : WebService {
        #region [Class Variables Wrapper Functions]
        #region [WebServices]
        /// <summary>
        /// Clears the VALUE of every loaded G_VARIABLE row whose NAME appears in Names, then writes
        /// the table back. It is public but carries no [WebMethod] attribute, so ASP.NET web
        /// services do not expose it as a SOAP operation.
        /// </summary>
        public void ResetGVariableInt(string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod, string sStation, string sUser, string[] Names) {
            try {
                // Anything thrown by either check lands in the outer catch and is returned to the
                // client as a SoapException.
                CheckLicense(_sFunction);
                CheckSecureLevel(_sFunction, CryptoMethod);
                #region RemoteCallMonitoring
                #endregion RemoteCallMonitoring
                #region CryptCall
                // The branch goes by the field m_CryptoMethod, not the CryptoMethod parameter.
                // When encryption is on, all three inputs are decrypted with m_sW2C and any
                // failure becomes ERROR_CODES_CRYPTO_FAILED. In plain mode, station and user are
                // written to the trace log.
                if (m_CryptoMethod != Cryptography.Method.NO_CRYPTO) {
                    LogMsg(LogFunctionTrace, _sFunction + " entry function (parameters encrypted)");
                    try {
                        sStation = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                        Names = Cryptography.Decrypt(Names, m_sW2C, m_CryptoMethod);
                    } catch (Exception exc) {
                        throw new DpuException(_sActor, _sFunction, exc.Message, ErrorCode.ERROR_CODES_CRYPTO_FAILED);
                    }
                } else {
                    LogMsg(LogFunctionTrace, _sFunction + " entry function", " sStation=\"",
                        sStation, "\" sUser=\"", sUser, "\"");
                }
                #endregion CryptCall

                try {
                    DS_G_Variable dt = new DS_G_Variable();
                    DM_G_Variable dm = new DM_G_Variable();

                    // The loaded rows are filtered in memory. A name in Names that matches no row
                    // is ignored, and a name listed twice clears the same row once.
                    dm.Fill_DS("", ref dt, true);
                    if (dt.G_VARIABLE.Rows.Count > 0) {
                        StringArray lNames = new StringArray(Names);
                        foreach (DS_G_Variable.G_VARIABLERow row in dt.G_VARIABLE.Rows) {
                            // The row itself is kept; only its VALUE becomes an empty string.
                            if (lNames.Contains(row.NAME)) {
                                row.VALUE = "";
                            }
                        }

                        // The write-back is skipped entirely when the fill returned no rows.
                        dm.UpdateDataSet(dt);
                    }
                } catch (DpuException exc) {
                    // DpuExceptions from the data layer pass through with their own error code;
                    // any other failure is wrapped as ERROR_CODES_DB_FAILED.
                    throw exc;
                } catch (Exception exc) {
                    throw new DpuException((Exception)exc, _sActor, _sFunction, ErrorCode.ERROR_CODES_DB_FAILED);
                }
            } catch (DpuException exc) {
                // DpuException faults keep the actor, function and error code carried by the
                // exception. The next catch labels every other exception
                // ERROR_CODES_UNKNOWN_EXCEPTION, using this method's actor and function.
                LogException(_sFunction, exc);

                throw new SoapException(exc.Message, SoapException.ServerFaultCode, exc.Actor,
                        CreateSoapDetailNode(exc.Function, exc.Message, exc.ErrorCode), exc.InnerException);
            } catch (Exception exc) {
                LogException(_sFunction, exc);

                throw new SoapException(exc.Message, SoapException.ServerFaultCode, _sActor,
                        CreateSoapDetailNode(_sFunction, exc.Message, ErrorCode.ERROR_CODES_UNKNOWN_EXCEPTION), exc.InnerException);
            }
            // Reached only when no exception escaped, since every catch above rethrows, so a leave
            // entry in the trace marks a successful call.
            LogMsg(LogFunctionTrace, _sFunction + " leave function");
        }

        [WebMethod]
        public void GetGVariableList(bool fSecure, string sStation, string sUser, ref int nCount, out string[] Names,
            out string[] Values) {
            // Convert.ToUInt32 turns false into 0 and true into 1, and that number is cast to
            // Cryptography.Method. This bool form can therefore only request method 0 or 1, while
            // the "1" form passes any integer.
            GetGVariableListInt(this.GetType().Name + ".GetGVariableList()", (Cryptography.Method)Convert.ToUInt32(fSecure),
                sStation, sUser, ref nCount, out Names, out Values);
        }

        /// <summary>
        /// Same as GetGVariableList, but the crypto method arrives as an integer and queued
        /// messages are returned in docMessage after the call.
        /// </summary>
        [WebMethod]
        public void GetGVariableList1(int nSecure, string sStation, string sUser, ref int nCount,
            out string[] Names, out string[] Values, ref XmlDocument docMessage) {
            // The label, for example "DpuService.GetGVariableList1()" when the runtime type is
            // DpuService, names the operation in trace lines and SOAP fault details.
            GetGVariableListInt(this.GetType().Name + ".GetGVariableList1()", (Cryptography.Method)nSecure,
                sStation, sUser, ref nCount, out Names, out Values);

            // Add Messages to Message Container.
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }

        /// <summary>
        /// Returns every loaded G_VARIABLE row as two parallel arrays, so Names[i] and Values[i]
        /// come from the same row.
        /// </summary>
        public void GetGVariableListInt(string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod, string sStation, string sUser, ref int nCount,
            out string[] Names, out string[] Values) {
            try
            {
                CheckLicense(_sFunction);
                CheckSecureLevel(_sFunction, CryptoMethod);
                #region RemoteCallMonitoring
                #endregion RemoteCallMonitoring
                #region CryptCall
            if (m_CryptoMethod != Cryptography.Method.NO_CRYPTO)
            {
                LogMsg(LogFunctionTrace, _sFunction + " entry function (parameters encrypted)");
                try
                {
                    sStation = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                    sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                }
                catch (Exception exc)
                {
                    throw new DpuException(_sActor, _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.ERROR_CODES_CRYPTO_FAILED);
                }
            }
            else
            {
                LogMsg(LogFunctionTrace, _sFunction + " entry function", " sStation=\"",
                    sStation, "\" sUser=\"", sUser, "\"");
            }
                #endregion CryptCall
                try
                {
                    DS_G_Variable dt = new DS_G_Variable();
                    DM_G_Variable dm = new DM_G_Variable();

                    dm.Fill_DS("", ref dt, true);
                    // nCount is overwritten, so its value on entry is never read. For a table of 3
                    // rows it becomes 3, and both arrays get length 3.
                    nCount = dt.G_VARIABLE.Count;
                    Names = new string[nCount];
                    Values = new string[nCount];
                    int i = 0;
                    // Rows are copied in table order, so index i links a name to its value; the
                    // arrays were sized from G_VARIABLE.Count.
                    foreach (DS_G_Variable.G_VARIABLERow row in dt.G_VARIABLE.Rows)
                    {
                        Names[i] = row.NAME;
                        Values[i] = row.VALUE;
                        i++;
                    }
                }
                catch (DpuException exc)
                {
                    throw exc;
                }
                catch (Exception exc)
                {
                    throw new DpuException((Exception)exc, _sActor, _sFunction, RentaRo.ErrorCodes.ErrorCode.ERROR_CODES_DB_FAILED);
                }

                // Encryption follows the database work and covers both arrays with m_sW2C; nCount
                // is returned unencrypted.
                if (m_CryptoMethod != RentaRo.Crypto.Cryptography.Method.NO_CRYPTO)
                {
                    try
                    {
                        Names = Cryptography.Encrypt(Names, m_sW2C, m_CryptoMethod);
                        Values = Cryptography.Encrypt(Values, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception exc)
                    {
                        throw new DpuException(_sActor, _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.ERROR_CODES_CRYPTO_FAILED);
                    }
                }
            }
                #region RemoteCallMonitoring
            catch (DpuException exc) {
                LogException(_sFunction, exc);

                throw new SoapException(exc.Message, SoapException.ServerFaultCode, exc.Actor,
                        CreateSoapDetailNode(exc.Function, exc.Message, exc.ErrorCode), exc.InnerException);
            } catch (Exception exc) {
                LogException(_sFunction, exc);

                throw new SoapException(exc.Message, SoapException.ServerFaultCode, _sActor,
                        CreateSoapDetailNode(_sFunction, exc.Message, ErrorCode.ERROR_CODES_UNKNOWN_EXCEPTION), exc.InnerException);
            }
            #endregion RemoteCallMonitoring
            LogMsg(LogFunctionTrace, _sFunction + " leave function");
        }

        /// <summary>
        /// Copies the licence manager's hardlock status into the ref parameters and derives the
        /// days left and the licence type vector. All status fields are read while holding m_LicMgr
        /// and then m_HardlockStatus, in that order, so code taking both locks in the opposite
        /// order could deadlock with it.
        /// </summary>
        public void GetHardlockInformation(ref LicenseSlot._LicTypeVector Type, ref uint uiType, ref uint uiSubType, ref uint uiNumber, ref uint uiDaysLeft,
            ref uint uiDaysMax, ref uint uiScansLeft, ref uint uiScansMax, ref uint uiVersionMin, ref uint uiVersionMax, ref bool fInUseFlag, 
            ref int nHardlockPosition, ref string sRandom) {

            lock (m_LicMgr) {
                lock (m_LicMgr.m_HardlockStatus) {
                    uiType = m_LicMgr.m_HardlockStatus.DongleType_;
                    uiSubType = m_LicMgr.m_HardlockStatus.DongleLimit_;
                    DateTime dtDate = m_LicMgr.m_HardlockStatus.ExpiringDate;
                    // An expiry of DateTime.MaxValue is treated as no expiry date and reported as
                    // int.MaxValue days left.
                    if (dtDate < DateTime.MaxValue) {
                        uint uiDays = 0;
                        if (dtDate.Date >= DateTime.Now.Date) {
                            // Days are counted inclusively on calendar dates: an expiry of today
                            // gives 0 + 1 = 1, tomorrow gives 2, and an expiry already past keeps
                            // uiDays at 0.
                            uiDays = Convert.ToUInt32((dtDate.Date - DateTime.Now.Date).TotalDays) + 1;
                        }
                        uiDaysLeft = uiDays;
                    } else {
                        uiDaysLeft = int.MaxValue;
                    }
                    uiDaysMax = m_LicMgr.m_HardlockStatus.DongleDaysMax_;
                    uiNumber = m_LicMgr.m_HardlockStatus.DongleNumber_;
                    uiScansLeft = m_LicMgr.m_HardlockStatus.DongleScansLeft_;
                    uiScansMax = m_LicMgr.m_HardlockStatus.DongleScansMax_;
                    uiVersionMin = m_LicMgr.m_HardlockStatus.DongleVersionMin_;
                    uiVersionMax = m_LicMgr.m_HardlockStatus.DongleVersionMax_;
                    // fInUseFlag is the inverse of DongleInitFlag.
                    fInUseFlag = !m_LicMgr.m_HardlockStatus.DongleInitFlag;
                    nHardlockPosition = m_LicMgr.GetHardlockPosition();
                    sRandom = m_LicMgr.m_HardlockStatus.Random_;
                }
                // The type is resolved after the inner lock is released, from the copied uiType
                // and uiSubType. A DongleStatus_ of 99 selects the emulation licence source; any
                // other value selects the crystal source.
                LicenseSlot._LicBaseType BaseType = LicenseSlot.TypeFromID(uiType);
                LicenseSlot._LicGLSubType GLSubType = LicenseSlot.SubTypeFromID(BaseType, uiSubType);

                Type = LicenseSlot.GetLicType(BaseType, GLSubType,
                    (m_LicMgr.m_HardlockStatus.DongleStatus_ == 99) ? LicenseSlot._LicSource.LICENSE_SOURCE_EMULATION : LicenseSlot._LicSource.LICENSE_SOURCE_CRYSTAL);
            }
        }

        [WebMethod]
        public void SetLicense(bool fSecure, string sStation, string sUser, string[] sLicenseKeys, out string[] Result) {
            // Result receives one string per entry of sLicenseKeys, including entries that are
            // empty.
            SetLicenseInt(this.GetType().Name + ".SetLicense()", (Cryptography.Method)Convert.ToUInt32(fSecure),
                sStation, sUser, sLicenseKeys, out Result);
        }

        [WebMethod]
        public void SetLicense1(int nSecure, string sStation, string sUser, string[] sLicenseKeys, out string[] Result, ref XmlDocument docMessage) {
            SetLicenseInt(this.GetType().Name + ".SetLicense1()", (Cryptography.Method)nSecure,
                sStation, sUser, sLicenseKeys, out Result);

            // Add Messages to Message Container.
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }

        /// <summary>
        /// Imports licence keys. A hardlock emulation key is applied through InitSoftLock, a
        /// DpuServer upgrade key is added on its own, and the remaining keys go to AddKeys in one
        /// call. Each key then gets a result string, and a success/failure summary is logged.
        /// Unlike the G-variable workers, no CheckLicense call runs first.
        /// </summary>
        public void SetLicenseInt(string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod, string sStation, string sUser, string[] LicenseKeys, out string[] Result) {
            try {
                CheckSecureLevel(_sFunction, CryptoMethod);

                #region RemoteCallMonitoring
                #endregion RemoteCallMonitoring
                // m_fReadKeys is set true here. In encrypted mode, the finally after decryption
                // already sets it back to false. The outer finally sets it false on every exit,
                // including exceptions.
                m_fReadKeys = true;
                XmlDocument[] xmlLicSubProfiles = null;
                int nHardlockEmulationKeyIndex = -1;
                int nDpuServerUpgradeKeyIndex = -1;
                string[] sKeyMsgs = null;
                string[] KeyResults = null;
                // ecRC holds one shared status that is reported for every key lacking an
                // individual AddKeys result; it starts as ERROR_CODES_OK.
                ErrorCode ecRC = ErrorCode.ERROR_CODES_OK;
                bool fWriteIntoRegistryError = false;
                #region CryptCall
                if (m_CryptoMethod != Cryptography.Method.NO_CRYPTO) {
                    LogMsg(LogFunctionTrace, _sFunction + " entry function (parameters encrypted)");
                    try {
                        try {
                            sStation = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                            sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                            LicenseKeys = Cryptography.Decrypt(LicenseKeys, m_sW2C, m_CryptoMethod);
                        } catch (Exception exc) {
                            throw new DpuException(_sActor, _sFunction, exc.Message, ErrorCode.ERROR_CODES_CRYPTO_FAILED);
                        }
                    } finally {
                        m_fReadKeys = false;
                    }
                } else {
                    LogMsg(LogFunctionTrace, _sFunction + " entry function", " sStation=\"",
                        sStation, "\" sUser=\"", sUser, "\"");
                }
                #endregion CryptCall

                // The key loop, both AddKeys calls and the registry handling all run while holding
                // m_LicMgr, the same lock taken by the overview, emulation and hardlock methods.
                lock (m_LicMgr) {
                    bool fHardlockEmulationKeyFound = false;
                    bool fJustSoftlocked = false;
                    // A single pass records at most one emulation key and one upgrade key, each
                    // the first match by index. Later keys of the same kind stay in LicenseKeys
                    // and go to the bulk AddKeys call. Both checks are tested, so one key can
                    // match both.
                    for (int n = 0; n < LicenseKeys.Length; n++) {
                        string sKey = LicenseKeys[n];
                        // Null or empty entries are skipped here, but they still count in
                        // LicenseKeys.Length and still get a Result entry below.
                        if (string.IsNullOrEmpty(sKey)) continue;

                        if (nHardlockEmulationKeyIndex == -1 && m_LicMgr.IsHardlockEmulationKey(sKey)) {
                            fHardlockEmulationKeyFound = true;
                            nHardlockEmulationKeyIndex = n;
                            // InitSoftLock receives the server version from GetServerVersionUInt,
                            // and its return code becomes ecRC.
                            ecRC = m_LicMgr.InitSoftLock(sKey, GetServerVersionUInt(), true);

                            // HARDLOCK_UPGRADE forces the bulk AddKeys call through
                            // fWriteIntoRegistryError. OK or WRONG_VERSION counts as softlocked
                            // and stores the key in the registry under "DpuServer". Any other code
                            // can be replaced from the dongle status: -92 gives WRONG_VERSION, -2
                            // gives NO_HL, and other statuses keep InitSoftLock's code.
                            if (ecRC == ErrorCode.ERROR_CODES_HARDLOCK_UPGRADE) {
                                fWriteIntoRegistryError = true;
                            } else if (ecRC == ErrorCode.ERROR_CODES_OK || ecRC == ErrorCode.ERROR_CODES_WRONG_VERSION) {
                                fJustSoftlocked = true;
                                m_LicMgr.SetSoftKeyToRegistry("DpuServer", sKey);
                            } else {
                                switch (m_LicMgr.m_HardlockStatus.DongleStatus_) {
                                    case -92:
                                        ecRC = ErrorCode.ERROR_CODES_WRONG_VERSION;
                                        break;
                                    case -2:
                                        ecRC = ErrorCode.ERROR_CODES_NO_HL;
                                        break;
                                }
                            }
                        }

                        if (nDpuServerUpgradeKeyIndex == -1 && m_LicMgr.IsDpuServerUpgradeKey(sKey)) {
                            nDpuServerUpgradeKeyIndex = n;
                        }
                    }

                    bool fDpuServerUpgradeKeyFound = (nDpuServerUpgradeKeyIndex != -1);
                    if (fDpuServerUpgradeKeyFound) {
                        string[] sSingleKeyArray = new string[1];
                        sSingleKeyArray[0] = LicenseKeys[nDpuServerUpgradeKeyIndex];
                        string sUpdateInstruction = string.Empty;
                        // The upgrade key is added alone, with the second and third AddKeys flags
                        // reversed compared to the bulk call. Its messages go to sKeyMsgs, and its
                        // Result entry is later taken from sKeyMsgs[0].
                        m_LicMgr.AddKeys(sSingleKeyArray, true, false, out sKeyMsgs, ref xmlLicSubProfiles, ref sUpdateInstruction, LicenseSlot._LicSource.LICENSE_SOURCE_DPUSCALE_UPGRADE);
                        // Blanking the slot keeps the bulk AddKeys call from receiving the same
                        // key again, while the array positions still line up with Result.
                        LicenseKeys[nDpuServerUpgradeKeyIndex] = "";
                    }

                    // Decides whether the bulk AddKeys call runs. It always runs after
                    // HARDLOCK_UPGRADE. With an emulation key (checked first), it runs only if the
                    // key softlocked and the array has more than one entry. With only an upgrade
                    // key, it runs if more entries exist; otherwise ecRC becomes
                    // ERROR_CODES_EMULATION_SERVER_UPGRADE. With neither, it runs whenever the
                    // array is non-empty.
                    bool fAddKeys = fWriteIntoRegistryError;
                    if (fHardlockEmulationKeyFound) {
                        if (fJustSoftlocked && LicenseKeys.Length > 1) {
                            fAddKeys = true;
                        }
                    } else if (fDpuServerUpgradeKeyFound) {
                        if (LicenseKeys.Length > 1) {
                            fAddKeys = true;
                        } else {
                            ecRC = ErrorCode.ERROR_CODES_EMULATION_SERVER_UPGRADE;
                        }
                    } else {
                        if (LicenseKeys.Length > 0) {
                            fAddKeys = true;
                        }
                    }
                    if (fAddKeys) {
                        try {
                            string sUpdateInstruction = string.Empty;
                            // The whole array is passed, including the emulation key and the
                            // blanked upgrade slot. The Result loop reads KeyResults[n] by the
                            // same index as LicenseKeys.
                            m_LicMgr.AddKeys(LicenseKeys, false, true, out KeyResults, ref xmlLicSubProfiles, ref sUpdateInstruction, LicenseSlot._LicSource.LICENSE_SOURCE_DPUSCALE_UPGRADE);
                        } catch (DpuException licexc) {
                            // A licence failure here does not abort the call. KeyResults stays
                            // null, so every key except the upgrade key is reported with this
                            // code.
                            ecRC = licexc.ErrorCode;
                        }
                    }
                    // Runs after every import, whether or not any AddKeys call happened.
                    m_LicMgr.HandleUpgradeKeysWithAddToRegistry();
                }

                // Result entries are chosen by priority. The upgrade key gets its own message.
                // Otherwise a non-empty KeyResults supplies the per-key result. Failing that, the
                // shared code is used as "code¶key", with "¶EmuKey" appended for the emulation
                // key. For ecRC with value 5 and key K, that gives "5¶K".
                Result = new string[LicenseKeys.Length];
                for (int n = 0; n < LicenseKeys.Length; n++) {
                    if (n == nDpuServerUpgradeKeyIndex) {
                        Result[n] = sKeyMsgs[0];
                    } else if (KeyResults == null) {
                        // Indicate, if this was a HLC Emulation:
                        if (nHardlockEmulationKeyIndex == n) {
                            Result[n] = string.Format(@"{0}¶{1}¶{2}", (int)ecRC, LicenseKeys[n], "EmuKey");
                        } else {
                            Result[n] = string.Format(@"{0}¶{1}", (int)ecRC, LicenseKeys[n]);
                        }
                    } else if (KeyResults.Length != 0) {
                        Result[n] = KeyResults[n];
                    } else {
                        // Indicate, if this was a HLC Emulation:
                        if (nHardlockEmulationKeyIndex == n) {
                            Result[n] = string.Format(@"{0}¶{1}¶{2}", (int)ecRC, LicenseKeys[n], "EmuKey");
                        } else {
                            Result[n] = string.Format(@"{0}¶{1}", (int)ecRC, LicenseKeys[n]);
                        }
                    }
                }
                // split license keys here into :
                // 1) uploaded successfully keys
                // 2) uploaded NOT successfully keys
                string sLicenseKeysSuccessfullyUploaded = "";
                string sLicenseKeysNotSuccessfullyUploaded = "";
                // Each key is classified by its Result. An empty result counts as success.
                // Otherwise the string is split on '¶': a fifth field of "dpusvu" in any letter
                // case leaves the key out of both lists, a first field of "0" counts as success,
                // and anything else as failure. Keys in a list are joined with commas, e.g. "A,B".
                for (Int32 i = 0; i < Result.Length; i++) {
                    String sRes = Result[i];
                    String sKey = LicenseKeys[i];
                    if (string.IsNullOrEmpty(sRes)) {
                        if (!string.IsNullOrEmpty(sLicenseKeysSuccessfullyUploaded)) {
                            sLicenseKeysSuccessfullyUploaded += ",";
                        }
                        sLicenseKeysSuccessfullyUploaded += sKey;
                    } else {
                        String[] aRes = sRes.Split('¶');
                        if (aRes.Length >= 5 && aRes[4].ToLower() == "dpusvu") {
                            // no action - this is a license key from older installation/version. do not consider this
                        } else {
                            if (aRes[0] == "0") {
                                if (!string.IsNullOrEmpty(sLicenseKeysSuccessfullyUploaded)) {
                                    sLicenseKeysSuccessfullyUploaded += ",";
                                }
                                sLicenseKeysSuccessfullyUploaded += sKey;
                            } else {
                                if (!string.IsNullOrEmpty(sLicenseKeysNotSuccessfullyUploaded)) {
                                    sLicenseKeysNotSuccessfullyUploaded += ",";
                                }
                                sLicenseKeysNotSuccessfullyUploaded += sKey;
                            }
                        }
                    }
                }
                // Each part is included only if its list is non-empty, and the two are joined by a
                // newline. Nothing is logged when both lists are empty, as with an all-empty key
                // array.
                string sMsgPartSuccessful = string.Format("keys successfully imported :{0}", sLicenseKeysSuccessfullyUploaded);
                string sMsgPartnotSuccessful = string.Format("keys not successfully imported :{0}", sLicenseKeysNotSuccessfullyUploaded);
                string sMsg = string.Empty;
                if (!string.IsNullOrEmpty(sLicenseKeysSuccessfullyUploaded)) {
                    sMsg += sMsgPartSuccessful;
                }
                if (!string.IsNullOrEmpty(sLicenseKeysNotSuccessfullyUploaded)) {
                    if (!string.IsNullOrEmpty(sMsg)) {
                        sMsg += System.Environment.NewLine;
                    }
                    sMsg += sMsgPartnotSuccessful;
                }
                if (!string.IsNullOrEmpty(sMsg)) {
                    DpuEventLog.WriteInfo("DpuServer", sMsg, DpuEventLog.EventID.LognomexReceiptKeysImportResult);
                    LogMsg(33554432u, sMsg);
                }
                // Covers the plain-text path, where the finally after decryption never ran.
                m_fReadKeys = false;

                #region RemoteCallMonitoring
                // The licence state is rechecked and the sub-profiles filled by AddKeys are
                // applied after the lock is released; xmlLicSubProfiles stays null when no AddKeys
                // call ran.
                CheckLicenseByBackgroundThread(false);
                #region UPDATE_LIC_SUBPROFILES
                UpdateLicSubProfiles(xmlLicSubProfiles, false);
                #endregion UPDATE_LIC_SUBPROFILES
                #endregion RemoteCallMonitoring

                #region CryptCall
                // In encrypted mode, Result is encrypted and a "DEM", "license", "update" message
                // is queued in m_MessageContainer for the decrypted station. Plain-mode calls
                // queue no such message.
                if (m_CryptoMethod != Cryptography.Method.NO_CRYPTO) {
                    try {
                        Result = Cryptography.Encrypt(Result, m_sW2C, m_CryptoMethod);
                    } catch (Exception exc) {
                        throw new DpuException(_sActor, _sFunction, exc.Message, ErrorCode.ERROR_CODES_CRYPTO_FAILED);
                    } finally {
                        m_fReadKeys = false;
                    }
                    m_MessageContainer.AddStation(sStation);
                    m_MessageContainer.AddMessage(sStation, "*",
                        "DEM", "license", "update");
                }
                #endregion CryptCall
            }
            #region RemoteCallMonitoring
            catch (DpuException exc) {
                LogException(_sFunction, exc);

                throw new SoapException(exc.Message, SoapException.ServerFaultCode, exc.Actor,
                        CreateSoapDetailNode(exc.Function, exc.Message, exc.ErrorCode), exc.InnerException);
            } catch (Exception exc) {
                LogException(_sFunction, exc);

                throw new SoapException(exc.Message, SoapException.ServerFaultCode, _sActor,
                        CreateSoapDetailNode(_sFunction, exc.Message, ErrorCode.ERROR_CODES_UNKNOWN_EXCEPTION), exc.InnerException);
            } finally {
                // Makes sure m_fReadKeys is false after a fault as well.
                m_fReadKeys = false;
            }
            #endregion RemoteCallMonitoring
            LogMsg(LogFunctionTrace, _sFunction + " leave function");
        }

        [WebMethod]
        public void GetLicenseOverView(bool fSecure, string sStation, string sUser, out string[] Result) {
            // The bool form passes fLegacyMode true and the "1" form passes false; the flag goes
            // straight to m_LicMgr.GetOverView.
            GetLicenseOverViewInt(this.GetType().Name + ".GetLicenseOverView()",
                (Cryptography.Method)Convert.ToUInt32(fSecure), sStation, sUser, true, out Result);
        }

        [WebMethod]
        public void GetLicenseOverView1(int nSecure, string sStation, string sUser, out string[] Result, ref XmlDocument docMessage) {
            GetLicenseOverViewInt(this.GetType().Name + ".GetLicenseOverView1()",
                (Cryptography.Method)nSecure, sStation, sUser, false, out Result);

            // Add Messages to Message Container.
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }

        /// <summary>
        /// Builds the licence overview for the caller's divisions and stations. The decrypted
        /// copies in sStationTmp and sUserTmp are used only for tracing, and neither CheckLicense
        /// nor CheckSecureLevel runs here.
        /// </summary>
        public void GetLicenseOverViewInt(string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod, string sStation, string sUser, bool fLegacyMode,
            out string[] Result) {
            try
            {
                string sStationTmp = sStation;
                string sUserTmp = sUser;
                if (m_CryptoMethod != Cryptography.Method.NO_CRYPTO)
                {
                    LogMsg(LogFunctionTrace, _sFunction + " entry function (parameters encrypted)");
                    try
                    {
                        sStationTmp = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUserTmp = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception exc)
                    {
                        throw new DpuException(_sActor, _sFunction, exc.Message, ErrorCode.ERROR_CODES_CRYPTO_FAILED);
                    }
                }
                else
                {
                    LogMsg(LogFunctionTrace, _sFunction + " entry function", " sStation=\"",
                        sStationTmp, "\" sUser=\"", sUserTmp, "\"");
                }

                lock (m_LicMgr)
                {
                    string[] Divisions;
                    string[] Stations;
                    string[] Users;
                    // GetDivisionStationListInt receives the original sStation and sUser together
                    // with m_CryptoMethod, not the decrypted copies. Its Users output is not used,
                    // and the overview is produced with the caller's CryptoMethod.
                    GetDivisionStationListInt(_sFunction, m_CryptoMethod, sStation, sUser, out Divisions, out Stations, out Users);
                    Result = m_LicMgr.GetOverView(Divisions, Stations, true, false, true, CryptoMethod, fLegacyMode);
                }

                // With m_fConsoleOutput set, each result line goes to the debug output, prefixed
                // by the function label.
                if (m_fConsoleOutput)
                {
                    foreach (string s in Result)
                    {
                        Debug.WriteLine("{0}: {1}", _sFunction, s);
                    }
                }
            }
            catch (DpuException exc)
            {
                LogException(_sFunction, exc);

                throw new SoapException(exc.Message, SoapException.ServerFaultCode, exc.Actor,
                        CreateSoapDetailNode(exc.Function, exc.Message, exc.ErrorCode), exc.InnerException);
            }
            catch (SoapException exc)
            {
                LogException(_sFunction, exc);

                // A SoapException raised inside the try is logged and rethrown as is, so it is not
                // wrapped a second time.
                throw exc;
            }
            catch (Exception exc)
            {
                LogException(_sFunction, exc);

                throw new SoapException(exc.Message, SoapException.ServerFaultCode, _sActor,
                        CreateSoapDetailNode(_sFunction, exc.Message, ErrorCode.ERROR_CODES_UNKNOWN_EXCEPTION), exc.InnerException);
            }
            LogMsg(LogFunctionTrace, _sFunction + " leave function");
        }

        [WebMethod]
        public void GetEmuInformation(bool fSecure, string sStation, string sUser, out string[] Result) {
            // Same pairing as the overview methods: fLegacyMode is true for the bool form and
            // false for the "1" form.
            GetEmuInformationInt(this.GetType().Name + ".GetEmuInformation()",
                (Cryptography.Method)Convert.ToUInt32(fSecure), sStation, sUser, true, out Result);
        }

        [WebMethod]
        public void GetEmuInformation1(int nSecure, string sStation, string sUser, out string[] Result, ref XmlDocument docMessage) {
            GetEmuInformationInt(this.GetType().Name + ".GetEmuInformation1()",
                (Cryptography.Method)nSecure, sStation, sUser, false, out Result);

            // Add Messages to Message Container.
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }

        /// <summary>
        /// Follows the same flow as GetLicenseOverViewInt but asks m_LicMgr.GetEmuInf, and a
        /// SoapException does not fail the call.
        /// </summary>
        public void GetEmuInformationInt(string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod, string sStation, string sUser, bool fLegacyMode, out string[] Result) {
            try
            {
                string sStationTmp = sStation;
                string sUserTmp = sUser;
                if (m_CryptoMethod != Cryptography.Method.NO_CRYPTO)
                {
                    LogMsg(LogFunctionTrace, _sFunction + " entry function (parameters encrypted)");
                    try
                    {
                        sStationTmp = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUserTmp = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception exc)
                    {
                        throw new DpuException(_sActor, _sFunction, exc.Message, ErrorCode.ERROR_CODES_CRYPTO_FAILED);
                    }
                }
                else
                {
                    LogMsg(LogFunctionTrace, _sFunction + " entry function", " sStation=\"",
                        sStationTmp, "\" sUser=\"", sUserTmp, "\"");
                }

                lock (m_LicMgr)
                {
                    string[] Divisions;
                    string[] Stations;
                    string[] Users;
                    GetDivisionStationListInt(_sFunction, m_CryptoMethod, sStation, sUser, out Divisions, out Stations, out Users);
                    Result = m_LicMgr.GetEmuInf(Divisions, Stations, true, false, true, CryptoMethod, fLegacyMode);
                }

                if (m_fConsoleOutput)
                {
                    foreach (string s in Result)
                    {
                        Debug.WriteLine("{0}: {1}", _sFunction, s);
                    }
                }
            }
            catch (DpuException exc)
            {
                LogException(_sFunction, exc);

                throw new SoapException(exc.Message, SoapException.ServerFaultCode, exc.Actor,
                        CreateSoapDetailNode(exc.Function, exc.Message, exc.ErrorCode), exc.InnerException);
            }
            catch (SoapException exc)
            {
                // On a SoapException, emulation information is still returned. GetEmuInf is called
                // with two empty arrays outside the m_LicMgr lock, and the method continues to the
                // leave trace.
                string[] sStations_ = { };
                string[] sUsers_ = { };
                LogException(_sFunction, exc);
                Result = m_LicMgr.GetEmuInf(sStations_, sUsers_, true, false, true, CryptoMethod, fLegacyMode);
            }
            catch (Exception exc)
            {
                LogException(_sFunction, exc);

                throw new SoapException(exc.Message, SoapException.ServerFaultCode, _sActor,
                        CreateSoapDetailNode(_sFunction, exc.Message, ErrorCode.ERROR_CODES_UNKNOWN_EXCEPTION), exc.InnerException);
            }
            LogMsg(LogFunctionTrace, _sFunction + " leave function");
        }

        /// <summary>
        /// Returns the licence type vector of each profile assigned to a station, indexed by
        /// profile sequence number.
        /// </summary>
        private LicenseSlot._LicTypeVector[] GetStationTypes(string sStation, string sUser) {
            // Everything from the first '(' on is cut off, so "ST1(A)" looks up profiles of "ST1";
            // a name without '(' is used unchanged.
            int nPos = sStation.IndexOf('(');
            if (nPos >= 0) {
                sStation = sStation.Substring(0, nPos);
            }

            string[] sStationProfileArray_;

            // Profiles are fetched with the current m_CryptoMethod and a label naming this helper.
            GetStationProfilesInt(this.GetType().Name + ".GetStationTypes()", m_CryptoMethod, sStation, false, out sStationProfileArray_);

            LicenseSlot._LicTypeVector[] ExtProfileArray_ = new LicenseSlot._LicTypeVector[sStationProfileArray_.Length];
            // For each index, the inner loop searches all profiles for the first one whose
            // Sequence_ equals it, so n profiles cost up to n×n parses. An index that no profile
            // carries is left at the array's default value.
            for (int nIdx = 0; nIdx < sStationProfileArray_.Length; nIdx++) {
                foreach (string v in sStationProfileArray_) {
                    RentaRo.HelpClasses.ExtProfileName ExtProfileName_ = new RentaRo.HelpClasses.ExtProfileName(v);
                    if (ExtProfileName_.Sequence_ != nIdx) continue;
                    // A profile name such as "3_7" gives base type ID 3 and sub type ID 7. A part
                    // that is missing or not a number leaves LICENSE_BASE_TYPE_UNKNOWN or
                    // LIC_SUB_TYPE_UNAVAILIABLE, because the parse exceptions are swallowed.
                    string[] sTypeSubTypeArray = ExtProfileName_.Name.Split(new char[] { '_' });
                    LicenseSlot._LicBaseType BaseType = LicenseSlot._LicBaseType.LICENSE_BASE_TYPE_UNKNOWN;
                    try {
                        BaseType = LicTypeParser.BaseTypeFromID(Convert.ToUInt32(sTypeSubTypeArray[0]));
                    } catch (Exception) {
                    }
                    LicenseSlot._LicGLSubType SubType = LicenseSlot._LicGLSubType.LIC_SUB_TYPE_UNAVAILIABLE;
                    try {
                        SubType = LicTypeParser.SubTypeFromID(Convert.ToUInt32(sTypeSubTypeArray[1]));
                    } catch (Exception) {
                    }
                    ExtProfileArray_[nIdx] = LicTypeParser.TypeVectorFromBase(BaseType, SubType);
                    break;
                }
            }
            return ExtProfileArray_;
        }

        [WebMethod]
        public void ClaimLicense(bool fSecure, string sStation, string sUser, string[] Manufacturer, string[] Module, string[] Version,
            string[] Type, string[] SubType, out Guid[] guid, out string[] keys) {
            // Forwards the parallel per-module arrays; guid and keys come back from
            // ClaimLicenseInt.
            ClaimLicenseInt(this.GetType().Name + ".ClaimLicense()", (Cryptography.Method)Convert.ToUInt32(fSecure),
                sStation, sUser, Manufacturer, Module, Version, Type, SubType, out guid, out keys);
        }

        [WebMethod]
        public void ClaimLicense1(int nSecure, string sStation, string sUser, string[] Manufacturer, string[] Module, string[] Version,
            string[] Type, string[] SubType, out Guid[] guid, out string[] keys, ref XmlDocument docMessage) {
            // nSecure is passed straight through as the Cryptography.Method, and the container's
            // messages are then added to docMessage.
            ClaimLicenseInt(this.GetType().Name + ".ClaimLicense1()", (Cryptography.Method)nSecure,
                sStation, sUser, Manufacturer, Module, Version, Type, SubType, out guid, out keys);
            
            // Add Messages to Message Container.
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }
        #endregion [WebServices]
        #endregion [Class Variables Wrapper Functions]
    }
}
