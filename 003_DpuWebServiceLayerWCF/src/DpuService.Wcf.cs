global using Enums = RentaRo.Common.Enums;

using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Web.Services.Protocols;
using System.Xml;

using RentaRo.Crypto;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;
using RentaRo.HelpClasses;
using RentaRo.Logging;

namespace DpuWebServiceLayerWCF
{
    [ServiceContract(Namespace = "http://dpuservice.example/")]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public partial class DpuService : DpuWebServiceLayer.DpuService
    {
        private const uint LOG_LEVEL_FUNCTION = 2097152u;
        private const string PARAMS = "PARAMS";
        private const string FILENAME = "FILENAME";
        private const string EXCEPTION = "EXCEPTION";
        private const string RESULT = "RESULT";

        // The tables of the DPU database that a dump carries (002_DBLayer/schema.sql).
        private static readonly string[] Tables = new string[] { "ALIVE", "PROFILE", "SUBPROFILE", "PROFILE_ASSIGN", "STATION_GROUP", "PROFILE_GROUP",
            "DIVISION", "DIVISION_STATION", "STATION_ALIAS", "RIGHTS", "RIGHTSDESCRIPTION", "C_VARIABLE", "G_VARIABLE" };

        private Dictionary<string, Dictionary<string, string[]>> m_StatReport = new Dictionary<string, Dictionary<string, string[]>>();
        private List<string> _ImportList = new List<string>();
        private string _sTempPath;

        /// <summary>
        /// Hands console mode, log manager and port straight to the core constructor; Program
        /// builds it with console mode on before it opens the host.
        /// </summary>
        public DpuService(bool fConsole, DpuLogManager logMgr, int nPort) : base(fConsole, logMgr, nPort)
        {
        }

        /// <summary>
        /// Stores one value as a one-element array under sKey. The indexer replaces an earlier
        /// entry with the same key; Add would throw on a duplicate.
        /// </summary>
        private static void CreateParam(ref Dictionary<string, string[]> Params, string sKey, string sValue)
        {
            Params[sKey] = new string[] { sValue };
        }

        /// <summary>
        /// Stores the StringArray's entries as a string array under sKey, replacing any earlier
        /// entry for that key.
        /// </summary>
        private static void CreateParam(ref Dictionary<string, string[]> Params, string sKey, StringArray Values)
        {
            Params[sKey] = Values.ToStringArray();
        }

        // The WCF form of m_MessageContainer.GetMessageXml: the message document travels as its XML text.
        private string GetMessageForClient(string sMessage)
        {
            // Parses the client's text, lets the message container build its reply document and
            // writes that back as text. A null or empty sMessage reaches GetMessageXml as null,
            // and a null reply becomes an empty string.
            return FromDoc(m_MessageContainer.GetMessageXml(true, ToDoc(sMessage)));
        }

        private static XmlDocument ToDoc(string sXml)
        {
            // Null or empty text yields null, because LoadXml would throw on an empty string.
            if (string.IsNullOrEmpty(sXml))
                return null;
            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml doesn't fetch external DTDs or entities that the text
            // names.
            doc.XmlResolver = null;
            doc.LoadXml(sXml);
            return doc;
        }

        private static string FromDoc(XmlNode node)
        {
            // OuterXml keeps the node's own start and end tags, not just its children.
            return node == null ? string.Empty : node.OuterXml;
        }

        private static XmlNode ToNode(object[] Items)
        {
            // The items are joined by their text with no separator: { "<a>", "1", "</a>" } gives
            // "<a>1</a>" and an <a> element. A null array, or items that join to an empty string,
            // give null.
            XmlDocument doc = ToDoc(Items == null ? null : string.Concat(Items));
            return doc == null ? null : doc.DocumentElement;
        }

        // Runs a core call and hands every failure to the client as the typed fault.
        private static void Wcf(Action call)
        {
            try
            {
                call();
            }
            catch (Exception ex)
            {
                throw ToFault(ex);
            }
        }

        private static Exception ToFault(Exception ex)
        {
            // Faults that are already built, FaultException<DpuFaultContainer> among them, pass
            // through unchanged, so a fault thrown inside a call isn't wrapped twice.
            if (ex is FaultException)
                return ex;
            // SoapException is tested before the general case so that FromSoap keeps its detail
            // fields.
            if (ex is SoapException)
                return FromSoap((SoapException)ex);
            if (ex is DpuException)
                return new FaultException<DpuFaultContainer>(new DpuFaultContainer((DpuException)ex));
            // Any other exception goes into the container as it is.
            return new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
        }

        // The core's SoapException detail (error/message, code, function) becomes the fault's fields.
        private static FaultException<DpuFaultContainer> FromSoap(SoapException ex)
        {
            return new FaultException<DpuFaultContainer>(new DpuFaultContainer(new DpuException(ex)));
        }

        // The core logs in either mode; a missing sub-profile comes back as the typed fault.
        private void GetSubProfileInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string sUser, string sSName, string sSType,
            int nSVersion, Enums.SILENT_MODE SilentMode, ref string sConfiguration, ref uint uiAdjustInfo, ref string sMetaInfo, ref DateTime dtLastChange)
        {
            try
            {
                // Only a SoapException is converted here; other exception types leave this method
                // unchanged.
                GetSubProfileInt(_sFunction, CryptoMethod, sStation, sUser, sSName, sSType, nSVersion, ref sConfiguration, ref uiAdjustInfo, ref sMetaInfo, ref dtLastChange);
            }
            catch (SoapException ex)
            {
                throw FromSoap(ex);
            }
        }
    }
}
