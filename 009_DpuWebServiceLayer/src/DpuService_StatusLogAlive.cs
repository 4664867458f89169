/*
 * Serves status, log-management and keep-alive requests of the DpuService SOAP web service, and
 * adds helpers for license checks, secure-level checks and SOAP fault details. The public
 * [WebMethod] entry points are thin wrappers. The bool variants turn a secure flag into a crypto
 * method, and the "1" variants cast an int to Cryptography.Method and afterwards replace
 * docMessage with XML from m_MessageContainer. Each wrapper passes a function label to an *Int
 * method, which first calls CheckSecureLevel and converts any exception into a SoapException whose
 * detail comes from CreateSoapDetailNode. ServerStatusInt, GetLogContentInt and
 * SendALiveNotificationInt decrypt their string inputs with m_sW2C and the server's
 * m_CryptoMethod, and the first two encrypt their returned arrays the same way; all of them share
 * m_LogMgr and the license manager m_LicMgr.
 */
using System;
using System.Data;
using System.Text;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using RentaRo.Logging;
using RentaRo.Exceptions;
using RentaRo.ErrorCodes;
using RentaRo.GUI.Translator;
using RentaRo.Crypto;
using RentaRo.HelpClasses;

namespace DpuWebServiceLayer
{
	public partial class DpuService : System.Web.Services.WebService
	{
        /// <summary>
        /// Returns the status values of the server
        /// </summary>
        /// <param name="sStation"></param>
        /// <param name="sUser"></param>
        /// <param name="Values"></param>
        public void ServerStatusInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string sUser, out string[] Values)
        {
            // Builds the server status as a list of "key¶value" strings: license and dongle data
            // from m_LicMgr, database settings parsed from the registry connection string, a
            // database test result, logging and watchdog settings, and process identity. The whole
            // body sits in one try, so every failure, including a wrong secure level, reaches the
            // caller as a SoapException.
            try
            {
                // Must run before decryption: if the caller's method differs from m_CryptoMethod,
                // the call fails with e_WrongSecureLevel and no parameter is touched.
                CheckSecureLevel(_sFunction, CryptoMethod);

                if (m_CryptoMethod != Cryptography.Method.none)
                {
                    // With encryption on, only the function name is logged, so encrypted station
                    // and user values never reach the entry trace.
                    LogMsg(LogFunctionTrace, String.Format("{0} entry function (encrypted parameters)", _sFunction));
                    try
                    {
                        // Station and user arrive encrypted with the shared m_sW2C key; any
                        // decryption error is rethrown as a DpuException with e_DecryptingFailed,
                        // which the outer catch turns into a SOAP fault carrying that code.
                        sStation = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                    }
                    catch (System.Exception ex)
                    {
                        throw new DpuException(_sActor, _sFunction, ex.Message, ErrorCode.e_DecryptingFailed);
                    }
                }
                else
                {
                    // Unencrypted calls log the plain station and user values in the entry trace.
                    LogMsg(LogFunctionTrace, String.Format("{0}  entry function", _sFunction),
                        " sStation=\"", sStation, "\" sUser=\"", sUser, "\"");
                }


                // These four stay empty when the connection string lacks the matching key, and are
                // then reported as empty values.
                string sDataSource = String.Empty;
                string sDatabase = String.Empty;
                string sUid = String.Empty;
                string sIntSecurity = String.Empty;

                // Get the connectionstring and scan the given parameters
                RentaRo.RegistryClasses.RegistryBase Registry = new RentaRo.RegistryClasses.RegistryBase("Software\\DalroLor\\DpuServer\\");
                // The registry key is opened read-only, and the plain DBConnectionString value is
                // tried first.
                Registry.Open(RentaRo.RegistryClasses.RegistryBase.OPEN_MODE.e_ReadOnly);
                string sDBConnectionString = Registry.GPPS("DBConnectionString", "");
                if (sDBConnectionString == "")
                {
                    // Fallback when the plain value is empty: X-DBConnectionString holds the
                    // connection string as Base64 of UTF-16 (Encoding.Unicode) bytes. Invalid
                    // Base64 here throws a FormatException, which ends the call with an e_General
                    // SOAP fault.
                    Byte[] byValue = Convert.FromBase64String(Registry.GPPS("X-DBConnectionString", ""));
                    sDBConnectionString = Encoding.Unicode.GetString(byValue);
                }
                // The key is closed before parsing; nothing further in this method reads the
                // registry.
                Registry.Close();

                // Splits the connection string into "key=value" segments, e.g. "Data
                // Source=.\SQLEXPRESS;Initial Catalog=Dpu;Integrated Security=SSPI" gives three
                // segments. Keys are compared only after ToUpper, so letter case does not matter,
                // but surrounding spaces are not trimmed and make a key miss its case.
                foreach (string sValue in sDBConnectionString.Split(new char[] { ';' }))
                {
                    // Segments with unknown keys, including an empty one after a trailing ';',
                    // match no case and are ignored. A known key without '=' has no element [1];
                    // the resulting exception is swallowed by the empty catch and that segment is
                    // skipped.
                    string[] arsValue = sValue.Split(new char[]{'='});
                    try
                    {
                        switch (arsValue[0].ToUpper())
                        {
                            case "DATA SOURCE":
                                // A "." in the data source is replaced by the local machine name,
                                // e.g. ".\SQLEXPRESS" becomes the machine name followed by
                                // "\SQLEXPRESS".
                                sDataSource = arsValue[1].Replace(".", Environment.MachineName);
                                break;
                            case "INITIAL CATALOG":
                                sDatabase = arsValue[1];
                                break;
                            case "USER ID":
                                sUid = arsValue[1];
                                break;
                            case "INTEGRATED SECURITY":
                                sIntSecurity = arsValue[1];
                                break;
                        }
                    }
                    catch
                    {
                    }

                }

                // The string returned by SetAliveReturnStateIntern for the fixed test station and
                // user "DBSTATUSTEST" is reported below as g.dbstatus. Any exception it throws
                // ends the whole status call.
                string sDBStatus = SetAliveReturnStateIntern(_sFunction, "DBSTATUSTEST", "DBSTATUSTEST", new string[] { "TESTSTATION" }, 0, true);

                // Each entry separates key and value with '¶', and every key carries a "g."
                // prefix.
                StringArray StatusValues = new StringArray();

                // m_LicMgr serves as the lock, so the license and dongle values below are read
                // together while other code locking the same object waits.
                lock (m_LicMgr)
                {
                    VersionHandler vh = new VersionHandler();
                    // The first entries are the module label chosen by m_fConsoleOutput, the IP
                    // from PoolFunctions.CalcIP for the machine name, and the assembly version
                    // from VersionHandler. They are followed by the transport-encryption and
                    // secure-repository flags as "1" or "0".
                    StatusValues.Add(String.Format("g.module¶{0}", m_fConsoleOutput ? "DpuServer" : "DpuServer Console"));
                    StatusValues.Add(String.Format("g.ip¶{0}", PoolFunctions.CalcIP(Environment.MachineName, false)));
                    StatusValues.Add(String.Format("g.version¶{0}", vh.GetCallingAssemblyVersionNumber()));
                    StatusValues.Add(String.Format("g.serversecuretransmission¶{0}", m_CryptoMethod != Cryptography.Method.none ? "1": "0"));
                    StatusValues.Add(String.Format("g.serversecurerepository¶{0}", m_fSecureRepository ? "1": "0"));

                    // With m_fServerLicenseFree set, g.license is "0" when ActivateStatus_ equals
                    // 1 and "1" otherwise. Without the flag, g.license is "0".
                    if (m_fServerLicenseFree)
                    {
                        StatusValues.Add(String.Format("g.license¶{0}", m_LicMgr.m_HardlockStatus.ActivateStatus_ == 1 ? "0" : "1"));
                        if (m_LicMgr.m_HardlockStatus.ActivateStatus_ == 1)
                        {
                            // An ExpiringDate of DateTime.MaxValue skips the calculation and
                            // leaves uiDaysLeft at 0.
                            DateTime dateExpiring = m_LicMgr.m_HardlockStatus.ExpiringDate;
                            uint uiDaysLeft = 0;

                            if (dateExpiring < DateTime.MaxValue)
                            {
                                uiDaysLeft = 0;
                                // Days left count today as a day: expiring today gives 0 + 1 = 1,
                                // expiring tomorrow gives 2, and a date already past stays 0. Both
                                // sides use .Date, so TotalDays is a whole number before the
                                // UInt32 conversion.
                                if (dateExpiring.Date >= System.DateTime.Now.Date)
                                    uiDaysLeft = Convert.ToUInt32((dateExpiring.Date - System.DateTime.Now.Date).TotalDays) + 1;
                            }

                            // TXT_EXPIRE is a localized format string whose {0} receives
                            // uiDaysLeft.
                            string sMsg = string.Format(NLSStringProvider.GetResourceString("TXT_EXPIRE"), uiDaysLeft);
                            StatusValues.Add(String.Format("g.licenseblockreason¶{0}", sMsg));
                        }
                    }
                    else
                    {
                        StatusValues.Add(String.Format("g.license¶{0}", "0"));
                    }
                    // if versionmismatch the activationstates-function don't set correct value
                    if (m_LicMgr.m_HardlockStatus.DongleStatus_ == -92)
                    {
                        // For dongle status -92, a reason entry is added in every branch. It is
                        // "version mismatch" when OwnVersionNumber lies outside
                        // DongleVersionMin_..DongleVersionMax_, otherwise "expired" if IsExpired,
                        // and otherwise "version mismatch".
                        if (m_LicMgr.m_HardlockStatus.DongleVersionMin_ > m_LicMgr.OwnVersionNumber || m_LicMgr.m_HardlockStatus.DongleVersionMax_ < m_LicMgr.OwnVersionNumber)
                            StatusValues.Add(String.Format("g.licenseblockreason¶{0}", "version mismatch"));
                        else if (m_LicMgr.m_HardlockStatus.IsExpired)
                            StatusValues.Add(String.Format("g.licenseblockreason¶{0}", "expired"));
                        else
                            StatusValues.Add(String.Format("g.licenseblockreason¶{0}", "version mismatch"));
                    }
                    else if (m_LicMgr.m_HardlockStatus.DongleVersionMin_ > m_LicMgr.OwnVersionNumber || m_LicMgr.m_HardlockStatus.DongleVersionMax_ < m_LicMgr.OwnVersionNumber)
                    {
                        // For other statuses, the same version-range test and then IsExpired
                        // decide the reason. With the version inside the range and no expiry, no
                        // reason entry is added. Example: a range of 5..7 with own version 8 gives
                        // "version mismatch". Such an entry can follow a g.licenseblockreason
                        // entry already added from TXT_EXPIRE above.
                        StatusValues.Add(String.Format("g.licenseblockreason¶{0}", "version mismatch"));
                    }
                    else if (m_LicMgr.m_HardlockStatus.IsExpired)
                        StatusValues.Add(String.Format("g.licenseblockreason¶{0}", "expired"));

                    // Dongle data is reported raw: the current values, their "real" variants and
                    // the values recorded at start, followed by the min/max version bounds.
                    StatusValues.Add(String.Format("g.donglenumber¶{0}", m_LicMgr.m_HardlockStatus.DongleNumber_));
                    StatusValues.Add(String.Format("g.donglenumberreal¶{0}", m_LicMgr.m_HardlockStatus.DongleNumberReal_));
                    StatusValues.Add(String.Format("g.donglenumberatstart¶{0}", m_LicMgr.DongleNumberAtStart));
                    StatusValues.Add(String.Format("g.dongletypeatstart¶{0}", m_LicMgr.DongleTypeAtStart));
                    StatusValues.Add(String.Format("g.dongletype¶{0}", m_LicMgr.m_HardlockStatus.DongleType_));
                    StatusValues.Add(String.Format("g.dongletypereal¶{0}", m_LicMgr.m_HardlockStatus.DongleTypeReal_));
                    StatusValues.Add(String.Format("g.donglestatus¶{0}", m_LicMgr.m_HardlockStatus.DongleStatus_));
                    StatusValues.Add(String.Format("g.dongleversionmin¶{0}", m_LicMgr.m_HardlockStatus.DongleVersionMin_));
                    StatusValues.Add(String.Format("g.dongleversionmax¶{0}", m_LicMgr.m_HardlockStatus.DongleVersionMax_));
                    StatusValues.Add(String.Format("g.dongleversionminreal¶{0}", m_LicMgr.m_HardlockStatus.DongleVersionMinReal_));
                    StatusValues.Add(String.Format("g.dongleversionmaxreal¶{0}", m_LicMgr.m_HardlockStatus.DongleVersionMaxReal_));
                    // Managed scan licenses are reported as the maximum and the number currently
                    // used.
                    StatusValues.Add(String.Format("g.managedlicsmax¶{0}", m_LicMgr.MaxDpuScanLics));
                    StatusValues.Add(String.Format("g.managedlicsused¶{0}", m_LicMgr.UsedDpuScanLics));
                    // The server watchdog value is divided by 1000 with integer division, e.g.
                    // 90500 gives 90. The slot timeout is reported unconverted.
                    StatusValues.Add(String.Format("g.timeoutwatchdogserver¶{0}", m_nWatchDocTimeOutServer / 1000));   // in seconds
                    StatusValues.Add(String.Format("g.timeoutwatchdogslots¶{0}", m_nWatchDocTimeOutSlots));
                    StatusValues.Add(String.Format("g.logging¶{0}", m_LogMgr.IsLogEnabled() ? "1" : "0"));
                    // The start time is formatted with DateTime.ToString() in the server's current
                    // culture.
                    StatusValues.Add(String.Format("g.startedat¶{0}", m_dtStartedAt.ToString()));
                    StatusValues.Add(String.Format("g.port¶{0}", m_nPort));
                    // Database entries come from the parsed connection string. Only g.dbuserid is
                    // skipped when empty; the other entries are sent even when their value is
                    // empty.
                    StatusValues.Add(String.Format("g.datasource¶{0}", sDataSource));
                    StatusValues.Add(String.Format("g.database¶{0}", sDatabase));
                    if(!String.IsNullOrEmpty(sUid))
                        StatusValues.Add(String.Format("g.dbuserid¶{0}", sUid));
                    StatusValues.Add(String.Format("g.dbsecuritymode¶{0}", sIntSecurity));
                    StatusValues.Add(String.Format("g.dbstatus¶{0}", sDBStatus));
                    // Environment.UserName reports the account the service process runs under.
                    StatusValues.Add(String.Format("g.userid¶{0}", Environment.UserName));
                }

                // The list is converted after the lock is released; only the plain array is passed
                // on.
                Values = StatusValues.ToStringArray();

                if (m_CryptoMethod != Cryptography.Method.none)
                {
                    try
                    {
                        // The finished array is encrypted with the same key and method used for
                        // the inputs; an error here ends the call as a SOAP fault.
                        Values = Cryptography.Encrypt(Values, m_sW2C, m_CryptoMethod);
                    }
                    catch (System.Exception ex)
                    {
                        throw new DpuException(_sActor, _sFunction, ex.Message, ErrorCode.e_DecryptingFailed);
                    }
                }
            }
            catch (DpuException dpue)
            {
                // Service errors keep their own actor, function and error code in the SOAP detail.
                LogException(_sFunction, dpue);
                throw new SoapException(dpue.Message,
                                SoapException.ServerFaultCode,
                                dpue.Actor,
                                CreateSoapDetailNode(dpue.Function, dpue.Message, dpue.ErrorCode),
                                dpue.InnerException);
            }
            catch (System.Exception e)
            {
                // Any other exception becomes an e_General fault under this service's actor and
                // the current function label.
                LogException(_sFunction, e);
                throw new SoapException(e.Message,
                                SoapException.ServerFaultCode,
                                _sActor,
                                CreateSoapDetailNode(_sFunction, e.Message, ErrorCode.e_General),
                                e.InnerException);
            }
            // Reached only on success, since both catch blocks throw.
            LogMsg(LogFunctionTrace, _sFunction + " leave function");
        }

