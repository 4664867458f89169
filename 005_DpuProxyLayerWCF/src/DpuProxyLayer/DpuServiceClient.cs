/*
 * Forwards group, station, log, variable, division, licence, profile, rights and status requests
 * to the service over SOAP, as a SoapHttpClientProtocol whose Url InitConnection builds from host,
 * port and module. Most public methods are thin wrappers: they start a null message document, call
 * the matching SOAP method with m_nSecure, station and user, and keep only the outputs their own
 * signature returns. Each SOAP method packs its in and ref arguments into an object array in
 * declared order, passes it to this class's Invoke, which turns a SoapException into a
 * DpuException, and then unpacks the reply array by position into its ref and out parameters. The
 * constructor sets no Url, so InitConnection has to run before the first request.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using RentaRo.Common.Enums;
using RentaRo.HelpClasses;
using RentaRo.Statistics;

namespace DpuProxyLayer.Proxies
{
    /// <summary>
    /// The old client of the service's ASMX face (http://host:port/module/DpuService.asmx). Each call goes to the
    /// web method "X1" of the same job with the caller's station and user and drops the returned message document.
    /// </summary>
    [WebServiceBinding(Name = "DpuServiceSoap", Namespace = N)]
    public class DpuServiceClient : SoapHttpClientProtocol
    {
        /// <summary>
        /// Serves three roles: the binding namespace on the class, the request and response
        /// namespace of every SOAP method below, and the prefix of each SOAP action, so changing it
        /// moves all calls at once and the service has to answer under the same value.
        /// </summary>
        private const string N = "http://calroro.com/";

        // Station and user go out as plain text, so the service is told "no crypto" (it refuses a differing level).
        private readonly int m_nSecure = (int)RentaRo.Crypto.Cryptography.Method.none;

        /// <param name="fSecure">encrypted transmission; this client sends plain text only</param>
        /// <param name="nTimeout">call timeout in ms, -1 for the default</param>
        /// <param name="statistics">not used by this client</param>
        public DpuServiceClient(bool fSecure, int nTimeout = -1, StatisticContainer statistics = null)
        {
            // Only a positive value overrides the protocol's Timeout; 0 and -1 both leave the base
            // class default in place, so for example 30000 gives a 30 second limit while -1
            // changes nothing.
            if (nTimeout > 0)
            {
                Timeout = nTimeout;
            }
        }

        /// <summary>
        /// Points the client at the service. Every protocol name is SOAP over HTTP here.
        /// </summary>
        public void InitConnection(string sHost, int nPort, BaseProtocol protocol, bool fSecure, int nTimeout, bool fUseDefaultCredentials, string sModule)
        {
            // Host, port and module are inserted as given, with nothing escaped; the module
            // becomes the path segment in front of the page name, so a module containing a slash
            // adds further segments.
            Url = string.Format("http://{0}:{1}/{2}/DpuService.asmx", sHost, nPort, sModule);
            // As in the constructor, a non-positive timeout keeps the current Timeout, so a limit
            // set at construction survives an InitConnection that passes -1.
            if (nTimeout > 0)
            {
                Timeout = nTimeout;
            }
            // Assigned on every call, so passing false also switches off default credentials that
            // an earlier InitConnection had turned on.
            UseDefaultCredentials = fUseDefaultCredentials;
        }

        // A fault of the service reaches the caller as DpuException with the code of its detail, as on the WCF path.
        protected new object[] Invoke(string sMethodName, object[] parameters)
        {
            // Declared with new rather than override, so this wrapper only applies to calls made
            // through this class; every SOAP method below calls Invoke from inside the class and
            // so passes through it.
            try
            {
                return base.Invoke(sMethodName, parameters);
            }
            catch (SoapException se)
            {
                // Only a SoapException, the form a service fault takes, is converted; other
                // failures such as a timeout or a connection error leave this method unchanged and
                // reach the caller as they are.
                throw new RentaRo.Exceptions.DpuException(se);
            }
        }

        public void RemoveGroupProfiles(string sStation, string sUser, string[] Profiles)
        {
            // The message document starts as null and is sent as the ref argument; whatever the
            // service writes into it is a local that goes out of scope here, so service messages
            // never reach callers of these wrappers.
            XmlDocument doc = null;
            RemoveGroupProfiles1(m_nSecure, sStation, sUser, Profiles, ref doc);
        }

        public void GetStationGroup(string sMachine, string sUser, string sStation, out string[] Groups, out string[] Stations)
        {
            XmlDocument doc = null;
            // sMachine is not sent; the lookup runs for sStation and sUser, and both group and
            // station arrays come straight from reply positions 0 and 1.
            GetStationGroup1(m_nSecure, sStation, sUser, out Groups, out Stations, ref doc);
        }

        public void SetGroupsProfiles(string sStation, string sUser, string[] Groups, string[] Profiles, bool fRemoveAllFirst)
        {
            XmlDocument doc = null;
            // Groups and Profiles travel as two separate arrays in this order, together with
            // fRemoveAllFirst; how they are paired and what is cleared first is decided by the
            // service.
            SetGroupsProfiles1(m_nSecure, sStation, sUser, Groups, Profiles, fRemoveAllFirst, ref doc);
        }

        public void CollectKnownStations(string sStation, string sUser, out string[] Stations)
        {
            XmlDocument doc = null;
            // Stations is filled from the reply's first position; there is no input besides the
            // caller's own station and user.
            CollectKnownStations1(m_nSecure, sStation, sUser, out Stations, ref doc);
        }

        public void SetGroupsStations(string sStation, string sUser, string[] Groups, string[] Stations, bool fRemoveAllFirst)
        {
            XmlDocument doc = null;
            // Mirrors SetGroupsProfiles with stations in place of profiles; the two arrays and the
            // flag are passed through untouched.
            SetGroupsStations1(m_nSecure, sStation, sUser, Groups, Stations, fRemoveAllFirst, ref doc);
        }

        public string[] GetGroupStations(string sStation, string sUser, string[] Groups)
        {
            XmlDocument doc = null;
            // Declared without an initial value because the SOAP method assigns it as an out
            // parameter before it is returned.
            string[] Stations;
            GetGroupStations1(m_nSecure, sStation, sUser, Groups, out Stations, ref doc);
            return Stations;
        }

        public void CreateGroups(string sStation, string sUser, string[] Groups)
        {
            XmlDocument doc = null;
            // The group names are sent as one array, so one request creates all of them.
            CreateGroups1(m_nSecure, sStation, sUser, Groups, ref doc);
        }

        public void ChangeGroupName(string sStation, string sUser, string sOldName, string sNewName)
        {
            XmlDocument doc = null;
            // Both the old and the new name are sent in one request; the rename itself happens on
            // the service.
            ChangeGroupName1(m_nSecure, sStation, sUser, sOldName, sNewName, ref doc);
        }

        public void RemoveGroups(string sStation, string sUser, string[] Groups)
        {
            XmlDocument doc = null;
            // As with CreateGroups, one request carries every name to remove.
            RemoveGroups1(m_nSecure, sStation, sUser, Groups, ref doc);
        }

        public void GetLogContent(string sStation, string sUser, int nValueCount, out string[] Values, out bool fEnabled)
        {
            XmlDocument doc = null;
            // nValueCount is sent to the service; Values and fEnabled are read from reply
            // positions 0 and 1, with the message document at position 2.
            GetLogContent1(m_nSecure, sStation, sUser, nValueCount, out Values, out fEnabled, ref doc);
        }

        public void ClearLogContent(string sStation, string sUser)
        {
            XmlDocument doc = null;
            // Carries only the caller's station and user; the reply holds nothing but the message
            // document, which is dropped.
            ClearLogContent1(m_nSecure, sStation, sUser, ref doc);
        }

        public void EnableLogging(string sStation, string sUser, ref bool fEnable)
        {
            XmlDocument doc = null;
            // fEnable goes out as the requested state and is overwritten with the value at reply
            // position 0, so after the call it holds the state the service reports, not
            // necessarily the one asked for.
            EnableLogging1(m_nSecure, sStation, sUser, ref fEnable, ref doc);
        }

        public void GetStationProfiles(string sMachine, string sUser, string sStation, ref StringArray Profiles)
        {
            XmlDocument doc = null;
            string[] StrProfiles;
            // Receives the reply's array; the local is needed because the SOAP method's out
            // parameter is a string array while the caller passes a StringArray.
            GetStationProfiles1(m_nSecure, sStation, sUser, out StrProfiles, ref doc);
            // The received names are handed to Profiles.Add; nothing here clears Profiles first,
            // and sMachine is not sent.
            Profiles.Add(StrProfiles);
        }

        public void GetCVariablePacket(string sStation, string sUser, string sName, uint uiPacketSize, ref uint uiValueRangeStart, ref uint uiValueRangeStop)
        {
            XmlDocument doc = null;
            // Both range bounds are sent as ref values and then replaced by reply positions 0 and
            // 1, so the caller's starting values reach the service and the service's values come
            // back in the same variables.
            GetCVariablePacket1(m_nSecure, sStation, sUser, sName, uiPacketSize, ref uiValueRangeStart, ref uiValueRangeStop, ref doc);
        }

        public void GetCVariable(string sStation, string sUser, string sName, ref uint uiValue)
        {
            XmlDocument doc = null;
            // uiValue is sent and then overwritten with the value at reply position 0.
            GetCVariable1(m_nSecure, sStation, sUser, sName, ref uiValue, ref doc);
        }

        public void RegisterCVariable(string sStation, string sUser, string sName, uint uiPacketSize, uint uiInitialValue)
        {
            XmlDocument doc = null;
            // Packet size and initial value go out as given; the reply carries only the message
            // document.
            RegisterCVariable1(m_nSecure, sStation, sUser, sName, uiPacketSize, uiInitialValue, ref doc);
        }

        public void ResetCVariable(string sStation, string sUser, string[] Names)
        {
            XmlDocument doc = null;
            // All names in the array are sent in one request.
            ResetCVariable1(m_nSecure, sStation, sUser, Names, ref doc);
        }

        public void DeleteCVariable(string sStation, string sUser, string[] Names)
        {
            XmlDocument doc = null;
            // Like ResetCVariable, one request carries every name.
            DeleteCVariable1(m_nSecure, sStation, sUser, Names, ref doc);
        }

        public void GetCVariableList(string sStation, string sUser, ref int nCount, out string[] Names, out uint[] Values)
        {
            XmlDocument doc = null;
            // nCount is sent and replaced by reply position 0; Names and Values follow at
            // positions 1 and 2, and the message document at 3.
            GetCVariableList1(m_nSecure, sStation, sUser, ref nCount, out Names, out Values, ref doc);
        }

        public void GetDivisionList(string sStation, string sUser, out string[] Divisions, out string[] Descriptions)
        {
            XmlDocument doc = null;
            // Divisions and Descriptions are two parallel arrays read from reply positions 0 and
            // 1.
            GetDivisionList1(m_nSecure, sStation, sUser, out Divisions, out Descriptions, ref doc);
        }

        public void AddDivisions(string sStation, string sUser, string[] Divisions, string[] Descriptions)
        {
            XmlDocument doc = null;
            // The two arrays are sent side by side; their pairing by index is left to the service.
            AddDivisions1(m_nSecure, sStation, sUser, Divisions, Descriptions, ref doc);
        }

        public void AddStationsToDivision(string sStation, string sUser, string sDivision, string[] Stations)
        {
            XmlDocument doc = null;
            // One division name and the stations to add to it travel in a single request.
            AddStationsToDivision1(m_nSecure, sStation, sUser, sDivision, Stations, ref doc);
        }

        public void GetDivisionStationList(string sStation, string sUser, out string[] Divisions, out string[] Stations, out string[] Aliases)
        {
            XmlDocument doc = null;
            // Three arrays come back, from reply positions 0, 1 and 2, with the message document
            // at 3.
            GetDivisionStationList1(m_nSecure, sStation, sUser, out Divisions, out Stations, out Aliases, ref doc);
        }

        public void RemoveDivisions(string sStation, string sUser, string[] Divisions)
        {
            XmlDocument doc = null;
            // Every division in the array is sent in one request.
            RemoveDivisions1(m_nSecure, sStation, sUser, Divisions, ref doc);
        }

        public void ChangeDivisions(string sStation, string sUser, string sDivisionOld, string sDivisionNew, string sDescription)
        {
            XmlDocument doc = null;
            // Old name, new name and description go out together, so a rename and a description
            // change happen in one call.
            ChangeDivisions1(m_nSecure, sStation, sUser, sDivisionOld, sDivisionNew, sDescription, ref doc);
        }

        public void RemoveStationsFromDivision(string sStation, string sUser, string sDivision, string[] Stations)
        {
            XmlDocument doc = null;
            // The counterpart of AddStationsToDivision, with the same argument layout.
            RemoveStationsFromDivision1(m_nSecure, sStation, sUser, sDivision, Stations, ref doc);
        }

        public bool SupportDivisionStation(string sStation, string sUser)
        {
            XmlDocument doc = null;
            // The answer is the SOAP method's return value, which sits at reply position 0.
            return SupportDivisionStation1(m_nSecure, sStation, sUser, ref doc);
        }

        public void GetAliasesList(string sStation, string sUser, out string[] Stations, out string[] Aliases)
        {
            XmlDocument doc = null;
            // Stations and aliases come back as two arrays from reply positions 0 and 1.
            GetAliasesList1(m_nSecure, sStation, sUser, out Stations, out Aliases, ref doc);
        }

        public void GetGVariable(string sStation, string sUser, string sName, ref string sValue)
        {
            XmlDocument doc = null;
            // sValue is sent and then replaced with reply position 0.
            GetGVariable1(m_nSecure, sStation, sUser, sName, ref sValue, ref doc);
        }

        public void SetGVariable(string sStation, string sUser, string sName, string sValue)
        {
            XmlDocument doc = null;
            // Name and value go out as strings; the reply carries only the message document.
            SetGVariable1(m_nSecure, sStation, sUser, sName, sValue, ref doc);
        }

        public void DeleteGVariable(string sStation, string sUser, string[] Names)
        {
            XmlDocument doc = null;
            // All names go out in one request.
            DeleteGVariable1(m_nSecure, sStation, sUser, Names, ref doc);
        }

        public void ResetGVariable(string sStation, string sUser, string[] Names)
        {
            XmlDocument doc = null;
            // Same layout as DeleteGVariable.
            ResetGVariable1(m_nSecure, sStation, sUser, Names, ref doc);
        }

        public void GetGVariableList(string sStation, string sUser, ref int nCount, out string[] Names, out string[] Values)
        {
            XmlDocument doc = null;
            // nCount is sent and replaced by reply position 0; Names and Values follow at
            // positions 1 and 2.
            GetGVariableList1(m_nSecure, sStation, sUser, ref nCount, out Names, out Values, ref doc);
        }

        public void SetLicense(string sStation, string sUser, string[] sLicenseKeys, out string[] Result)
        {
            XmlDocument doc = null;
            // All keys travel in one request, and Result is read from reply position 0.
            SetLicense1(m_nSecure, sStation, sUser, sLicenseKeys, out Result, ref doc);
        }

        public void GetEmuInformation(string sStation, string sUser, out string[] Result)
        {
            XmlDocument doc = null;
            // Result is filled from reply position 0.
            GetEmuInformation1(m_nSecure, sStation, sUser, out Result, ref doc);
        }

        public void GetLicenseOverView(string sStation, string sUser, out string[] Result)
        {
            XmlDocument doc = null;
            // Same reply layout as GetEmuInformation.
            GetLicenseOverView1(m_nSecure, sStation, sUser, out Result, ref doc);
        }

        public void ClaimLicense(string sStation, string sUser, string[] Manufacturer, string[] Module, string[] Version, string[] Type, string[] SubType, out Guid[] guids, out string[] keys)
        {
            XmlDocument doc = null;
            // The five description arrays are sent side by side; guids and keys come from reply
            // positions 0 and 1.
            ClaimLicense1(m_nSecure, sStation, sUser, Manufacturer, Module, Version, Type, SubType, out guids, out keys, ref doc);
        }

        /// <summary>
        /// As above; a key the service returns as "key¶user info" is split into keys[i] and UserInfo[i].
        /// </summary>
        public void ClaimLicense(string sStation, string sUser, string[] Manufacturer, string[] Module, string[] Version, string[] Type, string[] SubType, out Guid[] guids, out string[] keys, out string[] UserInfo)
        {
            // Calls the overload above, so the request and any fault are exactly those of the
            // plain claim.
            ClaimLicense(sStation, sUser, Manufacturer, Module, Version, Type, SubType, out guids, out keys);
            // UserInfo is sized from keys, so both arrays end up with one entry per returned key.
            UserInfo = new string[keys.Length];
            for (int i = 0; i < keys.Length; i++)
            {
                // The key array is edited in place, e.g. "A1¶team" leaves keys[i] = "A1" and
                // UserInfo[i] = "team"; a key with no separator stays whole and gets an empty
                // UserInfo; with two separators the text after the second one is lost.
                string[] parts = keys[i].Split('¶');
                keys[i] = parts[0];
                UserInfo[i] = parts.Length == 1 ? string.Empty : parts[1];
            }
        }

        /// <summary>
        /// Releases the slots claimed by sStation/sUser; sMachine/sUserName name the caller only.
        /// </summary>
        public void ReleaseLicense(string sMachine, string sUserName, string sStation, string sUser, Guid[] guids)
        {
            XmlDocument doc = null;
            // Only the guids and the target station and user are sent; the reply carries only the
            // message document.
            ReleaseLicense1(m_nSecure, sStation, sUser, guids, ref doc);
        }

        public void FeedBackLicense(string sStation, string sUser, Guid[] guids)
        {
            XmlDocument doc = null;
            // Same request layout as ReleaseLicense, with the guids sent as given.
            FeedBackLicense1(m_nSecure, sStation, sUser, guids, ref doc);
        }

        /// <summary>
        /// The heartbeat of the calling machine sMachine/sUserName, as the WCF path sends it.
        /// </summary>
        public void SendALiveNotification(string sMachine, string sUserName, string sStation, string sUser, string sModule, DateTime dtClient, string sMessage, ref uint uiAction)
        {
            XmlDocument doc = null;
            // sMachine and sUserName fill the station and user slots of the request, while
            // sStation and sUser are not sent; uiAction goes out and back, so after the call it
            // holds reply position 0.
            SendALiveNotification1(m_nSecure, sMachine, sUserName, sModule, dtClient, sMessage, ref uiAction, ref doc);
        }

        public string[] GetInvolvedStations(string sStation, string sUser, string sExtPName)
        {
            XmlDocument doc = null;
            // The station list is the SOAP method's return value, read from reply position 0.
            return GetInvolvedStations1(m_nSecure, sStation, sUser, sExtPName, ref doc);
        }

        public void GetSubProfileDS(string sStation, string sUser, string sSubProfileName, string sSubProfileType, int nSubProfileVersion, out DpuServiceProxy.DS_Profile ds)
        {
            XmlDocument doc = null;
            // The reply's DataSet is cast to the DS_Profile declared at the end of this file, a
            // subclass of the WCF proxy's DS_Profile, so the returned object also fits code
            // written against that type.
            ds = GetSubProfileDS1(m_nSecure, sStation, sUser, sSubProfileName, sSubProfileType, nSubProfileVersion, ref doc);
        }

        public void GetProfileNames(string sStation, string sUser, string sSubProfileName, string sSubProfileType, int nSubProfileVersion, bool fDecorate, ref string[] StrProfileNames)
        {
            XmlDocument doc = null;
            // The SOAP method's parameter is out, so the caller's incoming array is neither sent
            // nor kept; it is replaced by reply position 0.
            GetProfileNames1(m_nSecure, sStation, sUser, sSubProfileName, sSubProfileType, nSubProfileVersion, fDecorate, out StrProfileNames, ref doc);
        }

        public void GetSubProfileNames(string sStation, string sUser, string sProfileName, int nProfileVersion, bool fDecorate, ref string[] StrNames)
        {
            XmlDocument doc = null;
            // As in GetProfileNames, StrNames is overwritten and its incoming value is not sent.
            GetSubProfileNames1(m_nSecure, sStation, sUser, sProfileName, nProfileVersion, fDecorate, out StrNames, ref doc);
        }

        /// <summary>
        /// The names of all licence subprofiles (type LIC), picked from all subprofile names.
        /// </summary>
        public void GetLicSubProfileNames(string sStation, string sUser, out string[] StrLicNames)
        {
            string[] StrNames = null;
            // An empty profile name, version -1 and no decoration ask for the plain subprofile
            // names, which are then filtered here on the client.
            GetSubProfileNames(sStation, sUser, string.Empty, -1, false, ref StrNames);
            StringArray array = new StringArray();
            foreach (string item in StrNames)
            {
                // The type is upper-cased before the comparison, so a type of "lic" or "Lic" also
                // counts.
                if (new ExtProfileName(item).Type.ToUpper() == "LIC")
                {
                    array.Add(item);
                }
            }
            // The filtered names are copied out; if none matched, the caller gets what the
            // StringArray yields when empty.
            StrLicNames = array.ToStringArray();
        }

        public void AddProfile(string sStation, string sUser, string sPName, int nPVersion, DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo)
        {
            XmlDocument doc = null;
            // All profile fields are sent as given; the reply carries only the message document.
            AddProfile1(m_nSecure, sStation, sUser, sPName, nPVersion, dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo, ref doc);
        }

        public void ChangeProfileAdjustInfo(string sStation, string sUser, string sPName, int nPVersion, uint uiAdjustInfo)
        {
            XmlDocument doc = null;
            // Only the adjust info of the named profile and version is sent, leaving its other
            // fields out of the request.
            ChangeProfileAdjustInfo1(m_nSecure, sStation, sUser, sPName, nPVersion, uiAdjustInfo, ref doc);
        }

        public void ChangeProfile(string sStation, string sUser, string sPName, int nPVersion, DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo)
        {
            XmlDocument doc = null;
            // Same argument layout as AddProfile, sent to the change method.
            ChangeProfile1(m_nSecure, sStation, sUser, sPName, nPVersion, dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo, ref doc);
        }

        public void GetProfile(string sStation, string sUser, string sPName, int nPVersion, out string sConfiguration, out uint uiAdjustInfo, out string sMetaInfo, out DateTime dtLastChange)
        {
            XmlDocument doc = null;
            // The outputs are set first because the SOAP method takes them as ref, and C# requires
            // a ref argument to be assigned; these defaults are also what the request carries.
            sConfiguration = string.Empty;
            uiAdjustInfo = 0;
            sMetaInfo = string.Empty;
            dtLastChange = DateTime.MinValue;
            // The default is DateTime.MinValue, so a reply that carried it back would be
            // indistinguishable from the starting value.
            GetProfile1(m_nSecure, sStation, sUser, sPName, nPVersion, ref sConfiguration, ref uiAdjustInfo, ref sMetaInfo, ref dtLastChange, ref doc);
        }

        public void DeleteProfile(string sStation, string sUser, string sPName, int nPVersion)
        {
            XmlDocument doc = null;
            // Name and version are the whole request.
            DeleteProfile1(m_nSecure, sStation, sUser, sPName, nPVersion, ref doc);
        }

        /// <summary>
        /// The service offers no operation to load a profile; as on the WCF path, nothing is sent.
        /// </summary>
        public void LoadProfile(string sStation, string sUser, string sPName, int nPVersion)
        {
        }

        public void PublishRights(string sStation, string sUser, XmlNode nodeRights, XmlNode nodeControl)
        {
            XmlDocument doc = null;
            // Both nodes are sent as they are; the reply carries only the message document.
            PublishRights1(m_nSecure, sStation, sUser, nodeRights, nodeControl, ref doc);
        }

        /// <summary>
        /// The rights node the service returns becomes the content of docRights.
        /// </summary>
        public void GetRights(string sStation, string sUser, string sModule, string sGroup, string sRightsID, string sLanguage, ref XmlDocument docRights)
        {
            XmlDocument doc = null;
            // An empty docRights has no document element, so a new "rights" element is created and
            // sent; it is not attached to docRights at this point.
            XmlNode nodeRights = docRights.DocumentElement ?? docRights.CreateElement("rights");
            GetRights1(m_nSecure, sStation, sUser, sModule, sGroup, sRightsID, sLanguage, ref nodeRights, ref doc);
            // Clears docRights first, because a document holds only one root element and the
            // returned node is appended as the new one.
            docRights.RemoveAll();
            // ImportNode makes a deep copy owned by docRights; appending the reply's node directly
            // would fail, since it belongs to another document.
            docRights.AppendChild(docRights.ImportNode(nodeRights, true));
        }

        public void RemoveRights(string sStation, string sUser, XmlNode nodeRemoves)
        {
            XmlDocument doc = null;
            // RemoveRights1 hands back the node through its ref parameter, but here it only
            // replaces the local copy of nodeRemoves, so the caller's variable is unchanged.
            RemoveRights1(m_nSecure, sStation, sUser, ref nodeRemoves, ref doc);
        }

        public void SqlExecute(ref XmlDocument doc)
        {
            // Runs under this machine's name and the current user name, and, unlike the other
            // requests, without any crypto level.
            SqlExecute(Environment.MachineName, Environment.UserName, ref doc);
        }

        public void AddSubProfile(string sStation, string sUser, string sPName, int nPVersion, string sSName, string sSType, int nSVersion, DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo)
        {
            XmlDocument doc = null;
            // Profile and subprofile identifiers and all subprofile fields are sent in one
            // request.
            AddSubProfile1(m_nSecure, sStation, sUser, sPName, nPVersion, sSName, sSType, nSVersion, dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo, ref doc);
        }

        public void ChangeSubProfileAdjustInfo(string sStation, string sUser, string sSName, string sSType, int nSVersion, DateTime dtLastChange, uint uiAdjustInfo)
        {
            XmlDocument doc = null;
            // Sends the adjust info together with a last-change time, unlike the profile version,
            // which carries no time.
            ChangeSubProfileAdjustInfo1(m_nSecure, sStation, sUser, sSName, sSType, nSVersion, dtLastChange, uiAdjustInfo, ref doc);
        }

        /// <summary>
        /// docMessage receives the service's messages.
        /// </summary>
        public void DeleteSubProfile(string sStation, string sUser, string sSName, string sSType, int nSVersion, XmlDocument docMessage)
        {
            XmlDocument doc = null;
            // Here the message document is read after the call instead of being dropped.
            DeleteSubProfile1(m_nSecure, sStation, sUser, sSName, sSType, nSVersion, ref doc);
            // When the service returns no message document, docMessage is left untouched.
            if (doc != null && doc.DocumentElement != null)
            {
                docMessage.RemoveAll();
                // The message root is deep-copied into docMessage after its old content is
                // removed, for the same reasons as in GetRights.
                docMessage.AppendChild(docMessage.ImportNode(doc.DocumentElement, true));
            }
        }

        public void GetSubProfile(string sStation, string sUser, string sSName, string sSType, int nSVersion, ref string sConfiguration, ref uint uiAdjustInfo, ref string sMetaInfo, ref DateTime dtLastChange)
        {
            XmlDocument doc = null;
            // The four outputs go out as ref values with whatever the caller holds and are
            // replaced by reply positions 0 to 3.
            GetSubProfile1(m_nSecure, sStation, sUser, sSName, sSType, nSVersion, ref sConfiguration, ref uiAdjustInfo, ref sMetaInfo, ref dtLastChange, ref doc);
        }

        public void ChangeSubProfile(string sStation, string sUser, string sSName, string sSType, int nSVersion, DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo)
        {
            XmlDocument doc = null;
            // Same argument layout as AddSubProfile without the parent profile name and version.
            ChangeSubProfile1(m_nSecure, sStation, sUser, sSName, sSType, nSVersion, dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo, ref doc);
        }

        public string[] ServerStatus(string sStation, string sUser)
        {
            XmlDocument doc = null;
            string[] Values;
            // Values is read from reply position 0 and returned.
            ServerStatus1(m_nSecure, sStation, sUser, out Values, ref doc);
            return Values;
        }

        /// <summary>
        /// The string passed to Invoke has to equal this method's name, since the protocol looks up
        /// the calling method's metadata and this attribute by that name; the action is N followed
        /// by the same name.
        /// </summary>
        [SoapDocumentMethod(N + "RemoveGroupProfiles1", RequestNamespace = N, ResponseNamespace = N)]
        public void RemoveGroupProfiles1(int nSecure, string sStation, string sUser, string[] Profiles, ref XmlDocument docMessage)
        {
            // The request array lists the in and ref parameters in declared order; the reply array
            // holds the ref and out values, so here the message document is at position 0.
            object[] r = Invoke("RemoveGroupProfiles1", new object[] { nSecure, sStation, sUser, Profiles, docMessage });
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "GetStationGroup1", RequestNamespace = N, ResponseNamespace = N)]
        public void GetStationGroup1(int nSecure, string sStation, string sUser, out string[] StrGroups, out string[] StrStations, ref XmlDocument docMessage)
        {
            // The two out arrays are not in the request, which carries four values; in the reply
            // they come first, followed by the message document.
            object[] r = Invoke("GetStationGroup1", new object[] { nSecure, sStation, sUser, docMessage });
            StrGroups = (string[])r[0];
            StrStations = (string[])r[1];
            docMessage = (XmlDocument)r[2];
        }

        [SoapDocumentMethod(N + "SetGroupsProfiles1", RequestNamespace = N, ResponseNamespace = N)]
        public void SetGroupsProfiles1(int nSecure, string sStation, string sUser, string[] Groups, string[] Profiles, bool fRemoveAllFirst, ref XmlDocument docMessage)
        {
            // Seven request values in declared order, ending with the message document.
            object[] r = Invoke("SetGroupsProfiles1", new object[] { nSecure, sStation, sUser, Groups, Profiles, fRemoveAllFirst, docMessage });
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "CollectKnownStations1", RequestNamespace = N, ResponseNamespace = N)]
        public void CollectKnownStations1(int nSecure, string sStation, string sUser, out string[] StrStations, ref XmlDocument docMessage)
        {
            object[] r = Invoke("CollectKnownStations1", new object[] { nSecure, sStation, sUser, docMessage });
            // With no return value, the first out parameter is at reply position 0.
            StrStations = (string[])r[0];
            docMessage = (XmlDocument)r[1];
        }

        [SoapDocumentMethod(N + "SetGroupsStations1", RequestNamespace = N, ResponseNamespace = N)]
        public void SetGroupsStations1(int nSecure, string sStation, string sUser, string[] Groups, string[] Stations, bool fRemoveAllFirst, ref XmlDocument docMessage)
        {
            // Same layout as SetGroupsProfiles1.
            object[] r = Invoke("SetGroupsStations1", new object[] { nSecure, sStation, sUser, Groups, Stations, fRemoveAllFirst, docMessage });
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "GetGroupStations1", RequestNamespace = N, ResponseNamespace = N)]
        public void GetGroupStations1(int nSecure, string sStation, string sUser, string[] Groups, out string[] Stations, ref XmlDocument docMessage)
        {
            object[] r = Invoke("GetGroupStations1", new object[] { nSecure, sStation, sUser, Groups, docMessage });
            // Stations is the first out value, so it sits at position 0 and the message document
            // at 1.
            Stations = (string[])r[0];
            docMessage = (XmlDocument)r[1];
        }

        [SoapDocumentMethod(N + "CreateGroups1", RequestNamespace = N, ResponseNamespace = N)]
        public void CreateGroups1(int nSecure, string sStation, string sUser, string[] StrGroups, ref XmlDocument docMessage)
        {
            // Only the message document comes back.
            object[] r = Invoke("CreateGroups1", new object[] { nSecure, sStation, sUser, StrGroups, docMessage });
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "ChangeGroupName1", RequestNamespace = N, ResponseNamespace = N)]
        public void ChangeGroupName1(int nSecure, string sStation, string sUser, string sOldName, string sNewName, ref XmlDocument docMessage)
        {
            // Both names go in declared order before the message document.
            object[] r = Invoke("ChangeGroupName1", new object[] { nSecure, sStation, sUser, sOldName, sNewName, docMessage });
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "RemoveGroups1", RequestNamespace = N, ResponseNamespace = N)]
        public void RemoveGroups1(int nSecure, string sStation, string sUser, string[] Groups, ref XmlDocument docMessage)
        {
            // Only the message document comes back.
            object[] r = Invoke("RemoveGroups1", new object[] { nSecure, sStation, sUser, Groups, docMessage });
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "GetLogContent1", RequestNamespace = N, ResponseNamespace = N)]
        public void GetLogContent1(int nCryptoMethod, string sStation, string sUser, int nValueCount, out string[] Values, out bool fEnabled, ref XmlDocument docMessage)
        {
            // The first parameter keeps the crypto level slot even though its name differs from
            // the other methods; position in the request array is what counts.
            object[] r = Invoke("GetLogContent1", new object[] { nCryptoMethod, sStation, sUser, nValueCount, docMessage });
            Values = (string[])r[0];
            // Unboxed straight to bool, so a reply without this value at position 1 fails the
            // cast.
            fEnabled = (bool)r[1];
            docMessage = (XmlDocument)r[2];
        }

        [SoapDocumentMethod(N + "ClearLogContent1", RequestNamespace = N, ResponseNamespace = N)]
        public void ClearLogContent1(int nSecure, string sStation, string sUser, ref XmlDocument docMessage)
        {
            object[] r = Invoke("ClearLogContent1", new object[] { nSecure, sStation, sUser, docMessage });
            // Only the message document comes back.
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "EnableLogging1", RequestNamespace = N, ResponseNamespace = N)]
        public void EnableLogging1(int nSecure, string sStation, string sUser, ref bool fEnable, ref XmlDocument docMessage)
        {
            object[] r = Invoke("EnableLogging1", new object[] { nSecure, sStation, sUser, fEnable, docMessage });
            // fEnable is a ref parameter, so it is sent and also comes back first, before the
            // message document.
            fEnable = (bool)r[0];
            docMessage = (XmlDocument)r[1];
        }

        [SoapDocumentMethod(N + "GetStationProfiles1", RequestNamespace = N, ResponseNamespace = N)]
        public void GetStationProfiles1(int nSecure, string sStation, string sUser, out string[] Profiles, ref XmlDocument docMessage)
        {
            object[] r = Invoke("GetStationProfiles1", new object[] { nSecure, sStation, sUser, docMessage });
            Profiles = (string[])r[0];
            docMessage = (XmlDocument)r[1];
        }

        [SoapDocumentMethod(N + "GetCVariablePacket1", RequestNamespace = N, ResponseNamespace = N)]
        public void GetCVariablePacket1(int nSecure, string sStation, string sUser, string sName, uint uiPacketSize, ref uint uiValueRangeStart, ref uint uiValueRangeStop, ref XmlDocument docMessage)
        {
            // Both bounds are in the request because they are ref parameters, and they come back
            // at positions 0 and 1.
            object[] r = Invoke("GetCVariablePacket1", new object[] { nSecure, sStation, sUser, sName, uiPacketSize, uiValueRangeStart, uiValueRangeStop, docMessage });
            uiValueRangeStart = (uint)r[0];
            uiValueRangeStop = (uint)r[1];
            docMessage = (XmlDocument)r[2];
        }

        [SoapDocumentMethod(N + "GetCVariable1", RequestNamespace = N, ResponseNamespace = N)]
        public void GetCVariable1(int nSecure, string sStation, string sUser, string sName, ref uint uiValue, ref XmlDocument docMessage)
        {
            object[] r = Invoke("GetCVariable1", new object[] { nSecure, sStation, sUser, sName, uiValue, docMessage });
            // Unboxed straight to uint, matching the ref parameter's type.
            uiValue = (uint)r[0];
            docMessage = (XmlDocument)r[1];
        }

        [SoapDocumentMethod(N + "RegisterCVariable1", RequestNamespace = N, ResponseNamespace = N)]
        public void RegisterCVariable1(int nSecure, string sStation, string sUser, string sName, uint uiPacketSize, uint uiInitialValue, ref XmlDocument docMessage)
        {
            object[] r = Invoke("RegisterCVariable1", new object[] { nSecure, sStation, sUser, sName, uiPacketSize, uiInitialValue, docMessage });
            // Only the message document comes back.
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "ResetCVariable1", RequestNamespace = N, ResponseNamespace = N)]
        public void ResetCVariable1(int nSecure, string sStation, string sUser, string[] Names, ref XmlDocument docMessage)
        {
            object[] r = Invoke("ResetCVariable1", new object[] { nSecure, sStation, sUser, Names, docMessage });
            // Only the message document comes back.
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "DeleteCVariable1", RequestNamespace = N, ResponseNamespace = N)]
        public void DeleteCVariable1(int nSecure, string sStation, string sUser, string[] Names, ref XmlDocument docMessage)
        {
            object[] r = Invoke("DeleteCVariable1", new object[] { nSecure, sStation, sUser, Names, docMessage });
            // Only the message document comes back.
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "GetCVariableList1", RequestNamespace = N, ResponseNamespace = N)]
        public void GetCVariableList1(int nSecure, string sStation, string sUser, ref int nCount, out string[] Names, out uint[] Values, ref XmlDocument docMessage)
        {
            object[] r = Invoke("GetCVariableList1", new object[] { nSecure, sStation, sUser, nCount, docMessage });
            // nCount is ref and declared before the out arrays, so it is sent and comes back at
            // position 0.
            nCount = (int)r[0];
            Names = (string[])r[1];
            Values = (uint[])r[2];
            docMessage = (XmlDocument)r[3];
        }

        [SoapDocumentMethod(N + "GetDivisionList1", RequestNamespace = N, ResponseNamespace = N)]
        public void GetDivisionList1(int nSecure, string sStation, string sUser, out string[] StrDivisions, out string[] StrDescriptions, ref XmlDocument docMessage)
        {
            object[] r = Invoke("GetDivisionList1", new object[] { nSecure, sStation, sUser, docMessage });
            // Two out arrays at positions 0 and 1, then the message document.
            StrDivisions = (string[])r[0];
            StrDescriptions = (string[])r[1];
            docMessage = (XmlDocument)r[2];
        }

        [SoapDocumentMethod(N + "AddDivisions1", RequestNamespace = N, ResponseNamespace = N)]
        public void AddDivisions1(int nSecure, string sStation, string sUser, string[] Divisions, string[] Descriptions, ref XmlDocument docMessage)
        {
            // Both arrays go in declared order before the message document.
            object[] r = Invoke("AddDivisions1", new object[] { nSecure, sStation, sUser, Divisions, Descriptions, docMessage });
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "AddStationsToDivision1", RequestNamespace = N, ResponseNamespace = N)]
        public void AddStationsToDivision1(int nSecure, string sStation, string sUser, string sDivision, string[] Stations, ref XmlDocument docMessage)
        {
            // Only the message document comes back.
            object[] r = Invoke("AddStationsToDivision1", new object[] { nSecure, sStation, sUser, sDivision, Stations, docMessage });
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "GetDivisionStationList1", RequestNamespace = N, ResponseNamespace = N)]
        public void GetDivisionStationList1(int nSecure, string sStation, string sUser, out string[] Divisions, out string[] Stations, out string[] Aliases, ref XmlDocument docMessage)
        {
            object[] r = Invoke("GetDivisionStationList1", new object[] { nSecure, sStation, sUser, docMessage });
            // Three out arrays at positions 0 to 2, then the message document at 3.
            Divisions = (string[])r[0];
            Stations = (string[])r[1];
            Aliases = (string[])r[2];
            docMessage = (XmlDocument)r[3];
        }

        [SoapDocumentMethod(N + "RemoveDivisions1", RequestNamespace = N, ResponseNamespace = N)]
        public void RemoveDivisions1(int nSecure, string sStation, string sUser, string[] Divisions, ref XmlDocument docMessage)
        {
            // Only the message document comes back.
            object[] r = Invoke("RemoveDivisions1", new object[] { nSecure, sStation, sUser, Divisions, docMessage });
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "ChangeDivisions1", RequestNamespace = N, ResponseNamespace = N)]
        public void ChangeDivisions1(int nSecure, string sStation, string sUser, string sDivisionOld, string sDivisionNew, string sDescription, ref XmlDocument docMessage)
        {
            // Only the message document comes back.
            object[] r = Invoke("ChangeDivisions1", new object[] { nSecure, sStation, sUser, sDivisionOld, sDivisionNew, sDescription, docMessage });
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "RemoveStationsFromDivision1", RequestNamespace = N, ResponseNamespace = N)]
        public void RemoveStationsFromDivision1(int nSecure, string sStation, string sUser, string sDivision, string[] Stations, ref XmlDocument docMessage)
        {
            // Only the message document comes back.
            object[] r = Invoke("RemoveStationsFromDivision1", new object[] { nSecure, sStation, sUser, sDivision, Stations, docMessage });
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "SupportDivisionStation1", RequestNamespace = N, ResponseNamespace = N)]
        public bool SupportDivisionStation1(int nCryptoMethod, string sStation, string sUser, ref XmlDocument docMessage)
        {
            object[] r = Invoke("SupportDivisionStation1", new object[] { nCryptoMethod, sStation, sUser, docMessage });
            // A return value takes reply position 0, which pushes the ref message document to
            // position 1.
            docMessage = (XmlDocument)r[1];
            return (bool)r[0];
        }

        [SoapDocumentMethod(N + "GetAliasesList1", RequestNamespace = N, ResponseNamespace = N)]
        public void GetAliasesList1(int nSecure, string sStation, string sUser, out string[] Stations, out string[] Aliaes, ref XmlDocument docMessage)
        {
            object[] r = Invoke("GetAliasesList1", new object[] { nSecure, sStation, sUser, docMessage });
            // The second array is read from position 1 into the out parameter named Aliaes.
            Stations = (string[])r[0];
            Aliaes = (string[])r[1];
            docMessage = (XmlDocument)r[2];
        }

        [SoapDocumentMethod(N + "GetGVariable1", RequestNamespace = N, ResponseNamespace = N)]
        public void GetGVariable1(int nSecure, string sStation, string sUser, string sName, ref string sValue, ref XmlDocument docMessage)
        {
            object[] r = Invoke("GetGVariable1", new object[] { nSecure, sStation, sUser, sName, sValue, docMessage });
            // sValue is ref, so it is sent and comes back at position 0.
            sValue = (string)r[0];
            docMessage = (XmlDocument)r[1];
        }

        [SoapDocumentMethod(N + "SetGVariable1", RequestNamespace = N, ResponseNamespace = N)]
        public void SetGVariable1(int nSecure, string sStation, string sUser, string sName, string sValue, ref XmlDocument docMessage)
        {
            object[] r = Invoke("SetGVariable1", new object[] { nSecure, sStation, sUser, sName, sValue, docMessage });
            // Only the message document comes back.
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "DeleteGVariable1", RequestNamespace = N, ResponseNamespace = N)]
        public void DeleteGVariable1(int nSecure, string sStation, string sUser, string[] Names, ref XmlDocument docMessage)
        {
            object[] r = Invoke("DeleteGVariable1", new object[] { nSecure, sStation, sUser, Names, docMessage });
            // Only the message document comes back.
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "ResetGVariable1", RequestNamespace = N, ResponseNamespace = N)]
        public void ResetGVariable1(int nSecure, string sStation, string sUser, string[] Names, ref XmlDocument docMessage)
        {
            object[] r = Invoke("ResetGVariable1", new object[] { nSecure, sStation, sUser, Names, docMessage });
            // Only the message document comes back.
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "GetGVariableList1", RequestNamespace = N, ResponseNamespace = N)]
        public void GetGVariableList1(int nSecure, string sStation, string sUser, ref int nCount, out string[] Names, out string[] Values, ref XmlDocument docMessage)
        {
            object[] r = Invoke("GetGVariableList1", new object[] { nSecure, sStation, sUser, nCount, docMessage });
            // Same positions as GetCVariableList1, with string values instead of uint.
            nCount = (int)r[0];
            Names = (string[])r[1];
            Values = (string[])r[2];
            docMessage = (XmlDocument)r[3];
        }

        [SoapDocumentMethod(N + "SetLicense1", RequestNamespace = N, ResponseNamespace = N)]
        public void SetLicense1(int nSecure, string sStation, string sUser, string[] sLicenseKeys, out string[] Result, ref XmlDocument docMessage)
        {
            object[] r = Invoke("SetLicense1", new object[] { nSecure, sStation, sUser, sLicenseKeys, docMessage });
            // Result at position 0, message document at 1.
            Result = (string[])r[0];
            docMessage = (XmlDocument)r[1];
        }

        [SoapDocumentMethod(N + "GetEmuInformation1", RequestNamespace = N, ResponseNamespace = N)]
        public void GetEmuInformation1(int nSecure, string sStation, string sUser, out string[] Result, ref XmlDocument docMessage)
        {
            object[] r = Invoke("GetEmuInformation1", new object[] { nSecure, sStation, sUser, docMessage });
            // Result at position 0, message document at 1.
            Result = (string[])r[0];
            docMessage = (XmlDocument)r[1];
        }

        [SoapDocumentMethod(N + "GetLicenseOverView1", RequestNamespace = N, ResponseNamespace = N)]
        public void GetLicenseOverView1(int nSecure, string sStation, string sUser, out string[] Result, ref XmlDocument docMessage)
        {
            object[] r = Invoke("GetLicenseOverView1", new object[] { nSecure, sStation, sUser, docMessage });
            // Result at position 0, message document at 1.
            Result = (string[])r[0];
            docMessage = (XmlDocument)r[1];
        }

        [SoapDocumentMethod(N + "ClaimLicense1", RequestNamespace = N, ResponseNamespace = N)]
        public void ClaimLicense1(int nSecure, string sStation, string sUser, string[] Manufacturer, string[] Module, string[] Version, string[] Type, string[] SubType, out Guid[] guid, out string[] keys, ref XmlDocument docMessage)
        {
            object[] r = Invoke("ClaimLicense1", new object[] { nSecure, sStation, sUser, Manufacturer, Module, Version, Type, SubType, docMessage });
            // The guids are unboxed as a Guid array, matching the out parameter's type.
            guid = (Guid[])r[0];
            keys = (string[])r[1];
            docMessage = (XmlDocument)r[2];
        }

        [SoapDocumentMethod(N + "ReleaseLicense1", RequestNamespace = N, ResponseNamespace = N)]
        public void ReleaseLicense1(int nSecure, string sStation, string sUser, Guid[] guids, ref XmlDocument docMessage)
        {
            object[] r = Invoke("ReleaseLicense1", new object[] { nSecure, sStation, sUser, guids, docMessage });
            // Only the message document comes back.
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "FeedBackLicense1", RequestNamespace = N, ResponseNamespace = N)]
        public void FeedBackLicense1(int nSecure, string sStation, string sUser, Guid[] guids, ref XmlDocument docMessage)
        {
            object[] r = Invoke("FeedBackLicense1", new object[] { nSecure, sStation, sUser, guids, docMessage });
            // Only the message document comes back.
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "SendALiveNotification1", RequestNamespace = N, ResponseNamespace = N)]
        public void SendALiveNotification1(int nSecure, string sStation, string sUser, string sModule, DateTime dtClient, string sMessage, ref uint uiAction, ref XmlDocument docMessage)
        {
            // uiAction is ref, so it is sent and comes back at position 0.
            object[] r = Invoke("SendALiveNotification1", new object[] { nSecure, sStation, sUser, sModule, dtClient, sMessage, uiAction, docMessage });
            uiAction = (uint)r[0];
            docMessage = (XmlDocument)r[1];
        }

        [SoapDocumentMethod(N + "GetInvolvedStations1", RequestNamespace = N, ResponseNamespace = N)]
        public string[] GetInvolvedStations1(int nSecure, string sStation, string sUser, string sExtPName, ref XmlDocument docMessage)
        {
            object[] r = Invoke("GetInvolvedStations1", new object[] { nSecure, sStation, sUser, sExtPName, docMessage });
            // The return value is at position 0, so the message document is read from position 1.
            docMessage = (XmlDocument)r[1];
            return (string[])r[0];
        }

        [SoapDocumentMethod(N + "GetSubProfileDS1", RequestNamespace = N, ResponseNamespace = N)]
        public DpuServiceProxy.DS_Profile GetSubProfileDS1(int nSecure, string sStation, string sUser, string sSubProfileName, string sSubProfileType, int nSubProfileVersion, ref XmlDocument docMessage)
        {
            object[] r = Invoke("GetSubProfileDS1", new object[] { nSecure, sStation, sUser, sSubProfileName, sSubProfileType, nSubProfileVersion, docMessage });
            // As in GetInvolvedStations1, the return value holds position 0 and the message
            // document position 1.
            docMessage = (XmlDocument)r[1];
            return (DpuServiceProxy.DS_Profile)r[0];
        }

        [SoapDocumentMethod(N + "GetProfileNames1", RequestNamespace = N, ResponseNamespace = N)]
        public void GetProfileNames1(int nSecure, string sStation, string sUser, string sSubProfileName, string sSubProfileType, int nSubProfileVersion, bool fDecorate, out string[] StrProfileNames, ref XmlDocument docMessage)
        {
            object[] r = Invoke("GetProfileNames1", new object[] { nSecure, sStation, sUser, sSubProfileName, sSubProfileType, nSubProfileVersion, fDecorate, docMessage });
            // Names at position 0, message document at 1.
            StrProfileNames = (string[])r[0];
            docMessage = (XmlDocument)r[1];
        }

        [SoapDocumentMethod(N + "GetSubProfileNames1", RequestNamespace = N, ResponseNamespace = N)]
        public void GetSubProfileNames1(int nSecure, string sStation, string sUser, string sProfileName, int nProfileVersion, bool fDecorate, out string[] StrNames, ref XmlDocument docMessage)
        {
            object[] r = Invoke("GetSubProfileNames1", new object[] { nSecure, sStation, sUser, sProfileName, nProfileVersion, fDecorate, docMessage });
            // Names at position 0, message document at 1.
            StrNames = (string[])r[0];
            docMessage = (XmlDocument)r[1];
        }

        [SoapDocumentMethod(N + "AddProfile1", RequestNamespace = N, ResponseNamespace = N)]
        public void AddProfile1(int nSecure, string sStation, string sUser, string sPName, int nPVersion, DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo, ref XmlDocument docMessage)
        {
            object[] r = Invoke("AddProfile1", new object[] { nSecure, sStation, sUser, sPName, nPVersion, dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo, docMessage });
            // Ten request values in declared order; only the message document comes back.
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "ChangeProfileAdjustInfo1", RequestNamespace = N, ResponseNamespace = N)]
        public void ChangeProfileAdjustInfo1(int nSecure, string sStation, string sUser, string sPName, int nPVersion, uint uiAdjustInfo, ref XmlDocument docMessage)
        {
            object[] r = Invoke("ChangeProfileAdjustInfo1", new object[] { nSecure, sStation, sUser, sPName, nPVersion, uiAdjustInfo, docMessage });
            // Only the message document comes back.
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "ChangeProfile1", RequestNamespace = N, ResponseNamespace = N)]
        public void ChangeProfile1(int nSecure, string sStation, string sUser, string sPName, int nPVersion, DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo, ref XmlDocument docMessage)
        {
            object[] r = Invoke("ChangeProfile1", new object[] { nSecure, sStation, sUser, sPName, nPVersion, dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo, docMessage });
            // Only the message document comes back.
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "GetProfile1", RequestNamespace = N, ResponseNamespace = N)]
        public void GetProfile1(int nSecure, string sStation, string sUser, string sPName, int nPVersion, ref string sConfiguration, ref uint uiAdjustInfo, ref string sMetaInfo, ref DateTime dtLastChange, ref XmlDocument docMessage)
        {
            object[] r = Invoke("GetProfile1", new object[] { nSecure, sStation, sUser, sPName, nPVersion, sConfiguration, uiAdjustInfo, sMetaInfo, dtLastChange, docMessage });
            // The four ref values come back at positions 0 to 3 in their declared order, followed
            // by the message document at 4.
            sConfiguration = (string)r[0];
            uiAdjustInfo = (uint)r[1];
            sMetaInfo = (string)r[2];
            dtLastChange = (DateTime)r[3];
            docMessage = (XmlDocument)r[4];
        }

        [SoapDocumentMethod(N + "DeleteProfile1", RequestNamespace = N, ResponseNamespace = N)]
        public void DeleteProfile1(int nSecure, string sStation, string sUser, string sPName, int nPVersion, ref XmlDocument docMessage)
        {
            object[] r = Invoke("DeleteProfile1", new object[] { nSecure, sStation, sUser, sPName, nPVersion, docMessage });
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "PublishRights1", RequestNamespace = N, ResponseNamespace = N)]
        public void PublishRights1(int nSecure, string sStation, string sUser, XmlNode nodeRights, XmlNode nodeControl, ref XmlDocument docMessage)
        {
            object[] r = Invoke("PublishRights1", new object[] { nSecure, sStation, sUser, nodeRights, nodeControl, docMessage });
            // Only the message document comes back.
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "GetRights1", RequestNamespace = N, ResponseNamespace = N)]
        public void GetRights1(int nSecure, string sStation, string sUser, string sModule, string sGroup, string sRightsID, string sLanguage, ref XmlNode nodeRights, ref XmlDocument docMessage)
        {
            object[] r = Invoke("GetRights1", new object[] { nSecure, sStation, sUser, sModule, sGroup, sRightsID, sLanguage, nodeRights, docMessage });
            // nodeRights is ref, so the node is sent and the reply's node replaces it at position
            // 0.
            nodeRights = (XmlNode)r[0];
            docMessage = (XmlDocument)r[1];
        }

        [SoapDocumentMethod(N + "RemoveRights1", RequestNamespace = N, ResponseNamespace = N)]
        public void RemoveRights1(int nSecure, string sStation, string sUser, ref XmlNode nodeRemoves, ref XmlDocument docMessage)
        {
            object[] r = Invoke("RemoveRights1", new object[] { nSecure, sStation, sUser, nodeRemoves, docMessage });
            // nodeRemoves is ref, so it is sent and replaced by position 0.
            nodeRemoves = (XmlNode)r[0];
            docMessage = (XmlDocument)r[1];
        }

        [SoapDocumentMethod(N + "SqlExecute", RequestNamespace = N, ResponseNamespace = N)]
        public void SqlExecute(string sStation, string sUser, ref XmlDocument doc)
        {
            // Has no crypto level argument, so the request starts with the station; doc is both
            // the request content and, at position 0, the reply.
            object[] r = Invoke("SqlExecute", new object[] { sStation, sUser, doc });
            doc = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "AddSubProfile1", RequestNamespace = N, ResponseNamespace = N)]
        public void AddSubProfile1(int nSecure, string sStation, string sUser, string sPName, int nPVersion, string sSName, string sSType, int nSVersion, DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo, ref XmlDocument docMessage)
        {
            object[] r = Invoke("AddSubProfile1", new object[] { nSecure, sStation, sUser, sPName, nPVersion, sSName, sSType, nSVersion, dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo, docMessage });
            // Twelve request values in declared order; only the message document comes back.
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "ChangeSubProfileAdjustInfo1", RequestNamespace = N, ResponseNamespace = N)]
        public void ChangeSubProfileAdjustInfo1(int nSecure, string sStation, string sUser, string sSName, string sSType, int nSVersion, DateTime dtLastChange, uint uiAdjustInfo, ref XmlDocument docMessage)
        {
            object[] r = Invoke("ChangeSubProfileAdjustInfo1", new object[] { nSecure, sStation, sUser, sSName, sSType, nSVersion, dtLastChange, uiAdjustInfo, docMessage });
            // Only the message document comes back.
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "DeleteSubProfile1", RequestNamespace = N, ResponseNamespace = N)]
        public void DeleteSubProfile1(int nCryptoMethod, string sStation, string sUser, string sSName, string sSType, int nSVersion, ref XmlDocument docMessage)
        {
            // Only the message document comes back.
            object[] r = Invoke("DeleteSubProfile1", new object[] { nCryptoMethod, sStation, sUser, sSName, sSType, nSVersion, docMessage });
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "GetSubProfile1", RequestNamespace = N, ResponseNamespace = N)]
        public void GetSubProfile1(int nSecure, string sStation, string sUser, string sSName, string sSType, int nSVersion, ref string sConfiguration, ref uint uiAdjustInfo, ref string sMetaInfo, ref DateTime dtLastChange, ref XmlDocument docMessage)
        {
            // Four ref values come back at positions 0 to 3, then the message document at 4.
            object[] r = Invoke("GetSubProfile1", new object[] { nSecure, sStation, sUser, sSName, sSType, nSVersion, sConfiguration, uiAdjustInfo, sMetaInfo, dtLastChange, docMessage });
            sConfiguration = (string)r[0];
            uiAdjustInfo = (uint)r[1];
            sMetaInfo = (string)r[2];
            dtLastChange = (DateTime)r[3];
            docMessage = (XmlDocument)r[4];
        }

        [SoapDocumentMethod(N + "ChangeSubProfile1", RequestNamespace = N, ResponseNamespace = N)]
        public void ChangeSubProfile1(int nSecure, string sStation, string sUser, string sSName, string sSType, int nSVersion, DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo, ref XmlDocument docMessage)
        {
            object[] r = Invoke("ChangeSubProfile1", new object[] { nSecure, sStation, sUser, sSName, sSType, nSVersion, dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo, docMessage });
            // Only the message document comes back.
            docMessage = (XmlDocument)r[0];
        }

        [SoapDocumentMethod(N + "ServerStatus1", RequestNamespace = N, ResponseNamespace = N)]
        public void ServerStatus1(int nMethod, string sStation, string sUser, out string[] Values, ref XmlDocument docMessage)
        {
            // The first slot is the crypto level even under the name nMethod; Values comes back at
            // position 0 and the message document at 1.
            object[] r = Invoke("ServerStatus1", new object[] { nMethod, sStation, sUser, docMessage });
            Values = (string[])r[0];
            docMessage = (XmlDocument)r[1];
        }
    }
}

namespace DpuProxyLayer.DpuServiceProxy
{
    // The service's profile DataSet as the old client receives it.
    public class DS_Profile : DpuProxyLayerWCF.DpuWCFServiceProxy.DS_Profile
    {
    }
}
