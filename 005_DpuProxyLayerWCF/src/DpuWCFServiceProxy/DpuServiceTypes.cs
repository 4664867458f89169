/*
 * Declares the data shapes exchanged with the DPU service: a fault detail, a transfer profile that
 * carries an array of sub-profiles, and a typed DataSet with one PROFILE_ASSIGN table. The Xml
 * attributes fix element names, namespaces and element order for the XmlSerializer. Each
 * value-type field is paired with an XmlIgnore'd ...Specified flag, which XmlSerializer checks
 * before writing that element and sets when it reads one. DS_Profile builds its table in its
 * constructor, and the table's row overrides make each row it creates a PROFILE_ASSIGNRow, so the
 * typed SUBPROFILE accessor can read it.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace DpuProxyLayerWCF.DpuWCFServiceProxy
{
    // Mono maps the fault detail only through the data contract; the Xml attributes serve the XmlSerializer format.
    [XmlType(TypeName = "DpuService.DpuFaultContainer", Namespace = "http://dpuservice.example")]
    [DataContract(Name = "DpuService.DpuFaultContainer", Namespace = "http://dpuservice.example")]
    public partial class DpuServiceDpuFaultContainer
    {
        [XmlElement(IsNullable = true, Order = 0), DataMember] public string Actor { get; set; }
        /// <summary>
        /// Unlike the string members, this is not marked nullable because an enum value type always
        /// has a value to write.
        /// </summary>
        [XmlElement(Order = 1), DataMember] public RentaRo.ErrorCodes.ErrorCode ErrorCode { get; set; }
        [XmlElement(IsNullable = true, Order = 2), DataMember] public string Function { get; set; }
        [XmlElement(IsNullable = true, Order = 3), DataMember] public string Message { get; set; }
    }

    // Members in the alphabetical order in which the service's data contract serializer reads them.
    [XmlType(TypeName = "DpuService.TransProfile", Namespace = "http://schemas.datacontract.org/2004/07/DpuWebServiceLayerWCF")]
    public partial class DpuServiceTransProfile
    {
        /// <summary>
        /// With IsNullable set, a null array is written as a nil element rather than left out.
        /// </summary>
        [XmlArray(IsNullable = true, Order = 0), XmlArrayItem("DpuService.TransSubProfile")] public DpuServiceTransSubProfile[] SubProfiles;
        [XmlElement(Order = 1)] public DateTime dtLastChange;
        /// <summary>
        /// When false, dtLastChange is not serialized at all, so the service sees no value instead
        /// of DateTime.MinValue; the same pattern holds for nVersion and uiAdjustInfo.
        /// </summary>
        [XmlIgnore] public bool dtLastChangeSpecified;
        [XmlElement(Order = 2)] public int nVersion;
        [XmlIgnore] public bool nVersionSpecified;
        [XmlElement(IsNullable = true, Order = 3)] public string sConfiguration;
        [XmlElement(IsNullable = true, Order = 4)] public string sMetaInfo;
        [XmlElement(IsNullable = true, Order = 5)] public string sName;
        [XmlElement(Order = 6)] public uint uiAdjustInfo;
        [XmlIgnore] public bool uiAdjustInfoSpecified;
    }

    [XmlType(TypeName = "DpuService.TransSubProfile", Namespace = "http://schemas.datacontract.org/2004/07/DpuWebServiceLayerWCF")]
    public partial class DpuServiceTransSubProfile
    {
        [XmlElement(Order = 0)] public DateTime dtLastChange;
        [XmlIgnore] public bool dtLastChangeSpecified;
        [XmlElement(Order = 1)] public int nVersion;
        [XmlIgnore] public bool nVersionSpecified;
        [XmlElement(IsNullable = true, Order = 2)] public string sConfiguration;
        [XmlElement(IsNullable = true, Order = 3)] public string sMetaInfo;
        [XmlElement(IsNullable = true, Order = 4)] public string sName;
        [XmlElement(IsNullable = true, Order = 5)] public string sType;
        [XmlElement(Order = 6)] public uint uiAdjustInfo;
        [XmlIgnore] public bool uiAdjustInfoSpecified;
    }

    // Typed DataSet of the service's profile tables, with the PROFILE_ASSIGN table the client reads.
    public partial class DS_Profile : DataSet
    {
        public DS_Profile()
        {
            DataSetName = "DS_Profile";
            Namespace = "http://tempuri.org/DS_Profile.xsd";
            // The table must be added here, because the PROFILE_ASSIGN property only looks it up
            // by name and does not create it.
            Tables.Add(new PROFILE_ASSIGNDataTable());
        }

        public PROFILE_ASSIGNDataTable PROFILE_ASSIGN
        {
            // Returns null if no table of this name is in the set.
            get { return (PROFILE_ASSIGNDataTable)Tables["PROFILE_ASSIGN"]; }
        }

        public class PROFILE_ASSIGNDataTable : DataTable
        {
            public PROFILE_ASSIGNDataTable() : base("PROFILE_ASSIGN")
            {
                Columns.Add("PROFILE", typeof(string));
                Columns.Add("SUBPROFILE", typeof(string));
            }

            protected override Type GetRowType()
            {
                return typeof(PROFILE_ASSIGNRow);
            }

            /// <summary>
            /// Makes NewRow and the DataSet loading paths create PROFILE_ASSIGNRow instances, so
            /// casting a row to the typed class succeeds.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PROFILE_ASSIGNRow(builder);
            }
        }

        public class PROFILE_ASSIGNRow : DataRow
        {
            internal PROFILE_ASSIGNRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string SUBPROFILE
            {
                // A DBNull cell makes this string cast throw InvalidCastException.
                get { return (string)this["SUBPROFILE"]; }
            }
        }
    }
}
