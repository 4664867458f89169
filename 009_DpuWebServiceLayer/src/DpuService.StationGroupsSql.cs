/*
 * Exposes SOAP web methods on the DpuService partial class that remove rights from user groups,
 * read and extend station-to-group assignments, and run caller-supplied OLE DB commands whose
 * results come back as XML. The public [WebMethod] wrappers turn a bool or integer security flag
 * into a Cryptography.Method and forward to the matching Int method. The Int methods check the
 * license and security level, decrypt inputs with the shared key m_sW2C, work through the
 * data-manager classes, and encrypt outputs. Errors inside them are normalised to DpuException,
 * logged, and rethrown as SoapException with a detail node. The SQL path reads envelope/in from
 * the request document and writes results or fault elements under envelope/out/results in that
 * same document.
 */
#region Includes
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.SessionState;
using System.Xml;
using DBLayer.DataManager;
using RentaRo.Crypto;
using RentaRo.Exceptions;
using RentaRo.HelpClasses;
using RentaRo.ErrorCodes;
using RentaRo.XmlInputOutput;
using RentaRo.GUI.Translator;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using RentaRo.Messaging;
#endregion //Includes

namespace DpuWebServiceLayer 
{
    public partial class DpuService: System.Web.Services.WebService 
    {
        /// <summary>
        /// Removes rights rows named by the in/remove elements of nodeRemoves, each matched on
        /// right id, group and module, then writes the changed rights dataset back in one update.
        /// Failures reach the caller as a SoapException.
        /// </summary>
        public void RemoveRightsInt(string _sFunction, Cryptography.Method CryptoMethod,
                                            string sStation, string sUser, ref XmlNode nodeRemoves)
        {
            try
            {
                // License and security-level checks run before any parameter is decrypted or
                // logged, so a rejected call does no database work.
                this.CheckLicense(_sFunction);
                this.CheckSecureLevel(_sFunction, CryptoMethod);

                // Decryption uses the instance field m_CryptoMethod; the CryptoMethod argument
                // only reaches CheckSecureLevel. When the field is None, parameters are logged in
                // plain text instead.
                if (this.m_CryptoMethod != Cryptography.Method.None)
                {
                    LogMsg((uint)UserState.INTERFACE + (uint)LogType.DEBUG,
                          _sFunction + " entry function (parameters encrypted)");

                    try
                    {
                        // Any decryption failure is reported as ERROR_BAD_PARAM_DECRYPTION,
                        // keeping the original message.
                        sStation = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception exception)
                    {
                        throw new DpuException(_sActor, _sFunction, exception.Message,
                                               ErrorCode.ERROR_BAD_PARAM_DECRYPTION);
                    }
                }
                else
                {
                    LogMsg((uint)UserState.INTERFACE + (uint)LogType.DEBUG,
                           _sFunction + " entry function", " sStation=\"", sStation, "\" sUser=\"",
                           sUser, "\"");
                }

                // The null check comes after decryption and logging, so a null node still produces
                // an entry log line before the ERROR_BAD_INVOCATION fault.
                if (nodeRemoves == null)
                    throw new DpuException(_sActor, _sFunction, "parameter nodeRemoves == null", ErrorCode.ERROR_BAD_INVOCATION);

                
                DM_RIGHT dmRight = new DM_RIGHT();
                DS_RIGHTS dsRights = new DS_RIGHTS();

                // Every rights row is loaded with all four filters set to "*", so matching against
                // the remove requests happens in memory rather than in the query.
                dmRight.Fill_DS("*", "*", "*", "*", ref dsRights, true);

                List<MultiKeyListItem<DS_RIGHTS.RIGHTSRow>> multiKeyListItems = new List<MultiKeyListItem<DS_RIGHTS.RIGHTSRow>> ();
            
                foreach (DS_RIGHTS.RIGHTSRow rightsRow in dsRights.RIGHTS.Rows)
                {
                    if (rightsRow.RowState != DataRowState.Deleted)
                    {
                        // The key is the part of RIGHTID before the first '¶', plus USERGROUP and
                        // MODULE; the row itself is kept as Tag so a match can delete it. For
                        // example, RIGHTID "R1¶x" is keyed as "R1", so a remove request with
                        // rightid "R1" matches it. Rows already in the Deleted state are skipped
                        // because reading their fields would throw.
                        multiKeyListItems.Add(new MultiKeyListItem<DS_RIGHTS.RIGHTSRow>(
                            rightsRow.RIGHTID.Split('¶')[0], rightsRow.USERGROUP, rightsRow.MODULE, rightsRow));
                    }
                    
                }
                // BinarySearch below only works because the list is sorted here with the same
                // comparison the search uses.
                multiKeyListItems.Sort();

                foreach (XmlNode removeNode in nodeRemoves.SelectNodes("in/remove"))
                {
                    string module = XmlHelper.GetAttribute(removeNode, "module");
                    string group = XmlHelper.GetAttribute(removeNode, "group");

                    // The search key is built with the three-key constructor and no Tag, from the
                    // rightid, group and module attributes of the remove element.
                    MultiKeyListItem<DS_RIGHTS.RIGHTSRow> removeInfo = new MultiKeyListItem<DS_RIGHTS.RIGHTSRow> (
                        XmlHelper.GetAttribute(removeNode, "rightid"), group, module);

                    int index;
                    // BinarySearch returns any one matching index, so the loop repeats until
                    // nothing matches; two rows with the same key are both deleted. RemoveAt keeps
                    // the remaining items sorted, which keeps later searches valid.
                    while ((index = multiKeyListItems.BinarySearch(removeInfo)) >= 0)
                    {
                        // Delete only marks the row; the database change happens in UpdateDataSet
                        // after all remove elements have been processed.
                        multiKeyListItems[index].Tag.Delete();
                        multiKeyListItems.RemoveAt(index);
                    }
                }

                // All deletions go to the database in one call after the loop, so a failure here
                // reports the whole request as failed.
                dmRight.UpdateDataSet(dsRights, m_fConsoleOutput);

                LogMsg(8388608u, _sFunction, "successful");
            }
            catch (DpuException dpuException)
            {
                // DpuExceptions keep their own actor, function and error code in the SOAP detail
                // node.
                LogException(_sFunction, dpuException);

                throw new System.Web.Services.Protocols.SoapException(
                    dpuException.Message,
                    System.Web.Services.Protocols.SoapException.ServerFaultCode,
                    dpuException.Actor,
                    CreateSoapDetailNode(dpuException.Function, dpuException.Message,
                                         dpuException.ErrorCode),
                    dpuException.InnerException);
            }
            catch (Exception exception)
            {
                // Any other exception is reported under this service's actor and function with the
                // generic error code.
                LogException(_sFunction, exception);

                throw new System.Web.Services.Protocols.SoapException(
                    exception.Message,
                    System.Web.Services.Protocols.SoapException.ServerFaultCode,
                    _sActor,
                    CreateSoapDetailNode(_sFunction, exception.Message,
                                         ErrorCode.FEHLER_GENERIC),
                    exception.InnerException);
            }
            // The leave message is logged only on success, because both catch blocks rethrow.
            LogMsg((uint)UserState.INTERFACE + (uint)LogType.DEBUG,
                   _sFunction + " leave function");
        }
        /// <summary>
        /// Throws a plain Exception on the first pattern in m_RegExSqlDenied that matches the
        /// lower-cased command, so patterns must be written for lower-case text. An empty pattern
        /// list lets every command through. Each pattern is compiled anew on every call.
        /// </summary>
        private void CheckIllegalCommands(string sCommand)
        {
            foreach (string sCommandDenied in m_RegExSqlDenied)
            {
                Regex regex = new Regex(sCommandDenied);
                if (regex.IsMatch(sCommand.ToLower()))
                {
                    throw new Exception(string.Format("sql command '{0}' not allowed", sCommand));
                }
            }
        }
        /// <summary>
        /// Parses the connection string as ';'-separated key=value pairs. A Provider of DPUSERVER
        /// swaps the whole string for the service's own m_sDBConnectionString. A Database or
        /// Initial Catalog equal to m_sDataBase, compared case-insensitively, makes the call throw.
        /// </summary>
        private void CheckConnection(ref string sConnection)
        {
            // Example: "Provider=DpuServer;Database=Main" splits into two entries; the first
            // replaces sConnection, and the second sets sDataBase to "Main".
            string[] splitConnection = sConnection.Split(';');
            string sDataBase=string.Empty;
            foreach (string sEntry in splitConnection)
            {
                // An entry without '=' has no index 1, so the access throws
                // IndexOutOfRangeException, which the empty catch swallows; such entries,
                // including the trailing empty piece after a final ';', are simply skipped.
                string[] splitEntry = sEntry.Split('=');
                try
                {
                    string sKey;
                    string sValue;
                    // Keys are upper-cased before matching, so "database", "Database" and
                    // "DATABASE" are all recognised.
                    switch (sKey = splitEntry[0].ToUpper())
                    {
                        case "INITIAL CATALOG":
                        case "DATABASE":
                            sDataBase = splitEntry[1];
                            break;
                        case "PROVIDER":
                            // The replacement happens during the loop, but the database check
                            // below still uses the name taken from the caller's original string.
                            if ((sValue = splitEntry[1].ToUpper()) == "DPUSERVER")
                                sConnection = m_sDBConnectionString;
                            break;
                    }
                }
                catch
                {
                }
            }
            // An empty or absent database name never triggers the check.
            if (sDataBase != string.Empty && sDataBase.ToLower() == m_sDataBase.ToLower())
                throw new Exception(string.Format("database access for database '{0}' ist not allowed", m_sDataBase));
        }
        /// <summary>
        /// Appends
        /// &lt;fault&gt;&lt;description&gt;…&lt;/description&gt;&lt;exception&gt;…&lt;/exception&gt;&lt;/fault&gt;
        /// to nodeParent. The description carries the exception message and the exception element
        /// carries the exception's full type name. The new nodes are created through nodeParent's
        /// owner document so they can be appended to it.
        /// </summary>
        private void SqlExecuteMakeFault(XmlNode nodeParent, Exception ex)
        {
            XmlElement nodeFault = nodeParent.OwnerDocument.CreateElement("fault");
            nodeParent.AppendChild(nodeFault);

            XmlElement nodeDescription = nodeParent.OwnerDocument.CreateElement("description");                    
            nodeDescription.InnerText = string.Format("Fehler beim Zugriff :'{0}'", ex.Message);
            nodeFault.AppendChild(nodeDescription);

            XmlElement nodeException = nodeParent.OwnerDocument.CreateElement("exception");
            nodeException.InnerText = ex.GetType().ToString();
            nodeFault.AppendChild(nodeException);
        }

