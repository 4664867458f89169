namespace DpuProxyLayerWCF.DpuWCFServiceProxy {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DpuServiceClient : System.ServiceModel.ClientBase<DpuService>, DpuService {
        
        public DpuServiceClient() {
        }
        
        public DpuServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DpuServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DpuServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DpuServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RemoveGroupProfilesResponse DpuService.RemoveGroupProfiles(RemoveGroupProfilesRequest request) {
            return base.Channel.RemoveGroupProfiles(request);
        }
        
        public void RemoveGroupProfiles(int nSecure, string sStation, string sUser, string[] Profiles, ref string sMessage) {
            RemoveGroupProfilesRequest inValue = new RemoveGroupProfilesRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.Profiles = Profiles;
            inValue.sMessage = sMessage;
            RemoveGroupProfilesResponse retVal = ((DpuService)(this)).RemoveGroupProfiles(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<RemoveGroupProfilesResponse> RemoveGroupProfilesAsync(RemoveGroupProfilesRequest request) {
            return base.Channel.RemoveGroupProfilesAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetProfileGroupResponse DpuService.GetProfileGroup(GetProfileGroupRequest request) {
            return base.Channel.GetProfileGroup(request);
        }
        
        public string[] GetProfileGroup(int nSecure, string sStation, string sUser, ref string sMessage, out string[] Groups, out uint[] UIAdjustInfo) {
            GetProfileGroupRequest inValue = new GetProfileGroupRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sMessage = sMessage;
            GetProfileGroupResponse retVal = ((DpuService)(this)).GetProfileGroup(inValue);
            Groups = retVal.Groups;
            UIAdjustInfo = retVal.UIAdjustInfo;
            sMessage = retVal.sMessage;
            return retVal.Profiles;
        }
        
        public System.Threading.Tasks.Task<GetProfileGroupResponse> GetProfileGroupAsync(GetProfileGroupRequest request) {
            return base.Channel.GetProfileGroupAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetProfileGroupResponse DpuService.SetProfileGroup(SetProfileGroupRequest request) {
            return base.Channel.SetProfileGroup(request);
        }
        
        public void SetProfileGroup(int nSecure, string sStation, string sUser, string[] Profiles, string[] Groups, uint[] UIAdjustInfo, ref string sMessage) {
            SetProfileGroupRequest inValue = new SetProfileGroupRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.Profiles = Profiles;
            inValue.Groups = Groups;
            inValue.UIAdjustInfo = UIAdjustInfo;
            inValue.sMessage = sMessage;
            SetProfileGroupResponse retVal = ((DpuService)(this)).SetProfileGroup(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<SetProfileGroupResponse> SetProfileGroupAsync(SetProfileGroupRequest request) {
            return base.Channel.SetProfileGroupAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetStationProfilesResponse DpuService.GetStationProfiles(GetStationProfilesRequest request) {
            return base.Channel.GetStationProfiles(request);
        }
        
        public string[] GetStationProfiles(int nSecure, string sStation, string sUser, ref string sMessage) {
            GetStationProfilesRequest inValue = new GetStationProfilesRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sMessage = sMessage;
            GetStationProfilesResponse retVal = ((DpuService)(this)).GetStationProfiles(inValue);
            sMessage = retVal.sMessage;
            return retVal.Profiles;
        }
        
        public System.Threading.Tasks.Task<GetStationProfilesResponse> GetStationProfilesAsync(GetStationProfilesRequest request) {
            return base.Channel.GetStationProfilesAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CollectKnownStationsResponse DpuService.CollectKnownStations(CollectKnownStationsRequest request) {
            return base.Channel.CollectKnownStations(request);
        }
        
        public string[] CollectKnownStations(int nSecure, string sStation, string sUser, ref string sMessage) {
            CollectKnownStationsRequest inValue = new CollectKnownStationsRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sMessage = sMessage;
            CollectKnownStationsResponse retVal = ((DpuService)(this)).CollectKnownStations(inValue);
            sMessage = retVal.sMessage;
            return retVal.StrStations;
        }
        
        public System.Threading.Tasks.Task<CollectKnownStationsResponse> CollectKnownStationsAsync(CollectKnownStationsRequest request) {
            return base.Channel.CollectKnownStationsAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadStreamBeginResponse DpuService.UploadStreamBegin(UploadStreamBeginRequest request) {
            return base.Channel.UploadStreamBegin(request);
        }
        
        public string UploadStreamBegin(string sStation, string sUser, ref object[] nodeContainer) {
            UploadStreamBeginRequest inValue = new UploadStreamBeginRequest();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.nodeContainer = nodeContainer;
            UploadStreamBeginResponse retVal = ((DpuService)(this)).UploadStreamBegin(inValue);
            nodeContainer = retVal.nodeContainer;
            return retVal.guid;
        }
        
        public System.Threading.Tasks.Task<UploadStreamBeginResponse> UploadStreamBeginAsync(UploadStreamBeginRequest request) {
            return base.Channel.UploadStreamBeginAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadStreamEndResponse DpuService.UploadStreamEnd(UploadStreamEndRequest request) {
            return base.Channel.UploadStreamEnd(request);
        }
        
        public void UploadStreamEnd(string sStation, string sUser, string guid, int nTransactionCommand) {
            UploadStreamEndRequest inValue = new UploadStreamEndRequest();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.guid = guid;
            inValue.nTransactionCommand = nTransactionCommand;
            UploadStreamEndResponse retVal = ((DpuService)(this)).UploadStreamEnd(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UploadStreamEndResponse> DpuService.UploadStreamEndAsync(UploadStreamEndRequest request) {
            return base.Channel.UploadStreamEndAsync(request);
        }
        
        public System.Threading.Tasks.Task<UploadStreamEndResponse> UploadStreamEndAsync(string sStation, string sUser, string guid, int nTransactionCommand) {
            UploadStreamEndRequest inValue = new UploadStreamEndRequest();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.guid = guid;
            inValue.nTransactionCommand = nTransactionCommand;
            return ((DpuService)(this)).UploadStreamEndAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadStreamResponse DpuService.UploadStream(UploadStreamRequest request) {
            return base.Channel.UploadStream(request);
        }
        
        public void UploadStream(string sStation, string sUser, string guid, object[] nodeContainer) {
            UploadStreamRequest inValue = new UploadStreamRequest();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.guid = guid;
            inValue.nodeContainer = nodeContainer;
            UploadStreamResponse retVal = ((DpuService)(this)).UploadStream(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UploadStreamResponse> DpuService.UploadStreamAsync(UploadStreamRequest request) {
            return base.Channel.UploadStreamAsync(request);
        }
        
        public System.Threading.Tasks.Task<UploadStreamResponse> UploadStreamAsync(string sStation, string sUser, string guid, object[] nodeContainer) {
            UploadStreamRequest inValue = new UploadStreamRequest();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.guid = guid;
            inValue.nodeContainer = nodeContainer;
            return ((DpuService)(this)).UploadStreamAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddSubProfileResponse DpuService.AddSubProfile(AddSubProfileRequest request) {
            return base.Channel.AddSubProfile(request);
        }
        
        public void AddSubProfile(int nSecure, string sStation, string sUser, string sPName, int nPVersion, string sSName, string sSType, int nSVersion, System.DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo, ref string sMessage) {
            AddSubProfileRequest inValue = new AddSubProfileRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sPName = sPName;
            inValue.nPVersion = nPVersion;
            inValue.sSName = sSName;
            inValue.sSType = sSType;
            inValue.nSVersion = nSVersion;
            inValue.dtLastChange = dtLastChange;
            inValue.sConfiguration = sConfiguration;
            inValue.uiAdjustInfo = uiAdjustInfo;
            inValue.sMetaInfo = sMetaInfo;
            inValue.sMessage = sMessage;
            AddSubProfileResponse retVal = ((DpuService)(this)).AddSubProfile(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<AddSubProfileResponse> AddSubProfileAsync(AddSubProfileRequest request) {
            return base.Channel.AddSubProfileAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ChangeSubProfileAdjustInfoResponse DpuService.ChangeSubProfileAdjustInfo(ChangeSubProfileAdjustInfoRequest request) {
            return base.Channel.ChangeSubProfileAdjustInfo(request);
        }
        
        public void ChangeSubProfileAdjustInfo(int nSecure, string sStation, string sUser, string sSName, string sSType, int nSVersion, System.DateTime dtLastChange, uint uiAdjustInfo, ref string sMessage) {
            ChangeSubProfileAdjustInfoRequest inValue = new ChangeSubProfileAdjustInfoRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sSName = sSName;
            inValue.sSType = sSType;
            inValue.nSVersion = nSVersion;
            inValue.dtLastChange = dtLastChange;
            inValue.uiAdjustInfo = uiAdjustInfo;
            inValue.sMessage = sMessage;
            ChangeSubProfileAdjustInfoResponse retVal = ((DpuService)(this)).ChangeSubProfileAdjustInfo(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<ChangeSubProfileAdjustInfoResponse> ChangeSubProfileAdjustInfoAsync(ChangeSubProfileAdjustInfoRequest request) {
            return base.Channel.ChangeSubProfileAdjustInfoAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSubProfileResponse DpuService.GetSubProfile(GetSubProfileRequest request) {
            return base.Channel.GetSubProfile(request);
        }
        
        public void GetSubProfile(int nSecure, string sStation, string sUser, string sSName, string sSType, int nSVersion, ref string sConfiguration, ref uint uiAdjustInfo, ref string sMetaInfo, ref System.DateTime dtLastChange, ref string sMessage) {
            GetSubProfileRequest inValue = new GetSubProfileRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sSName = sSName;
            inValue.sSType = sSType;
            inValue.nSVersion = nSVersion;
            inValue.sConfiguration = sConfiguration;
            inValue.uiAdjustInfo = uiAdjustInfo;
            inValue.sMetaInfo = sMetaInfo;
            inValue.dtLastChange = dtLastChange;
            inValue.sMessage = sMessage;
            GetSubProfileResponse retVal = ((DpuService)(this)).GetSubProfile(inValue);
            sConfiguration = retVal.sConfiguration;
            uiAdjustInfo = retVal.uiAdjustInfo;
            sMetaInfo = retVal.sMetaInfo;
            dtLastChange = retVal.dtLastChange;
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<GetSubProfileResponse> GetSubProfileAsync(GetSubProfileRequest request) {
            return base.Channel.GetSubProfileAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ChangeSubProfileResponse DpuService.ChangeSubProfile(ChangeSubProfileRequest request) {
            return base.Channel.ChangeSubProfile(request);
        }
        
        public void ChangeSubProfile(int nSecure, string sStation, string sUser, string sSName, string sSType, int nSVersion, System.DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo, ref string sMessage) {
            ChangeSubProfileRequest inValue = new ChangeSubProfileRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sSName = sSName;
            inValue.sSType = sSType;
            inValue.nSVersion = nSVersion;
            inValue.dtLastChange = dtLastChange;
            inValue.sConfiguration = sConfiguration;
            inValue.uiAdjustInfo = uiAdjustInfo;
            inValue.sMetaInfo = sMetaInfo;
            inValue.sMessage = sMessage;
            ChangeSubProfileResponse retVal = ((DpuService)(this)).ChangeSubProfile(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<ChangeSubProfileResponse> ChangeSubProfileAsync(ChangeSubProfileRequest request) {
            return base.Channel.ChangeSubProfileAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteSubProfileResponse DpuService.DeleteSubProfile(DeleteSubProfileRequest request) {
            return base.Channel.DeleteSubProfile(request);
        }
        
        public void DeleteSubProfile(int nCryptoMethod, string sStation, string sUser, string sSName, string sSType, int nSVersion, ref string sMessage) {
            DeleteSubProfileRequest inValue = new DeleteSubProfileRequest();
            inValue.nCryptoMethod = nCryptoMethod;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sSName = sSName;
            inValue.sSType = sSType;
            inValue.nSVersion = nSVersion;
            inValue.sMessage = sMessage;
            DeleteSubProfileResponse retVal = ((DpuService)(this)).DeleteSubProfile(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<DeleteSubProfileResponse> DeleteSubProfileAsync(DeleteSubProfileRequest request) {
            return base.Channel.DeleteSubProfileAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MirrorProfileResponse DpuService.MirrorProfile(MirrorProfileRequest request) {
            return base.Channel.MirrorProfile(request);
        }
        
        public void MirrorProfile(string sStation, string sUser, DpuServiceTransProfile profile) {
            MirrorProfileRequest inValue = new MirrorProfileRequest();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.profile = profile;
            MirrorProfileResponse retVal = ((DpuService)(this)).MirrorProfile(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<MirrorProfileResponse> DpuService.MirrorProfileAsync(MirrorProfileRequest request) {
            return base.Channel.MirrorProfileAsync(request);
        }
        
        public System.Threading.Tasks.Task<MirrorProfileResponse> MirrorProfileAsync(string sStation, string sUser, DpuServiceTransProfile profile) {
            MirrorProfileRequest inValue = new MirrorProfileRequest();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.profile = profile;
            return ((DpuService)(this)).MirrorProfileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MirrorSubProfileResponse DpuService.MirrorSubProfile(MirrorSubProfileRequest request) {
            return base.Channel.MirrorSubProfile(request);
        }
        
        public void MirrorSubProfile(string sStation, string sUser, DpuServiceTransSubProfile subprofile) {
            MirrorSubProfileRequest inValue = new MirrorSubProfileRequest();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.subprofile = subprofile;
            MirrorSubProfileResponse retVal = ((DpuService)(this)).MirrorSubProfile(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<MirrorSubProfileResponse> DpuService.MirrorSubProfileAsync(MirrorSubProfileRequest request) {
            return base.Channel.MirrorSubProfileAsync(request);
        }
        
        public System.Threading.Tasks.Task<MirrorSubProfileResponse> MirrorSubProfileAsync(string sStation, string sUser, DpuServiceTransSubProfile subprofile) {
            MirrorSubProfileRequest inValue = new MirrorSubProfileRequest();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.subprofile = subprofile;
            return ((DpuService)(this)).MirrorSubProfileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateDpuStatReportResponse DpuService.CreateDpuStatReport(CreateDpuStatReportRequest request) {
            return base.Channel.CreateDpuStatReport(request);
        }
        
        public string[] CreateDpuStatReport(string sStation, string sUser, ref string sGuid, string sParams) {
            CreateDpuStatReportRequest inValue = new CreateDpuStatReportRequest();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sGuid = sGuid;
            inValue.sParams = sParams;
            CreateDpuStatReportResponse retVal = ((DpuService)(this)).CreateDpuStatReport(inValue);
            sGuid = retVal.sGuid;
            return retVal.CreateDpuStatReportResult;
        }
        
        public System.Threading.Tasks.Task<CreateDpuStatReportResponse> CreateDpuStatReportAsync(CreateDpuStatReportRequest request) {
            return base.Channel.CreateDpuStatReportAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateDbDumpResponse DpuService.CreateDbDump(CreateDbDumpRequest request) {
            return base.Channel.CreateDbDump(request);
        }
        
        public string[] CreateDbDump(string sStation, string sUser) {
            CreateDbDumpRequest inValue = new CreateDbDumpRequest();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            CreateDbDumpResponse retVal = ((DpuService)(this)).CreateDbDump(inValue);
            return retVal.CreateDbDumpResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CreateDbDumpResponse> DpuService.CreateDbDumpAsync(CreateDbDumpRequest request) {
            return base.Channel.CreateDbDumpAsync(request);
        }
        
        public System.Threading.Tasks.Task<CreateDbDumpResponse> CreateDbDumpAsync(string sStation, string sUser) {
            CreateDbDumpRequest inValue = new CreateDbDumpRequest();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            return ((DpuService)(this)).CreateDbDumpAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDbDumpResponse DpuService.GetDbDump(GetDbDumpRequest request) {
            return base.Channel.GetDbDump(request);
        }
        
        public string[] GetDbDump(string sStation, string sUser, string sTableName) {
            GetDbDumpRequest inValue = new GetDbDumpRequest();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sTableName = sTableName;
            GetDbDumpResponse retVal = ((DpuService)(this)).GetDbDump(inValue);
            return retVal.GetDbDumpResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDbDumpResponse> DpuService.GetDbDumpAsync(GetDbDumpRequest request) {
            return base.Channel.GetDbDumpAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetDbDumpResponse> GetDbDumpAsync(string sStation, string sUser, string sTableName) {
            GetDbDumpRequest inValue = new GetDbDumpRequest();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sTableName = sTableName;
            return ((DpuService)(this)).GetDbDumpAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetDbDumpResponse DpuService.SetDbDump(SetDbDumpRequest request) {
            return base.Channel.SetDbDump(request);
        }
        
        public void SetDbDump(string sStation, string sUser, string sTableName, string[] Lines) {
            SetDbDumpRequest inValue = new SetDbDumpRequest();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sTableName = sTableName;
            inValue.Lines = Lines;
            SetDbDumpResponse retVal = ((DpuService)(this)).SetDbDump(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SetDbDumpResponse> DpuService.SetDbDumpAsync(SetDbDumpRequest request) {
            return base.Channel.SetDbDumpAsync(request);
        }
        
        public System.Threading.Tasks.Task<SetDbDumpResponse> SetDbDumpAsync(string sStation, string sUser, string sTableName, string[] Lines) {
            SetDbDumpRequest inValue = new SetDbDumpRequest();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sTableName = sTableName;
            inValue.Lines = Lines;
            return ((DpuService)(this)).SetDbDumpAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteGVariableResponse DpuService.DeleteGVariable(DeleteGVariableRequest request) {
            return base.Channel.DeleteGVariable(request);
        }
        
        public void DeleteGVariable(int nSecure, string sStation, string sUser, string[] Names, ref string sMessage) {
            DeleteGVariableRequest inValue = new DeleteGVariableRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.Names = Names;
            inValue.sMessage = sMessage;
            DeleteGVariableResponse retVal = ((DpuService)(this)).DeleteGVariable(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<DeleteGVariableResponse> DeleteGVariableAsync(DeleteGVariableRequest request) {
            return base.Channel.DeleteGVariableAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ResetGVariableResponse DpuService.ResetGVariable(ResetGVariableRequest request) {
            return base.Channel.ResetGVariable(request);
        }
        
        public void ResetGVariable(int nSecure, string sStation, string sUser, string[] Names, ref string sMessage) {
            ResetGVariableRequest inValue = new ResetGVariableRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.Names = Names;
            inValue.sMessage = sMessage;
            ResetGVariableResponse retVal = ((DpuService)(this)).ResetGVariable(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<ResetGVariableResponse> ResetGVariableAsync(ResetGVariableRequest request) {
            return base.Channel.ResetGVariableAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetGVariableListResponse DpuService.GetGVariableList(GetGVariableListRequest request) {
            return base.Channel.GetGVariableList(request);
        }
        
        public string[] GetGVariableList(int nSecure, string sStation, string sUser, ref int nCount, ref string sMessage, out string[] Values) {
            GetGVariableListRequest inValue = new GetGVariableListRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.nCount = nCount;
            inValue.sMessage = sMessage;
            GetGVariableListResponse retVal = ((DpuService)(this)).GetGVariableList(inValue);
            nCount = retVal.nCount;
            Values = retVal.Values;
            sMessage = retVal.sMessage;
            return retVal.Names;
        }
        
        public System.Threading.Tasks.Task<GetGVariableListResponse> GetGVariableListAsync(GetGVariableListRequest request) {
            return base.Channel.GetGVariableListAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetLicenseResponse DpuService.SetLicense(SetLicenseRequest request) {
            return base.Channel.SetLicense(request);
        }
        
        public string[] SetLicense(int nSecure, string sStation, string sUser, string[] sLicenseKeys, ref string sMessage) {
            SetLicenseRequest inValue = new SetLicenseRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sLicenseKeys = sLicenseKeys;
            inValue.sMessage = sMessage;
            SetLicenseResponse retVal = ((DpuService)(this)).SetLicense(inValue);
            sMessage = retVal.sMessage;
            return retVal.Result;
        }
        
        public System.Threading.Tasks.Task<SetLicenseResponse> SetLicenseAsync(SetLicenseRequest request) {
            return base.Channel.SetLicenseAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetEmuInformationResponse DpuService.GetEmuInformation(GetEmuInformationRequest request) {
            return base.Channel.GetEmuInformation(request);
        }
        
        public string[] GetEmuInformation(int nSecure, string sStation, string sUser, ref string sMessage) {
            GetEmuInformationRequest inValue = new GetEmuInformationRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sMessage = sMessage;
            GetEmuInformationResponse retVal = ((DpuService)(this)).GetEmuInformation(inValue);
            sMessage = retVal.sMessage;
            return retVal.Result;
        }
        
        public System.Threading.Tasks.Task<GetEmuInformationResponse> GetEmuInformationAsync(GetEmuInformationRequest request) {
            return base.Channel.GetEmuInformationAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLicenseOverViewResponse DpuService.GetLicenseOverView(GetLicenseOverViewRequest request) {
            return base.Channel.GetLicenseOverView(request);
        }
        
        public string[] GetLicenseOverView(int nSecure, string sStation, string sUser, ref string sMessage) {
            GetLicenseOverViewRequest inValue = new GetLicenseOverViewRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sMessage = sMessage;
            GetLicenseOverViewResponse retVal = ((DpuService)(this)).GetLicenseOverView(inValue);
            sMessage = retVal.sMessage;
            return retVal.Result;
        }
        
        public System.Threading.Tasks.Task<GetLicenseOverViewResponse> GetLicenseOverViewAsync(GetLicenseOverViewRequest request) {
            return base.Channel.GetLicenseOverViewAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ClaimLicenseResponse DpuService.ClaimLicense(ClaimLicenseRequest request) {
            return base.Channel.ClaimLicense(request);
        }
        
        public string[] ClaimLicense(int nSecure, string sStation, string sUser, string[] Manufacturer, string[] Module, string[] Version, string[] Type, string[] SubType, ref string sMessage, out string[] keys) {
            ClaimLicenseRequest inValue = new ClaimLicenseRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.Manufacturer = Manufacturer;
            inValue.Module = Module;
            inValue.Version = Version;
            inValue.Type = Type;
            inValue.SubType = SubType;
            inValue.sMessage = sMessage;
            ClaimLicenseResponse retVal = ((DpuService)(this)).ClaimLicense(inValue);
            keys = retVal.keys;
            sMessage = retVal.sMessage;
            return retVal.guid;
        }
        
        public System.Threading.Tasks.Task<ClaimLicenseResponse> ClaimLicenseAsync(ClaimLicenseRequest request) {
            return base.Channel.ClaimLicenseAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReleaseLicenseResponse DpuService.ReleaseLicense(ReleaseLicenseRequest request) {
            return base.Channel.ReleaseLicense(request);
        }
        
        public void ReleaseLicense(int nSecure, string sStation, string sUser, string[] guids, ref string sMessage) {
            ReleaseLicenseRequest inValue = new ReleaseLicenseRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.guids = guids;
            inValue.sMessage = sMessage;
            ReleaseLicenseResponse retVal = ((DpuService)(this)).ReleaseLicense(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<ReleaseLicenseResponse> ReleaseLicenseAsync(ReleaseLicenseRequest request) {
            return base.Channel.ReleaseLicenseAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FeedBackLicenseResponse DpuService.FeedBackLicense(FeedBackLicenseRequest request) {
            return base.Channel.FeedBackLicense(request);
        }
        
        public void FeedBackLicense(int nSecure, string sStation, string sUser, string[] guids, ref string sMessage) {
            FeedBackLicenseRequest inValue = new FeedBackLicenseRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.guids = guids;
            inValue.sMessage = sMessage;
            FeedBackLicenseResponse retVal = ((DpuService)(this)).FeedBackLicense(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<FeedBackLicenseResponse> FeedBackLicenseAsync(FeedBackLicenseRequest request) {
            return base.Channel.FeedBackLicenseAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetProfileDSResponse DpuService.GetProfileDS(GetProfileDSRequest request) {
            return base.Channel.GetProfileDS(request);
        }
        
        public DS_Profile GetProfileDS(int nSecure, string sStation, string sUser, string sProfileName, int nProfileVersion, ref string sMessage) {
            GetProfileDSRequest inValue = new GetProfileDSRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sProfileName = sProfileName;
            inValue.nProfileVersion = nProfileVersion;
            inValue.sMessage = sMessage;
            GetProfileDSResponse retVal = ((DpuService)(this)).GetProfileDS(inValue);
            sMessage = retVal.sMessage;
            return retVal.GetProfileDSResult;
        }
        
        public System.Threading.Tasks.Task<GetProfileDSResponse> GetProfileDSAsync(GetProfileDSRequest request) {
            return base.Channel.GetProfileDSAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSubProfileDSResponse DpuService.GetSubProfileDS(GetSubProfileDSRequest request) {
            return base.Channel.GetSubProfileDS(request);
        }
        
        public DS_Profile GetSubProfileDS(int nSecure, string sStation, string sUser, string sSubProfileName, string sSubProfileType, int nSubProfileVersion, ref string sMessage) {
            GetSubProfileDSRequest inValue = new GetSubProfileDSRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sSubProfileName = sSubProfileName;
            inValue.sSubProfileType = sSubProfileType;
            inValue.nSubProfileVersion = nSubProfileVersion;
            inValue.sMessage = sMessage;
            GetSubProfileDSResponse retVal = ((DpuService)(this)).GetSubProfileDS(inValue);
            sMessage = retVal.sMessage;
            return retVal.GetSubProfileDSResult;
        }
        
        public System.Threading.Tasks.Task<GetSubProfileDSResponse> GetSubProfileDSAsync(GetSubProfileDSRequest request) {
            return base.Channel.GetSubProfileDSAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateDataResponse DpuService.UpdateData(UpdateDataRequest request) {
            return base.Channel.UpdateData(request);
        }
        
        public void UpdateData(int nSecure, string sStation, string sUser, DS_Profile ds, ref string sMessage) {
            UpdateDataRequest inValue = new UpdateDataRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.ds = ds;
            inValue.sMessage = sMessage;
            UpdateDataResponse retVal = ((DpuService)(this)).UpdateData(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<UpdateDataResponse> UpdateDataAsync(UpdateDataRequest request) {
            return base.Channel.UpdateDataAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetProfileNamesResponse DpuService.GetProfileNames(GetProfileNamesRequest request) {
            return base.Channel.GetProfileNames(request);
        }
        
        public string[] GetProfileNames(int nSecure, string sStation, string sUser, string sSubProfileName, string sSubProfileType, int nSubProfileVersion, bool fDecorate, ref string sMessage) {
            GetProfileNamesRequest inValue = new GetProfileNamesRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sSubProfileName = sSubProfileName;
            inValue.sSubProfileType = sSubProfileType;
            inValue.nSubProfileVersion = nSubProfileVersion;
            inValue.fDecorate = fDecorate;
            inValue.sMessage = sMessage;
            GetProfileNamesResponse retVal = ((DpuService)(this)).GetProfileNames(inValue);
            sMessage = retVal.sMessage;
            return retVal.StrProfileNames;
        }
        
        public System.Threading.Tasks.Task<GetProfileNamesResponse> GetProfileNamesAsync(GetProfileNamesRequest request) {
            return base.Channel.GetProfileNamesAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSubProfileNamesResponse DpuService.GetSubProfileNames(GetSubProfileNamesRequest request) {
            return base.Channel.GetSubProfileNames(request);
        }
        
        public string[] GetSubProfileNames(int nSecure, string sStation, string sUser, string sProfileName, int nProfileVersion, bool fDecorate, ref string sMessage) {
            GetSubProfileNamesRequest inValue = new GetSubProfileNamesRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sProfileName = sProfileName;
            inValue.nProfileVersion = nProfileVersion;
            inValue.fDecorate = fDecorate;
            inValue.sMessage = sMessage;
            GetSubProfileNamesResponse retVal = ((DpuService)(this)).GetSubProfileNames(inValue);
            sMessage = retVal.sMessage;
            return retVal.StrNames;
        }
        
        public System.Threading.Tasks.Task<GetSubProfileNamesResponse> GetSubProfileNamesAsync(GetSubProfileNamesRequest request) {
            return base.Channel.GetSubProfileNamesAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddProfileResponse DpuService.AddProfile(AddProfileRequest request) {
            return base.Channel.AddProfile(request);
        }
        
        public void AddProfile(int nSecure, string sStation, string sUser, string sPName, int nPVersion, System.DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo, ref string sMessage) {
            AddProfileRequest inValue = new AddProfileRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sPName = sPName;
            inValue.nPVersion = nPVersion;
            inValue.dtLastChange = dtLastChange;
            inValue.sConfiguration = sConfiguration;
            inValue.uiAdjustInfo = uiAdjustInfo;
            inValue.sMetaInfo = sMetaInfo;
            inValue.sMessage = sMessage;
            AddProfileResponse retVal = ((DpuService)(this)).AddProfile(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<AddProfileResponse> AddProfileAsync(AddProfileRequest request) {
            return base.Channel.AddProfileAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ChangeProfileAdjustInfo1Response DpuService.ChangeProfileAdjustInfo1(ChangeProfileAdjustInfo1Request request) {
            return base.Channel.ChangeProfileAdjustInfo1(request);
        }
        
        public void ChangeProfileAdjustInfo1(int nSecure, string sStation, string sUser, string sPName, int nPVersion, uint uiAdjustInfo, ref string sMessage) {
            ChangeProfileAdjustInfo1Request inValue = new ChangeProfileAdjustInfo1Request();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sPName = sPName;
            inValue.nPVersion = nPVersion;
            inValue.uiAdjustInfo = uiAdjustInfo;
            inValue.sMessage = sMessage;
            ChangeProfileAdjustInfo1Response retVal = ((DpuService)(this)).ChangeProfileAdjustInfo1(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<ChangeProfileAdjustInfo1Response> ChangeProfileAdjustInfo1Async(ChangeProfileAdjustInfo1Request request) {
            return base.Channel.ChangeProfileAdjustInfo1Async(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ChangeProfileResponse DpuService.ChangeProfile(ChangeProfileRequest request) {
            return base.Channel.ChangeProfile(request);
        }
        
        public void ChangeProfile(int nSecure, string sStation, string sUser, string sPName, int nPVersion, System.DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo, ref string sMessage) {
            ChangeProfileRequest inValue = new ChangeProfileRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sPName = sPName;
            inValue.nPVersion = nPVersion;
            inValue.dtLastChange = dtLastChange;
            inValue.sConfiguration = sConfiguration;
            inValue.uiAdjustInfo = uiAdjustInfo;
            inValue.sMetaInfo = sMetaInfo;
            inValue.sMessage = sMessage;
            ChangeProfileResponse retVal = ((DpuService)(this)).ChangeProfile(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<ChangeProfileResponse> ChangeProfileAsync(ChangeProfileRequest request) {
            return base.Channel.ChangeProfileAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetProfileResponse DpuService.GetProfile(GetProfileRequest request) {
            return base.Channel.GetProfile(request);
        }
        
        public void GetProfile(int nSecure, string sStation, string sUser, string sPName, int nPVersion, ref string sConfiguration, ref uint uiAdjustInfo, ref string sMetaInfo, ref System.DateTime dtLastChange, ref string sMessage) {
            GetProfileRequest inValue = new GetProfileRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sPName = sPName;
            inValue.nPVersion = nPVersion;
            inValue.sConfiguration = sConfiguration;
            inValue.uiAdjustInfo = uiAdjustInfo;
            inValue.sMetaInfo = sMetaInfo;
            inValue.dtLastChange = dtLastChange;
            inValue.sMessage = sMessage;
            GetProfileResponse retVal = ((DpuService)(this)).GetProfile(inValue);
            sConfiguration = retVal.sConfiguration;
            uiAdjustInfo = retVal.uiAdjustInfo;
            sMetaInfo = retVal.sMetaInfo;
            dtLastChange = retVal.dtLastChange;
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<GetProfileResponse> GetProfileAsync(GetProfileRequest request) {
            return base.Channel.GetProfileAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteProfileResponse DpuService.DeleteProfile(DeleteProfileRequest request) {
            return base.Channel.DeleteProfile(request);
        }
        
        public void DeleteProfile(int nSecure, string sStation, string sUser, string sPName, int nPVersion, ref string sMessage) {
            DeleteProfileRequest inValue = new DeleteProfileRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sPName = sPName;
            inValue.nPVersion = nPVersion;
            inValue.sMessage = sMessage;
            DeleteProfileResponse retVal = ((DpuService)(this)).DeleteProfile(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<DeleteProfileResponse> DeleteProfileAsync(DeleteProfileRequest request) {
            return base.Channel.DeleteProfileAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MirrorProfilesResponse DpuService.MirrorProfiles(MirrorProfilesRequest request) {
            return base.Channel.MirrorProfiles(request);
        }
        
        public void MirrorProfiles(string sStation, string sUser, string sDestinationHost, int nDestinationPort, string sDestinationServerType, int nSecure, string[] Profiles, ref string sMessage) {
            MirrorProfilesRequest inValue = new MirrorProfilesRequest();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sDestinationHost = sDestinationHost;
            inValue.nDestinationPort = nDestinationPort;
            inValue.sDestinationServerType = sDestinationServerType;
            inValue.nSecure = nSecure;
            inValue.Profiles = Profiles;
            inValue.sMessage = sMessage;
            MirrorProfilesResponse retVal = ((DpuService)(this)).MirrorProfiles(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<MirrorProfilesResponse> MirrorProfilesAsync(MirrorProfilesRequest request) {
            return base.Channel.MirrorProfilesAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PublishRightsResponse DpuService.PublishRights(PublishRightsRequest request) {
            return base.Channel.PublishRights(request);
        }
        
        public void PublishRights(int nSecure, string sStation, string sUser, string sNodeRights, string sNodeControl, ref string sMessage) {
            PublishRightsRequest inValue = new PublishRightsRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sNodeRights = sNodeRights;
            inValue.sNodeControl = sNodeControl;
            inValue.sMessage = sMessage;
            PublishRightsResponse retVal = ((DpuService)(this)).PublishRights(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<PublishRightsResponse> PublishRightsAsync(PublishRightsRequest request) {
            return base.Channel.PublishRightsAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRightsResponse DpuService.GetRights(GetRightsRequest request) {
            return base.Channel.GetRights(request);
        }
        
        public void GetRights(int nSecure, string sStation, string sUser, string sModule, string sGroup, string sRightsID, string sLanguage, ref string sXmlRights, ref string sMessage) {
            GetRightsRequest inValue = new GetRightsRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sModule = sModule;
            inValue.sGroup = sGroup;
            inValue.sRightsID = sRightsID;
            inValue.sLanguage = sLanguage;
            inValue.sXmlRights = sXmlRights;
            inValue.sMessage = sMessage;
            GetRightsResponse retVal = ((DpuService)(this)).GetRights(inValue);
            sXmlRights = retVal.sXmlRights;
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<GetRightsResponse> GetRightsAsync(GetRightsRequest request) {
            return base.Channel.GetRightsAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RemoveRightsResponse DpuService.RemoveRights(RemoveRightsRequest request) {
            return base.Channel.RemoveRights(request);
        }
        
        public void RemoveRights(int nSecure, string sStation, string sUser, ref string sNodeRemoves, ref string sMessage) {
            RemoveRightsRequest inValue = new RemoveRightsRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sNodeRemoves = sNodeRemoves;
            inValue.sMessage = sMessage;
            RemoveRightsResponse retVal = ((DpuService)(this)).RemoveRights(inValue);
            sNodeRemoves = retVal.sNodeRemoves;
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<RemoveRightsResponse> RemoveRightsAsync(RemoveRightsRequest request) {
            return base.Channel.RemoveRightsAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SqlExecuteResponse DpuService.SqlExecute(SqlExecuteRequest request) {
            return base.Channel.SqlExecute(request);
        }
        
        public void SqlExecute(string sStation, string sUser, ref string sXmlDoc) {
            SqlExecuteRequest inValue = new SqlExecuteRequest();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sXmlDoc = sXmlDoc;
            SqlExecuteResponse retVal = ((DpuService)(this)).SqlExecute(inValue);
            sXmlDoc = retVal.sXmlDoc;
        }
        
        public System.Threading.Tasks.Task<SqlExecuteResponse> SqlExecuteAsync(SqlExecuteRequest request) {
            return base.Channel.SqlExecuteAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetGroupListResponse DpuService.GetGroupList(GetGroupListRequest request) {
            return base.Channel.GetGroupList(request);
        }
        
        public string[] GetGroupList(int nSecure, string sStation, string sUser, ref string sMessage) {
            GetGroupListRequest inValue = new GetGroupListRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sMessage = sMessage;
            GetGroupListResponse retVal = ((DpuService)(this)).GetGroupList(inValue);
            sMessage = retVal.sMessage;
            return retVal.StrGroups;
        }
        
        public System.Threading.Tasks.Task<GetGroupListResponse> GetGroupListAsync(GetGroupListRequest request) {
            return base.Channel.GetGroupListAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetStationGroupResponse DpuService.GetStationGroup(GetStationGroupRequest request) {
            return base.Channel.GetStationGroup(request);
        }
        
        public string[] GetStationGroup(int nSecure, string sStation, string sUser, ref string sMessage, out string[] StrStations) {
            GetStationGroupRequest inValue = new GetStationGroupRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sMessage = sMessage;
            GetStationGroupResponse retVal = ((DpuService)(this)).GetStationGroup(inValue);
            StrStations = retVal.StrStations;
            sMessage = retVal.sMessage;
            return retVal.StrGroups;
        }
        
        public System.Threading.Tasks.Task<GetStationGroupResponse> GetStationGroupAsync(GetStationGroupRequest request) {
            return base.Channel.GetStationGroupAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetStationGroupResponse DpuService.SetStationGroup(SetStationGroupRequest request) {
            return base.Channel.SetStationGroup(request);
        }
        
        public void SetStationGroup(int nSecure, string sStation, string sUser, string[] StrGroups, ref string sMessage) {
            SetStationGroupRequest inValue = new SetStationGroupRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.StrGroups = StrGroups;
            inValue.sMessage = sMessage;
            SetStationGroupResponse retVal = ((DpuService)(this)).SetStationGroup(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<SetStationGroupResponse> SetStationGroupAsync(SetStationGroupRequest request) {
            return base.Channel.SetStationGroupAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetGroupsStationsResponse DpuService.SetGroupsStations(SetGroupsStationsRequest request) {
            return base.Channel.SetGroupsStations(request);
        }
        
        public void SetGroupsStations(int nSecure, string sStation, string sUser, string[] Groups, string[] Stations, bool fRemoveAllFirst, ref string sMessage) {
            SetGroupsStationsRequest inValue = new SetGroupsStationsRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.Groups = Groups;
            inValue.Stations = Stations;
            inValue.fRemoveAllFirst = fRemoveAllFirst;
            inValue.sMessage = sMessage;
            SetGroupsStationsResponse retVal = ((DpuService)(this)).SetGroupsStations(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<SetGroupsStationsResponse> SetGroupsStationsAsync(SetGroupsStationsRequest request) {
            return base.Channel.SetGroupsStationsAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetGroupStationsResponse DpuService.SetGroupStations(SetGroupStationsRequest request) {
            return base.Channel.SetGroupStations(request);
        }
        
        public void SetGroupStations(int nSecure, string sStation, string sUser, string sGroup, string[] Stations, bool fRemoveAllFirst, ref string sMessage) {
            SetGroupStationsRequest inValue = new SetGroupStationsRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sGroup = sGroup;
            inValue.Stations = Stations;
            inValue.fRemoveAllFirst = fRemoveAllFirst;
            inValue.sMessage = sMessage;
            SetGroupStationsResponse retVal = ((DpuService)(this)).SetGroupStations(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<SetGroupStationsResponse> SetGroupStationsAsync(SetGroupStationsRequest request) {
            return base.Channel.SetGroupStationsAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateGroupsResponse DpuService.CreateGroups(CreateGroupsRequest request) {
            return base.Channel.CreateGroups(request);
        }
        
        public void CreateGroups(int nSecure, string sStation, string sUser, string[] StrGroups, ref string sMessage) {
            CreateGroupsRequest inValue = new CreateGroupsRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.StrGroups = StrGroups;
            inValue.sMessage = sMessage;
            CreateGroupsResponse retVal = ((DpuService)(this)).CreateGroups(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<CreateGroupsResponse> CreateGroupsAsync(CreateGroupsRequest request) {
            return base.Channel.CreateGroupsAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ChangeGroupNameResponse DpuService.ChangeGroupName(ChangeGroupNameRequest request) {
            return base.Channel.ChangeGroupName(request);
        }
        
        public void ChangeGroupName(int nSecure, string sStation, string sUser, string sOldName, string sNewName, ref string sMessage) {
            ChangeGroupNameRequest inValue = new ChangeGroupNameRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sOldName = sOldName;
            inValue.sNewName = sNewName;
            inValue.sMessage = sMessage;
            ChangeGroupNameResponse retVal = ((DpuService)(this)).ChangeGroupName(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<ChangeGroupNameResponse> ChangeGroupNameAsync(ChangeGroupNameRequest request) {
            return base.Channel.ChangeGroupNameAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RemoveGroupsResponse DpuService.RemoveGroups(RemoveGroupsRequest request) {
            return base.Channel.RemoveGroups(request);
        }
        
        public void RemoveGroups(int nSecure, string sStation, string sUser, string[] Groups, ref string sMessage) {
            RemoveGroupsRequest inValue = new RemoveGroupsRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.Groups = Groups;
            inValue.sMessage = sMessage;
            RemoveGroupsResponse retVal = ((DpuService)(this)).RemoveGroups(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<RemoveGroupsResponse> RemoveGroupsAsync(RemoveGroupsRequest request) {
            return base.Channel.RemoveGroupsAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetGroupStationsResponse DpuService.GetGroupStations(GetGroupStationsRequest request) {
            return base.Channel.GetGroupStations(request);
        }
        
        public string[] GetGroupStations(int nSecure, string sStation, string sUser, string[] Groups, ref string sMessage) {
            GetGroupStationsRequest inValue = new GetGroupStationsRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.Groups = Groups;
            inValue.sMessage = sMessage;
            GetGroupStationsResponse retVal = ((DpuService)(this)).GetGroupStations(inValue);
            sMessage = retVal.sMessage;
            return retVal.Stations;
        }
        
        public System.Threading.Tasks.Task<GetGroupStationsResponse> GetGroupStationsAsync(GetGroupStationsRequest request) {
            return base.Channel.GetGroupStationsAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetGroupProfilesResponse DpuService.GetGroupProfiles(GetGroupProfilesRequest request) {
            return base.Channel.GetGroupProfiles(request);
        }
        
        public string[] GetGroupProfiles(int nSecure, string sStation, string sUser, string sGroup, ref string sMessage) {
            GetGroupProfilesRequest inValue = new GetGroupProfilesRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sGroup = sGroup;
            inValue.sMessage = sMessage;
            GetGroupProfilesResponse retVal = ((DpuService)(this)).GetGroupProfiles(inValue);
            sMessage = retVal.sMessage;
            return retVal.Profiles;
        }
        
        public System.Threading.Tasks.Task<GetGroupProfilesResponse> GetGroupProfilesAsync(GetGroupProfilesRequest request) {
            return base.Channel.GetGroupProfilesAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetGroupsProfilesResponse DpuService.SetGroupsProfiles(SetGroupsProfilesRequest request) {
            return base.Channel.SetGroupsProfiles(request);
        }
        
        public void SetGroupsProfiles(int nSecure, string sStation, string sUser, string[] Groups, string[] Profiles, bool fRemoveAllFirst, ref string sMessage) {
            SetGroupsProfilesRequest inValue = new SetGroupsProfilesRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.Groups = Groups;
            inValue.Profiles = Profiles;
            inValue.fRemoveAllFirst = fRemoveAllFirst;
            inValue.sMessage = sMessage;
            SetGroupsProfilesResponse retVal = ((DpuService)(this)).SetGroupsProfiles(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<SetGroupsProfilesResponse> SetGroupsProfilesAsync(SetGroupsProfilesRequest request) {
            return base.Channel.SetGroupsProfilesAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetGroupProfilesResponse DpuService.SetGroupProfiles(SetGroupProfilesRequest request) {
            return base.Channel.SetGroupProfiles(request);
        }
        
        public void SetGroupProfiles(int nSecure, string sStation, string sUser, string sGroup, string[] Profiles, bool fRemoveAllFirst, ref string sMessage) {
            SetGroupProfilesRequest inValue = new SetGroupProfilesRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sGroup = sGroup;
            inValue.Profiles = Profiles;
            inValue.fRemoveAllFirst = fRemoveAllFirst;
            inValue.sMessage = sMessage;
            SetGroupProfilesResponse retVal = ((DpuService)(this)).SetGroupProfiles(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<SetGroupProfilesResponse> SetGroupProfilesAsync(SetGroupProfilesRequest request) {
            return base.Channel.SetGroupProfilesAsync(request);
        }
        
        public bool GetSecureTransmissionState() {
            return base.Channel.GetSecureTransmissionState();
        }
        
        public System.Threading.Tasks.Task<bool> GetSecureTransmissionStateAsync() {
            return base.Channel.GetSecureTransmissionStateAsync();
        }
        
        public int GetSecureTransmissionMethod() {
            return base.Channel.GetSecureTransmissionMethod();
        }
        
        public System.Threading.Tasks.Task<int> GetSecureTransmissionMethodAsync() {
            return base.Channel.GetSecureTransmissionMethodAsync();
        }
        
        public bool GetSecureRepositoryState() {
            return base.Channel.GetSecureRepositoryState();
        }
        
        public System.Threading.Tasks.Task<bool> GetSecureRepositoryStateAsync() {
            return base.Channel.GetSecureRepositoryStateAsync();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TestConnectionResponse DpuService.TestConnection(TestConnectionRequest request) {
            return base.Channel.TestConnection(request);
        }
        
        public string TestConnection(int nMethod, string sStation, string sUser, ref string sVersion, ref string sMessage) {
            TestConnectionRequest inValue = new TestConnectionRequest();
            inValue.nMethod = nMethod;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sVersion = sVersion;
            inValue.sMessage = sMessage;
            TestConnectionResponse retVal = ((DpuService)(this)).TestConnection(inValue);
            sVersion = retVal.sVersion;
            sMessage = retVal.sMessage;
            return retVal.TestConnectionResult;
        }
        
        public System.Threading.Tasks.Task<TestConnectionResponse> TestConnectionAsync(TestConnectionRequest request) {
            return base.Channel.TestConnectionAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PingResponse DpuService.Ping(PingRequest request) {
            return base.Channel.Ping(request);
        }
        
        public void Ping(string sStation, string sUser) {
            PingRequest inValue = new PingRequest();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            PingResponse retVal = ((DpuService)(this)).Ping(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PingResponse> DpuService.PingAsync(PingRequest request) {
            return base.Channel.PingAsync(request);
        }
        
        public System.Threading.Tasks.Task<PingResponse> PingAsync(string sStation, string sUser) {
            PingRequest inValue = new PingRequest();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            return ((DpuService)(this)).PingAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ping1Response DpuService.Ping1(Ping1Request request) {
            return base.Channel.Ping1(request);
        }
        
        public void Ping1(string sStation, string sUser, ref string sMessage) {
            Ping1Request inValue = new Ping1Request();
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sMessage = sMessage;
            Ping1Response retVal = ((DpuService)(this)).Ping1(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<Ping1Response> Ping1Async(Ping1Request request) {
            return base.Channel.Ping1Async(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ServerStatusResponse DpuService.ServerStatus(ServerStatusRequest request) {
            return base.Channel.ServerStatus(request);
        }
        
        public string[] ServerStatus(int nMethod, string sStation, string sUser, ref string sMessage) {
            ServerStatusRequest inValue = new ServerStatusRequest();
            inValue.nMethod = nMethod;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sMessage = sMessage;
            ServerStatusResponse retVal = ((DpuService)(this)).ServerStatus(inValue);
            sMessage = retVal.sMessage;
            return retVal.Values;
        }
        
        public System.Threading.Tasks.Task<ServerStatusResponse> ServerStatusAsync(ServerStatusRequest request) {
            return base.Channel.ServerStatusAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLogContentResponse DpuService.GetLogContent(GetLogContentRequest request) {
            return base.Channel.GetLogContent(request);
        }
        
        public string[] GetLogContent(int nCryptoMethod, string sStation, string sUser, int nValueCount, ref string sMessage, out bool fEnabled) {
            GetLogContentRequest inValue = new GetLogContentRequest();
            inValue.nCryptoMethod = nCryptoMethod;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.nValueCount = nValueCount;
            inValue.sMessage = sMessage;
            GetLogContentResponse retVal = ((DpuService)(this)).GetLogContent(inValue);
            fEnabled = retVal.fEnabled;
            sMessage = retVal.sMessage;
            return retVal.Values;
        }
        
        public System.Threading.Tasks.Task<GetLogContentResponse> GetLogContentAsync(GetLogContentRequest request) {
            return base.Channel.GetLogContentAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ClearLogContentResponse DpuService.ClearLogContent(ClearLogContentRequest request) {
            return base.Channel.ClearLogContent(request);
        }
        
        public void ClearLogContent(int nSecure, string sStation, string sUser, ref string sMessage) {
            ClearLogContentRequest inValue = new ClearLogContentRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sMessage = sMessage;
            ClearLogContentResponse retVal = ((DpuService)(this)).ClearLogContent(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<ClearLogContentResponse> ClearLogContentAsync(ClearLogContentRequest request) {
            return base.Channel.ClearLogContentAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EnableLoggingResponse DpuService.EnableLogging(EnableLoggingRequest request) {
            return base.Channel.EnableLogging(request);
        }
        
        public void EnableLogging(int nSecure, string sStation, string sUser, ref bool fEnable, ref string sMessage) {
            EnableLoggingRequest inValue = new EnableLoggingRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.fEnable = fEnable;
            inValue.sMessage = sMessage;
            EnableLoggingResponse retVal = ((DpuService)(this)).EnableLogging(inValue);
            fEnable = retVal.fEnable;
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<EnableLoggingResponse> EnableLoggingAsync(EnableLoggingRequest request) {
            return base.Channel.EnableLoggingAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SendALiveNotificationResponse DpuService.SendALiveNotification(SendALiveNotificationRequest request) {
            return base.Channel.SendALiveNotification(request);
        }
        
        public void SendALiveNotification(int nSecure, string sStation, string sUser, string sModule, System.DateTime dtClient, string sMessage, ref uint uiAction, ref string sMessageReturn) {
            SendALiveNotificationRequest inValue = new SendALiveNotificationRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sModule = sModule;
            inValue.dtClient = dtClient;
            inValue.sMessage = sMessage;
            inValue.uiAction = uiAction;
            inValue.sMessageReturn = sMessageReturn;
            SendALiveNotificationResponse retVal = ((DpuService)(this)).SendALiveNotification(inValue);
            uiAction = retVal.uiAction;
            sMessageReturn = retVal.sMessageReturn;
        }
        
        public System.Threading.Tasks.Task<SendALiveNotificationResponse> SendALiveNotificationAsync(SendALiveNotificationRequest request) {
            return base.Channel.SendALiveNotificationAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetInvolvedStationsResponse DpuService.GetInvolvedStations(GetInvolvedStationsRequest request) {
            return base.Channel.GetInvolvedStations(request);
        }
        
        public string[] GetInvolvedStations(int nSecure, string sStation, string sUser, string sExtPName, ref string sMessage) {
            GetInvolvedStationsRequest inValue = new GetInvolvedStationsRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sExtPName = sExtPName;
            inValue.sMessage = sMessage;
            GetInvolvedStationsResponse retVal = ((DpuService)(this)).GetInvolvedStations(inValue);
            sMessage = retVal.sMessage;
            return retVal.GetInvolvedStationsResult;
        }
        
        public System.Threading.Tasks.Task<GetInvolvedStationsResponse> GetInvolvedStationsAsync(GetInvolvedStationsRequest request) {
            return base.Channel.GetInvolvedStationsAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetAliveReturnStateResponse DpuService.SetAliveReturnState(SetAliveReturnStateRequest request) {
            return base.Channel.SetAliveReturnState(request);
        }
        
        public void SetAliveReturnState(int nSecure, string sStation, string sUser, string[] Stations, int nBit, bool fState, ref string sMessage) {
            SetAliveReturnStateRequest inValue = new SetAliveReturnStateRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.Stations = Stations;
            inValue.nBit = nBit;
            inValue.fState = fState;
            inValue.sMessage = sMessage;
            SetAliveReturnStateResponse retVal = ((DpuService)(this)).SetAliveReturnState(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<SetAliveReturnStateResponse> SetAliveReturnStateAsync(SetAliveReturnStateRequest request) {
            return base.Channel.SetAliveReturnStateAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetMessageResponse DpuService.GetMessage(GetMessageRequest request) {
            return base.Channel.GetMessage(request);
        }
        
        public void GetMessage(int nSecure, string sStation, string sUser, ref string sMessage) {
            GetMessageRequest inValue = new GetMessageRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sMessage = sMessage;
            GetMessageResponse retVal = ((DpuService)(this)).GetMessage(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<GetMessageResponse> GetMessageAsync(GetMessageRequest request) {
            return base.Channel.GetMessageAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PostMessageResponse DpuService.PostMessage(PostMessageRequest request) {
            return base.Channel.PostMessage(request);
        }
        
        public void PostMessage(int nSecure, string sStation, string sUser, string sMessage) {
            PostMessageRequest inValue = new PostMessageRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sMessage = sMessage;
            PostMessageResponse retVal = ((DpuService)(this)).PostMessage(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PostMessageResponse> DpuService.PostMessageAsync(PostMessageRequest request) {
            return base.Channel.PostMessageAsync(request);
        }
        
        public System.Threading.Tasks.Task<PostMessageResponse> PostMessageAsync(int nSecure, string sStation, string sUser, string sMessage) {
            PostMessageRequest inValue = new PostMessageRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sMessage = sMessage;
            return ((DpuService)(this)).PostMessageAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCVariablePacketResponse DpuService.GetCVariablePacket(GetCVariablePacketRequest request) {
            return base.Channel.GetCVariablePacket(request);
        }
        
        public void GetCVariablePacket(int nSecure, string sStation, string sUser, string sName, uint uiPacketSize, ref uint uiValueRangeStart, ref uint uiValueRangeStop, ref string sMessage) {
            GetCVariablePacketRequest inValue = new GetCVariablePacketRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sName = sName;
            inValue.uiPacketSize = uiPacketSize;
            inValue.uiValueRangeStart = uiValueRangeStart;
            inValue.uiValueRangeStop = uiValueRangeStop;
            inValue.sMessage = sMessage;
            GetCVariablePacketResponse retVal = ((DpuService)(this)).GetCVariablePacket(inValue);
            uiValueRangeStart = retVal.uiValueRangeStart;
            uiValueRangeStop = retVal.uiValueRangeStop;
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<GetCVariablePacketResponse> GetCVariablePacketAsync(GetCVariablePacketRequest request) {
            return base.Channel.GetCVariablePacketAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RegisterCVariableResponse DpuService.RegisterCVariable(RegisterCVariableRequest request) {
            return base.Channel.RegisterCVariable(request);
        }
        
        public void RegisterCVariable(int nSecure, string sStation, string sUser, string sName, uint uiPacketSize, uint uiInitialValue, ref string sMessage) {
            RegisterCVariableRequest inValue = new RegisterCVariableRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sName = sName;
            inValue.uiPacketSize = uiPacketSize;
            inValue.uiInitialValue = uiInitialValue;
            inValue.sMessage = sMessage;
            RegisterCVariableResponse retVal = ((DpuService)(this)).RegisterCVariable(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<RegisterCVariableResponse> RegisterCVariableAsync(RegisterCVariableRequest request) {
            return base.Channel.RegisterCVariableAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCVariableResponse DpuService.GetCVariable(GetCVariableRequest request) {
            return base.Channel.GetCVariable(request);
        }
        
        public void GetCVariable(int nSecure, string sStation, string sUser, string sName, ref uint uiValue, ref string sMessage) {
            GetCVariableRequest inValue = new GetCVariableRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sName = sName;
            inValue.uiValue = uiValue;
            inValue.sMessage = sMessage;
            GetCVariableResponse retVal = ((DpuService)(this)).GetCVariable(inValue);
            uiValue = retVal.uiValue;
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<GetCVariableResponse> GetCVariableAsync(GetCVariableRequest request) {
            return base.Channel.GetCVariableAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteCVariableResponse DpuService.DeleteCVariable(DeleteCVariableRequest request) {
            return base.Channel.DeleteCVariable(request);
        }
        
        public void DeleteCVariable(int nSecure, string sStation, string sUser, string[] Names, ref string sMessage) {
            DeleteCVariableRequest inValue = new DeleteCVariableRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.Names = Names;
            inValue.sMessage = sMessage;
            DeleteCVariableResponse retVal = ((DpuService)(this)).DeleteCVariable(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<DeleteCVariableResponse> DeleteCVariableAsync(DeleteCVariableRequest request) {
            return base.Channel.DeleteCVariableAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ResetCVariableResponse DpuService.ResetCVariable(ResetCVariableRequest request) {
            return base.Channel.ResetCVariable(request);
        }
        
        public void ResetCVariable(int nSecure, string sStation, string sUser, string[] Names, ref string sMessage) {
            ResetCVariableRequest inValue = new ResetCVariableRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.Names = Names;
            inValue.sMessage = sMessage;
            ResetCVariableResponse retVal = ((DpuService)(this)).ResetCVariable(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<ResetCVariableResponse> ResetCVariableAsync(ResetCVariableRequest request) {
            return base.Channel.ResetCVariableAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCVariableListResponse DpuService.GetCVariableList(GetCVariableListRequest request) {
            return base.Channel.GetCVariableList(request);
        }
        
        public string[] GetCVariableList(int nSecure, string sStation, string sUser, ref int nCount, ref string sMessage, out uint[] Values) {
            GetCVariableListRequest inValue = new GetCVariableListRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.nCount = nCount;
            inValue.sMessage = sMessage;
            GetCVariableListResponse retVal = ((DpuService)(this)).GetCVariableList(inValue);
            nCount = retVal.nCount;
            Values = retVal.Values;
            sMessage = retVal.sMessage;
            return retVal.Names;
        }
        
        public System.Threading.Tasks.Task<GetCVariableListResponse> GetCVariableListAsync(GetCVariableListRequest request) {
            return base.Channel.GetCVariableListAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDivisionListResponse DpuService.GetDivisionList(GetDivisionListRequest request) {
            return base.Channel.GetDivisionList(request);
        }
        
        public string[] GetDivisionList(int nSecure, string sStation, string sUser, ref string sMessage, out string[] StrDescriptions) {
            GetDivisionListRequest inValue = new GetDivisionListRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sMessage = sMessage;
            GetDivisionListResponse retVal = ((DpuService)(this)).GetDivisionList(inValue);
            StrDescriptions = retVal.StrDescriptions;
            sMessage = retVal.sMessage;
            return retVal.StrDivisions;
        }
        
        public System.Threading.Tasks.Task<GetDivisionListResponse> GetDivisionListAsync(GetDivisionListRequest request) {
            return base.Channel.GetDivisionListAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddDivisionsResponse DpuService.AddDivisions(AddDivisionsRequest request) {
            return base.Channel.AddDivisions(request);
        }
        
        public void AddDivisions(int nSecure, string sStation, string sUser, string[] Divisions, string[] Descriptions, ref string sMessage) {
            AddDivisionsRequest inValue = new AddDivisionsRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.Divisions = Divisions;
            inValue.Descriptions = Descriptions;
            inValue.sMessage = sMessage;
            AddDivisionsResponse retVal = ((DpuService)(this)).AddDivisions(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<AddDivisionsResponse> AddDivisionsAsync(AddDivisionsRequest request) {
            return base.Channel.AddDivisionsAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddStationsToDivisionResponse DpuService.AddStationsToDivision(AddStationsToDivisionRequest request) {
            return base.Channel.AddStationsToDivision(request);
        }
        
        public void AddStationsToDivision(int nSecure, string sStation, string sUser, string sDivision, string[] Stations, ref string sMessage) {
            AddStationsToDivisionRequest inValue = new AddStationsToDivisionRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sDivision = sDivision;
            inValue.Stations = Stations;
            inValue.sMessage = sMessage;
            AddStationsToDivisionResponse retVal = ((DpuService)(this)).AddStationsToDivision(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<AddStationsToDivisionResponse> AddStationsToDivisionAsync(AddStationsToDivisionRequest request) {
            return base.Channel.AddStationsToDivisionAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDivisionStationListResponse DpuService.GetDivisionStationList(GetDivisionStationListRequest request) {
            return base.Channel.GetDivisionStationList(request);
        }
        
        public string[] GetDivisionStationList(int nSecure, string sStation, string sUser, ref string sMessage, out string[] Stations, out string[] Aliases) {
            GetDivisionStationListRequest inValue = new GetDivisionStationListRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sMessage = sMessage;
            GetDivisionStationListResponse retVal = ((DpuService)(this)).GetDivisionStationList(inValue);
            Stations = retVal.Stations;
            Aliases = retVal.Aliases;
            sMessage = retVal.sMessage;
            return retVal.Divisions;
        }
        
        public System.Threading.Tasks.Task<GetDivisionStationListResponse> GetDivisionStationListAsync(GetDivisionStationListRequest request) {
            return base.Channel.GetDivisionStationListAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RemoveDivisionsResponse DpuService.RemoveDivisions(RemoveDivisionsRequest request) {
            return base.Channel.RemoveDivisions(request);
        }
        
        public void RemoveDivisions(int nSecure, string sStation, string sUser, string[] Divisions, ref string sMessage) {
            RemoveDivisionsRequest inValue = new RemoveDivisionsRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.Divisions = Divisions;
            inValue.sMessage = sMessage;
            RemoveDivisionsResponse retVal = ((DpuService)(this)).RemoveDivisions(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<RemoveDivisionsResponse> RemoveDivisionsAsync(RemoveDivisionsRequest request) {
            return base.Channel.RemoveDivisionsAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ChangeDivisionsResponse DpuService.ChangeDivisions(ChangeDivisionsRequest request) {
            return base.Channel.ChangeDivisions(request);
        }
        
        public void ChangeDivisions(int nSecure, string sStation, string sUser, string sDivisionOld, string sDivisionNew, string sDescription, ref string sMessage) {
            ChangeDivisionsRequest inValue = new ChangeDivisionsRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sDivisionOld = sDivisionOld;
            inValue.sDivisionNew = sDivisionNew;
            inValue.sDescription = sDescription;
            inValue.sMessage = sMessage;
            ChangeDivisionsResponse retVal = ((DpuService)(this)).ChangeDivisions(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<ChangeDivisionsResponse> ChangeDivisionsAsync(ChangeDivisionsRequest request) {
            return base.Channel.ChangeDivisionsAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RemoveStationsFromDivisionResponse DpuService.RemoveStationsFromDivision(RemoveStationsFromDivisionRequest request) {
            return base.Channel.RemoveStationsFromDivision(request);
        }
        
        public void RemoveStationsFromDivision(int nSecure, string sStation, string sUser, string sDivision, string[] Stations, ref string sMessage) {
            RemoveStationsFromDivisionRequest inValue = new RemoveStationsFromDivisionRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sDivision = sDivision;
            inValue.Stations = Stations;
            inValue.sMessage = sMessage;
            RemoveStationsFromDivisionResponse retVal = ((DpuService)(this)).RemoveStationsFromDivision(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<RemoveStationsFromDivisionResponse> RemoveStationsFromDivisionAsync(RemoveStationsFromDivisionRequest request) {
            return base.Channel.RemoveStationsFromDivisionAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SupportDivisionStationResponse DpuService.SupportDivisionStation(SupportDivisionStationRequest request) {
            return base.Channel.SupportDivisionStation(request);
        }
        
        public bool SupportDivisionStation(int nCryptoMethod, string sStation, string sUser, ref string sMessage) {
            SupportDivisionStationRequest inValue = new SupportDivisionStationRequest();
            inValue.nCryptoMethod = nCryptoMethod;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sMessage = sMessage;
            SupportDivisionStationResponse retVal = ((DpuService)(this)).SupportDivisionStation(inValue);
            sMessage = retVal.sMessage;
            return retVal.SupportDivisionStationResult;
        }
        
        public System.Threading.Tasks.Task<SupportDivisionStationResponse> SupportDivisionStationAsync(SupportDivisionStationRequest request) {
            return base.Channel.SupportDivisionStationAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAliasesListResponse DpuService.GetAliasesList(GetAliasesListRequest request) {
            return base.Channel.GetAliasesList(request);
        }
        
        public string[] GetAliasesList(int nSecure, string sStation, string sUser, ref string sMessage, out string[] Aliaes) {
            GetAliasesListRequest inValue = new GetAliasesListRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sMessage = sMessage;
            GetAliasesListResponse retVal = ((DpuService)(this)).GetAliasesList(inValue);
            Aliaes = retVal.Aliaes;
            sMessage = retVal.sMessage;
            return retVal.Stations;
        }
        
        public System.Threading.Tasks.Task<GetAliasesListResponse> GetAliasesListAsync(GetAliasesListRequest request) {
            return base.Channel.GetAliasesListAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetGVariableResponse DpuService.SetGVariable(SetGVariableRequest request) {
            return base.Channel.SetGVariable(request);
        }
        
        public void SetGVariable(int nSecure, string sStation, string sUser, string sName, string sValue, ref string sMessage) {
            SetGVariableRequest inValue = new SetGVariableRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sName = sName;
            inValue.sValue = sValue;
            inValue.sMessage = sMessage;
            SetGVariableResponse retVal = ((DpuService)(this)).SetGVariable(inValue);
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<SetGVariableResponse> SetGVariableAsync(SetGVariableRequest request) {
            return base.Channel.SetGVariableAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetGVariableResponse DpuService.GetGVariable(GetGVariableRequest request) {
            return base.Channel.GetGVariable(request);
        }
        
        public void GetGVariable(int nSecure, string sStation, string sUser, string sName, ref string sValue, ref string sMessage) {
            GetGVariableRequest inValue = new GetGVariableRequest();
            inValue.nSecure = nSecure;
            inValue.sStation = sStation;
            inValue.sUser = sUser;
            inValue.sName = sName;
            inValue.sValue = sValue;
            inValue.sMessage = sMessage;
            GetGVariableResponse retVal = ((DpuService)(this)).GetGVariable(inValue);
            sValue = retVal.sValue;
            sMessage = retVal.sMessage;
        }
        
        public System.Threading.Tasks.Task<GetGVariableResponse> GetGVariableAsync(GetGVariableRequest request) {
            return base.Channel.GetGVariableAsync(request);
        }
    }
}
