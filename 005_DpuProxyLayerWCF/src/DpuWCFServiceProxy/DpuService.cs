namespace DpuProxyLayerWCF.DpuWCFServiceProxy {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://dpuservice.example/", ConfigurationName="DpuWCFServiceProxy.DpuService")]
    public interface DpuService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/RemoveGroupProfiles", ReplyAction="http://dpuservice.example/DpuService/RemoveGroupProfilesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/RemoveGroupProfilesDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.RemoveGroupProfilesResponse RemoveGroupProfiles(DpuProxyLayerWCF.DpuWCFServiceProxy.RemoveGroupProfilesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/RemoveGroupProfiles", ReplyAction="http://dpuservice.example/DpuService/RemoveGroupProfilesResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.RemoveGroupProfilesResponse> RemoveGroupProfilesAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.RemoveGroupProfilesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetProfileGroup", ReplyAction="http://dpuservice.example/DpuService/GetProfileGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetProfileGroupDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetProfileGroupResponse GetProfileGroup(DpuProxyLayerWCF.DpuWCFServiceProxy.GetProfileGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetProfileGroup", ReplyAction="http://dpuservice.example/DpuService/GetProfileGroupResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetProfileGroupResponse> GetProfileGroupAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetProfileGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SetProfileGroup", ReplyAction="http://dpuservice.example/DpuService/SetProfileGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/SetProfileGroupDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.SetProfileGroupResponse SetProfileGroup(DpuProxyLayerWCF.DpuWCFServiceProxy.SetProfileGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SetProfileGroup", ReplyAction="http://dpuservice.example/DpuService/SetProfileGroupResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.SetProfileGroupResponse> SetProfileGroupAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.SetProfileGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetStationProfiles", ReplyAction="http://dpuservice.example/DpuService/GetStationProfilesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetStationProfilesDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetStationProfilesResponse GetStationProfiles(DpuProxyLayerWCF.DpuWCFServiceProxy.GetStationProfilesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetStationProfiles", ReplyAction="http://dpuservice.example/DpuService/GetStationProfilesResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetStationProfilesResponse> GetStationProfilesAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetStationProfilesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/CollectKnownStations", ReplyAction="http://dpuservice.example/DpuService/CollectKnownStationsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/CollectKnownStationsDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.CollectKnownStationsResponse CollectKnownStations(DpuProxyLayerWCF.DpuWCFServiceProxy.CollectKnownStationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/CollectKnownStations", ReplyAction="http://dpuservice.example/DpuService/CollectKnownStationsResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.CollectKnownStationsResponse> CollectKnownStationsAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.CollectKnownStationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/UploadStreamBegin", ReplyAction="http://dpuservice.example/DpuService/UploadStreamBeginResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/UploadStreamBeginDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.UploadStreamBeginResponse UploadStreamBegin(DpuProxyLayerWCF.DpuWCFServiceProxy.UploadStreamBeginRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/UploadStreamBegin", ReplyAction="http://dpuservice.example/DpuService/UploadStreamBeginResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.UploadStreamBeginResponse> UploadStreamBeginAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.UploadStreamBeginRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/UploadStreamEnd", ReplyAction="http://dpuservice.example/DpuService/UploadStreamEndResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/UploadStreamEndDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.UploadStreamEndResponse UploadStreamEnd(DpuProxyLayerWCF.DpuWCFServiceProxy.UploadStreamEndRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/UploadStreamEnd", ReplyAction="http://dpuservice.example/DpuService/UploadStreamEndResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.UploadStreamEndResponse> UploadStreamEndAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.UploadStreamEndRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/UploadStream", ReplyAction="http://dpuservice.example/DpuService/UploadStreamResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/UploadStreamDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.UploadStreamResponse UploadStream(DpuProxyLayerWCF.DpuWCFServiceProxy.UploadStreamRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/UploadStream", ReplyAction="http://dpuservice.example/DpuService/UploadStreamResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.UploadStreamResponse> UploadStreamAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.UploadStreamRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/AddSubProfile", ReplyAction="http://dpuservice.example/DpuService/AddSubProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/AddSubProfileDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.AddSubProfileResponse AddSubProfile(DpuProxyLayerWCF.DpuWCFServiceProxy.AddSubProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/AddSubProfile", ReplyAction="http://dpuservice.example/DpuService/AddSubProfileResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.AddSubProfileResponse> AddSubProfileAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.AddSubProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ChangeSubProfileAdjustInfo", ReplyAction="http://dpuservice.example/DpuService/ChangeSubProfileAdjustInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/ChangeSubProfileAdjustInfoDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeSubProfileAdjustInfoResponse ChangeSubProfileAdjustInfo(DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeSubProfileAdjustInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ChangeSubProfileAdjustInfo", ReplyAction="http://dpuservice.example/DpuService/ChangeSubProfileAdjustInfoResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeSubProfileAdjustInfoResponse> ChangeSubProfileAdjustInfoAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeSubProfileAdjustInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetSubProfile", ReplyAction="http://dpuservice.example/DpuService/GetSubProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetSubProfileDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetSubProfileResponse GetSubProfile(DpuProxyLayerWCF.DpuWCFServiceProxy.GetSubProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetSubProfile", ReplyAction="http://dpuservice.example/DpuService/GetSubProfileResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetSubProfileResponse> GetSubProfileAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetSubProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ChangeSubProfile", ReplyAction="http://dpuservice.example/DpuService/ChangeSubProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/ChangeSubProfileDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeSubProfileResponse ChangeSubProfile(DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeSubProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ChangeSubProfile", ReplyAction="http://dpuservice.example/DpuService/ChangeSubProfileResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeSubProfileResponse> ChangeSubProfileAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeSubProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/DeleteSubProfile", ReplyAction="http://dpuservice.example/DpuService/DeleteSubProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/DeleteSubProfileDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.DeleteSubProfileResponse DeleteSubProfile(DpuProxyLayerWCF.DpuWCFServiceProxy.DeleteSubProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/DeleteSubProfile", ReplyAction="http://dpuservice.example/DpuService/DeleteSubProfileResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.DeleteSubProfileResponse> DeleteSubProfileAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.DeleteSubProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/MirrorProfile", ReplyAction="http://dpuservice.example/DpuService/MirrorProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/MirrorProfileDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.MirrorProfileResponse MirrorProfile(DpuProxyLayerWCF.DpuWCFServiceProxy.MirrorProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/MirrorProfile", ReplyAction="http://dpuservice.example/DpuService/MirrorProfileResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.MirrorProfileResponse> MirrorProfileAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.MirrorProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/MirrorSubProfile", ReplyAction="http://dpuservice.example/DpuService/MirrorSubProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/MirrorSubProfileDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.MirrorSubProfileResponse MirrorSubProfile(DpuProxyLayerWCF.DpuWCFServiceProxy.MirrorSubProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/MirrorSubProfile", ReplyAction="http://dpuservice.example/DpuService/MirrorSubProfileResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.MirrorSubProfileResponse> MirrorSubProfileAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.MirrorSubProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/CreateDpuStatReport", ReplyAction="http://dpuservice.example/DpuService/CreateDpuStatReportResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/CreateDpuStatReportDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.CreateDpuStatReportResponse CreateDpuStatReport(DpuProxyLayerWCF.DpuWCFServiceProxy.CreateDpuStatReportRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/CreateDpuStatReport", ReplyAction="http://dpuservice.example/DpuService/CreateDpuStatReportResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.CreateDpuStatReportResponse> CreateDpuStatReportAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.CreateDpuStatReportRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/CreateDbDump", ReplyAction="http://dpuservice.example/DpuService/CreateDbDumpResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/CreateDbDumpDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.CreateDbDumpResponse CreateDbDump(DpuProxyLayerWCF.DpuWCFServiceProxy.CreateDbDumpRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/CreateDbDump", ReplyAction="http://dpuservice.example/DpuService/CreateDbDumpResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.CreateDbDumpResponse> CreateDbDumpAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.CreateDbDumpRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetDbDump", ReplyAction="http://dpuservice.example/DpuService/GetDbDumpResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetDbDumpDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetDbDumpResponse GetDbDump(DpuProxyLayerWCF.DpuWCFServiceProxy.GetDbDumpRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetDbDump", ReplyAction="http://dpuservice.example/DpuService/GetDbDumpResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetDbDumpResponse> GetDbDumpAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetDbDumpRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SetDbDump", ReplyAction="http://dpuservice.example/DpuService/SetDbDumpResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/SetDbDumpDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.SetDbDumpResponse SetDbDump(DpuProxyLayerWCF.DpuWCFServiceProxy.SetDbDumpRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SetDbDump", ReplyAction="http://dpuservice.example/DpuService/SetDbDumpResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.SetDbDumpResponse> SetDbDumpAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.SetDbDumpRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/DeleteGVariable", ReplyAction="http://dpuservice.example/DpuService/DeleteGVariableResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/DeleteGVariableDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.DeleteGVariableResponse DeleteGVariable(DpuProxyLayerWCF.DpuWCFServiceProxy.DeleteGVariableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/DeleteGVariable", ReplyAction="http://dpuservice.example/DpuService/DeleteGVariableResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.DeleteGVariableResponse> DeleteGVariableAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.DeleteGVariableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ResetGVariable", ReplyAction="http://dpuservice.example/DpuService/ResetGVariableResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/ResetGVariableDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.ResetGVariableResponse ResetGVariable(DpuProxyLayerWCF.DpuWCFServiceProxy.ResetGVariableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ResetGVariable", ReplyAction="http://dpuservice.example/DpuService/ResetGVariableResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.ResetGVariableResponse> ResetGVariableAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.ResetGVariableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetGVariableList", ReplyAction="http://dpuservice.example/DpuService/GetGVariableListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetGVariableListDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetGVariableListResponse GetGVariableList(DpuProxyLayerWCF.DpuWCFServiceProxy.GetGVariableListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetGVariableList", ReplyAction="http://dpuservice.example/DpuService/GetGVariableListResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetGVariableListResponse> GetGVariableListAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetGVariableListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SetLicense", ReplyAction="http://dpuservice.example/DpuService/SetLicenseResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/SetLicenseDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.SetLicenseResponse SetLicense(DpuProxyLayerWCF.DpuWCFServiceProxy.SetLicenseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SetLicense", ReplyAction="http://dpuservice.example/DpuService/SetLicenseResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.SetLicenseResponse> SetLicenseAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.SetLicenseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetEmuInformation", ReplyAction="http://dpuservice.example/DpuService/GetEmuInformationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetEmuInformationDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetEmuInformationResponse GetEmuInformation(DpuProxyLayerWCF.DpuWCFServiceProxy.GetEmuInformationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetEmuInformation", ReplyAction="http://dpuservice.example/DpuService/GetEmuInformationResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetEmuInformationResponse> GetEmuInformationAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetEmuInformationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetLicenseOverView", ReplyAction="http://dpuservice.example/DpuService/GetLicenseOverViewResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetLicenseOverViewDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetLicenseOverViewResponse GetLicenseOverView(DpuProxyLayerWCF.DpuWCFServiceProxy.GetLicenseOverViewRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetLicenseOverView", ReplyAction="http://dpuservice.example/DpuService/GetLicenseOverViewResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetLicenseOverViewResponse> GetLicenseOverViewAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetLicenseOverViewRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ClaimLicense", ReplyAction="http://dpuservice.example/DpuService/ClaimLicenseResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/ClaimLicenseDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.ClaimLicenseResponse ClaimLicense(DpuProxyLayerWCF.DpuWCFServiceProxy.ClaimLicenseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ClaimLicense", ReplyAction="http://dpuservice.example/DpuService/ClaimLicenseResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.ClaimLicenseResponse> ClaimLicenseAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.ClaimLicenseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ReleaseLicense", ReplyAction="http://dpuservice.example/DpuService/ReleaseLicenseResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/ReleaseLicenseDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.ReleaseLicenseResponse ReleaseLicense(DpuProxyLayerWCF.DpuWCFServiceProxy.ReleaseLicenseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ReleaseLicense", ReplyAction="http://dpuservice.example/DpuService/ReleaseLicenseResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.ReleaseLicenseResponse> ReleaseLicenseAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.ReleaseLicenseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/FeedBackLicense", ReplyAction="http://dpuservice.example/DpuService/FeedBackLicenseResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/FeedBackLicenseDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.FeedBackLicenseResponse FeedBackLicense(DpuProxyLayerWCF.DpuWCFServiceProxy.FeedBackLicenseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/FeedBackLicense", ReplyAction="http://dpuservice.example/DpuService/FeedBackLicenseResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.FeedBackLicenseResponse> FeedBackLicenseAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.FeedBackLicenseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetProfileDS", ReplyAction="http://dpuservice.example/DpuService/GetProfileDSResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetProfileDSDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetProfileDSResponse GetProfileDS(DpuProxyLayerWCF.DpuWCFServiceProxy.GetProfileDSRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetProfileDS", ReplyAction="http://dpuservice.example/DpuService/GetProfileDSResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetProfileDSResponse> GetProfileDSAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetProfileDSRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetSubProfileDS", ReplyAction="http://dpuservice.example/DpuService/GetSubProfileDSResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetSubProfileDSDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetSubProfileDSResponse GetSubProfileDS(DpuProxyLayerWCF.DpuWCFServiceProxy.GetSubProfileDSRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetSubProfileDS", ReplyAction="http://dpuservice.example/DpuService/GetSubProfileDSResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetSubProfileDSResponse> GetSubProfileDSAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetSubProfileDSRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/UpdateData", ReplyAction="http://dpuservice.example/DpuService/UpdateDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/UpdateDataDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.UpdateDataResponse UpdateData(DpuProxyLayerWCF.DpuWCFServiceProxy.UpdateDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/UpdateData", ReplyAction="http://dpuservice.example/DpuService/UpdateDataResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.UpdateDataResponse> UpdateDataAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.UpdateDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetProfileNames", ReplyAction="http://dpuservice.example/DpuService/GetProfileNamesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetProfileNamesDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetProfileNamesResponse GetProfileNames(DpuProxyLayerWCF.DpuWCFServiceProxy.GetProfileNamesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetProfileNames", ReplyAction="http://dpuservice.example/DpuService/GetProfileNamesResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetProfileNamesResponse> GetProfileNamesAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetProfileNamesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetSubProfileNames", ReplyAction="http://dpuservice.example/DpuService/GetSubProfileNamesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetSubProfileNamesDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetSubProfileNamesResponse GetSubProfileNames(DpuProxyLayerWCF.DpuWCFServiceProxy.GetSubProfileNamesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetSubProfileNames", ReplyAction="http://dpuservice.example/DpuService/GetSubProfileNamesResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetSubProfileNamesResponse> GetSubProfileNamesAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetSubProfileNamesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/AddProfile", ReplyAction="http://dpuservice.example/DpuService/AddProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/AddProfileDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.AddProfileResponse AddProfile(DpuProxyLayerWCF.DpuWCFServiceProxy.AddProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/AddProfile", ReplyAction="http://dpuservice.example/DpuService/AddProfileResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.AddProfileResponse> AddProfileAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.AddProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ChangeProfileAdjustInfo1", ReplyAction="http://dpuservice.example/DpuService/ChangeProfileAdjustInfo1Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/ChangeProfileAdjustInfo1DpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeProfileAdjustInfo1Response ChangeProfileAdjustInfo1(DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeProfileAdjustInfo1Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ChangeProfileAdjustInfo1", ReplyAction="http://dpuservice.example/DpuService/ChangeProfileAdjustInfo1Response")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeProfileAdjustInfo1Response> ChangeProfileAdjustInfo1Async(DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeProfileAdjustInfo1Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ChangeProfile", ReplyAction="http://dpuservice.example/DpuService/ChangeProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/ChangeProfileDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeProfileResponse ChangeProfile(DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ChangeProfile", ReplyAction="http://dpuservice.example/DpuService/ChangeProfileResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeProfileResponse> ChangeProfileAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetProfile", ReplyAction="http://dpuservice.example/DpuService/GetProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetProfileDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetProfileResponse GetProfile(DpuProxyLayerWCF.DpuWCFServiceProxy.GetProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetProfile", ReplyAction="http://dpuservice.example/DpuService/GetProfileResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetProfileResponse> GetProfileAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/DeleteProfile", ReplyAction="http://dpuservice.example/DpuService/DeleteProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/DeleteProfileDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.DeleteProfileResponse DeleteProfile(DpuProxyLayerWCF.DpuWCFServiceProxy.DeleteProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/DeleteProfile", ReplyAction="http://dpuservice.example/DpuService/DeleteProfileResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.DeleteProfileResponse> DeleteProfileAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.DeleteProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/MirrorProfiles", ReplyAction="http://dpuservice.example/DpuService/MirrorProfilesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/MirrorProfilesDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.MirrorProfilesResponse MirrorProfiles(DpuProxyLayerWCF.DpuWCFServiceProxy.MirrorProfilesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/MirrorProfiles", ReplyAction="http://dpuservice.example/DpuService/MirrorProfilesResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.MirrorProfilesResponse> MirrorProfilesAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.MirrorProfilesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/PublishRights", ReplyAction="http://dpuservice.example/DpuService/PublishRightsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/PublishRightsDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.PublishRightsResponse PublishRights(DpuProxyLayerWCF.DpuWCFServiceProxy.PublishRightsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/PublishRights", ReplyAction="http://dpuservice.example/DpuService/PublishRightsResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.PublishRightsResponse> PublishRightsAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.PublishRightsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetRights", ReplyAction="http://dpuservice.example/DpuService/GetRightsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetRightsDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetRightsResponse GetRights(DpuProxyLayerWCF.DpuWCFServiceProxy.GetRightsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetRights", ReplyAction="http://dpuservice.example/DpuService/GetRightsResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetRightsResponse> GetRightsAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetRightsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/RemoveRights", ReplyAction="http://dpuservice.example/DpuService/RemoveRightsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/RemoveRightsDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.RemoveRightsResponse RemoveRights(DpuProxyLayerWCF.DpuWCFServiceProxy.RemoveRightsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/RemoveRights", ReplyAction="http://dpuservice.example/DpuService/RemoveRightsResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.RemoveRightsResponse> RemoveRightsAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.RemoveRightsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SqlExecute", ReplyAction="http://dpuservice.example/DpuService/SqlExecuteResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/SqlExecuteDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.SqlExecuteResponse SqlExecute(DpuProxyLayerWCF.DpuWCFServiceProxy.SqlExecuteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SqlExecute", ReplyAction="http://dpuservice.example/DpuService/SqlExecuteResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.SqlExecuteResponse> SqlExecuteAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.SqlExecuteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetGroupList", ReplyAction="http://dpuservice.example/DpuService/GetGroupListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetGroupListDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetGroupListResponse GetGroupList(DpuProxyLayerWCF.DpuWCFServiceProxy.GetGroupListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetGroupList", ReplyAction="http://dpuservice.example/DpuService/GetGroupListResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetGroupListResponse> GetGroupListAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetGroupListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetStationGroup", ReplyAction="http://dpuservice.example/DpuService/GetStationGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetStationGroupDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetStationGroupResponse GetStationGroup(DpuProxyLayerWCF.DpuWCFServiceProxy.GetStationGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetStationGroup", ReplyAction="http://dpuservice.example/DpuService/GetStationGroupResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetStationGroupResponse> GetStationGroupAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetStationGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SetStationGroup", ReplyAction="http://dpuservice.example/DpuService/SetStationGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/SetStationGroupDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.SetStationGroupResponse SetStationGroup(DpuProxyLayerWCF.DpuWCFServiceProxy.SetStationGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SetStationGroup", ReplyAction="http://dpuservice.example/DpuService/SetStationGroupResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.SetStationGroupResponse> SetStationGroupAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.SetStationGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SetGroupsStations", ReplyAction="http://dpuservice.example/DpuService/SetGroupsStationsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/SetGroupsStationsDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.SetGroupsStationsResponse SetGroupsStations(DpuProxyLayerWCF.DpuWCFServiceProxy.SetGroupsStationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SetGroupsStations", ReplyAction="http://dpuservice.example/DpuService/SetGroupsStationsResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.SetGroupsStationsResponse> SetGroupsStationsAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.SetGroupsStationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SetGroupStations", ReplyAction="http://dpuservice.example/DpuService/SetGroupStationsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/SetGroupStationsDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.SetGroupStationsResponse SetGroupStations(DpuProxyLayerWCF.DpuWCFServiceProxy.SetGroupStationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SetGroupStations", ReplyAction="http://dpuservice.example/DpuService/SetGroupStationsResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.SetGroupStationsResponse> SetGroupStationsAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.SetGroupStationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/CreateGroups", ReplyAction="http://dpuservice.example/DpuService/CreateGroupsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/CreateGroupsDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.CreateGroupsResponse CreateGroups(DpuProxyLayerWCF.DpuWCFServiceProxy.CreateGroupsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/CreateGroups", ReplyAction="http://dpuservice.example/DpuService/CreateGroupsResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.CreateGroupsResponse> CreateGroupsAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.CreateGroupsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ChangeGroupName", ReplyAction="http://dpuservice.example/DpuService/ChangeGroupNameResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/ChangeGroupNameDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeGroupNameResponse ChangeGroupName(DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeGroupNameRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ChangeGroupName", ReplyAction="http://dpuservice.example/DpuService/ChangeGroupNameResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeGroupNameResponse> ChangeGroupNameAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeGroupNameRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/RemoveGroups", ReplyAction="http://dpuservice.example/DpuService/RemoveGroupsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/RemoveGroupsDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.RemoveGroupsResponse RemoveGroups(DpuProxyLayerWCF.DpuWCFServiceProxy.RemoveGroupsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/RemoveGroups", ReplyAction="http://dpuservice.example/DpuService/RemoveGroupsResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.RemoveGroupsResponse> RemoveGroupsAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.RemoveGroupsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetGroupStations", ReplyAction="http://dpuservice.example/DpuService/GetGroupStationsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetGroupStationsDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetGroupStationsResponse GetGroupStations(DpuProxyLayerWCF.DpuWCFServiceProxy.GetGroupStationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetGroupStations", ReplyAction="http://dpuservice.example/DpuService/GetGroupStationsResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetGroupStationsResponse> GetGroupStationsAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetGroupStationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetGroupProfiles", ReplyAction="http://dpuservice.example/DpuService/GetGroupProfilesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetGroupProfilesDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetGroupProfilesResponse GetGroupProfiles(DpuProxyLayerWCF.DpuWCFServiceProxy.GetGroupProfilesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetGroupProfiles", ReplyAction="http://dpuservice.example/DpuService/GetGroupProfilesResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetGroupProfilesResponse> GetGroupProfilesAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetGroupProfilesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SetGroupsProfiles", ReplyAction="http://dpuservice.example/DpuService/SetGroupsProfilesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/SetGroupsProfilesDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.SetGroupsProfilesResponse SetGroupsProfiles(DpuProxyLayerWCF.DpuWCFServiceProxy.SetGroupsProfilesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SetGroupsProfiles", ReplyAction="http://dpuservice.example/DpuService/SetGroupsProfilesResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.SetGroupsProfilesResponse> SetGroupsProfilesAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.SetGroupsProfilesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SetGroupProfiles", ReplyAction="http://dpuservice.example/DpuService/SetGroupProfilesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/SetGroupProfilesDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.SetGroupProfilesResponse SetGroupProfiles(DpuProxyLayerWCF.DpuWCFServiceProxy.SetGroupProfilesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SetGroupProfiles", ReplyAction="http://dpuservice.example/DpuService/SetGroupProfilesResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.SetGroupProfilesResponse> SetGroupProfilesAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.SetGroupProfilesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetSecureTransmissionState", ReplyAction="http://dpuservice.example/DpuService/GetSecureTransmissionStateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetSecureTransmissionStateDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool GetSecureTransmissionState();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetSecureTransmissionState", ReplyAction="http://dpuservice.example/DpuService/GetSecureTransmissionStateResponse")]
        System.Threading.Tasks.Task<bool> GetSecureTransmissionStateAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetSecureTransmissionMethod", ReplyAction="http://dpuservice.example/DpuService/GetSecureTransmissionMethodResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetSecureTransmissionMethodDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int GetSecureTransmissionMethod();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetSecureTransmissionMethod", ReplyAction="http://dpuservice.example/DpuService/GetSecureTransmissionMethodResponse")]
        System.Threading.Tasks.Task<int> GetSecureTransmissionMethodAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetSecureRepositoryState", ReplyAction="http://dpuservice.example/DpuService/GetSecureRepositoryStateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetSecureRepositoryStateDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool GetSecureRepositoryState();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetSecureRepositoryState", ReplyAction="http://dpuservice.example/DpuService/GetSecureRepositoryStateResponse")]
        System.Threading.Tasks.Task<bool> GetSecureRepositoryStateAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/TestConnection", ReplyAction="http://dpuservice.example/DpuService/TestConnectionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/TestConnectionDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.TestConnectionResponse TestConnection(DpuProxyLayerWCF.DpuWCFServiceProxy.TestConnectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/TestConnection", ReplyAction="http://dpuservice.example/DpuService/TestConnectionResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.TestConnectionResponse> TestConnectionAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.TestConnectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/Ping", ReplyAction="http://dpuservice.example/DpuService/PingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/PingDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.PingResponse Ping(DpuProxyLayerWCF.DpuWCFServiceProxy.PingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/Ping", ReplyAction="http://dpuservice.example/DpuService/PingResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.PingResponse> PingAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.PingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/Ping1", ReplyAction="http://dpuservice.example/DpuService/Ping1Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/Ping1DpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.Ping1Response Ping1(DpuProxyLayerWCF.DpuWCFServiceProxy.Ping1Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/Ping1", ReplyAction="http://dpuservice.example/DpuService/Ping1Response")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.Ping1Response> Ping1Async(DpuProxyLayerWCF.DpuWCFServiceProxy.Ping1Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ServerStatus", ReplyAction="http://dpuservice.example/DpuService/ServerStatusResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/ServerStatusDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.ServerStatusResponse ServerStatus(DpuProxyLayerWCF.DpuWCFServiceProxy.ServerStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ServerStatus", ReplyAction="http://dpuservice.example/DpuService/ServerStatusResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.ServerStatusResponse> ServerStatusAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.ServerStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetLogContent", ReplyAction="http://dpuservice.example/DpuService/GetLogContentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetLogContentDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetLogContentResponse GetLogContent(DpuProxyLayerWCF.DpuWCFServiceProxy.GetLogContentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetLogContent", ReplyAction="http://dpuservice.example/DpuService/GetLogContentResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetLogContentResponse> GetLogContentAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetLogContentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ClearLogContent", ReplyAction="http://dpuservice.example/DpuService/ClearLogContentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/ClearLogContentDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.ClearLogContentResponse ClearLogContent(DpuProxyLayerWCF.DpuWCFServiceProxy.ClearLogContentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ClearLogContent", ReplyAction="http://dpuservice.example/DpuService/ClearLogContentResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.ClearLogContentResponse> ClearLogContentAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.ClearLogContentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/EnableLogging", ReplyAction="http://dpuservice.example/DpuService/EnableLoggingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/EnableLoggingDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.EnableLoggingResponse EnableLogging(DpuProxyLayerWCF.DpuWCFServiceProxy.EnableLoggingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/EnableLogging", ReplyAction="http://dpuservice.example/DpuService/EnableLoggingResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.EnableLoggingResponse> EnableLoggingAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.EnableLoggingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SendALiveNotification", ReplyAction="http://dpuservice.example/DpuService/SendALiveNotificationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/SendALiveNotificationDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.SendALiveNotificationResponse SendALiveNotification(DpuProxyLayerWCF.DpuWCFServiceProxy.SendALiveNotificationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SendALiveNotification", ReplyAction="http://dpuservice.example/DpuService/SendALiveNotificationResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.SendALiveNotificationResponse> SendALiveNotificationAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.SendALiveNotificationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetInvolvedStations", ReplyAction="http://dpuservice.example/DpuService/GetInvolvedStationsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetInvolvedStationsDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetInvolvedStationsResponse GetInvolvedStations(DpuProxyLayerWCF.DpuWCFServiceProxy.GetInvolvedStationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetInvolvedStations", ReplyAction="http://dpuservice.example/DpuService/GetInvolvedStationsResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetInvolvedStationsResponse> GetInvolvedStationsAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetInvolvedStationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SetAliveReturnState", ReplyAction="http://dpuservice.example/DpuService/SetAliveReturnStateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/SetAliveReturnStateDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.SetAliveReturnStateResponse SetAliveReturnState(DpuProxyLayerWCF.DpuWCFServiceProxy.SetAliveReturnStateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SetAliveReturnState", ReplyAction="http://dpuservice.example/DpuService/SetAliveReturnStateResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.SetAliveReturnStateResponse> SetAliveReturnStateAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.SetAliveReturnStateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetMessage", ReplyAction="http://dpuservice.example/DpuService/GetMessageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetMessageDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetMessageResponse GetMessage(DpuProxyLayerWCF.DpuWCFServiceProxy.GetMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetMessage", ReplyAction="http://dpuservice.example/DpuService/GetMessageResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetMessageResponse> GetMessageAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/PostMessage", ReplyAction="http://dpuservice.example/DpuService/PostMessageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/PostMessageDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.PostMessageResponse PostMessage(DpuProxyLayerWCF.DpuWCFServiceProxy.PostMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/PostMessage", ReplyAction="http://dpuservice.example/DpuService/PostMessageResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.PostMessageResponse> PostMessageAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.PostMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetCVariablePacket", ReplyAction="http://dpuservice.example/DpuService/GetCVariablePacketResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetCVariablePacketDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetCVariablePacketResponse GetCVariablePacket(DpuProxyLayerWCF.DpuWCFServiceProxy.GetCVariablePacketRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetCVariablePacket", ReplyAction="http://dpuservice.example/DpuService/GetCVariablePacketResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetCVariablePacketResponse> GetCVariablePacketAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetCVariablePacketRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/RegisterCVariable", ReplyAction="http://dpuservice.example/DpuService/RegisterCVariableResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/RegisterCVariableDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.RegisterCVariableResponse RegisterCVariable(DpuProxyLayerWCF.DpuWCFServiceProxy.RegisterCVariableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/RegisterCVariable", ReplyAction="http://dpuservice.example/DpuService/RegisterCVariableResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.RegisterCVariableResponse> RegisterCVariableAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.RegisterCVariableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetCVariable", ReplyAction="http://dpuservice.example/DpuService/GetCVariableResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetCVariableDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetCVariableResponse GetCVariable(DpuProxyLayerWCF.DpuWCFServiceProxy.GetCVariableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetCVariable", ReplyAction="http://dpuservice.example/DpuService/GetCVariableResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetCVariableResponse> GetCVariableAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetCVariableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/DeleteCVariable", ReplyAction="http://dpuservice.example/DpuService/DeleteCVariableResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/DeleteCVariableDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.DeleteCVariableResponse DeleteCVariable(DpuProxyLayerWCF.DpuWCFServiceProxy.DeleteCVariableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/DeleteCVariable", ReplyAction="http://dpuservice.example/DpuService/DeleteCVariableResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.DeleteCVariableResponse> DeleteCVariableAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.DeleteCVariableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ResetCVariable", ReplyAction="http://dpuservice.example/DpuService/ResetCVariableResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/ResetCVariableDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.ResetCVariableResponse ResetCVariable(DpuProxyLayerWCF.DpuWCFServiceProxy.ResetCVariableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ResetCVariable", ReplyAction="http://dpuservice.example/DpuService/ResetCVariableResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.ResetCVariableResponse> ResetCVariableAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.ResetCVariableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetCVariableList", ReplyAction="http://dpuservice.example/DpuService/GetCVariableListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetCVariableListDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetCVariableListResponse GetCVariableList(DpuProxyLayerWCF.DpuWCFServiceProxy.GetCVariableListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetCVariableList", ReplyAction="http://dpuservice.example/DpuService/GetCVariableListResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetCVariableListResponse> GetCVariableListAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetCVariableListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetDivisionList", ReplyAction="http://dpuservice.example/DpuService/GetDivisionListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetDivisionListDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetDivisionListResponse GetDivisionList(DpuProxyLayerWCF.DpuWCFServiceProxy.GetDivisionListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetDivisionList", ReplyAction="http://dpuservice.example/DpuService/GetDivisionListResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetDivisionListResponse> GetDivisionListAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetDivisionListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/AddDivisions", ReplyAction="http://dpuservice.example/DpuService/AddDivisionsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/AddDivisionsDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.AddDivisionsResponse AddDivisions(DpuProxyLayerWCF.DpuWCFServiceProxy.AddDivisionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/AddDivisions", ReplyAction="http://dpuservice.example/DpuService/AddDivisionsResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.AddDivisionsResponse> AddDivisionsAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.AddDivisionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/AddStationsToDivision", ReplyAction="http://dpuservice.example/DpuService/AddStationsToDivisionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/AddStationsToDivisionDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.AddStationsToDivisionResponse AddStationsToDivision(DpuProxyLayerWCF.DpuWCFServiceProxy.AddStationsToDivisionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/AddStationsToDivision", ReplyAction="http://dpuservice.example/DpuService/AddStationsToDivisionResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.AddStationsToDivisionResponse> AddStationsToDivisionAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.AddStationsToDivisionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetDivisionStationList", ReplyAction="http://dpuservice.example/DpuService/GetDivisionStationListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetDivisionStationListDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetDivisionStationListResponse GetDivisionStationList(DpuProxyLayerWCF.DpuWCFServiceProxy.GetDivisionStationListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetDivisionStationList", ReplyAction="http://dpuservice.example/DpuService/GetDivisionStationListResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetDivisionStationListResponse> GetDivisionStationListAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetDivisionStationListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/RemoveDivisions", ReplyAction="http://dpuservice.example/DpuService/RemoveDivisionsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/RemoveDivisionsDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.RemoveDivisionsResponse RemoveDivisions(DpuProxyLayerWCF.DpuWCFServiceProxy.RemoveDivisionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/RemoveDivisions", ReplyAction="http://dpuservice.example/DpuService/RemoveDivisionsResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.RemoveDivisionsResponse> RemoveDivisionsAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.RemoveDivisionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ChangeDivisions", ReplyAction="http://dpuservice.example/DpuService/ChangeDivisionsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/ChangeDivisionsDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeDivisionsResponse ChangeDivisions(DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeDivisionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/ChangeDivisions", ReplyAction="http://dpuservice.example/DpuService/ChangeDivisionsResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeDivisionsResponse> ChangeDivisionsAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.ChangeDivisionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/RemoveStationsFromDivision", ReplyAction="http://dpuservice.example/DpuService/RemoveStationsFromDivisionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/RemoveStationsFromDivisionDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.RemoveStationsFromDivisionResponse RemoveStationsFromDivision(DpuProxyLayerWCF.DpuWCFServiceProxy.RemoveStationsFromDivisionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/RemoveStationsFromDivision", ReplyAction="http://dpuservice.example/DpuService/RemoveStationsFromDivisionResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.RemoveStationsFromDivisionResponse> RemoveStationsFromDivisionAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.RemoveStationsFromDivisionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SupportDivisionStation", ReplyAction="http://dpuservice.example/DpuService/SupportDivisionStationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/SupportDivisionStationDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.SupportDivisionStationResponse SupportDivisionStation(DpuProxyLayerWCF.DpuWCFServiceProxy.SupportDivisionStationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SupportDivisionStation", ReplyAction="http://dpuservice.example/DpuService/SupportDivisionStationResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.SupportDivisionStationResponse> SupportDivisionStationAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.SupportDivisionStationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetAliasesList", ReplyAction="http://dpuservice.example/DpuService/GetAliasesListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetAliasesListDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetAliasesListResponse GetAliasesList(DpuProxyLayerWCF.DpuWCFServiceProxy.GetAliasesListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetAliasesList", ReplyAction="http://dpuservice.example/DpuService/GetAliasesListResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetAliasesListResponse> GetAliasesListAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetAliasesListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SetGVariable", ReplyAction="http://dpuservice.example/DpuService/SetGVariableResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/SetGVariableDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.SetGVariableResponse SetGVariable(DpuProxyLayerWCF.DpuWCFServiceProxy.SetGVariableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/SetGVariable", ReplyAction="http://dpuservice.example/DpuService/SetGVariableResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.SetGVariableResponse> SetGVariableAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.SetGVariableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetGVariable", ReplyAction="http://dpuservice.example/DpuService/GetGVariableResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer), Action="http://dpuservice.example/DpuService/GetGVariableDpuFaultContainerFault", Name="DpuService.DpuFaultContainer", Namespace="http://dpuservice.example")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DpuProxyLayerWCF.DpuWCFServiceProxy.GetGVariableResponse GetGVariable(DpuProxyLayerWCF.DpuWCFServiceProxy.GetGVariableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://dpuservice.example/DpuService/GetGVariable", ReplyAction="http://dpuservice.example/DpuService/GetGVariableResponse")]
        System.Threading.Tasks.Task<DpuProxyLayerWCF.DpuWCFServiceProxy.GetGVariableResponse> GetGVariableAsync(DpuProxyLayerWCF.DpuWCFServiceProxy.GetGVariableRequest request);
    }
}