        /// <summary>
        /// The web-exposed SQL entry point always uses the data-reader variant; the adapter variant
        /// below is public but not marked [WebMethod]. sStation and sUser are passed along but no
        /// license or security-level check is made on this path.
        /// </summary>
        [WebMethod]
        public void SqlExecute(string sStation, string sUser, ref XmlDocument doc)
        {
            SqlExecute_OleDbDataReader(sStation, sUser, ref doc);
        }

        /// <summary>
        /// Splits the command text on ';' and runs each piece with an OleDbDataAdapter on one
        /// shared connection. For every piece it appends a result element holding each filled
        /// table's column names and row values.
        /// </summary>
        public void SqlExecute_OleDbDataAdapter(string sStation, string sUser, ref XmlDocument doc)
        {
            string sCommand = string.Empty;
            string sConnection = string.Empty;
            try
            {
                // If either element is missing, SelectSingleNode returns null and reading
                // InnerText throws, so the caller gets an exception and no out element is written.
                sCommand    = doc.SelectSingleNode("envelope/in/command").InnerText;
                sConnection = doc.SelectSingleNode("envelope/in/connection").InnerText;

                // Empty inputs are rejected before any out element is created, so the document is
                // left unchanged.
                if ((sCommand == string.Empty) && (sConnection == string.Empty))
                    throw new Exception("wrong connection and command");

                if (sConnection == string.Empty)
                    throw new Exception("wrong connection");
                if (sCommand == string.Empty)
                    throw new Exception("wrong command");
            }
            catch(Exception ex)
            {
                throw ex;
            }

            XmlNode nodeEnvelope = doc.SelectSingleNode("envelope");
            
            XmlNode nodeOut = nodeEnvelope.SelectSingleNode("out");
            XmlNode nodeResults = null;

            // With no out element, both out and results are created. If an out element already
            // exists, its results child is reused; when that child is missing, nodeResults stays
            // null and the first use below throws inside the try, which turns into a fault under
            // out.
            if (nodeOut == null)
            {
                nodeOut = doc.CreateElement("out");
                nodeEnvelope.AppendChild(nodeOut);

                nodeResults = doc.CreateElement("results");
                nodeOut.AppendChild(nodeResults);
            }
            else
            {
                // Results from this call are appended after any result elements already present.
                nodeResults = nodeOut.SelectSingleNode("results");
            }

            using (OleDbConnection connection = new OleDbConnection())
            {
                try
                {
                    // Runs before Open, so a blocked database or the DPUSERVER substitution is
                    // settled before any connection is made.
                    CheckConnection(ref sConnection);

                    connection.ConnectionString = sConnection;
                    connection.Open();

                    // The count attribute is the number of ';'-separated pieces, empty ones
                    // included. For example, "select 1;select 2;" gives three pieces, count 3, and
                    // result elements numbered 1 and 2; the empty third piece is skipped below.
                    string[] commands = sCommand.Split(';');
                    XmlAttribute xattrCount = doc.CreateAttribute("count");
                    xattrCount.InnerText = commands.Length.ToString(); ;
                    nodeResults.Attributes.Append(xattrCount);

                    // Numbering uses the piece's position, so skipped empty pieces leave gaps in
                    // the nr values.
                    for(int nSqlCommandNr = 0; nSqlCommandNr < commands.Length; nSqlCommandNr++)
                    {
                        sCommand = commands[nSqlCommandNr];

                        if (sCommand == string.Empty)
                            continue;
                        
                        // This check sits outside the per-command try, so a denied command ends
                        // the loop; results already written stay, and the denial becomes a fault
                        // under out.
                        CheckIllegalCommands(sCommand);

                        XmlElement nodeResult = doc.CreateElement("result");

                        XmlAttribute xattrNr = doc.CreateAttribute("nr");
                        xattrNr.InnerText = (nSqlCommandNr + 1).ToString();
                        nodeResult.Attributes.Append(xattrNr);

                        XmlAttribute xattrCommand = doc.CreateAttribute("command");
                        xattrCommand.InnerText = sCommand;
                        nodeResult.Attributes.Append(xattrCommand);

                        nodeResults.AppendChild(nodeResult);
                        // Errors while running one command become a fault inside that command's
                        // result element, and the loop goes on to the next command.
                        try
                        {
                            using (OleDbDataAdapter adapter = new OleDbDataAdapter(sCommand,connection))
                            {                            
                                DataSet datasetSqlCommand = new DataSet();
                                datasetSqlCommand.Clear();                     
                                // A statement that yields several result sets fills several
                                // tables, each written as its own table element.
                                adapter.Fill(datasetSqlCommand);

                                foreach (DataTable tableSqlCommand in datasetSqlCommand.Tables)
                                {
                                    XmlNode nodeTable = doc.CreateElement("table");
                                    nodeResult.AppendChild(nodeTable);

                                    XmlAttribute xattrName = doc.CreateAttribute("name");
                                    xattrName.InnerText = tableSqlCommand.TableName.ToString();
                                    nodeTable.Attributes.Append(xattrName); 

                                    XmlNode nodeCols = doc.CreateElement("cols");
                                    nodeTable.AppendChild(nodeCols);

                                    XmlAttribute xattrColCount = doc.CreateAttribute("count");
                                    xattrColCount.InnerText = tableSqlCommand.Columns.Count.ToString();
                                    nodeCols.Attributes.Append(xattrColCount);

                                    foreach (DataColumn colSqlCommand in tableSqlCommand.Columns)
                                    {
                                        XmlNode nodeCol = doc.CreateElement("col");
                                        nodeCol.InnerText = colSqlCommand.ColumnName;

                                        XmlAttribute attrCol = doc.CreateAttribute("nr");
                                        // Column and field numbers are 1-based, taken from the
                                        // zero-based DataColumn.Ordinal.
                                        attrCol.InnerText = (colSqlCommand.Ordinal + 1).ToString();
                                        nodeCol.Attributes.Append(attrCol);

                                        nodeCols.AppendChild(nodeCol);
                                    }

                                    XmlNode nodeRows = doc.CreateElement("rows");
                                    nodeTable.AppendChild(nodeRows);

                                    XmlAttribute xattrRowCount = doc.CreateAttribute("count");
                                    // The row count is known up front here because Fill has
                                    // already loaded every row.
                                    xattrRowCount.InnerText = tableSqlCommand.Rows.Count.ToString();
                                    nodeRows.Attributes.Append(xattrRowCount); 

                                    int nRowNr = 1;
                                    foreach (DataRow rowSqlCommand in tableSqlCommand.Rows)
                                    {
                                        XmlNode nodeRow = doc.CreateElement("row");
                                        nodeRows.AppendChild(nodeRow);

                                        XmlAttribute xattrRowNr = doc.CreateAttribute("nr");
                                        xattrRowNr.InnerText = nRowNr.ToString();
                                        nodeRow.Attributes.Append(xattrRowNr);
                                        nRowNr++;

                                        foreach (DataColumn colSqlCommand in tableSqlCommand.Columns)
                                        {
                                            // DBNull values turn into empty text through ToString,
                                            // so NULL and an empty string look the same in the
                                            // output.
                                            object field = rowSqlCommand.ItemArray[colSqlCommand.Ordinal];

                                            XmlNode nodeField = doc.CreateElement("field");
                                            nodeRow.AppendChild(nodeField);
                                            nodeField.InnerText = field.ToString();

                                            XmlAttribute xattrFieldNr = doc.CreateAttribute("nr");
                                            xattrFieldNr.InnerText = (colSqlCommand.Ordinal + 1).ToString();
                                            nodeField.Attributes.Append(xattrFieldNr); 
                                        }
                                    }
                                }
                            }
                        }
                        catch (OleDbException exSql)
                        {
                            // The result element already sits in the tree, so the fault appears
                            // beside any tables written before the error.
                            SqlExecuteMakeFault(nodeResult, exSql);
                        }
                        catch (Exception ex)
                        {
                            SqlExecuteMakeFault(nodeResult, ex);
                        }
                        
                    }//for commands
                }
                catch (OleDbException exSql)
                {
                    // A provider error at connection level, such as from Open, is rethrown to the
                    // caller as a plain Exception with a German message instead of being written
                    // into the document.
                    throw new Exception(string.Format("Fehler beim Zugriff :'{0}'", exSql.Message));
                }
                catch (Exception ex)
                {
                    // Other errors at this level, including the CheckConnection and
                    // CheckIllegalCommands denials, become a fault under out, and the method
                    // returns normally.
                    SqlExecuteMakeFault(nodeOut, ex);
                }
                finally
                {
                    // The using block would also dispose the connection; Close here ends the
                    // session before the output is returned.
                    if (connection != null)
                        connection.Close();                
                }
            }//new OleDbConnection
            return;
        }

