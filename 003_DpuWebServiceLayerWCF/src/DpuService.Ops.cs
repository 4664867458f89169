using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.Xml;

using RentaRo.Crypto;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;
using RentaRo.HelpClasses;

using DBLayer.DataManager;

namespace DpuWebServiceLayerWCF
{
    // The operations of the WCF contract that run on the core's X1 web methods: the message
    // document travels as its XML text, Guids as strings, XmlNodes as object[] of XML text.
    public partial class DpuService
    {
        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void RemoveGroupProfiles(int nSecure, string sStation, string sUser, string[] Profiles, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => RemoveGroupProfiles1(nSecure, sStation, sUser, Profiles, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetProfileGroup(int nSecure, string sStation, string sUser, out string[] Profiles, out string[] Groups, out uint[] UIAdjustInfo, ref string sMessage)
        {
            // The null starts are required for definite assignment: the compiler cannot tell that
            // the lambda sets these outputs before the copies below, so without them those
            // assignments would not compile.
            string[] vProfiles = null;
            string[] vGroups = null;
            uint[] vUIAdjustInfo = null;
            XmlDocument doc = ToDoc(sMessage);
            // Profiles, Groups and UIAdjustInfo come back as three separate arrays;
            // SetProfileGroup takes the same three in the same shape.
            Wcf(() => GetProfileGroup1(nSecure, sStation, sUser, out vProfiles, out vGroups, out vUIAdjustInfo, ref doc));
            Profiles = vProfiles;
            Groups = vGroups;
            UIAdjustInfo = vUIAdjustInfo;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void SetProfileGroup(int nSecure, string sStation, string sUser, string[] Profiles, string[] Groups, uint[] UIAdjustInfo, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => SetProfileGroup1(nSecure, sStation, sUser, Profiles, Groups, UIAdjustInfo, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetStationProfiles(int nSecure, string sStation, string sUser, out string[] Profiles, ref string sMessage)
        {
            string[] vProfiles = null;
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => GetStationProfiles1(nSecure, sStation, sUser, out vProfiles, ref doc));
            Profiles = vProfiles;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void CollectKnownStations(int nSecure, string sStation, string sUser, out string[] StrStations, ref string sMessage)
        {
            string[] vStrStations = null;
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => CollectKnownStations1(nSecure, sStation, sUser, out vStrStations, ref doc));
            StrStations = vStrStations;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void UploadStreamBegin(string sStation, string sUser, ref object[] nodeContainer, out string guid)
        {
            // The one-element container is unwrapped to an XmlNode that the core may replace
            // through ref, and the reply goes back as a new one-element array holding
            // FromDoc(node); g starts as Guid.Empty because the compiler cannot see the lambda set
            // it.
            XmlNode node = ToNode(nodeContainer);
            Guid g = Guid.Empty;
            Wcf(() => base.UploadStreamBegin(sStation, sUser, ref node, out g));
            nodeContainer = new object[] { FromDoc(node) };
            // The Guid travels in its default string form, 32 hex digits grouped 8-4-4-4-12, which
            // UploadStream and UploadStreamEnd parse back with new Guid.
            guid = g.ToString();
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void UploadStreamEnd(string sStation, string sUser, string guid, int nTransactionCommand)
        {
            // The string is parsed inside the lambda, so a null or malformed Guid raises its
            // exception within Wcf rather than before it.
            Wcf(() => base.UploadStreamEnd(sStation, sUser, new Guid(guid), nTransactionCommand));
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void UploadStream(string sStation, string sUser, string guid, object[] nodeContainer)
        {
            // ToNode also runs inside the lambda, so a container that cannot be unwrapped fails
            // within Wcf as well.
            Wcf(() => base.UploadStream(sStation, sUser, new Guid(guid), ToNode(nodeContainer)));
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void AddSubProfile(int nSecure, string sStation, string sUser, string sPName, int nPVersion, string sSName, string sSType, int nSVersion, DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            // sPName and nPVersion name the profile for the sub-profile; MirrorSubProfileInt calls
            // the same AddSubProfile1 with an empty name and version 0 when a sub-profile is
            // mirrored on its own.
            Wcf(() => AddSubProfile1(nSecure, sStation, sUser, sPName, nPVersion, sSName, sSType, nSVersion, dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void ChangeSubProfileAdjustInfo(int nSecure, string sStation, string sUser, string sSName, string sSType, int nSVersion, DateTime dtLastChange, uint uiAdjustInfo, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            // Takes the sub-profile's name, type and version plus a new uiAdjustInfo and
            // dtLastChange, but no configuration or meta text, unlike ChangeSubProfile.
            Wcf(() => ChangeSubProfileAdjustInfo1(nSecure, sStation, sUser, sSName, sSType, nSVersion, dtLastChange, uiAdjustInfo, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetSubProfile(int nSecure, string sStation, string sUser, string sSName, string sSType, int nSVersion, ref string sConfiguration, ref uint uiAdjustInfo, ref string sMetaInfo, ref DateTime dtLastChange, ref string sMessage)
        {
            // All four ref values are copied in, so the core sees what the caller sent, and they
            // are copied back only after Wcf returns; sConfiguration, for example, reaches the
            // core as sent and returns as the core left it.
            string vSConfiguration = sConfiguration;
            uint vUiAdjustInfo = uiAdjustInfo;
            string vSMetaInfo = sMetaInfo;
            DateTime vDtLastChange = dtLastChange;
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => GetSubProfile1(nSecure, sStation, sUser, sSName, sSType, nSVersion, ref vSConfiguration, ref vUiAdjustInfo, ref vSMetaInfo, ref vDtLastChange, ref doc));
            sConfiguration = vSConfiguration;
            uiAdjustInfo = vUiAdjustInfo;
            sMetaInfo = vSMetaInfo;
            dtLastChange = vDtLastChange;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void ChangeSubProfile(int nSecure, string sStation, string sUser, string sSName, string sSType, int nSVersion, DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            // Carries the full content, with configuration and meta info alongside the adjust
            // info; these are the same fields AddSubProfile sends, minus the profile name and
            // version.
            Wcf(() => ChangeSubProfile1(nSecure, sStation, sUser, sSName, sSType, nSVersion, dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void DeleteSubProfile(int nCryptoMethod, string sStation, string sUser, string sSName, string sSType, int nSVersion, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => DeleteSubProfile1(nCryptoMethod, sStation, sUser, sSName, sSType, nSVersion, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void DeleteGVariable(int nSecure, string sStation, string sUser, string[] Names, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => DeleteGVariable1(nSecure, sStation, sUser, Names, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void ResetGVariable(int nSecure, string sStation, string sUser, string[] Names, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => ResetGVariable1(nSecure, sStation, sUser, Names, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetGVariableList(int nSecure, string sStation, string sUser, ref int nCount, out string[] Names, out string[] Values, ref string sMessage)
        {
            // nCount goes in and comes back, so the core can both read it and report a changed
            // count; Names and Values are output only and start as null.
            int vNCount = nCount;
            string[] vNames = null;
            string[] vValues = null;
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => GetGVariableList1(nSecure, sStation, sUser, ref vNCount, out vNames, out vValues, ref doc));
            nCount = vNCount;
            Names = vNames;
            Values = vValues;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void SetLicense(int nSecure, string sStation, string sUser, string[] sLicenseKeys, out string[] Result, ref string sMessage)
        {
            string[] vResult = null;
            XmlDocument doc = ToDoc(sMessage);
            // The keys go in as one array and Result comes out as another, null until the core
            // assigns it.
            Wcf(() => SetLicense1(nSecure, sStation, sUser, sLicenseKeys, out vResult, ref doc));
            Result = vResult;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetEmuInformation(int nSecure, string sStation, string sUser, out string[] Result, ref string sMessage)
        {
            string[] vResult = null;
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => GetEmuInformation1(nSecure, sStation, sUser, out vResult, ref doc));
            Result = vResult;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetLicenseOverView(int nSecure, string sStation, string sUser, out string[] Result, ref string sMessage)
        {
            string[] vResult = null;
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => GetLicenseOverView1(nSecure, sStation, sUser, out vResult, ref doc));
            Result = vResult;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void ClaimLicense(int nSecure, string sStation, string sUser, string[] Manufacturer, string[] Module, string[] Version, string[] Type, string[] SubType, out string[] guid, out string[] keys, ref string sMessage)
        {
            // The core returns Guids; they go out as strings, one per entry in the same order, and
            // a null array stays null instead of becoming empty.
            Guid[] g = null;
            string[] vKeys = null;
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => ClaimLicense1(nSecure, sStation, sUser, Manufacturer, Module, Version, Type, SubType, out g, out vKeys, ref doc));
            guid = g == null ? null : Array.ConvertAll(g, x => x.ToString());
            keys = vKeys;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void ReleaseLicense(int nSecure, string sStation, string sUser, string[] guids, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            // Each string is parsed with new Guid while the arguments are built, so one malformed
            // entry throws FormatException inside Wcf before the core receives any of the list; a
            // null array is passed on as null.
            Wcf(() => ReleaseLicense1(nSecure, sStation, sUser, guids == null ? null : Array.ConvertAll(guids, x => new Guid(x)), ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void FeedBackLicense(int nSecure, string sStation, string sUser, string[] guids, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            // Same conversion as in ReleaseLicense: strings become Guids before the core runs, and
            // null stays null.
            Wcf(() => FeedBackLicense1(nSecure, sStation, sUser, guids == null ? null : Array.ConvertAll(guids, x => new Guid(x)), ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public DS_Profile GetProfileDS(int nSecure, string sStation, string sUser, string sProfileName, int nProfileVersion, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            // result is assigned inside the lambda and starts at null for definite assignment; the
            // data set goes back as the return value, while the message document travels through
            // sMessage.
            DS_Profile result = null;
            Wcf(() => result = GetProfileDS1(nSecure, sStation, sUser, sProfileName, nProfileVersion, ref doc));
            sMessage = FromDoc(doc);
            return result;
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public DS_Profile GetSubProfileDS(int nSecure, string sStation, string sUser, string sSubProfileName, string sSubProfileType, int nSubProfileVersion, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            DS_Profile result = null;
            // Returns the same DS_Profile type as GetProfileDS, addressed by sub-profile name,
            // type and version instead of by profile name and version.
            Wcf(() => result = GetSubProfileDS1(nSecure, sStation, sUser, sSubProfileName, sSubProfileType, nSubProfileVersion, ref doc));
            sMessage = FromDoc(doc);
            return result;
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void UpdateData(int nSecure, string sStation, string sUser, DS_Profile ds, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            // ds is passed by value, so only the message comes back; the caller never receives a
            // changed data set.
            Wcf(() => UpdateData1(nSecure, sStation, sUser, ds, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetProfileNames(int nSecure, string sStation, string sUser, string sSubProfileName, string sSubProfileType, int nSubProfileVersion, bool fDecorate, out string[] StrProfileNames, ref string sMessage)
        {
            // Unlike its neighbours, this calls GetProfileNamesInt directly rather than through
            // Wcf, passing a function-name string, nSecure cast to Cryptography.Method, and
            // fDecorate mapped to DateTime_AsString when true or None when false.
            GetProfileNamesInt(GetType().Name + ".GetProfileNames1()", (Cryptography.Method)nSecure, sStation, sUser, sSubProfileName, sSubProfileType,
                nSubProfileVersion, fDecorate ? DecorationType.DateTime_AsString : DecorationType.None, out StrProfileNames);
            sMessage = GetMessageForClient(sMessage);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetGroupStations(int nSecure, string sStation, string sUser, string[] Groups, out string[] Stations, ref string sMessage)
        {
            string[] vStations = null;
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => GetGroupStations1(nSecure, sStation, sUser, Groups, out vStations, ref doc));
            Stations = vStations;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetGroupProfiles(int nSecure, string sStation, string sUser, string sGroup, out string[] Profiles, ref string sMessage)
        {
            string[] vProfiles = null;
            XmlDocument doc = ToDoc(sMessage);
            // Single-group form: one group name in and its profiles out, whereas GetGroupStations
            // takes an array of groups.
            Wcf(() => GetGroupProfiles1(nSecure, sStation, sUser, sGroup, out vProfiles, ref doc));
            Profiles = vProfiles;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void SetGroupsProfiles(int nSecure, string sStation, string sUser, string[] Groups, string[] Profiles, bool fRemoveAllFirst, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            // fRemoveAllFirst is passed on unchanged; SetGroupProfiles below is the same call for
            // a single group.
            Wcf(() => SetGroupsProfiles1(nSecure, sStation, sUser, Groups, Profiles, fRemoveAllFirst, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void SetGroupProfiles(int nSecure, string sStation, string sUser, string sGroup, string[] Profiles, bool fRemoveAllFirst, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => SetGroupProfiles1(nSecure, sStation, sUser, sGroup, Profiles, fRemoveAllFirst, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public new bool GetSecureTransmissionState()
        {
            // new hides the base method with the same signature so the contract attributes can sit
            // on this one; base. calls the hidden method, not back into this one, and no Wcf
            // wrapper or message document is involved.
            return base.GetSecureTransmissionState();
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public new int GetSecureTransmissionMethod()
        {
            return base.GetSecureTransmissionMethod();
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public new bool GetSecureRepositoryState()
        {
            // Like the two above, returns the core's value directly, with no Wcf wrapper and no
            // message document.
            return base.GetSecureRepositoryState();
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public string TestConnection(int nMethod, string sStation, string sUser, ref string sVersion, ref string sMessage)
        {
            string vSVersion = sVersion;
            XmlDocument doc = ToDoc(sMessage);
            string result = null;
            // sVersion is copied in and back like the message, and the string result is returned
            // only after both outputs are written.
            Wcf(() => result = TestConnection1(nMethod, sStation, sUser, ref vSVersion, ref doc));
            sVersion = vSVersion;
            sMessage = FromDoc(doc);
            return result;
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public new void Ping(string sStation, string sUser)
        {
            // base. is required here: without it the call binds to this hiding method and
            // recurses.
            Wcf(() => base.Ping(sStation, sUser));
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void Ping1(string sStation, string sUser, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            // Unlike Ping, this variant exchanges a message document.
            Wcf(() => base.Ping1(sStation, sUser, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void ServerStatus(int nMethod, string sStation, string sUser, out string[] Values, ref string sMessage)
        {
            string[] vValues = null;
            XmlDocument doc = ToDoc(sMessage);
            // Values starts null and is set from the core's out argument; nMethod is passed
            // unchanged as the core's first argument.
            Wcf(() => ServerStatus1(nMethod, sStation, sUser, out vValues, ref doc));
            Values = vValues;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetLogContent(int nCryptoMethod, string sStation, string sUser, int nValueCount, out string[] Values, out bool fEnabled, ref string sMessage)
        {
            string[] vValues = null;
            bool vFEnabled = false;
            XmlDocument doc = ToDoc(sMessage);
            // nValueCount is input only; the log lines and the enabled flag come back as separate
            // outputs, and vFEnabled starts false for definite assignment.
            Wcf(() => GetLogContent1(nCryptoMethod, sStation, sUser, nValueCount, out vValues, out vFEnabled, ref doc));
            Values = vValues;
            fEnabled = vFEnabled;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void ClearLogContent(int nSecure, string sStation, string sUser, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => ClearLogContent1(nSecure, sStation, sUser, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void EnableLogging(int nSecure, string sStation, string sUser, ref bool fEnable, ref string sMessage)
        {
            // fEnable is in and out: the core receives the requested state and can write a
            // different value back, which the caller then sees in fEnable.
            bool vFEnable = fEnable;
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => EnableLogging1(nSecure, sStation, sUser, ref vFEnable, ref doc));
            fEnable = vFEnable;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void SendALiveNotification(int nSecure, string sStation, string sUser, string sModule, DateTime dtClient, string sMessage, ref uint uiAction, ref string sMessageReturn)
        {
            // Here sMessage is a plain input string passed straight to the core, and the message
            // document travels in sMessageReturn; uiAction goes in and comes back through its
            // local copy.
            uint vUiAction = uiAction;
            XmlDocument doc = ToDoc(sMessageReturn);
            Wcf(() => SendALiveNotification1(nSecure, sStation, sUser, sModule, dtClient, sMessage, ref vUiAction, ref doc));
            uiAction = vUiAction;
            sMessageReturn = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public string[] GetInvolvedStations(int nSecure, string sStation, string sUser, string sExtPName, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            string[] result = null;
            // Returns the station array directly rather than through an out parameter; sExtPName
            // is passed on unchanged.
            Wcf(() => result = GetInvolvedStations1(nSecure, sStation, sUser, sExtPName, ref doc));
            sMessage = FromDoc(doc);
            return result;
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void SetAliveReturnState(int nSecure, string sStation, string sUser, string[] Stations, int nBit, bool fState, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => SetAliveReturnState1(nSecure, sStation, sUser, Stations, nBit, fState, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetMessage(int nSecure, string sStation, string sUser, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            // sMessage is both request and reply: the core receives the parsed document by ref,
            // and the document it leaves there is returned.
            Wcf(() => GetMessage1(nSecure, sStation, sUser, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void PostMessage(int nSecure, string sStation, string sUser, string sMessage)
        {
            // A one-way message: the text is parsed inside the lambda and passed by value, so
            // nothing is written back to the caller.
            Wcf(() => PostMessage1(nSecure, sStation, sUser, ToDoc(sMessage)));
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetCVariablePacket(int nSecure, string sStation, string sUser, string sName, uint uiPacketSize, ref uint uiValueRangeStart, ref uint uiValueRangeStop, ref string sMessage)
        {
            // Both range bounds are copied in and back, so the core receives the caller's range
            // and returns the values it leaves in them; uiPacketSize is input only.
            uint vUiValueRangeStart = uiValueRangeStart;
            uint vUiValueRangeStop = uiValueRangeStop;
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => GetCVariablePacket1(nSecure, sStation, sUser, sName, uiPacketSize, ref vUiValueRangeStart, ref vUiValueRangeStop, ref doc));
            uiValueRangeStart = vUiValueRangeStart;
            uiValueRangeStop = vUiValueRangeStop;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void RegisterCVariable(int nSecure, string sStation, string sUser, string sName, uint uiPacketSize, uint uiInitialValue, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            // uiPacketSize and uiInitialValue are inputs only; GetCVariablePacket later takes a
            // packet size under the same name.
            Wcf(() => RegisterCVariable1(nSecure, sStation, sUser, sName, uiPacketSize, uiInitialValue, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetCVariable(int nSecure, string sStation, string sUser, string sName, ref uint uiValue, ref string sMessage)
        {
            uint vUiValue = uiValue;
            XmlDocument doc = ToDoc(sMessage);
            // uiValue goes in and comes back; the caller's value reaches the core through
            // vUiValue.
            Wcf(() => GetCVariable1(nSecure, sStation, sUser, sName, ref vUiValue, ref doc));
            uiValue = vUiValue;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void DeleteCVariable(int nSecure, string sStation, string sUser, string[] Names, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => DeleteCVariable1(nSecure, sStation, sUser, Names, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void ResetCVariable(int nSecure, string sStation, string sUser, string[] Names, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => ResetCVariable1(nSecure, sStation, sUser, Names, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetCVariableList(int nSecure, string sStation, string sUser, ref int nCount, out string[] Names, out uint[] Values, ref string sMessage)
        {
            int vNCount = nCount;
            string[] vNames = null;
            uint[] vValues = null;
            XmlDocument doc = ToDoc(sMessage);
            // Same in-and-out pattern as GetGVariableList, except that Values come back as uint.
            Wcf(() => GetCVariableList1(nSecure, sStation, sUser, ref vNCount, out vNames, out vValues, ref doc));
            nCount = vNCount;
            Names = vNames;
            Values = vValues;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetDivisionList(int nSecure, string sStation, string sUser, out string[] StrDivisions, out string[] StrDescriptions, ref string sMessage)
        {
            string[] vStrDivisions = null;
            string[] vStrDescriptions = null;
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => GetDivisionList1(nSecure, sStation, sUser, out vStrDivisions, out vStrDescriptions, ref doc));
            StrDivisions = vStrDivisions;
            StrDescriptions = vStrDescriptions;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void AddDivisions(int nSecure, string sStation, string sUser, string[] Divisions, string[] Descriptions, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            // Divisions and Descriptions are separate arrays passed on unchanged; GetDivisionList
            // returns the same two arrays.
            Wcf(() => AddDivisions1(nSecure, sStation, sUser, Divisions, Descriptions, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void AddStationsToDivision(int nSecure, string sStation, string sUser, string sDivision, string[] Stations, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => AddStationsToDivision1(nSecure, sStation, sUser, sDivision, Stations, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetDivisionStationList(int nSecure, string sStation, string sUser, out string[] Divisions, out string[] Stations, out string[] Aliases, ref string sMessage)
        {
            string[] vDivisions = null;
            string[] vStations = null;
            string[] vAliases = null;
            XmlDocument doc = ToDoc(sMessage);
            // Three arrays come out, each copied from its local only after Wcf returns.
            Wcf(() => GetDivisionStationList1(nSecure, sStation, sUser, out vDivisions, out vStations, out vAliases, ref doc));
            Divisions = vDivisions;
            Stations = vStations;
            Aliases = vAliases;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void RemoveDivisions(int nSecure, string sStation, string sUser, string[] Divisions, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => RemoveDivisions1(nSecure, sStation, sUser, Divisions, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void ChangeDivisions(int nSecure, string sStation, string sUser, string sDivisionOld, string sDivisionNew, string sDescription, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => ChangeDivisions1(nSecure, sStation, sUser, sDivisionOld, sDivisionNew, sDescription, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void RemoveStationsFromDivision(int nSecure, string sStation, string sUser, string sDivision, string[] Stations, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => RemoveStationsFromDivision1(nSecure, sStation, sUser, sDivision, Stations, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public bool SupportDivisionStation(int nCryptoMethod, string sStation, string sUser, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            bool result = false;
            Wcf(() => result = SupportDivisionStation1(nCryptoMethod, sStation, sUser, ref doc));
            sMessage = FromDoc(doc);
            return result;
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetAliasesList(int nSecure, string sStation, string sUser, out string[] Stations, out string[] Aliaes, ref string sMessage)
        {
            string[] vStations = null;
            string[] vAliaes = null;
            XmlDocument doc = ToDoc(sMessage);
            Wcf(() => GetAliasesList1(nSecure, sStation, sUser, out vStations, out vAliaes, ref doc));
            Stations = vStations;
            Aliaes = vAliaes;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void SetGVariable(int nSecure, string sStation, string sUser, string sName, string sValue, ref string sMessage)
        {
            XmlDocument doc = ToDoc(sMessage);
            // Takes one name and value per call, whereas DeleteGVariable and ResetGVariable take
            // arrays of names.
            Wcf(() => SetGVariable1(nSecure, sStation, sUser, sName, sValue, ref doc));
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetGVariable(int nSecure, string sStation, string sUser, string sName, ref string sValue, ref string sMessage)
        {
            string vSValue = sValue;
            XmlDocument doc = ToDoc(sMessage);
            // sValue is in and out, so the caller's text reaches the core before the core's value
            // replaces it.
            Wcf(() => GetGVariable1(nSecure, sStation, sUser, sName, ref vSValue, ref doc));
            sValue = vSValue;
            sMessage = FromDoc(doc);
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void MirrorProfile(string sStation, string sUser, TransProfile profile)
        {
            // _sFunction names this method for the core's Int calls; the profile is looked up by
            // name with its version turned into a string, and the Int methods run directly with
            // Cryptography.Method.NONE rather than through Wcf.
            string _sFunction = GetType().Name + ".MirrorProfile()";
            // Choosing change or add by whether the profile exists lets the same call serve both a
            // first copy and a later refresh.
            if (CheckProfileExits(new ExtProfileName(profile.sName, profile.nVersion.ToString())))
                ChangeProfileInt(_sFunction, Cryptography.Method.NONE, sStation, sUser, profile.sName, profile.nVersion, profile.dtLastChange,
                    profile.sConfiguration, profile.uiAdjustInfo, profile.sMetaInfo);
            else
                AddProfileInt(_sFunction, Cryptography.Method.NONE, sStation, sUser, profile.sName, profile.nVersion, profile.dtLastChange,
                    profile.sConfiguration, profile.uiAdjustInfo, profile.sMetaInfo);
            // A null SubProfiles array is treated as empty; each sub-profile is stored with this
            // profile's name and version.
            foreach (TransSubProfile subprofile in profile.SubProfiles ?? new TransSubProfile[0])
                MirrorSubProfileInt(sStation, sUser, profile.sName, profile.nVersion, subprofile);
            // The sub-profiles touch the profile's LASTCHANGE; the copy keeps the source's time.
            Wcf(() => ChangeProfileLastChange(profile.sName, profile.nVersion, profile.dtLastChange));
        }

        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public void MirrorSubProfile(string sStation, string sUser, TransSubProfile subprofile)
        {
            // An empty profile name and version 0 are passed, so no profile is named for the
            // sub-profile.
            MirrorSubProfileInt(sStation, sUser, string.Empty, 0, subprofile);
        }

        // AddSubProfile stores a new sub-profile or changes the existing one, and assigns it to the
        // profile when that exists.
        private void MirrorSubProfileInt(string sStation, string sUser, string sPName, int nPVersion, TransSubProfile subprofile)
        {
            // doc starts null and whatever message the core leaves in it is dropped;
            // Cryptography.Method.NONE is cast to int because AddSubProfile1 takes the method as
            // an int.
            XmlDocument doc = null;
            Wcf(() => AddSubProfile1((int)Cryptography.Method.NONE, sStation, sUser, sPName, nPVersion, subprofile.sName, subprofile.sType, subprofile.nVersion,
                subprofile.dtLastChange, subprofile.sConfiguration, subprofile.uiAdjustInfo, subprofile.sMetaInfo, ref doc));
        }

        // The first call (empty sGuid) starts DpuStat32.exe in the background and returns the report's
        // Guid in sGuid; later calls with that Guid return nothing while it runs, then its lines once.
        // sParams "p1=v1;p2=v2" reach the program as the switches "/p1=v1" "/p2=v2".
        [OperationContract]
        [FaultContract(typeof(DpuFaultContainer))]
        public string[] CreateDpuStatReport(string sStation, string sUser, ref string sGuid, string sParams)
        {
            Dictionary<string, string[]> Params;
            // The lock makes creation, lookup, the result check and removal one step against any
            // other code that locks the same dictionary, so two polls cannot both collect one
            // report.
            lock (m_StatReport)
            {
                if (string.IsNullOrEmpty(sGuid))
                {
                    // A fresh Guid both keys the report in m_StatReport and goes back through the
                    // ref parameter for later polls.
                    sGuid = Guid.NewGuid().ToString();
                    Params = new Dictionary<string, string[]>();
                    // For sParams "a=1;;b=2", the split gives a=1 and b=2 (the empty entry is
                    // dropped); each becomes a quoted "/..." switch, and the two are joined by a
                    // space. A null or empty sParams yields an empty string.
                    CreateParam(ref Params, PARAMS, string.Join(" ", Array.ConvertAll((sParams ?? string.Empty).Split(new char[] { ';' },
                        StringSplitOptions.RemoveEmptyEntries), p => "\"/" + p + "\"")));
                    // The entry is stored before the worker starts, and the worker receives the
                    // Guid as its argument.
                    m_StatReport[sGuid] = Params;
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.DoWork += DpuStatReport_DoWork;
                    worker.RunWorkerCompleted += DpuStatReport_RunWorkerCompleted;
                    worker.RunWorkerAsync(sGuid);
                    // This empty array only means the report was started, the same as the
                    // not-yet-finished reply further down; callers tell the two apart by whether
                    // they sent a Guid.
                    return new string[0];
                }
                // A Guid that was never issued, or whose result was already collected and removed,
                // ends in a fault carrying ErrorCode.INVALID_PARAMETER.
                if (!m_StatReport.TryGetValue(sGuid, out Params))
                    throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(new DpuException(_sActor, GetType().Name + ".CreateDpuStatReport()",
                        string.Format("no statistics report '{0}'", sGuid), ErrorCode.INVALID_PARAMETER)));
                // No RESULT entry yet means the report is still running, so the caller gets an
                // empty array and can poll again.
                if (!Params.ContainsKey(RESULT))
                    return new string[0];
                // The entry is removed before its lines are returned, so each report can be
                // collected once; a second poll with the same Guid reaches the fault above.
                m_StatReport.Remove(sGuid);
                return Params[RESULT];
            }
        }
    }
}
