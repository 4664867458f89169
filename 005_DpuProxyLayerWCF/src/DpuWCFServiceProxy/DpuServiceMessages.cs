/*
 * Declares the wrapped SOAP message contracts for the DPU operations. Each request class becomes
 * one wrapper element named after its operation, and each response class one named after the
 * operation plus Response, both in the Ns.Dpu namespace. Body members follow their Order. The
 * XmlSerializer attributes write nulls as nil elements and put array items into the namespace the
 * DataContractSerializer uses for arrays. A member that appears in a request and again in its
 * response carries a value both ways, and a member named after the operation plus Result holds its
 * return value.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace DpuProxyLayerWCF.DpuWCFServiceProxy
{
    /// <summary>
    /// Holds the two namespaces every contract here uses, as compile-time constants, so each
    /// attribute can name them.
    /// </summary>
    internal static class Ns
    {
        /// <summary>
        /// Must equal the Namespace of DpuService's ServiceContract; otherwise no wrapper or body
        /// element here matches what the service dispatches.
        /// </summary>
        internal const string Dpu = "http://dpuservice.example/";
        /// <summary>
        /// The namespace the DataContractSerializer gives array items. Under the XmlSerializer,
        /// string, uint and object items keep their default names string, unsignedInt and anyType,
        /// so with this namespace arrays look the same as DataContractSerializer output.
        /// </summary>
        internal const string Arrays = "http://schemas.microsoft.com/2003/10/Serialization/Arrays";
    }

    [MessageContract(WrapperName = "RemoveGroupProfiles", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class RemoveGroupProfilesRequest
    {
        /// <summary>
        /// Order fixes each element's position in the wrapper, so nSecure comes first and sMessage
        /// last; the receiver reads them in that order. Value-type members such as this int carry
        /// no IsNullable, because the XmlSerializer rejects IsNullable = true on a non-nullable
        /// value type.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        /// <summary>
        /// Under the XmlSerializer, IsNullable = true writes a null string as an element marked
        /// xsi:nil instead of leaving it out. For example, sStation = null travels as an empty
        /// sStation element with xsi:nil="true".
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        /// <summary>
        /// A null array travels as a nil element and an empty array as an empty one, so null and
        /// zero length stay distinct. Profiles = { "A", "B" } becomes a Profiles element holding
        /// two string elements, A and B, in Ns.Arrays.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Profiles;
        /// <summary>
        /// sMessage appears here and again in the response, so the caller's text goes out with the
        /// call and the reply carries the text the service leaves in it.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "RemoveGroupProfilesResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class RemoveGroupProfilesResponse
    {
        /// <summary>
        /// The reply carries only sMessage; the operation returns no other value.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetProfileGroup", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetProfileGroupRequest
    {
        /// <summary>
        /// The request holds only the four members most operations start with; the lists arrive
        /// only in the reply.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetProfileGroupResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetProfileGroupResponse
    {
        /// <summary>
        /// Profiles, Groups and UIAdjustInfo are three separate arrays. Nothing in the contract
        /// ties their lengths together, so any pairing by index is left to sender and receiver.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Profiles;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Groups;
        /// <summary>
        /// Each uint item travels as an unsignedInt element in Ns.Arrays; a uint value such as
        /// 4294967295 fits without loss.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public uint[] UIAdjustInfo;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SetProfileGroup", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SetProfileGroupRequest
    {
        /// <summary>
        /// Sends the same three arrays as the GetProfileGroup reply, in the same relative order, in
        /// the other direction; sMessage moves from Order 3 there to Order 6 here.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Profiles;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Groups;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public uint[] UIAdjustInfo;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SetProfileGroupResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SetProfileGroupResponse
    {
        /// <summary>
        /// The reply is only the updated sMessage.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetStationProfiles", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetStationProfilesRequest
    {
        /// <summary>
        /// Same four leading members as GetProfileGroup; only the wrapper element name tells the
        /// two operations apart on the wire.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetStationProfilesResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetStationProfilesResponse
    {
        /// <summary>
        /// The station's profiles come back as one string array, followed by sMessage at Order 1.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Profiles;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "CollectKnownStations", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class CollectKnownStationsRequest
    {
        /// <summary>
        /// Another request of the four common members, named by its own wrapper.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "CollectKnownStationsResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class CollectKnownStationsResponse
    {
        /// <summary>
        /// The element name comes from the member name, so StrStations is the name on the wire.
        /// Renaming the field renames the element, and the peer no longer finds it.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] StrStations;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "UploadStreamBegin", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class UploadStreamBeginRequest
    {
        /// <summary>
        /// The upload calls carry no nSecure and no sMessage; the body starts with sStation at
        /// Order 0.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sUser;
        /// <summary>
        /// Under the XmlSerializer, object[] items travel as anyType elements, each with an
        /// xsi:type for its runtime type. A type the serializer wasn't told about makes
        /// serialization throw.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public object[] nodeContainer;
    }
    [MessageContract(WrapperName = "UploadStreamBeginResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class UploadStreamBeginResponse
    {
        /// <summary>
        /// The reply sends an object array back under the same member name nodeContainer, at Order
        /// 0 here instead of Order 2.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public object[] nodeContainer;
        /// <summary>
        /// guid comes only in this reply; the UploadStream and UploadStreamEnd requests each carry
        /// a guid member of their own.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string guid;
    }
    [MessageContract(WrapperName = "UploadStreamEnd", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class UploadStreamEndRequest
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sUser;
        /// <summary>
        /// guid again, placed after sStation and sUser and before the command value.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string guid;
        /// <summary>
        /// A plain int, so the contract accepts any value; the reply to this call is an empty
        /// wrapper element.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3)] public int nTransactionCommand;
    }
    [MessageContract(WrapperName = "UploadStreamEndResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class UploadStreamEndResponse
    {
    }
    [MessageContract(WrapperName = "UploadStream", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class UploadStreamRequest
    {
        /// <summary>
        /// Here nodeContainer comes last, at Order 3 after guid, while in UploadStreamBegin it sits
        /// at Order 2; each class keeps its own order.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string guid;
        /// <summary>
        /// Each call sends one object array; the reply is an empty wrapper, so only a fault shows a
        /// failure.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public object[] nodeContainer;
    }
    [MessageContract(WrapperName = "UploadStreamResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class UploadStreamResponse
    {
    }
    [MessageContract(WrapperName = "AddSubProfile", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class AddSubProfileRequest
    {
        /// <summary>
        /// Thirteen members at Order 0 to 12. The order follows this operation's parameter list,
        /// not a layout shared with GetSubProfile, where dtLastChange comes last instead of before
        /// sConfiguration.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        /// <summary>
        /// sPName and nPVersion come before the sub-profile's own name, type and version.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sPName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4)] public int nPVersion;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5), XmlElement(IsNullable = true)] public string sSName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6), XmlElement(IsNullable = true)] public string sSType;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 7)] public int nSVersion;
        /// <summary>
        /// DateTime is a value type and travels as xs:dateTime text. It has no nil form, so every
        /// request carries a date; a new instance holds DateTime.MinValue.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 8)] public DateTime dtLastChange;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 9), XmlElement(IsNullable = true)] public string sConfiguration;
        /// <summary>
        /// A plain uint, so all 32 bits travel; 0 is sent as 0, not left out.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 10)] public uint uiAdjustInfo;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 11), XmlElement(IsNullable = true)] public string sMetaInfo;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 12), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "AddSubProfileResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class AddSubProfileResponse
    {
        /// <summary>
        /// The reply is only sMessage.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ChangeSubProfileAdjustInfo", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ChangeSubProfileAdjustInfoRequest
    {
        /// <summary>
        /// Carries sSName, sSType, nSVersion, dtLastChange and the uiAdjustInfo value, but no
        /// configuration or meta info.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sSName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sSType;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5)] public int nSVersion;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6)] public DateTime dtLastChange;
        /// <summary>
        /// uiAdjustInfo sits at Order 7 here, after dtLastChange.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 7)] public uint uiAdjustInfo;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 8), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ChangeSubProfileAdjustInfoResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ChangeSubProfileAdjustInfoResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetSubProfile", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetSubProfileRequest
    {
        /// <summary>
        /// Members at Order 1 to 9 follow the parameter order of the service's GetSubProfileInt:
        /// sStation, sUser, sSName, sSType, nSVersion, then its ref values sConfiguration,
        /// uiAdjustInfo, sMetaInfo and dtLastChange.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sSName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sSType;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5)] public int nSVersion;
        /// <summary>
        /// Sent with the request even though the reply returns it too; a null here travels as nil.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6), XmlElement(IsNullable = true)] public string sConfiguration;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 7)] public uint uiAdjustInfo;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 8), XmlElement(IsNullable = true)] public string sMetaInfo;
        /// <summary>
        /// dtLastChange has no nil form, so the request always sends a date even when the caller
        /// has none to give.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 9)] public DateTime dtLastChange;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 10), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetSubProfileResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetSubProfileResponse
    {
        /// <summary>
        /// The reply returns the four ref values at Order 0 to 3 and sMessage at 4, in the same
        /// relative order as the request.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sConfiguration;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1)] public uint uiAdjustInfo;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sMetaInfo;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3)] public DateTime dtLastChange;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ChangeSubProfile", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ChangeSubProfileRequest
    {
        /// <summary>
        /// The same members as AddSubProfile without sPName and nPVersion; again dtLastChange at
        /// Order 6 comes before sConfiguration at 7.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sSName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sSType;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5)] public int nSVersion;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6)] public DateTime dtLastChange;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 7), XmlElement(IsNullable = true)] public string sConfiguration;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 8)] public uint uiAdjustInfo;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 9), XmlElement(IsNullable = true)] public string sMetaInfo;
        /// <summary>
        /// sMessage closes the request at Order 10; the reply carries only sMessage.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 10), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ChangeSubProfileResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ChangeSubProfileResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "DeleteSubProfile", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class DeleteSubProfileRequest
    {
        /// <summary>
        /// nCryptoMethod takes the Order 0 place that nSecure holds elsewhere. The element names
        /// differ, so the two can't stand in for each other on the wire.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nCryptoMethod;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sSName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sSType;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5)] public int nSVersion;
        /// <summary>
        /// There is no configuration member: the request names the sub-profile by sSName, sSType
        /// and nSVersion only.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "DeleteSubProfileResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class DeleteSubProfileResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "MirrorProfile", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class MirrorProfileRequest
    {
        /// <summary>
        /// Carries no nSecure or sMessage. The reply is an empty wrapper, so a failure shows only
        /// as a fault.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sUser;
        /// <summary>
        /// A class member gets IsNullable as well, so a null profile travels as nil; the profile's
        /// own members are laid out by its own serialization attributes.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public DpuServiceTransProfile profile;
    }
    [MessageContract(WrapperName = "MirrorProfileResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class MirrorProfileResponse
    {
    }
    [MessageContract(WrapperName = "MirrorSubProfile", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class MirrorSubProfileRequest
    {
        /// <summary>
        /// Same shape as MirrorProfile with a sub-profile object; its reply is also an empty
        /// wrapper.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public DpuServiceTransSubProfile subprofile;
    }
    [MessageContract(WrapperName = "MirrorSubProfileResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class MirrorSubProfileResponse
    {
    }
    [MessageContract(WrapperName = "CreateDpuStatReport", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class CreateDpuStatReportRequest
    {
        /// <summary>
        /// sGuid goes out and comes back; sParams goes out only.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sGuid;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sParams;
    }
    [MessageContract(WrapperName = "CreateDpuStatReportResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class CreateDpuStatReportResponse
    {
        /// <summary>
        /// Holds the operation's return value and comes before the returned sGuid.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] CreateDpuStatReportResult;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sGuid;
    }
    [MessageContract(WrapperName = "CreateDbDump", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class CreateDbDumpRequest
    {
        /// <summary>
        /// Only sStation and sUser; the result comes back as a string array.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sUser;
    }
    [MessageContract(WrapperName = "CreateDbDumpResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class CreateDbDumpResponse
    {
        /// <summary>
        /// The return value as a string array; null and empty stay distinct, as for every array
        /// here.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] CreateDbDumpResult;
    }
    [MessageContract(WrapperName = "GetDbDump", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetDbDumpRequest
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sUser;
        /// <summary>
        /// Names one table per call through sTableName; the result is a string array.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sTableName;
    }
    [MessageContract(WrapperName = "GetDbDumpResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetDbDumpResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] GetDbDumpResult;
    }
    [MessageContract(WrapperName = "SetDbDump", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SetDbDumpRequest
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sTableName;
        /// <summary>
        /// The string array travels in the request here; the reply is an empty wrapper.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Lines;
    }
    [MessageContract(WrapperName = "SetDbDumpResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SetDbDumpResponse
    {
    }
    [MessageContract(WrapperName = "DeleteGVariable", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class DeleteGVariableRequest
    {
        /// <summary>
        /// Names lists the variables the call acts on. An empty array and a null one travel as
        /// different elements.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Names;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "DeleteGVariableResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class DeleteGVariableResponse
    {
        /// <summary>
        /// The reply is only sMessage.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ResetGVariable", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ResetGVariableRequest
    {
        /// <summary>
        /// The same members in the same order as DeleteGVariable; only the wrapper name differs.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Names;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ResetGVariableResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ResetGVariableResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetGVariableList", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetGVariableListRequest
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        /// <summary>
        /// nCount goes out at Order 3 and comes back at Order 0 of the reply.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3)] public int nCount;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetGVariableListResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetGVariableListResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nCount;
        /// <summary>
        /// Names and Values are both string arrays here, while GetCVariableList sends its Values as
        /// uint items.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Names;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Values;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SetLicense", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SetLicenseRequest
    {
        /// <summary>
        /// sLicenseKeys is a string array at Order 3.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] sLicenseKeys;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SetLicenseResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SetLicenseResponse
    {
        /// <summary>
        /// Result comes back as a string array before sMessage.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Result;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetEmuInformation", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetEmuInformationRequest
    {
        /// <summary>
        /// Only the four common members; the answer arrives as the Result array.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetEmuInformationResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetEmuInformationResponse
    {
        /// <summary>
        /// A string array return value, followed by sMessage.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Result;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetLicenseOverView", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetLicenseOverViewRequest
    {
        /// <summary>
        /// Same four common members as GetEmuInformation under its own wrapper name.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetLicenseOverViewResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetLicenseOverViewResponse
    {
        /// <summary>
        /// Result comes back as a string array.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Result;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ClaimLicense", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ClaimLicenseRequest
    {
        /// <summary>
        /// Five string arrays, Manufacturer to SubType, at Order 3 to 7. As elsewhere, the contract
        /// doesn't check that their lengths agree.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Manufacturer;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Module;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Version;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Type;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 7), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] SubType;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 8), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ClaimLicenseResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ClaimLicenseResponse
    {
        /// <summary>
        /// guid here is an array, unlike the single guid string of the upload calls; keys follows
        /// it as a second array.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] guid;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] keys;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ReleaseLicense", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ReleaseLicenseRequest
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        /// <summary>
        /// guids is a string array at Order 3; the reply is only sMessage.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] guids;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ReleaseLicenseResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ReleaseLicenseResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "FeedBackLicense", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class FeedBackLicenseRequest
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        /// <summary>
        /// Same members and order as ReleaseLicense, under its own wrapper name.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] guids;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "FeedBackLicenseResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class FeedBackLicenseResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetProfileDS", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetProfileDSRequest
    {
        /// <summary>
        /// Carries sProfileName and nProfileVersion after the common members.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sProfileName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4)] public int nProfileVersion;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetProfileDSResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetProfileDSResponse
    {
        /// <summary>
        /// DS_Profile travels as a nested element under the XmlSerializer; a null value is written
        /// as nil.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public DS_Profile GetProfileDSResult;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetSubProfileDS", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetSubProfileDSRequest
    {
        /// <summary>
        /// Sub-profile name, type and version at Order 3 to 5; the reply is again a DS_Profile.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sSubProfileName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sSubProfileType;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5)] public int nSubProfileVersion;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetSubProfileDSResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetSubProfileDSResponse
    {
        /// <summary>
        /// The same DS_Profile result type as GetProfileDS, under its own Result name.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public DS_Profile GetSubProfileDSResult;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "UpdateData", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class UpdateDataRequest
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        /// <summary>
        /// Here the DS_Profile goes out in the request, and the reply holds only sMessage.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public DS_Profile ds;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "UpdateDataResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class UpdateDataResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetProfileNames", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetProfileNamesRequest
    {
        /// <summary>
        /// Sub-profile name, type and version, followed by the fDecorate flag.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sSubProfileName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sSubProfileType;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5)] public int nSubProfileVersion;
        /// <summary>
        /// A bool travels as true or false text and has no nil form; a new instance sends false.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6)] public bool fDecorate;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 7), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetProfileNamesResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetProfileNamesResponse
    {
        /// <summary>
        /// The names come back as one string array.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] StrProfileNames;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetSubProfileNames", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetSubProfileNamesRequest
    {
        /// <summary>
        /// Profile name and version, then fDecorate at Order 5.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sProfileName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4)] public int nProfileVersion;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5)] public bool fDecorate;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetSubProfileNamesResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetSubProfileNamesResponse
    {
        /// <summary>
        /// The names come back as a string array called StrNames.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] StrNames;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "AddProfile", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class AddProfileRequest
    {
        /// <summary>
        /// The profile counterpart of AddSubProfile: sPName and nPVersion, then dtLastChange,
        /// sConfiguration, uiAdjustInfo and sMetaInfo.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sPName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4)] public int nPVersion;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5)] public DateTime dtLastChange;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6), XmlElement(IsNullable = true)] public string sConfiguration;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 7)] public uint uiAdjustInfo;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 8), XmlElement(IsNullable = true)] public string sMetaInfo;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 9), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "AddProfileResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class AddProfileResponse
    {
        /// <summary>
        /// The reply is only sMessage.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ChangeProfileAdjustInfo1", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ChangeProfileAdjustInfo1Request
    {
        /// <summary>
        /// The wrapper name, trailing 1 included, names the operation on the wire, so it must match
        /// the service's operation name exactly as spelled.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sPName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4)] public int nPVersion;
        /// <summary>
        /// uiAdjustInfo at Order 5, directly after the profile version.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5)] public uint uiAdjustInfo;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ChangeProfileAdjustInfo1Response", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ChangeProfileAdjustInfo1Response
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ChangeProfile", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ChangeProfileRequest
    {
        /// <summary>
        /// Same members and order as AddProfile.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sPName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4)] public int nPVersion;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5)] public DateTime dtLastChange;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6), XmlElement(IsNullable = true)] public string sConfiguration;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 7)] public uint uiAdjustInfo;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 8), XmlElement(IsNullable = true)] public string sMetaInfo;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 9), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ChangeProfileResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ChangeProfileResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetProfile", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetProfileRequest
    {
        /// <summary>
        /// Like GetSubProfile: the four values at Order 5 to 8 go out, and the reply returns them
        /// at Order 0 to 3.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sPName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4)] public int nPVersion;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5), XmlElement(IsNullable = true)] public string sConfiguration;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6)] public uint uiAdjustInfo;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 7), XmlElement(IsNullable = true)] public string sMetaInfo;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 8)] public DateTime dtLastChange;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 9), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetProfileResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetProfileResponse
    {
        /// <summary>
        /// The four returned values lead the reply, followed by sMessage.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sConfiguration;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1)] public uint uiAdjustInfo;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sMetaInfo;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3)] public DateTime dtLastChange;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "DeleteProfile", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class DeleteProfileRequest
    {
        /// <summary>
        /// Only sPName and nPVersion after the common members.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sPName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4)] public int nPVersion;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "DeleteProfileResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class DeleteProfileResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "MirrorProfiles", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class MirrorProfilesRequest
    {
        /// <summary>
        /// nSecure sits at Order 5 here, after the destination members, not at Order 0; moving it
        /// would change the element order the service reads.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sDestinationHost;
        /// <summary>
        /// A plain int; the contract doesn't limit it to any range of port numbers.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3)] public int nDestinationPort;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sDestinationServerType;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5)] public int nSecure;
        /// <summary>
        /// The profiles to send go as a string array at Order 6.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Profiles;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 7), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "MirrorProfilesResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class MirrorProfilesResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "PublishRights", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class PublishRightsRequest
    {
        /// <summary>
        /// sNodeRights and sNodeControl are plain strings, so any XML they hold travels as escaped
        /// text, not as child elements.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sNodeRights;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sNodeControl;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "PublishRightsResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class PublishRightsResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetRights", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetRightsRequest
    {
        /// <summary>
        /// Module, group, rights ID and language at Order 3 to 6; sXmlRights goes out at Order 7.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sModule;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sGroup;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5), XmlElement(IsNullable = true)] public string sRightsID;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6), XmlElement(IsNullable = true)] public string sLanguage;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 7), XmlElement(IsNullable = true)] public string sXmlRights;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 8), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetRightsResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetRightsResponse
    {
        /// <summary>
        /// sXmlRights comes back at Order 0 of the reply.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sXmlRights;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "RemoveRights", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class RemoveRightsRequest
    {
        /// <summary>
        /// sNodeRemoves goes out at Order 3 and comes back at Order 0.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sNodeRemoves;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "RemoveRightsResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class RemoveRightsResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sNodeRemoves;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SqlExecute", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SqlExecuteRequest
    {
        /// <summary>
        /// No nSecure and no sMessage. sXmlDoc goes out and the reply returns it, in both
        /// directions as escaped string text.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sXmlDoc;
    }
    [MessageContract(WrapperName = "SqlExecuteResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SqlExecuteResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sXmlDoc;
    }
    [MessageContract(WrapperName = "GetGroupList", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetGroupListRequest
    {
        /// <summary>
        /// Only the four common members; the groups come back in StrGroups.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetGroupListResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetGroupListResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] StrGroups;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetStationGroup", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetStationGroupRequest
    {
        /// <summary>
        /// Four common members; the reply returns two arrays, StrGroups then StrStations.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetStationGroupResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetStationGroupResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] StrGroups;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] StrStations;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SetStationGroup", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SetStationGroupRequest
    {
        /// <summary>
        /// StrGroups travels in the request here; the reply is only sMessage.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] StrGroups;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SetStationGroupResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SetStationGroupResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SetGroupsStations", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SetGroupsStationsRequest
    {
        /// <summary>
        /// fRemoveAllFirst is a required bool, so it is always sent; a new instance sends false.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        /// <summary>
        /// Groups and Stations are two separate arrays at Order 3 and 4.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Groups;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Stations;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5)] public bool fRemoveAllFirst;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SetGroupsStationsResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SetGroupsStationsResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SetGroupStations", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SetGroupStationsRequest
    {
        /// <summary>
        /// A single sGroup string replaces the Groups array of SetGroupsStations; the remaining
        /// members keep the same order.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sGroup;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Stations;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5)] public bool fRemoveAllFirst;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SetGroupStationsResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SetGroupStationsResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "CreateGroups", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class CreateGroupsRequest
    {
        /// <summary>
        /// StrGroups carries the group names as a string array.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] StrGroups;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "CreateGroupsResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class CreateGroupsResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ChangeGroupName", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ChangeGroupNameRequest
    {
        /// <summary>
        /// sOldName comes before sNewName; swapping their Order would swap the values the service
        /// reads.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sOldName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sNewName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ChangeGroupNameResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ChangeGroupNameResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "RemoveGroups", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class RemoveGroupsRequest
    {
        /// <summary>
        /// Groups is a string array at Order 3.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Groups;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "RemoveGroupsResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class RemoveGroupsResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetGroupStations", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetGroupStationsRequest
    {
        /// <summary>
        /// Groups goes out as an array; the stations come back as another array.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Groups;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetGroupStationsResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetGroupStationsResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Stations;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetGroupProfiles", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetGroupProfilesRequest
    {
        /// <summary>
        /// A single sGroup; its profiles come back as a string array.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sGroup;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetGroupProfilesResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetGroupProfilesResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Profiles;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SetGroupsProfiles", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SetGroupsProfilesRequest
    {
        /// <summary>
        /// Groups and Profiles arrays, then the required fRemoveAllFirst bool.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Groups;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Profiles;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5)] public bool fRemoveAllFirst;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SetGroupsProfilesResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SetGroupsProfilesResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SetGroupProfiles", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SetGroupProfilesRequest
    {
        /// <summary>
        /// A single sGroup with a Profiles array, then fRemoveAllFirst.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sGroup;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Profiles;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5)] public bool fRemoveAllFirst;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SetGroupProfilesResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SetGroupProfilesResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "TestConnection", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class TestConnectionRequest
    {
        /// <summary>
        /// nMethod leads at Order 0. sVersion goes out and comes back, and TestConnectionResult
        /// holds the return value ahead of it.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nMethod;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sVersion;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "TestConnectionResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class TestConnectionResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string TestConnectionResult;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sVersion;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "Ping", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class PingRequest
    {
        /// <summary>
        /// The smallest request, sStation and sUser only; the reply is an empty wrapper, so a
        /// failure shows only as a fault.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sUser;
    }
    [MessageContract(WrapperName = "PingResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class PingResponse
    {
    }
    [MessageContract(WrapperName = "Ping1", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class Ping1Request
    {
        /// <summary>
        /// Ping plus sMessage, which goes out and comes back.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "Ping1Response", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class Ping1Response
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ServerStatus", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ServerStatusRequest
    {
        /// <summary>
        /// nMethod at Order 0; the reply is a Values string array.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nMethod;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ServerStatusResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ServerStatusResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Values;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetLogContent", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetLogContentRequest
    {
        /// <summary>
        /// nCryptoMethod leads, as in DeleteSubProfile. nValueCount goes out only, and the reply
        /// gives Values and fEnabled.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nCryptoMethod;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3)] public int nValueCount;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetLogContentResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetLogContentResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Values;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1)] public bool fEnabled;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ClearLogContent", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ClearLogContentRequest
    {
        /// <summary>
        /// Only the four common members; the reply is only sMessage.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ClearLogContentResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ClearLogContentResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "EnableLogging", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class EnableLoggingRequest
    {
        /// <summary>
        /// fEnable goes out at Order 3 and comes back at Order 0.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3)] public bool fEnable;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "EnableLoggingResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class EnableLoggingResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public bool fEnable;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SendALiveNotification", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SendALiveNotificationRequest
    {
        /// <summary>
        /// sMessage goes out only. The reply carries uiAction and sMessageReturn, the two members
        /// sent at Order 6 and 7.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sModule;
        /// <summary>
        /// dtClient is a required DateTime, so every notification carries one.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4)] public DateTime dtClient;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5), XmlElement(IsNullable = true)] public string sMessage;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6)] public uint uiAction;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 7), XmlElement(IsNullable = true)] public string sMessageReturn;
    }
    [MessageContract(WrapperName = "SendALiveNotificationResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SendALiveNotificationResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public uint uiAction;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessageReturn;
    }
    [MessageContract(WrapperName = "GetInvolvedStations", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetInvolvedStationsRequest
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        /// <summary>
        /// sExtPName goes out; the reply returns a string array as the operation's result.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sExtPName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetInvolvedStationsResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetInvolvedStationsResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] GetInvolvedStationsResult;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SetAliveReturnState", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SetAliveReturnStateRequest
    {
        /// <summary>
        /// Stations is an array, and nBit and fState are value types that are always sent.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Stations;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4)] public int nBit;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5)] public bool fState;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SetAliveReturnStateResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SetAliveReturnStateResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetMessage", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetMessageRequest
    {
        /// <summary>
        /// sMessage goes out in the request and comes back as the only member of the reply.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetMessageResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetMessageResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "PostMessage", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class PostMessageRequest
    {
        /// <summary>
        /// Here sMessage goes out only; the reply is an empty wrapper.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "PostMessageResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class PostMessageResponse
    {
    }
    [MessageContract(WrapperName = "GetCVariablePacket", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetCVariablePacketRequest
    {
        /// <summary>
        /// uiValueRangeStart and uiValueRangeStop go out at Order 5 and 6 and come back at Order 0
        /// and 1; uiPacketSize goes out only.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4)] public uint uiPacketSize;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5)] public uint uiValueRangeStart;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6)] public uint uiValueRangeStop;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 7), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetCVariablePacketResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetCVariablePacketResponse
    {
        /// <summary>
        /// The two range values lead the reply, before sMessage.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public uint uiValueRangeStart;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1)] public uint uiValueRangeStop;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "RegisterCVariable", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class RegisterCVariableRequest
    {
        /// <summary>
        /// sName, uiPacketSize and uiInitialValue at Order 3 to 5; the reply is only sMessage.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4)] public uint uiPacketSize;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5)] public uint uiInitialValue;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "RegisterCVariableResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class RegisterCVariableResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetCVariable", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetCVariableRequest
    {
        /// <summary>
        /// uiValue goes out at Order 4 and comes back at Order 0.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4)] public uint uiValue;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetCVariableResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetCVariableResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public uint uiValue;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "DeleteCVariable", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class DeleteCVariableRequest
    {
        /// <summary>
        /// Names is a string array; the reply is only sMessage.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Names;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "DeleteCVariableResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class DeleteCVariableResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ResetCVariable", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ResetCVariableRequest
    {
        /// <summary>
        /// The same members and order as DeleteCVariable.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Names;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ResetCVariableResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ResetCVariableResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetCVariableList", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetCVariableListRequest
    {
        /// <summary>
        /// nCount goes out and comes back.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3)] public int nCount;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetCVariableListResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetCVariableListResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nCount;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Names;
        /// <summary>
        /// Values is a uint array, so its items travel as unsignedInt elements, while the GVariable
        /// list sends strings.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public uint[] Values;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetDivisionList", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetDivisionListRequest
    {
        /// <summary>
        /// The four common members; the reply brings StrDivisions and StrDescriptions as two
        /// separate arrays.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetDivisionListResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetDivisionListResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] StrDivisions;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] StrDescriptions;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "AddDivisions", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class AddDivisionsRequest
    {
        /// <summary>
        /// Divisions and Descriptions are two separate arrays; the contract doesn't check that
        /// their lengths agree.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Divisions;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Descriptions;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "AddDivisionsResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class AddDivisionsResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "AddStationsToDivision", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class AddStationsToDivisionRequest
    {
        /// <summary>
        /// A single sDivision string with a Stations array.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sDivision;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Stations;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "AddStationsToDivisionResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class AddStationsToDivisionResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetDivisionStationList", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetDivisionStationListRequest
    {
        /// <summary>
        /// The reply returns three arrays, Divisions, Stations and Aliases, none tied to the
        /// others' length by the contract.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetDivisionStationListResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetDivisionStationListResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Divisions;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Stations;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Aliases;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "RemoveDivisions", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class RemoveDivisionsRequest
    {
        /// <summary>
        /// Divisions is a string array; the reply is only sMessage.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Divisions;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "RemoveDivisionsResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class RemoveDivisionsResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ChangeDivisions", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ChangeDivisionsRequest
    {
        /// <summary>
        /// Old name, new name and description as single strings at Order 3 to 5.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sDivisionOld;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sDivisionNew;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5), XmlElement(IsNullable = true)] public string sDescription;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 6), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "ChangeDivisionsResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class ChangeDivisionsResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "RemoveStationsFromDivision", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class RemoveStationsFromDivisionRequest
    {
        /// <summary>
        /// The same shape as AddStationsToDivision under its own wrapper name.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sDivision;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Stations;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "RemoveStationsFromDivisionResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class RemoveStationsFromDivisionResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SupportDivisionStation", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SupportDivisionStationRequest
    {
        /// <summary>
        /// nCryptoMethod leads; the reply's bool result has no nil form and is always present.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nCryptoMethod;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SupportDivisionStationResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SupportDivisionStationResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public bool SupportDivisionStationResult;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetAliasesList", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetAliasesListRequest
    {
        /// <summary>
        /// The reply returns Stations and a second array whose element name is Aliaes, exactly as
        /// the member is spelled.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetAliasesListResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetAliasesListResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Stations;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlArray(IsNullable = true), XmlArrayItem(Namespace = Ns.Arrays)] public string[] Aliaes;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SetGVariable", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SetGVariableRequest
    {
        /// <summary>
        /// sValue goes out only; the reply is only sMessage.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sValue;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "SetGVariableResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class SetGVariableResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetGVariable", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetGVariableRequest
    {
        /// <summary>
        /// sValue goes out at Order 4 and comes back at Order 0, before sMessage.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0)] public int nSecure;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sStation;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 2), XmlElement(IsNullable = true)] public string sUser;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 3), XmlElement(IsNullable = true)] public string sName;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 4), XmlElement(IsNullable = true)] public string sValue;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 5), XmlElement(IsNullable = true)] public string sMessage;
    }
    [MessageContract(WrapperName = "GetGVariableResponse", WrapperNamespace = Ns.Dpu, IsWrapped = true)]
    public partial class GetGVariableResponse
    {
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 0), XmlElement(IsNullable = true)] public string sValue;
        [MessageBodyMember(Namespace = Ns.Dpu, Order = 1), XmlElement(IsNullable = true)] public string sMessage;
    }
}