        /// <summary>
        /// Bool-flag entry point: fSecure selects md5 or no encryption, and 5000 lines are
        /// requested.
        /// </summary>
        [WebMethod]
        public void GetLogContent(bool fSecure, string sStation, string sUser,
                                out string[] Values, out bool fEnabled)
        {
            GetLogContentInt(this.GetType().Name + ".GetLogContent()" ,
                fSecure ? Cryptography.Method.md5 : Cryptography.Method.none,
                sStation,
                sUser,
                5000, //backward compatibility; return everything
                out Values,
                out fEnabled);
        }

        /// <summary>
        /// nCryptoMethod is cast straight to Cryptography.Method, and any value not equal to the
        /// server's method fails in CheckSecureLevel.
        /// </summary>
        [WebMethod]
        public void GetLogContent1(int nCryptoMethod, string sStation, string sUser,
                                    int nValueCount,
                                    out string[] Values, out bool fEnabled,
                                    ref XmlDocument docMessage)
        {
            GetLogContentInt(this.GetType().Name + ".GetLogContent1()",
                (Cryptography.Method)nCryptoMethod,
                sStation,
                sUser,
                nValueCount, 
                out Values, 
                out fEnabled);

            // Runs only when the call succeeded; a SoapException from GetLogContentInt leaves
            // docMessage unchanged.
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }
        /// <summary>
        /// Returns the last entries of the current log file
        /// </summary>
        /// <param name="sFunction"></param>
        /// <param name="CryptoMethod"></param>
        /// <param name="sStation"></param>
        /// <param name="sUser"></param>
        /// <param name="nValueCount"></param>
        /// <param name="Values"></param>
        /// <param name="fEnabled"></param>
        public void GetLogContentInt(string _sFunction, Cryptography.Method CryptoMethod, 
                                    string sStation, string sUser,
                                    int nValueCount,
                                    out string[] Values, out bool fEnabled)
        {
            // Returns the last nValueCount lines of the current log file, or all lines if there
            // are fewer, together with the current enabled flag.
            try
            {

                CheckSecureLevel(_sFunction, CryptoMethod);

                // Station and user are decrypted here, but they are used only in the error log
                // entry below.
                if (m_CryptoMethod != Cryptography.Method.none)
                {
                    try
                    {
                        sStation = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                    }
                    catch (System.Exception ex)
                    {
                        throw new DpuException(_sActor, _sFunction, ex.Message, ErrorCode.e_DecryptingFailed);
                    }
                }

                // These are the values returned when logging is off: an empty array and false.
                // This empty array is not encrypted.
                Values = new string[0];
                fEnabled = false;

                try
                {
                    fEnabled = m_LogMgr.IsLogEnabled();

                    if (fEnabled)
                    {
                        // The whole current log file is read and then trimmed below.
                        StringArray LogValues = m_LogMgr.GetCurrLogFileContent();

                        // Strictly fewer lines than requested returns them all; otherwise the tail
                        // is copied in its original order. Example: 10 lines with nValueCount 3
                        // copy indices 7, 8 and 9. An nValueCount of 0 yields an empty array, and
                        // a negative count makes the array allocation throw, which ends as an
                        // e_General fault.
                        if (LogValues.Count < nValueCount)
                        {
                            Values = LogValues.ToStringArray();
                        }
                        else
                        {
                            Values = new string[nValueCount];
                            for (int i = 0; i < nValueCount; i++)
                            {
                                Values[i] = LogValues[LogValues.Count - nValueCount + i].ToString();
                            }
                        }

                        // Only lines actually returned while logging is enabled are encrypted.
                        if (m_CryptoMethod != Cryptography.Method.none)
                        {
                            try
                            {
                                Values = Cryptography.Encrypt(Values, m_sW2C, m_CryptoMethod);
                            }
                            catch (System.Exception ex)
                            {
                                throw new DpuException(_sActor, _sFunction, ex.Message, ErrorCode.e_DecryptingFailed);
                            }
                        }

                    }
                }
                catch (System.Exception e1)
                {
                    // Errors from the log access are logged together with the decrypted station
                    // and user before being rethrown to the outer handlers.
                    LogException("GetLogContent()", e1, "sStation=\"", sStation, "\" sUser", sUser, "\"");
                    throw e1;
                }
            }
            catch (DpuException dpue)
            {
                LogException(_sFunction, dpue);
                throw new SoapException(dpue.Message,
                                SoapException.ServerFaultCode,
                                dpue.Actor,
                                CreateSoapDetailNode(dpue.Function, dpue.Message, dpue.ErrorCode),
                                dpue.InnerException);
            }
            catch (System.Exception e) 
            {
                LogException(_sFunction, e);
                throw new SoapException(e.Message,
                                SoapException.ServerFaultCode,
                                _sActor,
                                CreateSoapDetailNode(_sFunction, e.Message, ErrorCode.e_General),
                                e.InnerException);
            }
        }