        /// <summary>
        /// Sends the whole command text as one OleDbCommand and walks every result set the reader
        /// returns, writing one result element per set. Unlike the adapter variant, the text is not
        /// split on ';', and connection-level provider errors are written as a fault under out
        /// instead of being thrown.
        /// </summary>
        public void SqlExecute_OleDbDataReader(string sStation, string sUser, ref XmlDocument doc)
        {
            string sCommand = string.Empty;
            string sConnection = string.Empty;
            try
            {
                sCommand    = doc.SelectSingleNode("envelope/in/command").InnerText;
                sConnection = doc.SelectSingleNode("envelope/in/connection").InnerText;

                if ((sCommand == string.Empty) && (sConnection == string.Empty))
                    throw new Exception("wrong connection and command");

                if (sConnection == string.Empty)
                    throw new Exception("wrong connection");
                if (sCommand == string.Empty)
                    throw new Exception("wrong command");
            }
            catch(Exception ex)
            {
                throw ex;
            }

            XmlNode nodeEnvelope = doc.SelectSingleNode("envelope");
            
            XmlNode nodeOut = nodeEnvelope.SelectSingleNode("out");
            XmlNode nodeResults = null;

            if (nodeOut == null)
            {
                nodeOut = doc.CreateElement("out");
                nodeEnvelope.AppendChild(nodeOut);

                nodeResults = doc.CreateElement("results");
                nodeOut.AppendChild(nodeResults);
            }
            else
            {
                nodeResults = nodeOut.SelectSingleNode("results");
            }

            using (OleDbConnection connection = new OleDbConnection())
            {
                // count numbers the result sets and ends up as the count attribute on results.
                int count = 0;
                try
                {
                    CheckConnection(ref sConnection);

                    connection.ConnectionString = sConnection;
                    connection.Open();

                    if (sCommand != string.Empty)
                    {                    
                        CheckIllegalCommands(sCommand);
                        
                        // Any ';'-separated statements in the text go to the provider in one
                        // batch; how they are executed is left to the provider.
                        OleDbCommand command = new OleDbCommand(sCommand, connection);
                        OleDbDataReader reader = command.ExecuteReader();

                        // do/while handles the first result set before NextResult is asked for the
                        // next one, so even a command with no rows yields one result element.
                        do
                        {
                            XmlElement nodeResult = doc.CreateElement("result");

                            XmlAttribute xattrNr = doc.CreateAttribute("nr");
                            xattrNr.InnerText = (count + 1).ToString();
                            nodeResult.Attributes.Append(xattrNr);

                            XmlAttribute xattrCommand = doc.CreateAttribute("command");
                            // Every result element carries the full command text, because result
                            // sets cannot be traced back to individual statements.
                            xattrCommand.InnerText = sCommand;
                            nodeResult.Attributes.Append(xattrCommand);

                            nodeResults.AppendChild(nodeResult);
                            try
                            {
                                XmlNode nodeTable= doc.CreateElement("table");
                                nodeResult.AppendChild(nodeTable);
                                XmlAttribute xattrName = doc.CreateAttribute("name");
                                // The reader exposes no table names, so every table gets this
                                // fixed name.
                                xattrName.InnerText = "table_arbitrary";
                                nodeTable.Attributes.Append(xattrName); 

                                XmlNode nodeCols= doc.CreateElement("cols");
                                nodeTable.AppendChild(nodeCols);
                                XmlAttribute xattrColCount = doc.CreateAttribute("count");
                                xattrColCount.InnerText = reader.FieldCount.ToString();
                                nodeCols.Attributes.Append(xattrColCount);
                                for (int nField = 0; nField < reader.FieldCount; nField++)
                                {
                                    XmlNode nodeCol = doc.CreateElement("col");
                                    nodeCol.InnerText = reader.GetName(nField);
                                    XmlAttribute attrCol = doc.CreateAttribute("nr");
                                    attrCol.InnerText = (nField + 1).ToString();
                                    nodeCol.Attributes.Append(attrCol);
                                    nodeCols.AppendChild(nodeCol);
                                }

                                XmlNode nodeRows= doc.CreateElement("rows");
                                nodeTable.AppendChild(nodeRows);

                                int nRow = 0;
                                // Rows are streamed, so their number is unknown until the loop
                                // ends.
                                while (reader.Read())
                                {
                                    XmlNode nodeRow = doc.CreateElement("row");
                                    nodeRows.AppendChild(nodeRow);

                                    XmlAttribute xattrRow = doc.CreateAttribute("nr");
                                    xattrRow.InnerText = (nRow + 1).ToString();
                                    nodeRow.Attributes.Append(xattrRow); 
                                    nRow++;

                                    for (int nField = 0; nField < reader.FieldCount; nField++)
                                    {
                                        XmlNode nodeField = doc.CreateElement("field");
                                        nodeRow.AppendChild(nodeField);
                                        nodeField.InnerText = reader.GetValue(nField).ToString();

                                        XmlAttribute xattrField = doc.CreateAttribute("nr");
                                        xattrField.InnerText = (nField + 1).ToString();
                                        nodeField.Attributes.Append(xattrField); 
                                    }
                                }
                                // The rows count attribute is appended after the row elements
                                // because it is only known once reading is finished.
                                XmlAttribute xattrRowCount = doc.CreateAttribute("count");
                                xattrRowCount.InnerText = nRow.ToString();
                                nodeRows.Attributes.Append(xattrRowCount); 
                            }
                            catch (OleDbException exSql)
                            {
                                // A failure while reading one result set writes a fault into that
                                // set's result element; count is still incremented and NextResult
                                // is still called.
                                SqlExecuteMakeFault(nodeResult, exSql);
                            }
                            catch (Exception ex)
                            {
                                SqlExecuteMakeFault(nodeResult, ex);
                            }
                            // Incremented whether or not the set was read without error, so the
                            // numbering matches the result elements written.
                            count++;
                        }
                        while (reader.NextResult());
                        // done reading rows

                        XmlAttribute xattrCount = doc.CreateAttribute("count");
                        // Set only when the loop finishes; if NextResult throws, the results
                        // element gets no count attribute and the error becomes a fault under out.
                        xattrCount.InnerText = count.ToString();
                        nodeResults.Attributes.Append(xattrCount); 

                        reader.Close();
                        reader.Dispose();
                    }//if sCommand != string.Empty
                }
                catch (OleDbException exSql)
                {
                    // Failures at connection or execute level, including the denial checks and
                    // ExecuteReader errors, become a fault under out, and the caller sees a normal
                    // return.
                    SqlExecuteMakeFault(nodeOut, exSql);
                }
                catch (Exception ex)
                {
                    SqlExecuteMakeFault(nodeOut, ex);
                }
                finally
                {
                    if (connection != null)
                        connection.Close();                
                }
            }//new OleDbConnection
            return;
        }

