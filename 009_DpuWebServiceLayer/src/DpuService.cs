/*
 * A SOAP web service that lets clients test their connection, query server status and learn the
 * secure-transmission settings. Constructing the service runs Init, which reads registry settings
 * and the database connection string, sets up the dongle-based license manager, and brings stored
 * license subprofiles in line with the documents that manager supplies. Init then starts a
 * license-check thread and publishes a shared-memory status record. There are two hosting paths.
 * The parameterless IIS constructor shares one log manager and one message container across the
 * whole process. The WCF constructor is given its console flag, log manager and port. The LogMsg
 * and LogException helpers format every log line the same way, and the `...1` web methods also
 * return any pending messages to the caller.
 */
using System;
using System.Threading;
using System.Xml;
using System.Reflection;
using System.Web.Services;
using System.Web.Services.Protocols;
using RentaRo.RegistryClasses;

using RentaRo;
using RentaRo.License;
using RentaRo.Crypto;
using RentaRo.HelpClasses;
using RentaRo.Exceptions;
using RentaRo.ErrorCodes;
using RentaRo.Logging;
using RentaRo.Messaging;

#region Create Web Service (DpuService)
namespace DpuWebServiceLayer
{
    /// <summary>
    /// Summary description for DpuService
    /// </summary>
    [WebService(Namespace = "http://calroro.com/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public partial class DpuService : System.Web.Services.WebService
    {
        /// <summary>
        /// Per-instance flag, false on construction. It gates the registry and connection-string
        /// pass in Init and is set once the license setup that follows has run.
        /// </summary>
        private bool m_fInit;
        private bool m_fSecureRepository;   // set to true when documents have to be encrypted before database storage
        private bool m_fSharedMemInit;
        protected bool m_fConsoleOutput;
        private bool m_fServerLicenseFree;
        private bool m_fReadKeys;
        protected string m_sW2C;              // password for encryption
        private static Thread m_ThreadInitLicense;
        protected Cryptography.Method m_CryptoMethod;
        private ServerStatus m_SharedMemStatus;
        private DpuLogManager m_LogMgr;
        private DpuLogging m_Log;
        private Thread m_Thread;
        private LicenseManagerRemote m_LicMgr;
        private Guid m_GuidServerSlot;
        private RentaRo.TransferStream.TransferManager m_TransferManager;
        private int m_nPort;
        private LicenseManagerBase.HARDLOCK_CHECKMODE m_HardLockCheckMode;
        /// <summary>
        /// Defaults to 60000, but Init replaces it with the TimeOutWatchDog registry value, which
        /// falls back to 600000 when absent.
        /// </summary>
        private int m_nWatchDocTimeOutServer = 60000;
        private int m_nWatchDocTimeOutSlots = 28800;
        protected string _sActor = "DpuWebServiceLayer";
        /// <summary>
        /// Raw connection string read from the local-machine registry in Init. The data source,
        /// database, user ID and security mode fields below are split out of it.
        /// </summary>
        protected string m_sDBConnectionString = string.Empty;
        private string m_sDataSource = string.Empty;
        protected string m_sDataBase = string.Empty;
        private string m_sDBUserID = string.Empty;
        private string m_sDBSecurityMode = string.Empty;
        /// <summary>
        /// Backing field of Adapter, set in Init from the registry with the host name as the
        /// fallback argument.
        /// </summary>
        private string m_sAdapter = string.Empty;
        protected RentaRo.GUI.Translator.Translator m_Translator = new RentaRo.GUI.Translator.Translator();
        /// <summary>
        /// Taken in UTC when the instance is constructed.
        /// </summary>
        private DateTime m_dtStartedAt = DateTime.UtcNow;
        private AutoResetEvent m_CheckHardLock = new AutoResetEvent(false);
        /// <summary>
        /// The parameterless constructor replaces this with the process-wide container, while the
        /// WCF constructor keeps this per-instance one.
        /// </summary>
        protected DpuMessageContainer m_MessageContainer = new DpuMessageContainer();
        /// <summary>
        /// Because \s* allows zero spaces, "drop table x" and "droptable x" both match, while \s+
        /// requires whitespace after the second keyword.
        /// </summary>
        protected string[] m_RegExSqlDenied = new string[] { @"drop\s*database\s+", @"drop\s*table\s+" };

        /// <summary>
        /// DpuService constructor without any parameters (used by IIS version)
        /// </summary>
        public DpuService()
        {
            // Assigned before Init so that the message XML returned by the `...1` web methods
            // comes from the container shared by every instance in the process.
            m_MessageContainer = m_IISMessageContainer;
            // Lazy creates the shared log manager on first access only, so later instances reuse
            // it and each instance's start header lands in the same DpuServerIIS.log file.
            Init(false, m_IISLogMgr.Value);
        }

        // IIS builds a service per request: its log manager and waiting messages belong to the process.
        private static readonly Lazy<DpuLogManager> m_IISLogMgr = new Lazy<DpuLogManager>(() => new DpuLogManager(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "dalrolor", "DpuServer", "DpuServerIIS.log"), uint.MaxValue, true));
        /// <summary>
        /// Static and created once per process, so pending messages are visible to every
        /// per-request instance.
        /// </summary>
        private static readonly DpuMessageContainer m_IISMessageContainer = new DpuMessageContainer();

        /// <summary>
        /// DpuService constructor with parameters (used by WCF version)
        /// </summary>
        /// <param name="fConsole">should use console for outputs</param>
        /// <param name="logMgr">which logmgr should be used</param>
        /// <param name="nPort">select the port for the incoming connection</param>
        public DpuService(bool fConsole, DpuLogManager logMgr, int nPort)
        {
            m_nPort = nPort;
            Init(fConsole, logMgr);
        }

        #region Functions for output to console (if running in console mode) or IIS otherwise
        /// <summary>
        /// write a string to console (if we are not running in a windows service context)
        /// </summary>
        /// <param name="sOut">string to write to console</param>
        private void WriteToConsole(string sOut)
        {
            // Console output is decided only by the flag Init stores, so nothing is printed when
            // hosted without a console.
            if (m_fConsoleOutput)
            {
                Console.WriteLine(sOut);
            }
        }
        #endregion

        #region functions for application start and stop and suspend and resume
        // If application is stopped, write the end of program to the log and close the logging object
        public void ShutDown()
        {
            // write out end of program to log
            WriteProgramEndToLog();

            // close logging object
            m_LogMgr.Close();
        }

        public void Suspend()
        {
        }
        #endregion

        /// <summary>
        /// convert dpu server version string to uint
        /// </summary>
        /// <returns>return the dpu server version in [CCMMRR] format (CC=major, MM=minor, RR=revision)</returns>
        private uint GetServerVersionUInt()
        {
            string sServerVersionString = (new VersionHandler()).GetCallingAssemblyVersionNumber();
            // Only the first two dot-separated parts are used. A version string with no dot makes
            // parts[1] throw IndexOutOfRangeException.
            string[] parts = sServerVersionString.Split('.');
            if (parts[1].Length == 1)
            {
                sServerVersionString = string.Format("{0}{1}0", parts[0], parts[1]);
            }
            else
            {
                sServerVersionString = string.Format("{0}{1:2}", parts[0], parts[1]);
            }

            // Throws FormatException if either part is not numeric.
            return Convert.ToUInt32(sServerVersionString);
        }

        /// <summary>
        /// Init method (reads configuration from registry, initializes license manager, license subprofiles and shared memory status)
        /// </summary>
        /// <param name="fConsole">Determines if output should be written to console</param>
        /// <param name="logMgr">gets created by wcf user interface or by the IIS constructor</param>
        private void Init(bool fConsole, DpuLogManager logMgr)
        {
            // The translator is initialised from this assembly before anything else in Init.
            m_Translator.Init(System.Reflection.Assembly.GetExecutingAssembly());

            // Passed by ref to the license manager constructor, which may replace it.
            // UpdateLicSubProfiles receives whatever it then holds, and this empty array if that
            // constructor throws.
            XmlDocument[] docsLic = new XmlDocument[0];

            GetVersionString(false);

            // Must be set before any LogMsg or LogException call, since both check it to decide
            // whether to echo to the console.
            m_fConsoleOutput = fConsole;
            // Must be assigned before the logger is built from it and before any logging helper
            // runs, because they use it without a null check.
            m_LogMgr = logMgr;

            // The logger is created from the manager passed in.
            m_Log = new DpuLogging(m_LogMgr, "DpuServer");
            WriteStartProgramToLog();

            #region Init configuration if not already done
            // On a freshly constructed instance the flag is still false, so this configuration
            // pass runs.
            if (!m_fInit)
            {
                // local machine name
                string sMachineName = "localhost";
                // A failed DNS lookup is swallowed, and "localhost" stays as the fallback passed
                // for Adapter.
                try
                {
                    sMachineName = System.Net.Dns.GetHostName();
                }
                catch (Exception) {}

                // open registry to read configuration values
                RegistryBase reg = new RegistryBase(@"Software\DalroLor\DpuServer\");

                reg.Open(RegistryBase.OPEN_MODE.OpenReadCurrentUserAndLocalWarnNoExist);
                Adapter = reg.GPPS("Adapter", sMachineName);

                // get parameters from registry
                m_CryptoMethod = (Cryptography.Method)reg.GPPI("SecureTransmission", (int)Cryptography.Method.NoSecure);
                m_fSecureRepository = reg.GPPB("SecureRepository", false);
                m_nWatchDocTimeOutSlots = reg.GPPI("TimeOutSlots", m_nWatchDocTimeOutSlots);
                m_nWatchDocTimeOutServer = reg.GPPI("TimeOutWatchDog", 600000);

                // check if hardlock should be suppressed
                bool bUseHardlock = reg.GPPB("SuppressHardlock", false);

                // close registry to read configuration values
                reg.Close();

                RegistryValues regVal = new RegistryValues(@"Software\DalroLor\DpuServer\");
                regVal.Open(RegistryBase.OPEN_MODE.OpenReadLocalMachine);


                m_sDBConnectionString = regVal.GetConnectionStringFromRegistry();
                regVal.Close();

                m_HardLockCheckMode = (bUseHardlock ? LicenseManager.HARDLOCK_CHECKMODE.CHECK_HARDLOCK_USE_NO_HARDLOCK_DONGLE : LicenseManager.HARDLOCK_CHECKMODE.CHECK_HARDLOCK_NORMAL);

                m_nWatchDocTimeOutSlots = 28800;
                
                // decode connection string to retrieve database infos
                foreach(string sPart in m_sDBConnectionString.Split(';'))
                {
                    // Only parts[1] is kept, so a value containing '=' is cut at it. A matched key
                    // with no '=' throws on parts[1], which the empty catch swallows. Unmatched
                    // pieces, including the empty one after a trailing ';', simply fall through
                    // the switch.
                    string[] parts = sPart.Split('=');
                    try
                    {
                        // Keys are compared upper-cased but not trimmed, so " Initial Catalog"
                        // with a leading space matches no case.
                        switch (parts[0].ToUpper())
                        {
                            case "DATA SOURCE":
                                // Every '.' is replaced by the machine name, e.g. ".\SQLEXPRESS"
                                // becomes "HOST\SQLEXPRESS", and a dotted server name has each of
                                // its dots replaced as well.
                                m_sDataSource = (parts[1].Replace(".", System.Environment.MachineName));
                                break;
                            case "INITIAL CATALOG":
                                m_sDataBase = parts[1];
                                break;
                            case "USER ID":
                                m_sDBUserID = parts[1];
                                break;
                            case "INTEGRATED SECURITY":
                                m_sDBSecurityMode = parts[1];
                                break;
                        }
                    }
                    catch { }
                }
            }
            #endregion

            #region try to init LicenseManager for server
            try
            {
                // read hardlock password for license manager use
                m_sW2C = HardLock.GetPWD();

                string[] sLogMsgs = new string[0];
                m_LicMgr = new LicenseManagerRemote("DpuServer", m_sW2C, @"Software\Dalrolor\DpuServer\ManagedLicenses", fConsole, m_HardLockCheckMode, GetServerVersionUInt(), m_CryptoMethod == Cryptography.Method.Secure ? m_CryptoMethod : Cryptography.Method.ExactMatch, ref docsLic, out sLogMsgs);

                // log all log messages which have been collected by license manager constructor
                bool fServerVersionFitToDongle = false;
                // The fit flag is read under a lock on the license manager object.
                lock (m_LicMgr)
                {
                    fServerVersionFitToDongle = (m_LicMgr.ServerVersionFitToDongleRange);
                }
                // Versions are encoded as major*100+minor, so 312 prints as "3.12" and 305 as
                // "3.5", since the minor is not zero-padded.
                string sVersionNumbers = string.Format("Version DpuServer={0}.{1}, Version Dongle={2}.{3}-{4}.{5}",
                                                        m_LicMgr.OwnVersionNumber / 100, m_LicMgr.OwnVersionNumber % 100,
                                                        m_LicMgr.m_HardlockStatus.DongleVersionMin_ / 100, m_LicMgr.m_HardlockStatus.DongleVersionMin_ % 100,
                                                        m_LicMgr.m_HardlockStatus.DongleVersionMax_ / 100, m_LicMgr.m_HardlockStatus.DongleVersionMax_ % 100);
                // A dongle minimum of UInt32.MaxValue replaces the range text with "no version".
                if (m_LicMgr.m_HardlockStatus.DongleVersionMin_ == UInt32.MaxValue)
                {
                    sVersionNumbers = string.Format("Version DpuServer={0}.{1}, Version Dongle=no version",
                                                        m_LicMgr.OwnVersionNumber / 100, m_LicMgr.OwnVersionNumber % 100);
                }
                // The messages collected by the constructor are logged only when the version fits.
                // Otherwise just the mismatch line is written.
                if (fServerVersionFitToDongle)
                {
                    foreach (string sMsg in sLogMsgs)
                    {
                        // log only with logger
                        LogMsg(0x02400000, sMsg);
                    }

                    // initial license success message
                    LogMsg(0x02400001, @"version of DpuServer does fit to dongle version range " + sVersionNumbers);
                }
                else
                {
                    LogMsg(0x02400001, @"version of DpuServer does not fit to dongle version range " + sVersionNumbers);
                }
            }
            catch (Exception ex)
            {
                // Any failure here, including in HardLock.GetPWD or the constructor, is logged and
                // start-up carries on, so m_LicMgr can remain null for the later steps.
                LogException("DpuServer Init()", ex);
            }
            #endregion init LicenseManager for server

            if (!m_fInit)
            {
                m_fInit = true;
            }
           
            ClaimServerLicense();

            try
            {
                // Called with fServerStart true, so group and obsolete license profiles are
                // cleaned up. A failure is logged and does not stop start-up.
                UpdateLicSubProfiles(docsLic, true);
            }
            catch (Exception ex)
            {
                LogException("DpuServer Init()", ex, "update lic subprofiles failed");
            }

            // Every Init call starts its own thread running ExecuteCheckLicense. It is not marked
            // as a background thread, so it counts as a foreground thread until it ends.
            m_Thread = new Thread(ExecuteCheckLicense);
            m_Thread.Start();

            // Start sharedmem server
            if (!m_fSharedMemInit)
            {
                TupelArrayList Tupel = new TupelArrayList();
                // The full identity string, which GetVersionString encrypts when secure
                // transmission is configured.
                Tupel.Add("version", GetVersionString(true));

                m_SharedMemStatus = new ServerStatus("DpuServer", ref Tupel, !fConsole);
                m_fSharedMemInit = true;
            }
        }

        /// <summary>
        /// write the program start header to the log
        /// </summary>
        private void WriteStartProgramToLog()
        {
            // write out header
            bool fEnabled = m_LogMgr.IsLogEnabled();
            // Both enable states are saved and then forced on, so the start header is written
            // whatever the configuration. They are restored afterwards.
            bool fLogEnabled = m_Log.IsEnabled();

            m_Log.EnableLogging(true);
            m_LogMgr.Enable(true);

            VersionHandler verHandler = new VersionHandler();
            AssemblyInfo server = new AssemblyInfo(Assembly.GetExecutingAssembly());
            // Reports Major.Minor.MinorRevision of the executing assembly, with MinorRevision
            // being the low 16 bits of the revision number.
            string sVersion = String.Format("Version {0}.{1}.{2}", server.Version.Major, server.Version.Minor, server.Version.MinorRevision);
            // A blank line separates this run's header from earlier entries in the same log.
            m_Log.LogMsg(0xffffffff, "", "");
            m_Log.LogMsg(0xffffffff, "DpuServer", " Program Start, " + sVersion);

            m_LogMgr.Enable(fEnabled);
            m_Log.EnableLogging(fLogEnabled);
        }

        /// <summary>
        /// write the program end to the log
        /// </summary>
        private void WriteProgramEndToLog()
        {
            // write out end 
            bool fEnabled = m_LogMgr.IsLogEnabled();
            // Mirrors the start header: logging is forced on for the end lines and the previous
            // states are restored. ShutDown calls this before closing the manager, so the lines
            // can still be written.
            bool fLogEnabled = m_Log.IsEnabled();

            m_LogMgr.Enable(true);
            m_Log.EnableLogging(true);

            m_Log.LogMsg(0xffffffff, "DpuServer", " Program End");
            m_Log.LogMsg(0xffffffff, "", "");

            m_LogMgr.Enable(fEnabled);
            m_Log.EnableLogging(fLogEnabled);
        }

        #region update sublicense profiles into repository
        /// <summary>
        /// get all license subprofiles which are already existing in DpuServer
        /// </summary>
        /// <returns>license subprofile names</returns>
        private UniqueStringArray GetExistingLicSubProfiles()
        {
            UniqueStringArray _LicSubProfiles = new UniqueStringArray();

            string[] sProfileNames;
            // Every subprofile name returned is parsed below, and only those whose type part is
            // "LIC" are kept.
            GetSubProfileNamesInt("", "", -1, DecorationType.None, out sProfileNames);
            foreach (string sSubProfileName in sProfileNames)
            {   // only add license profiles
                if (new ExtProfileName(sSubProfileName).Type == "LIC")
                {
                    _LicSubProfiles.Add(sSubProfileName);
                }
            }
            return _LicSubProfiles;
        }

        /// <summary>
        /// get all license subprofiles which are going to be added to the DpuServer (from LicSubProfile Update folder)
        /// </summary>
        /// <param name="docs">license subprofile docs which should be analysed</param>
        /// <returns>license subprofile names of license subprofile docs</returns>
        private UniqueStringArray GetNewLicSubProfiles(XmlDocument[] docs)
        {
            UniqueStringArray _LicSubProfiles = new UniqueStringArray();
            // A null array or null entries yield an empty or shorter result rather than an
            // exception.
            if (docs != null)
            {
                foreach (XmlDocument doc in docs)
                {
                    if (doc != null)
                    {
                        try
                        {
                            // Each document is expected to have a root "subprofile" element with
                            // name, type and version attributes. These are combined into the
                            // extended name that is compared with the repository names.
                            XmlNode subProfile = doc.SelectSingleNode("subprofile");
                            ExtProfileName subName = new ExtProfileName();
                            subName.Name = XmlHelper.GetAttribute(subProfile, "name");
                            subName.Type = XmlHelper.GetAttribute(subProfile, "type");
                            subName.Version = XmlHelper.GetAttribute(subProfile, "version");
                            subName.Build(ExtProfileName.BASETYPE.SUBPROFILE);

                            _LicSubProfiles.Add(subName.ExtName);
                        }
                        catch (Exception exc)
                        {
                            // A document that fails is reported on the console only and left out,
                            // so its subprofile is neither installed nor treated as current.
                            WriteToConsole(String.Format("GetNewLicSubProfiles(): {0}", exc.Message));
                        }
                    }
                }
            }
            return _LicSubProfiles;
        }

        /// <summary>
        /// Get xml definition
        /// </summary>
        /// <param name="LicSubProfiles">new license subprofile xml docs</param>
        /// <param name="sSubProfile">name of subprofile which content should be retrieved</param>
        /// <returns>subprofile xml definition</returns>
        private string GetLicSubProfileStream(XmlDocument[] LicSubProfiles, ExtProfileName sSubProfile)
        {
            string _XmlStream = "";
            // LicSubProfiles is non-null here in practice, because UpdateLicSubProfiles only asks
            // for names that GetNewLicSubProfiles found in it.
            foreach (XmlDocument doc in LicSubProfiles)
            {
                if (doc != null)
                {
                    // Matches on all three attributes, so a document with the same name but
                    // another version is skipped. The first matching document wins.
                    string xpath = String.Format("subprofile[@name='{0}' and @type='{1}' and @version='{2}']", sSubProfile.Name, sSubProfile.Type, sSubProfile.Version);
                    XmlNode subProfile = doc.SelectSingleNode(xpath);
                    if (subProfile != null)
                    {
                        // InnerXml gives the children without the subprofile element itself. An
                        // empty string is returned when no document matches.
                        _XmlStream = subProfile.InnerXml;
                        break;
                    }
                }
            }
            return _XmlStream;
        }

        /// <summary>
        /// update license subprofiles
        /// </summary>
        /// <param name="LicSubProfiles">license subprofile xml docs to update</param>
        /// <param name="fServerStart">clean up group and obsolete license profiles on server start</param>
        private void UpdateLicSubProfiles(XmlDocument[] LicSubProfiles, bool fServerStart)
        {
            // get existing license subprofiles from repository
            UniqueStringArray usaExisting = GetExistingLicSubProfiles();
            // get new license subprofiles to install
            UniqueStringArray usaLicSubProfiles = GetNewLicSubProfiles(LicSubProfiles);
            // Without any readable new documents nothing changes: existing subprofiles, group
            // profiles and the seed all stay.
            if (usaLicSubProfiles.Count > 0)
            {
                // calculate missing license subprofiles
                UniqueStringArray usaMissing = usaLicSubProfiles - usaExisting;
                // calculate obsolete license subprofiles
                UniqueStringArray usaObsolete = usaExisting - usaLicSubProfiles;

                // get actual user information
                string sComputerName = System.Environment.MachineName;
                string sUserName = System.Environment.UserName;
                // get server information
                string sServerComputerName = System.Environment.MachineName;
                string sServerUserName = System.Environment.UserName;

                // add subprofile seed which is needed to find the master switch
                usaObsolete.Add("20_0¶LIC¶101");
                // get all license group profiles
                string[] LicGroupProfiles;
                GetGroupProfilesInt("UpdateLicSubProfiles()", "*", out LicGroupProfiles);
                UniqueStringArray usaLicGroupProfiles = new UniqueStringArray();
                foreach (string sLicGroupProfile in LicGroupProfiles)
                {
                    ExtProfileName LicGroupProfileName = new ExtProfileName(sLicGroupProfile);
                    // check if license group profile  matches seed mask
                    if ((LicGroupProfileName.BaseType == ExtProfileName.BASETYPE.GROUP) && (LicGroupProfileName.Name == "20_0"))
                    {
                        usaLicGroupProfiles.Add(sLicGroupProfile);
                    }
                }

                if (fServerStart)
                {
                    // If dpu server starts, clean up all group license profiles
                    RemoveGroupProfilesInt("UpdateLicSubProfiles()", usaLicGroupProfiles.ToStringArray());

                    // If dpu server starts, clean up all obsoleted license subprofiles
                    foreach (string sObsolete in usaObsolete)
                    {
                        ExtProfileName Obsolete = new ExtProfileName(sObsolete);
                        string _sName = Obsolete.Name;
                        string _sType = Obsolete.Type;
                        // With secure transmission, name, type and the actor strings are encrypted
                        // before the call. The encrypted actor values overwrite sServerUserName
                        // and sServerComputerName, so the install loop below also receives them.
                        if (m_CryptoMethod != Cryptography.Method.NoSecure)
                        {
                            _sName = Cryptography.Encrypt(_sName, m_sW2C, m_CryptoMethod);
                            _sType = Cryptography.Encrypt(_sType, m_sW2C, m_CryptoMethod);
                            // use user name and computer name for actor
                            sServerUserName = Cryptography.Encrypt(sUserName, m_sW2C, m_CryptoMethod);
                            sServerComputerName = Cryptography.Encrypt(sComputerName, m_sW2C, m_CryptoMethod);
                        }

                        // delete obsoleted license subprofile
                        try
                        {
                            // Each deletion runs in its own try, so one failure does not stop the
                            // rest.
                            DeleteSubProfileInt("UpdateLicSubProfiles", m_CryptoMethod, sServerComputerName, sServerUserName, _sName, _sType, Obsolete.Version_);
                        }
                        catch (Exception exc)
                        {
                            if (sObsolete != ("20_0¶LIC¶101"))
                            {
                                string sLogMsg = string.Format("UpdateLicSubProfiles() call DeleteSubProfileInt() exception='{0}'", exc.Message);
                                DpuEventLog.WriteWarn("DpuServer", sLogMsg);
                                LogMsg(0x02000000, sLogMsg);
                            }
                        }
                    }
                }

                // install now the new license subprofiles
                foreach (string sNew in usaMissing)
                {
                    ExtProfileName New = new ExtProfileName(sNew);
                    // Empty when no document holds this exact name, type and version.
                    string _sXmlStream = GetLicSubProfileStream(LicSubProfiles, New);
                    string _sName = New.Name;
                    string _sType = New.Type;
                    string sEventText = @"licence subprofile ";
                    // name[0] and name[1] are the text before and after the first underscore. A
                    // missing part or non-numeric text throws in the conversion and leaves the
                    // matching undefined value.
                    string[] name = New.Name.Split('_');
                    LicenseSlot._LicBaseType baseType = LicenseSlot._LicBaseType.license_undefined;
                    try
                    {
                        baseType = LicTypeParser.BaseTypeFromID(Convert.ToUInt32(name[0]));
                    }
                    catch (Exception)
                    {
                    }

                    LicenseSlot._LicGLSubType subType = LicenseSlot._LicGLSubType.license_name_undefined;
                    try
                    {
                        subType = LicTypeParser.SubTypeFromID(Convert.ToUInt32(name[1]));
                    }
                    catch (Exception)
                    {
                    }

                    // The event text ends with the type vector built from the parsed base type and
                    // subtype, undefined ones included.
                    sEventText += LicTypeParser.TypeVectorFromBase(baseType, subType).ToString();
                    try
                    {
                        // Each install is tried on its own. A failure becomes a warning in the
                        // event log and the log file, and the loop moves on to the next
                        // subprofile.
                        AddSubProfileIntHelper("UpdateLicSubProfiles()", m_CryptoMethod, sServerComputerName,
                                                                        sServerUserName, "", -1,
                                                                        _sName, _sType, New.Version_,
                                                                        DateTime.UtcNow, _sXmlStream, 0, sEventText, false);
                    }
                    catch (Exception exc)
                    {
                        string sLogMsg = string.Format("UpdateLicSubProfiles() call AddSubProfileInt() exception='{0}'", exc.Message);
                        DpuEventLog.WriteWarn("DpuServer", sLogMsg);
                        LogMsg(0x02000000, sLogMsg);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// name of the network adapter
        /// </summary>
        public string Adapter
        {
            get
            {
                return m_sAdapter;
            }
            set
            {
                m_sAdapter = value;
            }
        }

        #region logging
        /// <summary>
        /// log the entry of a function
        /// </summary>
        /// <param name="sFunction">name of function</param>
        private void LogFunctionEntry(string sFunction)
        {
            // Function name and "entry" are joined with no separator, e.g.
            // "DpuService.Ping()entry". Entry and leave lines share mask 0x10.
            LogMsg(0x10, sFunction, "entry");
        }

        /// <summary>
        /// log the leave of a function
        /// </summary>
        /// <param name="sFunction">name of function</param>
        /// <param name="parameter">return values of function</param>
        private void LogFunctionLeave(string sFunction, params object[] parameter)
        {
            // Return values are appended directly, e.g.
            // "DpuService.GetSecureTransmissionState()leaveTrue".
            LogMsg(0x10, sFunction, "leave", parameter);
        }

        /// <summary>
        /// write a message to log and console
        /// </summary>
        /// <param name="uiMask">log filter mask</param>
        /// <param name="sMessage">message to log</param>
        /// <param name="parameter">parameters appended to message</param>
        /// <returns>written log line or empty string</returns>
        protected string LogMsg(uint uiMask, string sMessage, params object[] parameter)
        {
            string sLogLine = string.Empty;
            // Nothing is built unless the manager logs or console output is on, and even then the
            // mask must pass the manager's check.
            if (m_LogMgr.IsLogOrDebugEnabled() || m_fConsoleOutput)
            {
                if (m_LogMgr.CheckMask(uiMask))
                {
                    string sMsg = sMessage;
                    // Parameters are appended with no separator, and a null one becomes the text
                    // "null".
                    foreach (object param in parameter)
                    {
                        if (param == null)
                        {
                            sMsg += "null";
                        }
                        else
                        {
                            sMsg += param.ToString();
                        }
                    }
                    string sMachine = System.Environment.MachineName;
                    string sUser = System.Environment.UserName;
                    // The user name is cut to 10 characters, e.g. "administrator" becomes
                    // "administra".
                    if (sUser.Length > 10)
                    {
                        sUser = sUser.Substring(0, 10);
                    }
                    // Line format: timestamp|machine|user|DpuServer|message.
                    sMsg = string.Format("{0}|{1}|{2}|{3}|{4}", m_LogMgr.GetTimeStamp(), sMachine, sUser, "DpuServer", sMsg);
                    if (m_LogMgr.IsLogOrDebugEnabled())
                    {
                        // The file write happens only when logging is enabled, but console output
                        // is independent of it. The returned line is the text sent to either.
                        m_LogMgr.WriteNativeEqueued(sMsg);
                    }
                    WriteToConsole(sMsg);
                    sLogLine = sMsg;
                }
            }
            return sLogLine;
        }

        /// <summary>
        /// write an exception to log and console
        /// </summary>
        /// <param name="sMessage">message to log</param>
        /// <param name="ex">exception to log</param>
        /// <param name="parameter">parameters appended to message</param>
        /// <returns>written log line or empty string</returns>
        protected string LogException(string sMessage, Exception ex, params object[] parameter)
        {
            string sLogLine = string.Empty;
            if (m_LogMgr.IsLogOrDebugEnabled() || m_fConsoleOutput)
            {
                // Every exception uses the fixed mask 0x100, whatever the caller's context.
                if (m_LogMgr.CheckMask(0x100))
                {
                    string sMsg = sMessage;
                    // Parameters are separated by spaces, and ToString is called on each, so
                    // callers must pass non-null values.
                    foreach (object param in parameter)
                    {
                        sMsg += " ";
                        sMsg += param.ToString();
                    }
                    sMsg += " exception=\"";
                    sMsg += ex.Message;
                    // Only the first inner exception's message is added, not the whole chain.
                    if (ex.InnerException != null)
                    {
                        sMsg += string.Format("; Innerexeception:'{0}'", ex.InnerException.Message);
                    }
                    sMsg += "\"";
                    if (ex.StackTrace != null)
                    {
                        sMsg += string.Format("; stacktrace:'{0}'", ex.StackTrace);
                    }
                    string sMachine = System.Environment.MachineName;
                    string sUser = System.Environment.UserName;
                    if (sUser.Length > 10)
                    {
                        sUser = sUser.Substring(0, 10);
                    }
                    sMsg = string.Format("{0}|{1}|{2}|{3}|{4}", m_LogMgr.GetTimeStamp(), sMachine, sUser, "DpuServer", sMsg);
                    if (m_LogMgr.IsLogOrDebugEnabled())
                    {
                        m_LogMgr.WriteNativeEqueued(sMsg);
                    }
                    WriteToConsole(sMsg);
                    sLogLine = sMsg;
                }
            }
            return sLogLine;
        }
        #endregion

        /// <summary>
        /// build the server identity string
        /// </summary>
        /// <param name="fFull">append security and license level (encrypted if secure transmission is used)</param>
        /// <returns>server identity string</returns>
        private string GetVersionString(bool fFull)
        {
            string sVersion = string.Empty;
            if (m_fConsoleOutput)
            {
                sVersion = "\"DpuServer\"";
            }
            else
            {
                sVersion = "\"DpuServer Console\"";
            }
            // The resource template receives the machine name as {0} and the assembly version as
            // {1}, and its result is appended after the quoted name.
            string sIdentity = NLSStringProvider.GetResourceString("TXT_SERVER_IDENTITY");
            VersionHandler verHandler = new VersionHandler();
            sVersion += string.Format(sIdentity, System.Environment.MachineName, verHandler.GetCallingAssemblyVersionNumber());
            // The security level text is appended, then the license level text. With secure
            // transmission the whole string, quoted name included, is encrypted as one value.
            if (fFull)
            {
                if (m_CryptoMethod == Cryptography.Method.NoSecure)
                {
                    sVersion += NLSStringProvider.GetResourceString("TXT_SERVER_SECURE_LEVEL_INSECURE");
                }
                else
                {
                    sVersion += NLSStringProvider.GetResourceString("TXT_SERVER_SECURE_LEVEL_SECURE");
                }
                // Nothing in Init sets this flag, so the license level text depends on code
                // elsewhere in the class.
                if (m_fServerLicenseFree)
                {
                    sVersion += NLSStringProvider.GetResourceString("TXT_SERVER_LICENSE_LEVEL_OK");
                }
                else
                {
                    sVersion += NLSStringProvider.GetResourceString("TXT_SERVER_LICENSE_LEVEL_NOT_OK");
                }
                if (m_CryptoMethod != Cryptography.Method.NoSecure)
                {
                    sVersion = Cryptography.Encrypt(sVersion, m_sW2C, m_CryptoMethod);
                }
            }
            return sVersion;
        }

        #region web methods
        [WebMethod]
        public bool GetSecureTransmissionState()
        {
            string _sFunction = this.GetType().Name + ".GetSecureTransmissionState()";
            LogFunctionEntry(_sFunction);
            bool fSecure = m_CryptoMethod != Cryptography.Method.NoSecure;
            LogFunctionLeave(_sFunction, fSecure);
            return fSecure;
        }

        [WebMethod]
        public int GetSecureTransmissionMethod()
        {
            string _sFunction = this.GetType().Name + ".GetSecureTransmissionMethod()";
            LogFunctionEntry(_sFunction);
            WriteToConsole("GetSecureTransmissionMethod() called");
            // Returns the enum's integer value, which clients can send back to TestConnection1 or
            // ServerStatus1.
            int nMethod = Convert.ToInt32(m_CryptoMethod);
            LogFunctionLeave(_sFunction, nMethod);
            return nMethod;
        }

        [WebMethod]
        public bool GetSecureRepositoryState()
        {
            // Returns the registry setting directly, with no logging.
            return m_fSecureRepository;
        }

        [WebMethod]
        public string TestConnection(bool fSecure, string sStation, string sUser, ref string sVersion)
        {
            return TestConnectionInt(this.GetType().Name + ".TestConnection()", fSecure ? Cryptography.Method.Secure : Cryptography.Method.NoSecure, sStation, sUser, ref sVersion);
        }

        [WebMethod]
        public string TestConnection1(int nMethod, string sStation, string sUser, ref string sVersion, ref XmlDocument docMessage)
        {
            string sResult = TestConnectionInt(this.GetType().Name + ".TestConnection1()", (Cryptography.Method)nMethod, sStation, sUser, ref sVersion);
            // Pending messages are merged into the caller's document after a successful test. If
            // TestConnectionInt throws, no messages are returned.
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
            return sResult;
        }

        /// <summary>
        /// test the connection to the server and return the server identity
        /// </summary>
        /// <param name="_sFunction">name of calling function</param>
        /// <param name="CryptoMethod">encryption method used by client</param>
        /// <param name="sStation">client station (encrypted if secure transmission is used)</param>
        /// <param name="sUser">client user (encrypted if secure transmission is used)</param>
        /// <param name="sVersion">returns the server version</param>
        /// <returns>server identity string</returns>
        public string TestConnectionInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string sUser, ref string sVersion)
        {
            try
            {
                // The check uses the client's method. The decryption and encryption below use the
                // server's configured method instead.
                CheckSecureLevel(_sFunction, CryptoMethod);
                if (m_CryptoMethod != Cryptography.Method.NoSecure)
                {
                    LogMsg(0x10, _sFunction + " entry function (encrpted parameters)");
                    try
                    {
                        // A decryption failure becomes a CryptoFailure DpuException, which the
                        // outer handler turns into a SOAP fault.
                        sStation = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception ex)
                    {
                        throw new DpuException(_sActor, _sFunction, ex.Message, ErrorCode.CryptoFailure);
                    }
                }
                // Station and user are logged in decrypted form.
                LogMsg(0x10, _sFunction + " entry function", " sStation=\"", sStation, "\" sUser=\"", sUser, "\"");
                try
                {
                    string sResult = "";
                    VersionHandler verHandler = new VersionHandler();
                    // The ref parameter is set before encryption. If encryption fails, the caller
                    // receives a fault rather than this value.
                    sVersion = verHandler.GetCallingAssemblyVersionNumber();
                    if (m_CryptoMethod != Cryptography.Method.NoSecure)
                    {
                        try
                        {
                            sVersion = Cryptography.Encrypt(sVersion, m_sW2C, m_CryptoMethod);
                        }
                        catch (Exception ex)
                        {
                            LogMsg(0x10, _sFunction + " exception occurred", "message='" + ex.Message + "'");
                            throw new DpuException(_sActor, _sFunction, ex.Message, ErrorCode.CryptoFailure);
                        }
                    }
                    // GetVersionString encrypts the identity itself when secure transmission is
                    // on, so both sVersion and the result reach the client encrypted.
                    sResult = GetVersionString(true);
                    LogMsg(0x10, _sFunction + " leave function");
                    return sResult;
                }
                catch (DpuException)
                {
                    // DpuExceptions are rethrown unchanged so that their error code reaches the
                    // outer handler.
                    throw;
                }
                catch (Exception ex)
                {
                    // Any other failure inside the test is wrapped with TestConnectionFailed.
                    throw new DpuException(ex, _sActor, _sFunction, ErrorCode.TestConnectionFailed);
                }
            }
            catch (DpuException ex)
            {
                LogException(_sFunction, ex);
                // Every failure leaves as a SoapException whose detail node carries the function,
                // message and error code taken from the DpuException.
                throw new SoapException(ex.Message, SoapException.ServerFaultCode, ex.Actor, CreateSoapDetailNode(ex.Function, ex.Message, ex.ErrorCode), ex.InnerException);
            }
            catch (Exception ex)
            {
                LogException(_sFunction, ex);
                // Failures outside the inner block, such as in CheckSecureLevel, are reported with
                // UnexpectedError unless they are DpuExceptions.
                throw new SoapException(ex.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode(_sFunction, ex.Message, ErrorCode.UnexpectedError), ex.InnerException);
            }
        }

        [WebMethod]
        public void Ping(string sStation, string sUser)
        {
            // Logs station and user exactly as received, with no decryption, and returns nothing.
            LogMsg(0x10, "Ping() call function", " sStation=\"", sStation, "\" sUser=\"", sUser, "\"");
        }

        [WebMethod]
        public void Ping1(string sStation, string sUser, ref XmlDocument docMessage)
        {
            // Only returns pending messages and, unlike Ping, writes no log line.
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }

        [WebMethod]
        public void ServerStatus(bool fSecure, string sStation, string sUser, out string[] Values)
        {
            ServerStatusInt(this.GetType().Name + ".ServerStatus()", fSecure ? Cryptography.Method.Secure : Cryptography.Method.NoSecure, sStation, sUser, out Values);
        }

        [WebMethod]
        public void ServerStatus1(int nMethod, string sStation, string sUser, out string[] Values, ref XmlDocument docMessage)
        {
            ServerStatusInt(this.GetType().Name + ".ServerStatus1()", (Cryptography.Method)nMethod, sStation, sUser, out Values);
            // Pending messages are attached only after ServerStatusInt returns without throwing.
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }
        #endregion
    }
}
#endregion