        /// <summary>
        /// Bool-flag entry point: fSecure maps to md5 or none. Station and user are passed on, but
        /// ClearLogContentInt does not read them.
        /// </summary>
        [WebMethod]
        public void ClearLogContent(bool fSecure, string sStation, string sUser)
        {
            ClearLogContentInt(this.GetType().Name + ".ClearLogContent()" ,
                fSecure ? Cryptography.Method.md5 : Cryptography.Method.none,
                sStation, sUser);
        }

        [WebMethod]
        public void ClearLogContent1(int nSecure, 
                                    string sStation, string sUser,
                                    ref XmlDocument docMessage)
        {
            // The int is cast to Cryptography.Method; docMessage is refreshed only after a
            // successful clear.
            ClearLogContentInt(this.GetType().Name + ".ClearLogContent1()",
                (Cryptography.Method)nSecure,
                sStation, sUser);

            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }

        /// <summary>
        /// Clears the current log
        /// </summary>
        /// <param name="CryptoMethod"></param>
        /// <param name="sStation"></param>
        /// <param name="sUser"></param>
        public void ClearLogContentInt(string _sFunction, Cryptography.Method CryptoMethod, 
                                        string sStation, string sUser)
        {
            // Clears the current log through m_LogMgr after the secure-level check. No parameters
            // are decrypted and no entry trace is written.
            try
            {

                CheckSecureLevel(_sFunction, CryptoMethod);

                m_LogMgr.LogClear();
            }
            catch (DpuException dpue)
            {
                LogException(_sFunction, dpue);
                throw new SoapException(dpue.Message,
                                SoapException.ServerFaultCode,
                                dpue.Actor,
                                CreateSoapDetailNode(dpue.Function, dpue.Message, dpue.ErrorCode),
                                dpue.InnerException);
            }
            catch (System.Exception e) 
            {
                LogException(_sFunction, e);
                throw new SoapException(e.Message,
                                SoapException.ServerFaultCode,
                                _sActor,
                                CreateSoapDetailNode(_sFunction, e.Message, ErrorCode.e_General),
                                e.InnerException);
            }
            // The leave trace is written only on success.
            LogMsg(LogFunctionTrace, _sFunction + " leave function");
        }