        /// <summary>
        /// fSecure selects the service's configured m_CryptoMethod, not a fixed method; the
        /// function name passed on is used in logs and fault details.
        /// </summary>
        [WebMethod]
        public void GetGroupList(bool fSecure, out string[] StrGroups)
        {
            GetGroupListInt(this.GetType().Name + ".GetGroupList()", fSecure ? this.m_CryptoMethod : Cryptography.Method.None,
                            out StrGroups);
        }
        /// <summary>
        /// nSecure is cast straight to Cryptography.Method, so the caller sends the enum's numeric
        /// value.
        /// </summary>
        [WebMethod]
        public void GetGroupList1(int nSecure, string sStation, string sUser, out string[] StrGroups, ref XmlDocument docMessage)
        {
            // Decryption failures are ignored and the raw strings are kept; neither value is
            // passed to GetGroupListInt.
            try
            {
                sStation = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
            }
            catch
            {
                //nothing to do -> try with string
            }
            GetGroupListInt(this.GetType().Name + ".GetGroupList1()", (Cryptography.Method)nSecure, out StrGroups);
            // Queued service messages are attached to the caller's docMessage after the group list
            // has been produced.
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }
        /// <summary>
        /// returns all registered station groups
        /// </summary>
        /// <param name="_sFunction">function call hierarchy</param>
        /// <param name="CryptoMethod">cryptomethod for sources en- or decryption</param>
        /// <param name="StrGroups">registered station groups (out)</param>
        public void GetGroupListInt(string _sFunction, Cryptography.Method CryptoMethod, out string[] StrGroups)
        {
            try
            {
                // License and security-level checks run before any database access.
                this.CheckLicense(_sFunction);
                this.CheckSecureLevel(_sFunction, CryptoMethod);
                if (this.m_CryptoMethod != Cryptography.Method.None)
                {
                    LogMsg((uint)UserState.INTERFACE + (uint)LogType.DEBUG,
                            _sFunction + " entry function (parameters encrypted)");
                }
                else
                {
                    LogMsg((uint)UserState.INTERFACE + (uint)LogType.DEBUG,
                            _sFunction + " entry function");                    
                }

                try
                {
                    DM_StationGroup dmStationGroup = new DM_StationGroup();
                    DS_Station dsStation = new DS_Station();
                    
                    // Station null and group "*" load the group rows for all stations, so the same
                    // group name may appear in several rows.
                    dmStationGroup.Fill_DS(null, "*", ref dsStation, true);
                    
                    // Group names are gathered from every STATION_GROUP row before any encryption
                    // is done.
                    UniqueStringArray uniqueStringArray = new UniqueStringArray();
                    foreach (DS_Station.STATION_GROUPRow row in dsStation.STATION_GROUP)
                    {
                        uniqueStringArray.Add(row.STATIONGROUP.ToString());
                    }

                    // The choice between encrypting and returning plain text follows the instance
                    // field m_CryptoMethod, not the CryptoMethod argument.
                    if (m_CryptoMethod != Cryptography.Method.None)
                        try
                        {
                            StrGroups = Cryptography.Encrypt(uniqueStringArray.ToStringArray(), m_sW2C, m_CryptoMethod);
                        }
                        catch (Exception exception)
                        {
                            // An encryption failure is reported with the
                            // ERROR_BAD_PARAM_DECRYPTION code.
                            throw new DpuException(_sActor, _sFunction, exception.Message, ErrorCode.ERROR_BAD_PARAM_DECRYPTION);
                        }
                    else
                        StrGroups = uniqueStringArray.ToStringArray();
                }
                catch (DpuException dpuException)
                {
                    // DpuExceptions pass through unchanged so they keep their own error code.
                    throw dpuException;
                }
                catch (Exception exception)
                {
                    // Any other failure while loading or building the list is reported under actor
                    // "DBLayer" as ERROR_SQL_SELECT.
                    throw new DpuException("DBLayer", _sFunction, exception.Message,
                        ErrorCode.ERROR_SQL_SELECT);
                }


                // The success message is logged only if no exception escaped; the outer catches
                // turn every DpuException into a SoapException.
                LogMsg((uint)UserState.INTERFACE + (uint)LogType.BORDER, _sFunction, "successful");
            }
            catch (DpuException dpuException)
            {
                LogException(_sFunction, dpuException);

                throw new System.Web.Services.Protocols.SoapException(
                    dpuException.Message,
                    System.Web.Services.Protocols.SoapException.ServerFaultCode,
                    dpuException.Actor,
                    CreateSoapDetailNode(dpuException.Function, dpuException.Message,
                                         dpuException.ErrorCode),
                    dpuException.InnerException);
            }
            catch (Exception exception)
            {
                LogException(_sFunction, exception);

                throw new System.Web.Services.Protocols.SoapException(
                    exception.Message,
                    System.Web.Services.Protocols.SoapException.ServerFaultCode,
                    _sActor,
                    CreateSoapDetailNode(_sFunction, exception.Message,
                                         ErrorCode.FEHLER_GENERIC),
                    exception.InnerException);
            }
            LogMsg((uint)UserState.INTERFACE + (uint)LogType.DEBUG,
                   _sFunction + " leave function");
        }
        /// <summary>
        /// Returns two parallel arrays, one entry per STATION_GROUP row loaded for sStation:
        /// StrGroups[i] and StrStations[i] come from the same row. Unlike the Int methods, it makes
        /// no license check and throws DpuException rather than SoapException, so callers must do
        /// their own fault conversion.
        /// </summary>
        public void GetStationGroupIntern(string _sFunction, Cryptography.Method CryptoMethod, string sStation, out string[] StrGroups, out string[] StrStations)
        {
            try
            {
                DM_StationGroup dmStationGroup = new DM_StationGroup();
                DS_Station dsStation = new DS_Station();
                
                // The station filter is passed with a null group filter; the station value must
                // already be plain text here.
                dmStationGroup.Fill_DS(sStation,null,ref dsStation, true);
                // Both arrays are sized from the row count, so they always have the same length;
                // zero rows give two empty arrays.
                StrGroups = new string[dsStation.STATION_GROUP.Rows.Count];
                StrStations = new string[dsStation.STATION_GROUP.Rows.Count];
                int nCount =0;
                foreach(DS_Station.STATION_GROUPRow row in dsStation.STATION_GROUP)
                {
                    StrGroups[nCount] = row.STATIONGROUP.ToString();
                    StrStations[nCount] = row.STATION.ToString();
                    nCount++;
                }
                // Encryption uses the CryptoMethod argument; SetStationGroupInt passes None to get
                // plain group names.
                if (CryptoMethod != Cryptography.Method.None)
                    try
                    {
                        StrGroups = Cryptography.Encrypt(StrGroups, m_sW2C, CryptoMethod);
                        StrStations = Cryptography.Encrypt(StrStations, m_sW2C, CryptoMethod);
                    }
                    catch (Exception exception)
                    {
                        // Fault details name this method itself rather than the _sFunction passed
                        // in.
                        throw new DpuException(_sActor, "GetStationGroupIntern", exception.Message, ErrorCode.ERROR_BAD_PARAM_DECRYPTION);
                    }
                LogMsg((uint)UserState.INTERFACE + (uint)LogType.BORDER, _sFunction, "successful");
            }
            catch (DpuException dpuException)
            {
                // DpuExceptions pass through; any other exception becomes a "DBLayer"
                // ERROR_SQL_SELECT.
                throw dpuException;
            }
            catch (Exception exception)
            {
                throw new DpuException("DBLayer", "GetStationGroupIntern", exception.Message, 
                    ErrorCode.ERROR_SQL_SELECT);
            }
            LogMsg((uint)UserState.INTERFACE + (uint)LogType.DEBUG,
                   _sFunction + " leave function");
        }
        /// <summary>
        /// fSecure selects the fixed Cipher method, unlike GetGroupList, which uses the configured
        /// m_CryptoMethod. fCheckCrypt is set to true, so the security-level check and station
        /// decryption both run.
        /// </summary>
        [WebMethod]
        public void GetStationGroup(bool fSecure, string sStation, out string[] StrGroups, out string[] StrStations)
        {
            GetStationGroupInt(this.GetType().Name + ".GetStationGroup()", fSecure ? Cryptography.Method.Cipher : Cryptography.Method.None, 
                                sStation, true,out StrGroups, out StrStations);
        }
        [WebMethod]
        public void GetStationGroup1(int nSecure, string sStation, string sUser, out string[] StrGroups, out string[] StrStations, ref XmlDocument docMessage)
        {
            // sStation stays encrypted: GetStationGroupInt decrypts it.
            try
            {
                // A user name that cannot be decrypted is kept as received; it is not passed on to
                // GetStationGroupInt.
                sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
            }
            catch
            {
                ;//nothing to do - no decrypt necessary
            }
            // The integer nSecure is cast to Cryptography.Method and decides how the output arrays
            // are encrypted.
            GetStationGroupInt(this.GetType().Name + ".GetStationGroup1()", (Cryptography.Method)nSecure,
                                sStation,true,out StrGroups, out StrStations);
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }
        /// <summary>
        /// Adds the license check, optional security-level check, station decryption, logging and
        /// SOAP fault conversion around GetStationGroupIntern. Inputs are decrypted with
        /// m_CryptoMethod, while outputs are encrypted with the CryptoMethod argument.
        /// </summary>
        public void GetStationGroupInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, 
                                        bool fCheckCrypt, out string[] StrGroups, out string[] StrStations)
        {
            try
            {
                this.CheckLicense(_sFunction);
                // With fCheckCrypt false, both the security-level check and decryption are
                // skipped, and sStation is used and logged as received.
                if (fCheckCrypt)
                {
                    this.CheckSecureLevel(_sFunction, CryptoMethod);
                    if (this.m_CryptoMethod != Cryptography.Method.None)
                    {
                        LogMsg((uint)UserState.INTERFACE + (uint)LogType.DEBUG,
                                _sFunction + " entry function (parameters encrypted)");
                        try
                        {
                            // A station that cannot be decrypted is reported as
                            // ERROR_BAD_PARAM_DECRYPTION before any lookup takes place.
                            sStation = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        }
                        catch (Exception exception)
                        {
                            throw new DpuException(_sActor, _sFunction, exception.Message, ErrorCode.ERROR_BAD_PARAM_DECRYPTION);
                        }
                    }
                    else
                    {
                        LogMsg((uint)UserState.INTERFACE + (uint)LogType.DEBUG,
                               _sFunction + " entry function" , " sStation=\"",
                        sStation, "\"");
                    }
                }
                else
                {
                    LogMsg((uint)UserState.INTERFACE + (uint)LogType.DEBUG,
                           _sFunction + " entry function" , " sStation=\"",
                    sStation, "\"");
                }
                try
                {
                    // The fixed name "GetStationGroupInt()", not _sFunction, appears in the inner
                    // method's success log.
                    GetStationGroupIntern("GetStationGroupInt()", CryptoMethod, sStation, out StrGroups, out StrStations);
                }
                catch (System.Web.Services.Protocols.SoapException soapExceptionCache)
                {
                    // A SoapException from the lookup is wrapped in a DpuException so the outer
                    // handler logs it and rebuilds the fault uniformly.
                    throw new DpuException(soapExceptionCache);
                }
                catch (DpuException dpuException)
                {
                    throw dpuException;
                }
                catch (Exception exception)
                {
                    throw new DpuException("DBLayer", _sFunction, exception.Message,
                        ErrorCode.ERROR_SQL_SELECT);
                }

                // The success message is logged only when the lookup returned without an
                // exception.
                LogMsg((uint)UserState.INTERFACE + (uint)LogType.BORDER, _sFunction, "successful");
            }
            catch (DpuException dpuException)
            {
                LogException(_sFunction, dpuException);

                throw new System.Web.Services.Protocols.SoapException(
                    dpuException.Message,
                    System.Web.Services.Protocols.SoapException.ServerFaultCode,
                    dpuException.Actor,
                    CreateSoapDetailNode(dpuException.Function, dpuException.Message,
                                         dpuException.ErrorCode),
                    dpuException.InnerException);
            }
            catch (Exception exception)
            {
                LogException(_sFunction, exception);

                throw new System.Web.Services.Protocols.SoapException(
                    exception.Message,
                    System.Web.Services.Protocols.SoapException.ServerFaultCode,
                    _sActor,
                    CreateSoapDetailNode(_sFunction, exception.Message,
                                         ErrorCode.FEHLER_GENERIC),
                    exception.InnerException);
            }
            LogMsg((uint)UserState.INTERFACE + (uint)LogType.DEBUG,
                   _sFunction + " leave function");
        }

