/*
 * Exposes service operations that mirror profiles to another server, publish, read and remove
 * rights rows with their per-language descriptions, and run SQL statements passed in an XML
 * envelope. The rights operations hand the client's strings to an Int method. That method checks
 * the license, loads rights data through DM_RIGHT, and either serializes it or matches XML entries
 * against a sorted key list with BinarySearch before writing all changes back in one UpdateDataSet
 * call. Exceptions in the Int methods are logged and rethrown as FaultException carrying a
 * DpuFaultContainer. SQL execution checks the connection string and each statement, then writes
 * result tables or fault nodes into the envelope's out section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text.RegularExpressions;
using RentaRo;
using RentaRo.Crypto;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;
using System.ServiceModel;
using RentaRo.HelpClasses;
using DBLayer;
using DpuProxyLayerWCF.Proxies;
using RentaRo.Common;
using DBLayer.DataManager;
using System.Xml;

namespace DpuWebServiceLayerWCF
{
    public partial class DpuService
    {
        /// <summary>
        /// Copies each named profile to another server through one proxy client shared by all
        /// profiles. A server type of "wcf" in any letter case selects WCF_HTTP and every other
        /// value selects ASMX. Each profile goes to a helper chosen by its ExtProfileName base
        /// type, and profiles of any other base type are skipped. Any exception is turned into a
        /// fault by ToFault and thrown, so sMessage is only updated when every profile went
        /// through.
        /// </summary>
        [OperationContract()]
        [FaultContract(typeof(DpuFaultContainer))]
        public void MirrorProfiles(string sStation, string sUser, string sDestinationHost, int nDestinationPort, string sDestinationServerType, int nSecure, string[] Profiles, ref string sMessage)
        {
            Console.WriteLine("call MirrorProfiles with sDestinationHost={0}, nDestinationPort={1}, Profiles[0]={2}", sDestinationHost, nDestinationPort, Profiles[0]);
            try
            {
                DpuProxyLayerWCF.Proxies.DpuServiceClient client;
                // ToLower makes the match case-insensitive, so "WCF" and "Wcf" both pick the
                // WCF_HTTP proxy.
                switch (sDestinationServerType.ToLower())
                {
                    case "wcf": client = new DpuProxyLayerWCF.Proxies.DpuServiceClient(Enums.WS_TECHNOLOGY_TYPE.WCF_HTTP, sDestinationHost, nDestinationPort, "DpuServer"); break;
                    default: client = new DpuProxyLayerWCF.Proxies.DpuServiceClient(Enums.WS_TECHNOLOGY_TYPE.ASMX, sDestinationHost, nDestinationPort, "DpuServer"); break;
                }
                foreach (string sProfile in Profiles)
                {
                    // The profile string is parsed into an ExtProfileName, whose BaseType decides
                    // whether the simple or the dependent table helper mirrors it.
                    ExtProfileName extProfileName = new ExtProfileName(sProfile);
                    switch (extProfileName.BaseType)
                    {
                        case ExtProfileName.BASETYPE.SIMPLE_TABLE: MirrorProfileHelper(client, sStation, sUser, nSecure, extProfileName); break;
                        case ExtProfileName.BASETYPE.DEPENDENT_TABLE: MirrorSubProfileHelper(client, sStation, sUser, nSecure, extProfileName); break;
                        default: break;
                    }
                }
                sMessage = GetMessageForClient(sMessage);
            }
            catch (Exception ex)
            {
                throw ToFault(ex);
            }
        }

        /// <summary>
        /// Wraps the two client strings in &lt;rights&gt; and &lt;control&gt; elements of a fresh
        /// document, so the XPath queries in PublishRightsInt are relative to those wrappers.
        /// Setting InnerXml parses the strings, so malformed XML throws here, before the try block
        /// of PublishRightsInt. nSecure is passed on cast to Cryptography.Method.
        /// </summary>
        [OperationContract()]
        [FaultContract(typeof(DpuFaultContainer))]
        public void PublishRights(int nSecure, string sStation, string sUser, string sNodeRights, string sNodeControl, ref string sMessage)
        {
            XmlDocument xmlDocs = new XmlDocument();
            XmlElement nodeRights = xmlDocs.CreateElement("rights");
            nodeRights.InnerXml = sNodeRights;
            XmlElement nodeControl = xmlDocs.CreateElement("control");
            nodeControl.InnerXml = sNodeControl;
            PublishRightsInt(GetType().Name + ".PublishRights1()",(Cryptography.Method)nSecure, sStation, sUser, nodeRights, nodeControl);
            sMessage = GetMessageForClient(sMessage);
        }
        /// <summary>
        /// Inserts or updates rights rows from the publish requests in nodeControl, reading values
        /// from nodeRights. Each envelope/in/publish element selects group nodes. For each node the
        /// method finds or creates the RIGHTS row keyed by (right id, group, module) and sets
        /// permission, sync info and a timestamp shared by the whole call. Descriptions are written
        /// once per right id and module. All changes are stored by the single UpdateDataSet call at
        /// the end, so an exception before it stores nothing.
        /// </summary>
        public void PublishRightsInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string sUser, XmlNode nodeRights, XmlNode nodeControl)
        {
            try
            {
                CheckLicense(_sFunction);
                LogMsg(Enums.LoggingLevel.COMMON, _sFunction + " entry function", " sStation=\"", sStation, "\" sUser=\"", sUser, "\"");
                DM_RIGHT managerDM_RIGHT = new DM_RIGHT();
                DS_RIGHTS dsRights = new DS_RIGHTS();
                // Only rows loaded here can be matched by the searches below, and any publish
                // entry without a loaded counterpart is added as a new row.
                managerDM_RIGHT.Fill_DS("*", "*", "*", "*", ref dsRights, true);
                List<MultiKeyListItem<DS_RIGHTS.RIGHTSRow>> sortablelistRights = new List<MultiKeyListItem<DS_RIGHTS.RIGHTSRow>>();
                foreach (DS_RIGHTS.RIGHTSRow row in dsRights.RIGHTS.Rows)
                {
					// Deleted rows are skipped. The key takes only the part of RIGHTID before '¶',
					// so "READ¶0" and "READ¶7" in the same group and module share the key ("READ",
					// group, module), and a search returns just one of them.
					if (row.RowState != DataRowState.Deleted)
						sortablelistRights.Add(new MultiKeyListItem<DS_RIGHTS.RIGHTSRow>(row.RIGHTID.Split(new char[] { '¶' })[0], row.USERGROUP, row.MODULE, row));
                }
                // BinarySearch below gives correct results only on a list sorted by the same
                // MultiKeyListItem ordering, and the inserts keep that order.
                sortablelistRights.Sort();
                List<MultiKeyListItem<DS_RIGHTS.RIGHTSDESCRIPTIONRow>> sortablelistDescriptions = new List<MultiKeyListItem<DS_RIGHTS.RIGHTSDESCRIPTIONRow>>();
                // Records which (right id, module) pairs already had their descriptions written
                // during this call. The int tag 0 carries no data.
                List<MultiKeyListItem<int>> sortablelistDescriptionHelperEntity = new List<MultiKeyListItem<int>>();
                foreach (DS_RIGHTS.RIGHTSDESCRIPTIONRow row in dsRights.RIGHTSDESCRIPTION.Rows)
                {
					if (row.RowState != DataRowState.Deleted)
						sortablelistDescriptions.Add(new MultiKeyListItem<DS_RIGHTS.RIGHTSDESCRIPTIONRow>(row.RIGHTID, row.LANGUAGE.ToString(), row.MODULE, row));
                }
                sortablelistDescriptions.Sort();
                // Placeholders are module {0}, right {1} and group {2}. The Format call for the
                // published XPath passes sModule, sID and sGroup in that order to fill them.
                string sTemplateXpath = "dpurgiinfo/module[@name='{0}']/right[@name='{1}']/group[@name='{2}']";
                DateTime changeTimestamp = DpuDateTime.DBDateTime(DateTime.UtcNow);
                foreach (XmlElement nodePublish in nodeControl.SelectNodes("envelope/in/publish"))
                {
                    string sModule = nodePublish.GetAttribute("module");
                    string sGroup = nodePublish.GetAttribute("group");
                    string sID = nodePublish.GetAttribute("rightid");
                    string sTimestamp = nodePublish.GetAttribute("adjustinfo");
                    // A "*" in any of the three attributes removes the name filter at that level
                    // of the XPath.
                    bool isRecursiveModule = sModule == "*";
                    bool isRecursiveGroup = sGroup == "*";
                    bool isRecursiveRight = sID == "*";
                    bool isRecursive = isRecursiveModule || isRecursiveGroup || isRecursiveRight;
                    // Builds a half-filled template whose remaining placeholders are filled on the
                    // next line. Example: module="*", rightid="READ", group="admin" gives
                    // "dpurgiinfo/module/right[@name='{1}']/group[@name='{2}']", because
                    // string.Format does not re-scan its arguments. The next line then yields
                    // "dpurgiinfo/module/right[@name='READ']/group[@name='admin']".
                    string sItemXpath = isRecursive ? string.Format("dpurgiinfo/{0}/{1}/{2}", isRecursiveModule ? "module" : "module[@name='{0}']", isRecursiveRight ? "right" : "right[@name='{1}']", isRecursiveGroup ? "group" : "group[@name='{2}']") : null;
                    string sItemXpathPublish = string.Format(isRecursive ? sItemXpath : sTemplateXpath, sModule, sID, sGroup);
                    XmlNodeList Items = nodeRights.SelectNodes(sItemXpathPublish);
                    foreach (XmlElement nodeGroup in Items)
                    {
                        // Group elements sit under right elements, which sit under module
                        // elements, so the parent is the right that owns cid and descriptions.
                        XmlElement nodeRight = (XmlElement)nodeGroup.ParentNode;
                        // With a wildcard, the actual names come from the matched nodes. These
                        // values overwrite sModule, sID and sGroup for every item, so each item
                        // uses its own names.
                        if (isRecursive)
                        {
                            sModule = ((XmlElement)nodeRight.ParentNode).GetAttribute("name");
                            sID = nodeRight.GetAttribute("name");
                            sGroup = nodeGroup.GetAttribute("name");
                        }
                        MultiKeyListItem<DS_RIGHTS.RIGHTSRow> entryToFind = new MultiKeyListItem<DS_RIGHTS.RIGHTSRow>(sID, sGroup, sModule);
                        // A miss returns the bitwise complement of the insertion point. ~nIndex
                        // recovers that point, so the insert keeps the list sorted and a later
                        // publish in the same call finds the new row.
                        int nIndex = sortablelistRights.BinarySearch(entryToFind);
                        bool fNewRow = false;
                        // Insert new or modify existing?
                        if (nIndex < 0)
                        {
                            fNewRow = true;
                            nIndex = ~nIndex;
                            // The new row is created detached and only added to the table after
                            // its fields are filled.
                            sortablelistRights.Insert(nIndex, new MultiKeyListItem<DS_RIGHTS.RIGHTSRow>(sID, sGroup, sModule, dsRights.RIGHTS.NewRIGHTSRow()));
                        }
                        // Problem we want to make different description for different soft rights (forExample control software NOT_IN_SYSTEM
                        string designatedCustomerForIdenticalSoftRights = nodeRight.GetAttribute("cid");
                        // An empty cid becomes "0", so the stored RIGHTID is always "<id>¶<cid>".
                        // For example, rightid "READ" without cid is stored as "READ¶0".
                        // GetRightsInt splits it back into name and cid.
                        DS_RIGHTS.RIGHTSRow rowRights = sortablelistRights[nIndex].Tag;

                        if (designatedCustomerForIdenticalSoftRights.Length == 0)
                            designatedCustomerForIdenticalSoftRights = "0";                            
                        string cidRightsID = string.Format("{0}¶{1}", sID, designatedCustomerForIdenticalSoftRights);
                        // Problem we want to make different description for different soft rights End
                        rowRights.MODULE = sModule;
                        rowRights.USERGROUP = sGroup;
                        rowRights.RIGHTID = cidRightsID;
                        // Convert.ToInt32 throws on non-numeric group text or adjustinfo. The
                        // outer catch turns that into a fault, and no row of this call is stored.
                        rowRights.PERMISSION = Convert.ToInt32(nodeGroup.InnerText);
                        rowRights.SYNCINFO = Convert.ToInt32(sTimestamp);
                        rowRights.LASTCHANGE = changeTimestamp;
                        if (fNewRow)
                        {
                            dsRights.RIGHTS.AddRIGHTSRow(rowRights);
                        }
                        // Descriptions
                        MultiKeyListItem<int> uniqueDescriptionHelperEntity = new MultiKeyListItem<int>(sID,sModule, 0);
                        nIndex = sortablelistDescriptionHelperEntity.BinarySearch(uniqueDescriptionHelperEntity);
                        if (nIndex < 0)
                        {
                            nIndex = ~nIndex;
                            sortablelistDescriptionHelperEntity.Insert(nIndex, uniqueDescriptionHelperEntity);
                            foreach (XmlElement nodeDescription in nodeRight.SelectNodes("description"))
                            {
                                string sLanguage = nodeDescription.GetAttribute("language");
                                string sDescriptionvalue = nodeDescription.InnerText;
                                // A missing language attribute becomes "0", which is parsed to the
                                // integer LANGUAGE column below.
                                if (sLanguage.Length == 0)
                                    sLanguage = "0";
                                MultiKeyListItem<DS_RIGHTS.RIGHTSDESCRIPTIONRow> entryDescriptionToFind = new MultiKeyListItem<DS_RIGHTS.RIGHTSDESCRIPTIONRow>(cidRightsID, sLanguage, sModule);
                                // Same find-or-insert pattern as the rights rows, keyed by
                                // (RIGHTID with cid, language, module).
                                nIndex = sortablelistDescriptions.BinarySearch(entryDescriptionToFind);
                                fNewRow = false;
                                // Insert new or modify current record
                                if (nIndex < 0)
                                {
                                    fNewRow = true;
                                    nIndex = ~nIndex;
                                    sortablelistDescriptions.Insert(nIndex, new MultiKeyListItem<DS_RIGHTS.RIGHTSDESCRIPTIONRow>(cidRightsID, sLanguage, sModule, dsRights.RIGHTSDESCRIPTION.NewRIGHTSDESCRIPTIONRow()));
                                }

                                DS_RIGHTS.RIGHTSDESCRIPTIONRow rowDescription = sortablelistDescriptions[nIndex].Tag;
                                rowDescription.MODULE = sModule;
                                rowDescription.RIGHTID = cidRightsID;
                                rowDescription.LANGUAGE = Convert.ToInt32(sLanguage);
                                rowDescription.DESCRIPTION = sDescriptionvalue;
                                rowDescription.LASTCHANGE = changeTimestamp;
                                if (fNewRow)
                                {
                                    dsRights.RIGHTSDESCRIPTION.AddRIGHTSDESCRIPTIONRow(rowDescription);
                                }
                                 
                            }
                        }
                    }
                }
                // Writes the inserts and updates of both tables in one call.
                managerDM_RIGHT.UpdateDataSet(dsRights, m_fConsoleOutput);
                LogMsg(Enums.LoggingLevel.ERROR | Enums.LoggingLevel.STATISTIC, _sFunction, "successful");
            }
            catch (DpuException ex)
            {
                LogException(_sFunction, ex);
                throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
            }
            catch (Exception ex)
            {
                LogException(_sFunction, ex);
                throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
            }
            LogMsg(Enums.LoggingLevel.COMMON, _sFunction + " leave function");

        }

        /// <summary>
        /// Reads rights filtered by module, group, right id and language and returns them as XML
        /// text in sXmlRights. The message is passed through GetMessageForClient afterwards.
        /// </summary>
        [OperationContract()]
        [FaultContract(typeof(DpuFaultContainer))]
        public void GetRights(int nSecure, string sStation, string sUser, string sModule, string sGroup, string sRightsID, string sLanguage, ref string sXmlRights, ref string sMessage)
        {
            XmlDocument doc = new XmlDocument();
            doc.CreateElement("rights");
            GetRightsInt(GetType().Name + ".GetRights()"
                , (Cryptography.Method)nSecure
                , sStation
                , sUser
                , sModule
                , sGroup
                , sRightsID
                , sLanguage
                , ref sXmlRights);
            sMessage = GetMessageForClient(sMessage);
        }
        /// <summary>
        /// Loads the filtered rights through Fill_DS and builds &lt;rights&gt; with one
        /// &lt;right&gt; element per RIGHTS row, followed by &lt;descriptions&gt; with one
        /// &lt;description&gt; per row that has text. Both sit inside a wrapper element. Only the
        /// wrapper's InnerXml is returned, so the caller receives two sibling elements without a
        /// single root.
        /// </summary>
        public void GetRightsInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string sUser, string sModule, string sGroup, string sRightsID, string sLanguage, ref string sXmlRights)
        {
            try
            {
                CheckLicense(_sFunction);
                LogMsg(Enums.LoggingLevel.COMMON, _sFunction + " entry function"
                    , " sStation=\"", sStation, "\" sUser=\"", sUser, "\" sModule=\"", sModule, "\" sGroup=\"", sGroup, "\" sRightsID=\"", sRightsID, "\" sLanguage=\"", sLanguage, "\"");

                DM_RIGHT managerDM_RIGHT = new DM_RIGHT();
                DS_RIGHTS dsDocument = new DS_RIGHTS();
                managerDM_RIGHT.Fill_DS(sModule, sGroup, sRightsID, sLanguage, ref dsDocument, true);
                // Create rights group
                XmlDocument document = new XmlDocument();
                XmlNode nodeRights = document.CreateElement("rights");
                document.AppendChild(nodeRights);
                // Interpret rights entries and create for all rights entries element required
                XmlNode nodeRightsNode = document.CreateElement("rights");
                nodeRights.AppendChild(nodeRightsNode);

                foreach (DS_RIGHTS.RIGHTSRow row in dsDocument.RIGHTS.Rows)
                {
                    // Entry group
                    XmlElement nodeItems = document.CreateElement("right");
                    // RIGHTID splits into name and optional cid. "READ¶3" gives name="READ" and
                    // cid="3". A value without '¶' gives only name, and no cid attribute is
                    // written.
                    string[] tokens = row.RIGHTID.Split(new char[] { '¶'});
                    DateTime withKind = row.LASTCHANGE;
                    // The stored time goes through DpuDateTime.MarkAsUtc on a local copy before
                    // ToUniversalTime. The "o" format writes an ISO 8601 round-trip string.
                    DpuDateTime.MarkAsUtc(ref withKind);
                    nodeItems.SetAttribute("name", tokens[0]);
                    nodeItems.SetAttribute("group", row.USERGROUP);
                    nodeItems.SetAttribute("module", row.MODULE);
                    nodeItems.SetAttribute("permission", row.PERMISSION.ToString());
                    nodeItems.SetAttribute("adjustinfo", row.SYNCINFO.ToString());
                    nodeItems.SetAttribute("lastchange", withKind.ToUniversalTime().ToString("o"));
                    if (tokens.Length > 1)
                        nodeItems.SetAttribute("cid", tokens[1]);

                    
                    // Append entry group
                    nodeRightsNode.AppendChild(nodeItems);
                }

                XmlNode nodeDescriptionsNode = document.CreateElement("descriptions");
                nodeRights.AppendChild(nodeDescriptionsNode);

                foreach (DS_RIGHTS.RIGHTSDESCRIPTIONRow row in dsDocument.RIGHTSDESCRIPTION.Rows)
                {
                    // Rows whose DESCRIPTION is null produce no element.
                    if (row.DESCRIPTION != null)
                    {
                        // Entry group
                        XmlElement nodeItems = document.CreateElement("description");
                        // Only the part before '¶' is written as name, and descriptions carry no
                        // cid attribute.
                        string[] tokens = row.RIGHTID.Split(new char[] { '¶' });
                        nodeItems.SetAttribute("name", tokens[0]);
                        nodeItems.SetAttribute("module", row.MODULE.ToString());
                        nodeItems.SetAttribute("language", row.LANGUAGE.ToString());
                        // This timestamp is converted with ToUniversalTime directly, so its output
                        // depends on the DateTimeKind the loaded value carries.
                        nodeItems.SetAttribute("lastchange", row.LASTCHANGE.ToUniversalTime().ToString("o"));
                        nodeItems.InnerText = row.DESCRIPTION;
                        
                        // Append entry group
                        nodeDescriptionsNode.AppendChild(nodeItems);
                    }
                }
                sXmlRights = nodeRights.InnerXml;
                LogMsg(Enums.LoggingLevel.ERROR | Enums.LoggingLevel.STATISTIC, _sFunction, "successful");
            }
            catch (DpuException ex)
            {
                LogException(_sFunction, ex);
                throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
            }
            catch (Exception ex)
            {
                LogException(_sFunction, ex);
                throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
            }
            LogMsg(Enums.LoggingLevel.COMMON, _sFunction + " leave function");
        }
       
        /// <summary>
        /// Wraps the client's remove requests in a &lt;removes&gt; element, deletes the matching
        /// rights, and returns the element's inner XML through the same ref string. sMessage is
        /// then passed through GetMessageForClient.
        /// </summary>
        [OperationContract()]
        [FaultContract(typeof(DpuFaultContainer))]
        public void RemoveRights(int nSecure, string sStation, string sUser, ref string sNodeRemoves, ref string sMessage)
        {
            XmlDocument xmlDocs = new XmlDocument();
            XmlElement nodeRemoves = xmlDocs.CreateElement("removes");
            nodeRemoves.InnerXml = sNodeRemoves;
            RemoveRightsInt(GetType().Name + ".RemoveRights1()", (Cryptography.Method)nSecure, sStation, sUser, ref nodeRemoves);
            sNodeRemoves = nodeRemoves.InnerXml;
            sMessage = GetMessageForClient(sMessage);
        }
        /// <summary>
        /// Deletes every RIGHTS row that matches the rightid, group and module of each
        /// envelope/in/remove element, then stores the deletions with UpdateDataSet. Description
        /// rows are not touched. A null nodeRemoves raises a DpuException with INVALID_PARAMETER,
        /// which is converted to a fault like every other error here.
        /// </summary>
        public void RemoveRightsInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string sUser, ref XmlElement nodeRemoves)
        {
            try
            {
                CheckLicense(_sFunction);
                LogMsg(Enums.LoggingLevel.COMMON, _sFunction + " entry function"
                    , " sStation=\"", sStation, "\" sUser=\"", sUser, "\"");

                if (nodeRemoves == null) throw new DpuException(_sActor, _sFunction, "parameter nodeRemoves == null", ErrorCode.INVALID_PARAMETER);
                // Get data
                DM_RIGHT managerDM_RIGHT = new DM_RIGHT();
                DS_RIGHTS dsRights = new DS_RIGHTS();
                managerDM_RIGHT.Fill_DS("*", "*", "*", "*", ref dsRights, true);
                // Sort table in order to be able to use BinarySearch()
                List<MultiKeyListItem<DS_RIGHTS.RIGHTSRow>> sortablelistRights = new List<MultiKeyListItem<DS_RIGHTS.RIGHTSRow>>();
                foreach (DS_RIGHTS.RIGHTSRow row in dsRights.RIGHTS.Rows)
                {
					// Deleted rows are skipped and the key drops the '¶' suffix, the same keying
					// as PublishRightsInt.
					if (row.RowState != DataRowState.Deleted)
						sortablelistRights.Add(new MultiKeyListItem<DS_RIGHTS.RIGHTSRow>(row.RIGHTID.Split(new char[] { '¶' })[0], row.USERGROUP, row.MODULE, row));
                }
                sortablelistRights.Sort();
                // Start remove loop
                foreach (XmlNode nodeRemove in nodeRemoves.SelectNodes("envelope/in/remove"))
                {
                    string sModule = XmlHelper.GetAttribute(nodeRemove, "module");
                    string sGroup = XmlHelper.GetAttribute(nodeRemove, "group");
                    // The attribute values are matched exactly as given, with no "*" expansion.
                    // Because the keys ignore the cid suffix, removing "READ" removes every cid
                    // variant of READ in that group and module.
                    MultiKeyListItem<DS_RIGHTS.RIGHTSRow> entryToFind = new MultiKeyListItem<DS_RIGHTS.RIGHTSRow>(XmlHelper.GetAttribute(nodeRemove, "rightid"), sGroup, sModule);
                    int nIndex;
                    // Several rows can share a key, and BinarySearch returns any one of them. The
                    // loop repeats until none are left. Removing each entry keeps the list sorted
                    // and makes the loop end.
                    while ((nIndex = sortablelistRights.BinarySearch(entryToFind)) >= 0)
                    {
                        // Delete only marks the row. The UpdateDataSet call below carries the
                        // deletion to the database.
                        sortablelistRights[nIndex].Tag.Delete();
                        sortablelistRights.RemoveAt(nIndex);
                    }
                }
                // Write back taged for deletion entries
                managerDM_RIGHT.UpdateDataSet(dsRights, m_fConsoleOutput);
                LogMsg(Enums.LoggingLevel.ERROR | Enums.LoggingLevel.STATISTIC, _sFunction, "successful");
            }
            catch (DpuException ex)
            {
                LogException(_sFunction, ex);
                throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
            }
            catch (Exception ex)
            {
                LogException(_sFunction, ex);
                throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(ex));
            }
            LogMsg(Enums.LoggingLevel.COMMON, _sFunction + " leave function");

        }
        /// <summary>
        /// Throws on the first pattern in m_RegExSqlDenied that matches the lowercased statement.
        /// Because the input is lowercased, a pattern with upper-case letters cannot match them. A
        /// new Regex is built for every pattern on every call.
        /// </summary>
        private void CheckIllegalCommands(string sCommand)
        {
            foreach (string pattern in m_RegExSqlDenied)
            {
                Regex rgx = new Regex(pattern);
                if (rgx.IsMatch(sCommand.ToLower()))
                {
                    throw new Exception(string.Format("sql command '{0}' not allowed", sCommand));
                }
            }
        }
        /// <summary>
        /// Reads "key=value" pairs separated by ';'. Provider=DPUSERVER replaces the whole
        /// connection string with m_sDBConnectionString. Naming m_sDataBase as Initial Catalog or
        /// Database, in any letter case, throws. Example: "Provider=DPUSERVER;Initial Catalog=Foo"
        /// becomes the service's own string and is accepted unless m_sDataBase is "Foo". The
        /// catalog check uses the tokens of the string as passed in, not of the replacement.
        /// </summary>
        private void CheckConnection(ref string sConnection)
        {
            string[] tokens = sConnection.Split(new char[] { ';' });
            string sInitailaCatalog = "";
            foreach (string sToken in tokens)
            {
                // Keys are not trimmed, so " Initial Catalog" with a leading space matches no
                // case. Only the text between the first and second '=' is taken as the value.
                string[] keyvalue = sToken.Split(new char[] { '=' });
                // A token without '=' has no keyvalue[1], and the IndexOutOfRangeException it
                // raises is swallowed so parsing goes on with the next token.
                try
                {
                    switch (keyvalue[0].ToUpper())
                    {
                        case "INITIAL CATALOG":
                        case "DATABASE":
                            sInitailaCatalog = keyvalue[1].Trim();
                            break;
                        case "PROVIDER":
                            // The value is compared without trimming, so "DPUSERVER " with a
                            // trailing space does not trigger the replacement.
                            if (keyvalue[1].ToUpper() == "DPUSERVER")
                                sConnection = m_sDBConnectionString;
                            break;
                        default:
                            break;
                    }
                }
                catch
                {
                }
            }
            if (sInitailaCatalog.Length > 0 && sInitailaCatalog.ToLower() == m_sDataBase.ToLower())
            {
                throw new Exception(string.Format("database access for database '{0}' ist not allowed", m_sDataBase));
            }
        }
        /// <summary>
        /// Appends &lt;fault&gt; under nodeParent, holding &lt;description&gt; with the exception
        /// message behind a fixed prefix and &lt;exception&gt; with the exception's type name.
        /// nodeParent must belong to a document, because its OwnerDocument creates the new
        /// elements.
        /// </summary>
        private void SqlExecuteMakeFault(XmlNode nodeParent, Exception ex)
        {
            XmlElement nodeFault = nodeParent.OwnerDocument.CreateElement("fault");
            nodeParent.AppendChild(nodeFault);
            XmlElement nodeErrorText = nodeParent.OwnerDocument.CreateElement("description");
            nodeErrorText.InnerText = string.Format("Fehler beim Zugriff :'{0}'", ex.Message);
            nodeFault.AppendChild(nodeErrorText);
            XmlElement nodeExType = nodeParent.OwnerDocument.CreateElement("exception");
            nodeExType.InnerText = ex.GetType().ToString();
            nodeFault.AppendChild(nodeExType);
        }

        /// <summary>
        /// Hands the envelope to SqlExecute_OleDbDataReader with the same arguments and returns
        /// whatever it leaves in sXmlDoc.
        /// </summary>
        [OperationContract()]
        [FaultContract(typeof(DpuFaultContainer))]
        public void SqlExecute(string sStation, string sUser, ref string sXmlDoc)
        {
            SqlExecute_OleDbDataReader(sStation, sUser, ref sXmlDoc);
        }

        /// <summary>
        /// Runs the ';'-separated statements of envelope/in/command on the OleDb connection in
        /// envelope/in/connection. It writes the results into envelope/out/results and returns the
        /// whole envelope through sXmlDoc. Each statement gets a &lt;result&gt; element holding a
        /// &lt;table&gt; with &lt;cols&gt; and &lt;rows&gt; per result set. An error in one
        /// statement becomes a fault inside its result and the loop continues. A connection error
        /// or a denied statement becomes a fault under &lt;out&gt; and stops the remaining
        /// statements.
        /// </summary>
        public void SqlExecute_OleDbDataAdapter(string sStation, string sUser, ref string sXmlDoc)
        {
            string sCommand = string.Empty;
            string sConnection = string.Empty;
            // Parse xml in members
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources referenced by the envelope are not fetched
            // while loading.
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(sXmlDoc);
                // A missing command or connection element makes SelectSingleNode return null, and
                // the property access throws. Like the empty checks below, that exception leaves
                // the method to the caller without writing any fault XML.
                sCommand = (doc.SelectSingleNode("envelope/in/command")).InnerText;
                sConnection = (doc.SelectSingleNode("envelope/in/connection")).InnerText;
                // The checks run from both-empty to single-empty, so the message names exactly
                // what is missing.
                if (sCommand == string.Empty && sConnection == string.Empty)
                    throw new Exception("wrong connection and command");
                if (sConnection == string.Empty)
                    throw new Exception("wrong connection");
                if (sCommand == string.Empty)
                    throw new Exception("wrong command");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            XmlNode nodeRoot = doc.SelectSingleNode("envelope");
            XmlNode nodeOut = nodeRoot.SelectSingleNode("out");
            XmlNode nodeResults = null;
            // Without an <out> element, one is created together with <results>. A supplied <out>
            // is expected to contain a <results> element, which is reused as it is.
            if (nodeOut == null)
            {
                nodeOut = doc.CreateElement("out");
                nodeRoot.AppendChild(nodeOut);
                nodeResults = doc.CreateElement("results");
                nodeOut.AppendChild(nodeResults);
            }
            else
            {
                nodeResults = nodeOut.SelectSingleNode("results");
            }
            using (System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection())
            {
                try
                {
                    CheckConnection(ref sConnection);
                    cn.ConnectionString = sConnection;
                    cn.Open();
                    // Splitting counts empty pieces. "select 1;select 2;" gives count="3" but only
                    // results nr=1 and nr=2, because the trailing empty piece is skipped. A ';'
                    // inside a quoted literal also splits the statement.
                    string[] cmdtkns = sCommand.Split(new Char[] { ';' });
                    XmlAttribute attrCount = doc.CreateAttribute("count");
                    attrCount.InnerText = cmdtkns.Length.ToString();
                    nodeResults.Attributes.Append(attrCount);
                    for (int i = 0; i < cmdtkns.Length; i++)
                    {
                        sCommand = cmdtkns[i];
                        if (sCommand != string.Empty)
                        {
                            // This check runs outside the per-statement try. A denied statement
                            // therefore ends the whole loop through the outer catch instead of
                            // being recorded under its own result.
                            CheckIllegalCommands(sCommand);
                            XmlElement nodeResult = doc.CreateElement("result");
                            XmlAttribute attrNr = doc.CreateAttribute("nr");
                            // nr is the 1-based position in the split array, so skipped empty
                            // pieces leave gaps in the numbering.
                            attrNr.InnerText = (i + 1).ToString();
                            nodeResult.Attributes.Append(attrNr);
                            XmlAttribute attrCommand = doc.CreateAttribute("command");
                            attrCommand.InnerText = sCommand;
                            nodeResult.Attributes.Append(attrCommand);
                            nodeResults.AppendChild(nodeResult);
                            try
                            {
                                using (System.Data.OleDb.OleDbDataAdapter da = new System.Data.OleDb.OleDbDataAdapter(sCommand, cn))
                                {
                                    DataSet ds = new DataSet();
                                    // Erst alle Zeilen löschen.
                                    ds.Clear();
                                    // Fill creates one DataTable per result set returned by the
                                    // statement. A statement with no result set adds no table
                                    // elements.
                                    da.Fill(ds);
                                    foreach (DataTable tbl in ds.Tables)
                                    {
                                        XmlNode nodeTable = doc.CreateElement("table");
                                        nodeResult.AppendChild(nodeTable);
                                        XmlAttribute attrName = doc.CreateAttribute("name");
                                        attrName.InnerText = tbl.TableName;
                                        nodeTable.Attributes.Append(attrName);

                                        XmlNode nodeColumns = doc.CreateElement("cols");
                                        nodeTable.AppendChild(nodeColumns);
                                        XmlAttribute attrColumnCount = doc.CreateAttribute("count");
                                        attrColumnCount.InnerText = tbl.Columns.Count.ToString();
                                        nodeColumns.Attributes.Append(attrColumnCount);
                                        foreach (DataColumn col in tbl.Columns)
                                        {
                                            int nIndex = col.Ordinal;
                                            XmlNode nodeColumn = doc.CreateElement("col");
                                            nodeColumn.InnerText = col.ColumnName;
                                            XmlAttribute attrIndex = doc.CreateAttribute("nr");
                                            // Column numbers are 1-based ordinals, matching the nr
                                            // attribute written on each field.
                                            attrIndex.InnerText = (col.Ordinal + 1).ToString();
                                            nodeColumn.Attributes.Append(attrIndex);
                                            nodeColumns.AppendChild(nodeColumn);
                                        }
                                        XmlNode nodeRows = doc.CreateElement("rows");
                                        nodeTable.AppendChild(nodeRows);
                                        XmlAttribute attrRowCount = doc.CreateAttribute("count");
                                        attrRowCount.InnerText = tbl.Rows.Count.ToString();
                                        nodeRows.Attributes.Append(attrRowCount);
                                        int iRow = 1;
                                        foreach (DataRow rowEntry in tbl.Rows)
                                        {
                                            XmlNode nodeRow = doc.CreateElement("row");
                                            nodeRows.AppendChild(nodeRow);
                                            XmlAttribute attrRowNr = doc.CreateAttribute("nr");
                                            attrRowNr.InnerText = iRow.ToString();
                                            nodeRow.Attributes.Append(attrRowNr);
                                            iRow = iRow + 1;
                                            foreach (DataColumn col in tbl.Columns)
                                            {
                                                object obj = rowEntry.ItemArray[col.Ordinal];
                                                XmlNode nodeField = doc.CreateElement("field");
                                                nodeRow.AppendChild(nodeField);
                                                // DBNull.ToString returns an empty string, so
                                                // database nulls appear as empty fields.
                                                nodeField.InnerText = obj.ToString();
                                                XmlAttribute attrIndex = doc.CreateAttribute("nr");
                                                attrIndex.InnerText = (col.Ordinal + 1).ToString();
                                                nodeField.Attributes.Append(attrIndex);

                                            }
                                        }
                                    }
                                }
                            }
                            catch (System.Data.OleDb.OleDbException ex)
                            {
                                SqlExecuteMakeFault(nodeResult, ex);
                            }
                            catch (Exception ex)
                            {
                                SqlExecuteMakeFault(nodeResult, ex);
                                sXmlDoc = doc.OuterXml;
                            }
                        }
                    }
                }
                catch (System.Data.OleDb.OleDbException ex)
                {
                    SqlExecuteMakeFault(nodeOut, ex);
                    sXmlDoc = doc.OuterXml;
                }
                catch (Exception ex)
                {
                    SqlExecuteMakeFault(nodeOut, ex);
                    sXmlDoc = doc.OuterXml;
                }
                finally
                {
                    if (cn != null)
                    {
                        cn.Close();
                        sXmlDoc = doc.OuterXml;
                    }
                }
            }
        }
    }
}