        [WebMethod]
        public void EnableLogging(bool fSecure, string sStation, string sUser, ref bool fEnable)
        {
            // Bool-flag entry point: fEnable goes in as the requested state and comes back as the
            // resulting one.
            EnableLoggingInt(this.GetType().Name + ".EnableLogging()", 
                fSecure ? Cryptography.Method.md5 : Cryptography.Method.none,
                sStation, sUser, ref fEnable);
        }

        [WebMethod]
        public void EnableLogging1(int nSecure, string sStation, string sUser, ref bool fEnable,
                                    ref XmlDocument docMessage)
        {
            // The int is cast to Cryptography.Method; docMessage is refreshed only if the switch
            // succeeded.
            EnableLoggingInt(this.GetType().Name + ".EnableLogging1()",
                (Cryptography.Method)nSecure,
                sStation, sUser, ref fEnable);

            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }


        /// <summary>
        /// Enables or disables logging and returns the resulting state
        /// </summary>
        /// <param name="CryptoMethod"></param>
        /// <param name="sStation"></param>
        /// <param name="sUser"></param>
        public void EnableLoggingInt(string _sFunction, Cryptography.Method CryptoMethod, 
                                    string sStation, string sUser, ref bool fEnable)
        {
            // Sets logging on or off through m_LogMgr and then reads the state back.
            try
            {
                CheckSecureLevel(_sFunction, CryptoMethod);

                m_LogMgr.Enable(fEnable);

                // fEnable is overwritten with the state m_LogMgr reports, so the caller sees
                // whether the request took effect rather than an echo of its own value.
                fEnable = m_LogMgr.IsLogEnabled();
            }
            catch (DpuException dpue)
            {
                LogException(_sFunction, dpue);
                throw new SoapException(dpue.Message,
                                SoapException.ServerFaultCode,
                                dpue.Actor,
                                CreateSoapDetailNode(dpue.Function, dpue.Message, dpue.ErrorCode),
                                dpue.InnerException);
            }
            catch (System.Exception e) 
            {
                LogException(_sFunction, e);
                throw new SoapException(e.Message,
                                SoapException.ServerFaultCode,
                                _sActor,
                                CreateSoapDetailNode(_sFunction, e.Message, ErrorCode.e_General),
                                e.InnerException);
            }

            LogMsg(LogFunctionTrace, _sFunction + " leave function");
        }
        