        /// <summary>
        /// fSecure selects the fixed Cipher method for the security-level check.
        /// </summary>
        [WebMethod]
        public void SetStationGroup(bool fSecure, string sStation, string[] StrGroups)
        {
            SetStationGroupInt(this.GetType().Name + ".SetStationGroup()", fSecure ? Cryptography.Method.Cipher : Cryptography.Method.None, sStation, StrGroups);
        }

        /// <summary>
        /// nSecure is cast to Cryptography.Method and only feeds the security-level check in
        /// SetStationGroupInt; input decryption there follows m_CryptoMethod.
        /// </summary>
        [WebMethod]
        public void SetStationGroup1(int nSecure, string sStation, string sUser, string[] StrGroups, ref XmlDocument docMessage)
        {
            // sStation stays encrypted: SetStationGroupInt decrypts it.
            try
            {
                // A user name that cannot be decrypted is kept as received; SetStationGroupInt
                // does not receive it.
                sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
            }
            catch
            {
                ;//nothing to do - use already decrypted parameters
            }
            SetStationGroupInt(this.GetType().Name + ".SetStationGroup1()", (Cryptography.Method)nSecure, sStation, StrGroups);
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }

        /// <summary>
        /// Adds each group in StrGroups to sStation when the station does not already have it. It
        /// never removes groups, so groups missing from StrGroups stay assigned.
        /// </summary>
        public void SetStationGroupInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string[] StrGroups)
        {
            try
            {
                this.CheckLicense(_sFunction);
                this.CheckSecureLevel(_sFunction, CryptoMethod);
                if (this.m_CryptoMethod != Cryptography.Method.None)
                {
                    LogMsg((uint)UserState.INTERFACE + (uint)LogType.DEBUG,
                            _sFunction + " entry function (parameters encrypted)");
                    try
                    {
                        // Both the station and every group name are decrypted with m_CryptoMethod;
                        // a failure in either aborts the call before the database is touched.
                        sStation  = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        StrGroups = Cryptography.Decrypt(StrGroups, m_sW2C, m_CryptoMethod);
                    }
                    catch(Exception exception)
                    {
                        throw new DpuException(_sActor, _sFunction, exception.Message, ErrorCode.ERROR_BAD_PARAM_DECRYPTION);
                    }
                }
                else
                {
                    LogMsg((uint)UserState.INTERFACE + (uint)LogType.DEBUG,
                           _sFunction + " entry function" ,
                           " sStation=\"",
                           sStation,
                           "\""
                            );
                }
                // An empty station or the "*" wildcard is rejected, so a call cannot assign groups
                // to every station at once.
                if (sStation == "" || sStation == "*")
                {
                    throw new DpuException(_sActor, _sFunction, m_Translator.GetResourceString("TXT_BAD_STATION_PARAM1"), ErrorCode.ERROR_BAD_INVOCATION);
                }
                try
                {
                    DM_StationGroup dmStationGroup = new DM_StationGroup();
                    DS_Station dsStation = new DS_Station();

                    // dsStation holds the station's current rows; the new rows are added to it so
                    // that UpdateDataSet writes only the additions.
                    dmStationGroup.Fill_DS(sStation, null, ref dsStation, true);
                    string[] groups, stations;
                    // Called with Method.None so the existing group names come back as plain text
                    // that can be compared with the decrypted input.
                    GetStationGroupIntern(_sFunction, Cryptography.Method.None, sStation, out  groups, out  stations);
                    StringArray oldGroups = new StringArray(groups);

                    // oldGroups is not updated inside the loop, so a name listed twice in
                    // StrGroups is added as two rows. For example, existing {A} and input {A, B,
                    // B} give two new B rows.
                    foreach (string stationGroupNew in StrGroups)
                    {
                        if (!oldGroups.Contains(stationGroupNew))
                        {
                            DS_Station.STATION_GROUPRow nrow = dsStation.STATION_GROUP.NewSTATION_GROUPRow();
                            nrow.STATION = sStation;
                            nrow.STATIONGROUP = stationGroupNew;
                            dsStation.STATION_GROUP.AddSTATION_GROUPRow(nrow);
                        }
                    }

                    // All new rows are written in one update; a database failure is reported as a
                    // "DBLayer" ERROR_SQL_SELECT.
                    dmStationGroup.UpdateDataSet(dsStation);
                }
                catch (DpuException dpuException)
                {
                    throw dpuException;
                }
                catch (Exception exception)
                {
                    throw new DpuException("DBLayer", _sFunction, exception.Message, ErrorCode.ERROR_SQL_SELECT);
                }
                LogMsg((uint)UserState.INTERFACE + (uint)LogType.BORDER, _sFunction, "successful");
            }
            catch (DpuException dpuException)
            {
                LogException(_sFunction, dpuException);

                throw new System.Web.Services.Protocols.SoapException(
                    dpuException.Message,
                    System.Web.Services.Protocols.SoapException.ServerFaultCode,
                    dpuException.Actor,
                    CreateSoapDetailNode(dpuException.Function, dpuException.Message,
                                         dpuException.ErrorCode),
                    dpuException.InnerException);
            }
            catch (Exception exception)
            {
                LogException(_sFunction, exception);

                throw new System.Web.Services.Protocols.SoapException(
                    exception.Message,
                    System.Web.Services.Protocols.SoapException.ServerFaultCode,
                    _sActor,
                    CreateSoapDetailNode(_sFunction, exception.Message,
                                         ErrorCode.FEHLER_GENERIC),
                    exception.InnerException);
            }
            LogMsg((uint)UserState.INTERFACE + (uint)LogType.DEBUG,
                   _sFunction + " leave function");
        }
        /// <summary>
        /// fSecure selects the fixed Cipher method; the group and station arrays and
        /// fRemoveAllFirst are forwarded unchanged to SetGroupsStationsInt.
        /// </summary>
        [WebMethod]
        public void SetGroupsStations(bool fSecure, string[] Groups, string[] Stations, bool fRemoveAllFirst)
        {
            SetGroupsStationsInt(this.GetType().Name + ".SetGroupsStations()",
                          fSecure ? Cryptography.Method.Cipher : Cryptography.Method.None, 
                          Groups, Stations, fRemoveAllFirst);
        }
    }
}