        /// <summary>
        /// Builds the detail element carried by a SoapException. Its name and namespace come from
        /// SoapException.DetailElementName, and it holds one "error" element with "message", "code"
        /// and "function" children. The code is the ErrorCode enum name from ToString(), e.g.
        /// "e_WrongSecureLevel", not its number. A new XmlDocument is created per call, and the
        /// root node is returned without being appended to that document.
        /// </summary>
        private XmlNode CreateSoapDetailNode(string sFunction, string sMsg, ErrorCode err)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode rootNode = doc.CreateNode(XmlNodeType.Element,
                SoapException.DetailElementName.Name,
                SoapException.DetailElementName.Namespace);

            // The error element and its three children share one custom namespace, separate from
            // the SOAP detail namespace.
            XmlNode OuterNode = doc.CreateNode(XmlNodeType.Element, "error", "http://calroro.com/");
            XmlNode InnerNode = doc.CreateNode(XmlNodeType.Element, "message", "http://calroro.com/");
            InnerNode.InnerText = sMsg;
            OuterNode.AppendChild(InnerNode);
            XmlNode InnerNode1 = doc.CreateNode(XmlNodeType.Element, "code", "http://calroro.com/");
            InnerNode1.InnerText = err.ToString();
            OuterNode.AppendChild(InnerNode1);
            XmlNode InnerNode2 = doc.CreateNode(XmlNodeType.Element, "function", "http://calroro.com/");
            InnerNode2.InnerText = sFunction;
            OuterNode.AppendChild(InnerNode2);
            rootNode.AppendChild(OuterNode);

            return rootNode;
        }


        /// <summary>
        /// Checks the dongle-based license only when m_fServerLicenseFree is false: it maps the
        /// hardlock status to an ErrorCode and throws a DpuException for it.
        /// </summary>
        protected void CheckLicense(string sFunction)
        {
            if (!m_fServerLicenseFree)
            {
                // e_NOT_DEFINED marks that no specific error has been found yet.
                ErrorCode err = ErrorCode.e_NOT_DEFINED;  //no error

                // Status -2 maps to e_NoLicense, -99 to e_LicenseExpired and -98 to
                // e_LicenseInUse.
                switch (m_LicMgr.m_HardlockStatus.DongleStatus_)
                {
                    case -2:
                        err = ErrorCode.e_NoLicense;
                        break;
                    case -99:
                        err = ErrorCode.e_LicenseExpired;
                        break;
                    case -98:
                        err = ErrorCode.e_LicenseInUse;
                        break;
                    default:
                        //determine current status
                        if (m_GuidServerSlot == Guid.Empty)
                        {
                            // Without an allocated server slot (an empty m_GuidServerSlot), the
                            // error is e_NoSlotAllocated, refined below.
                            err = ErrorCode.e_NoSlotAllocated;

                            // Status 99 refines it: an OwnVersionNumber outside the dongle's
                            // min/max gives e_VersionMismatch, and otherwise an ExpiringDate
                            // already passed gives e_EmulatorExpired.
                            if (m_LicMgr.m_HardlockStatus.DongleStatus_ == 99)
                            {
                                if (m_LicMgr.m_HardlockStatus.DongleVersionMin_ > m_LicMgr.OwnVersionNumber ||
                                    m_LicMgr.m_HardlockStatus.DongleVersionMax_ < m_LicMgr.OwnVersionNumber)
                                    err = ErrorCode.e_VersionMismatch;
                                else if (DateTime.Now > m_LicMgr.m_HardlockStatus.ExpiringDate)
                                    err = ErrorCode.e_EmulatorExpired;
                            }

                        }
                        break;
                }

                // The four license codes share the translated TXT_NO_LICENSE text and differ only
                // in their error code. Version mismatch and emulator expiry use fixed English
                // messages.
                switch (err)
                {
                    case ErrorCode.e_NoLicense:
                        throw new DpuException(_sActor, sFunction, m_Translator.GetResourceString("TXT_NO_LICENSE"), err);
                    case ErrorCode.e_LicenseInUse:
                        throw new DpuException(_sActor, sFunction, m_Translator.GetResourceString("TXT_NO_LICENSE"), err);
                    case ErrorCode.e_LicenseExpired:
                        throw new DpuException(_sActor, sFunction, m_Translator.GetResourceString("TXT_NO_LICENSE"), err);
                    case ErrorCode.e_NoSlotAllocated:
                        throw new DpuException(_sActor, sFunction, m_Translator.GetResourceString("TXT_NO_LICENSE"), err);
                    case ErrorCode.e_VersionMismatch:
                        throw new DpuException(_sActor, sFunction, "Version mismatch", err);
                    case ErrorCode.e_EmulatorExpired:
                        throw new DpuException(_sActor, sFunction, "EmuKey expired, please activate", err);
                    default:
                        //keine Lizenz
                        throw new DpuException(_sActor, sFunction, m_Translator.GetResourceString("TXT_NO_LICENSE"), err);
                }
            }

        }

        /// <summary>
        /// Compares the caller's method with m_CryptoMethod by exact equality, so a server set to
        /// md5 rejects a call with none and vice versa. The resulting DpuException carries
        /// e_WrongSecureLevel and the translated TXT_DIFFERENT_SECURE_LEVEL text.
        /// </summary>
        private void CheckSecureLevel(string sFunction, Cryptography.Method Method)
        {
            if (m_CryptoMethod != Method)
            {
                throw new DpuException(_sActor, sFunction, m_Translator.GetResourceString("TXT_DIFFERENT_SECURE_LEVEL"), ErrorCode.e_WrongSecureLevel);
            }
        }

        /// <summary>
        /// Returns the Base64 of the UTF-8 bytes. On any exception, for example with a null input,
        /// the input is returned unchanged.
        /// </summary>
        protected static string EncodeString(string sContent)
        {
            string sRet = "";
            try
            {
                sRet = Convert.ToBase64String(new UTF8Encoding().GetBytes(sContent));
            }
            catch (System.Exception)
            {
                sRet = sContent;
            }
            return sRet;
        }

        /// <summary>
        /// Reverses EncodeString. Input that is not valid Base64, such as "abc" whose length is not
        /// a multiple of four, is returned unchanged.
        /// </summary>
        protected static string DecodeString(string sContent)
        {
            string sRet = "";
            try
            {
                sRet = new UTF8Encoding().GetString(Convert.FromBase64String(sContent));
            }
            catch (System.Exception)
            {
                sRet = sContent;
            }
            return sRet;
        }

        /// <summary>
        /// Sends a notification to the server in order to inform about live connection.
        /// Station and user are primary keys in the database. The server is able to store data for different users 
        /// on the same station.
        /// </summary>
        /// <param name="fSecure"></param>
        /// <param name="sStation"></param>
        /// <param name="sUser"></param>
        /// <param name="sMessage"></param>
        /// <param name="uiAction"></param>
        [WebMethod]
            public void SendALiveNotification(bool fSecure, string sStation, string sUser, string sModule,
                                                DateTime dtClient, string sMessage, ref uint uiAction)
            {
                // With fSecure set, the server's own m_CryptoMethod is passed, so the secure-level
                // check passes whatever method is configured. With fSecure false, the call
                // succeeds only on a server without encryption.
                SendALiveNotificationInt(this.GetType().Name + ".SendALiveNotification()", fSecure ? m_CryptoMethod : Cryptography.Method.none,
                    sStation, sUser, sModule, dtClient, sMessage, ref uiAction);

            }

        [WebMethod]
            public void SendALiveNotification1(
                    int nSecure, string sStation, string sUser, string sModule,
                    DateTime dtClient, string sMessage, ref uint uiAction,
                    ref XmlDocument docMessage)
            {
                // nSecure must equal the server's method as an int to pass CheckSecureLevel;
                // docMessage is refreshed only after success.
                SendALiveNotificationInt(this.GetType().Name + ".SendALiveNotification1()", 
                (Cryptography.Method)nSecure, 
                sStation, sUser, sModule, dtClient, sMessage, ref uiAction);

            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
            }

        /// <summary>
        /// Sends a notification to the server in order to inform about live connection.
        /// Station and user are primary keys in the database. The server is able to store data for different users 
        /// on the same station.
        /// </summary>
        /// <param name="sStation"></param>
        /// <param name="sUser"></param>
        /// <param name="sMessage"></param>
        /// <param name="uiAction"></param>
        public void SendALiveNotificationInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string sUser, string sModule, 
                                                DateTime dtClient, string sMessage, ref uint uiAction)
        {
            // Records a keep-alive for the station/user pair in the ALIVE table and returns,
            // through uiAction, the action value stored for that pair.
            try
            {
                CheckSecureLevel(_sFunction, CryptoMethod);

                // Encrypted calls decrypt station, user, module and message; dtClient always
                // travels unencrypted.
                if (m_CryptoMethod != Cryptography.Method.none)
                {
                    LogMsg(LogFunctionTrace, _sFunction + " entry function (parameters encrypted)");

                    try
                    {
                        sStation = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                        sModule = Cryptography.Decrypt(sModule, m_sW2C, m_CryptoMethod);
                        sMessage = Cryptography.Decrypt(sMessage, m_sW2C, m_CryptoMethod);
                    }
                    catch (System.Exception ex)
                    {
                        throw new DpuException(_sActor, _sFunction, ex.Message, ErrorCode.e_DecryptingFailed);
                    }
                }
                else
                {
                    // Plain calls log all four string parameters in the entry trace.
                    LogMsg(LogFunctionTrace, _sFunction + " entry function",
                        " sStation=\"", sStation, "\" sUser=\"", sUser, "\" sModule=\"", sModule, "\" sMessage=\"", sMessage, "\"");
                }

                // The client timestamp passes through DpuDateTime.EnsureDateTimeUniversal before
                // it is stored in C_TIMESTAMP, while S_TIMESTAMP is taken from DateTime.UtcNow.
                dtClient = DpuDateTime.EnsureDateTimeUniversal(dtClient);

                try
                {
                    DBLayer.DataManager.DS_Alive dsAlive = new DBLayer.DataManager.DS_Alive();
                    DBLayer.DataManager.DM_Alive dmAlive = new DBLayer.DataManager.DM_Alive();
                    // Fill_DS loads the rows for this station and user into dsAlive; only the
                    // first row is used.
                    dmAlive.Fill_DS(sStation, sUser, ref dsAlive, true);
                    DBLayer.DataManager.DS_Alive.ALIVERow dr = null;
                    if (dsAlive.ALIVE.Rows.Count > 0)
                    {
                        dr = (DBLayer.DataManager.DS_Alive.ALIVERow)dsAlive.ALIVE.Rows[0];
                        // An existing row's ACTION is returned to the caller and then reset to 0,
                        // so the next notification gets 0 unless ACTION changes in between. A
                        // negative stored value makes Convert.ToUInt32 throw, which is reported as
                        // e_UpdatingDatabase.
                        uiAction = Convert.ToUInt32(dr.ACTION);

                        dr.MODULE = sModule;
                        dr.ACTION = 0;
                        dr.MESSAGE = sMessage;
                        dr.S_TIMESTAMP = DateTime.UtcNow;
                        dr.C_TIMESTAMP = dtClient;
                    }
                    else
                    {
                        // The first notification for a pair inserts a new row with ACTION 0 and
                        // returns 0.
                        dr = (DBLayer.DataManager.DS_Alive.ALIVERow)dsAlive.ALIVE.NewRow();
                        uiAction = 0;

                        dr.STATION = sStation;
                        dr.DPUUSER = sUser;
                        dr.MODULE = sModule;
                        dr.ACTION = 0;
                        dr.MESSAGE = sMessage;
                        dr.S_TIMESTAMP = DateTime.UtcNow;
                        dr.C_TIMESTAMP = dtClient;

                        dsAlive.ALIVE.AddALIVERow(dr);
                    }

                    // Writes the inserted or changed row back to the database.
                    dmAlive.UpdateDataSet(dsAlive);
                }
                catch (DpuException dpue)
                {
                    // DpuExceptions pass through unchanged; any other error from the database work
                    // is wrapped with e_UpdatingDatabase.
                    throw dpue;
                }
                catch (System.Exception ex)
                {
                    throw new DpuException(ex, "DBLayer", _sFunction, ErrorCode.e_UpdatingDatabase);
                }

                // The success entry is logged only after the database update has completed.
                LogMsg(65536u, _sFunction, "successful");
            }
            catch (DpuException dpue)
            {
                LogException(_sFunction, dpue);
                throw new SoapException(dpue.Message,
                                SoapException.ServerFaultCode,
                                dpue.Actor,
                                CreateSoapDetailNode(dpue.Function, dpue.Message, dpue.ErrorCode),
                                dpue.InnerException);
            }
            catch (System.Exception e)
            {
                LogException(_sFunction, e);
                throw new SoapException(e.Message,
                                SoapException.ServerFaultCode,
                                _sActor,
                                CreateSoapDetailNode(this.GetType().Name + ".SendALiveNotification", e.Message, ErrorCode.e_General),
                                e.InnerException);
            }
            // The leave trace includes the action value returned to the client.
            LogMsg(LogFunctionTrace, String.Format("{0} leave function; uiAction=\"{1}\"", _sFunction, uiAction));

        }

        /// <summary>
        /// Returns all stations level1 and level2 which are currently involved in extraction of the document defined by the paramater
        /// </summary>
        /// <param name="sExtPName"></param>
        /// <returns>null --- shows that there is error on server. With the call of ReceiveLogMessages you can catch it.
        /// scTheRet.Count==0 -someone is loading this document, but no station could be identified (should not happen).
        /// </returns>
        [WebMethod]
        public string[] GetInvolvedStations(bool fSecure, string sExtPName)
        {
            // Bool-flag entry point: fSecure maps to md5 or none, and only the document name
            // reaches GetInvolvedStationsInt.
            return GetInvolvedStationsInt(this.GetType().Name + ".GetInvolvedStations()",
                fSecure ? Cryptography.Method.md5 : Cryptography.Method.none,
                sExtPName);
        }


		[WebMethod]
		public string[] GetInvolvedStations1(int nSecure,
			string sStation, string sUser,
			string sExtPName,
			ref XmlDocument docMessage)
		{
			// Station and user are decrypted with the server's method regardless of nSecure, and
			// any decryption error is ignored.
			try
			{
				sStation = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
				sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
			}
			catch
			{
			}

			// nSecure is cast to Cryptography.Method; only the function label, that method and
			// sExtPName are passed on.
			string[] saRet = GetInvolvedStationsInt(this.GetType().Name + ".GetInvolvedStations1()",
				(Cryptography.Method) nSecure, 
                sExtPName);

			// docMessage is refreshed before the station list is returned.
			docMessage = m_MessageContainer.GetMessageXml(true, docMessage);

			return saRet;
		}
	}
}
