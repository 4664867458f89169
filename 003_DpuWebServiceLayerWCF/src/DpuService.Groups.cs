/*
 * Exposes WCF operations that read and change the links between stations and groups, plus a helper
 * that runs an OLE DB command described in an XML envelope and writes every result set back into
 * that envelope. Each OperationContract method decrypts sStation and sUser with the shared m_sW2C
 * key and m_CryptoMethod, casts nSecure to the cryptography method, calls its ...Int counterpart,
 * and then sets sMessage through GetMessageForClient. The ...Int methods check the license and log
 * entry. Most of them load STATION_GROUP rows, and for renames and removals PROFILE_GROUP rows
 * too, into a DS_Station through DM_StationGroup or DM_ProfileGroup, edit the rows in memory and
 * commit them with UpdateDataSet. Failures are logged and rethrown as
 * FaultException<DpuFaultContainer>.
 */
using System;
using System.Xml;
using System.Data;
using System.Data.OleDb;
using System.ServiceModel;

using RentaRo.HelpClasses;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;

using DBLayer;
using DBLayer.DataManager;


namespace DpuWebServiceLayerWCF
{
	public partial class DpuService
	{
		/// <summary>
		/// Reads the command text and connection string from envelope/in, runs the command through
		/// an OLE DB reader and writes each result set under envelope/out/results. The caller gets
		/// the updated document back through sXmlDoc. Errors while parsing or validating the
		/// envelope are rethrown to the caller instead of being written into the document.
		/// </summary>
		public void SqlExecute_OleDbDataReader(string sStation, string sUser, ref string sXmlDoc)
		{
			string		cmdString		=		System.String.Empty;
			string		connString		=		System.String.Empty;
			XmlDocument	xmlInDoc		=		new XmlDocument();
			
			try
			{
				// If either node is missing, SelectSingleNode returns null and reading InnerText
				// throws, which the catch rethrows like the validation errors below.
				xmlInDoc.LoadXml(sXmlDoc);
				cmdString	=	xmlInDoc.SelectSingleNode("envelope/in/command").InnerText;
				connString	=	xmlInDoc.SelectSingleNode("envelope/in/connection").InnerText;
				
				// The combined check comes first, so an envelope with both values empty reports
				// both rather than only the connection.
				if(cmdString==System.String.Empty && connString==System.String.Empty)
					throw new System.Exception("wrong connection and command");
				if(connString==System.String.Empty)
					throw new System.Exception("wrong connection");
				if(cmdString==System.String.Empty)
					throw new System.Exception("wrong command");
			}
			catch (Exception e)
			{
				throw e;
			}
			
			XmlNode		envelopeElement	=	xmlInDoc.SelectSingleNode("envelope");
			XmlNode		outElement		=	envelopeElement.SelectSingleNode("out");
			XmlNode		resultsElement	=	null;
			
			// A missing out element is created with a fresh results child. An existing out is
			// reused together with its existing results child, so output is appended to whatever
			// the envelope already held.
			if(outElement==null)
			{
				outElement	=	xmlInDoc.CreateElement("out");
				envelopeElement.AppendChild(outElement);
				resultsElement	=	xmlInDoc.CreateElement("results");
				outElement.AppendChild(resultsElement);
			}
			else
				resultsElement	=	outElement.SelectSingleNode("results");
				
			
			using(OleDbConnection	Conn	=	new OleDbConnection())
			{
				// Also feeds the nr attribute, so result elements are numbered from 1.
				int	nrResults	=	0;	// number of results(query result is counted as 1 result)
				try
				{
					// CheckConnection receives the string by ref, so the value used to open the
					// connection may differ from the one in the envelope.
					CheckConnection(ref connString);
					Conn.ConnectionString	=	connString;
					Conn.Open();
		              
					if(cmdString!=System.String.Empty)  
					{
						// Set command(s), might be more or less complex stored procedures etc.
						
						//     Check if DPU illegal commands is prevsent.
						CheckIllegalCommands(cmdString);
						
						// An exception from the illegal-command check, Open or ExecuteReader lands
						// in the outer catches, which attach the fault to the out element rather
						// than to a result.
						OleDbCommand	Cmd		=	new OleDbCommand(cmdString,Conn);
						OleDbDataReader	drRes	=	Cmd.ExecuteReader();
						XmlAttribute	attr;
						
						// The reader starts positioned on its first result set, so the do-while
						// handles that set before NextResult advances. A batch of two SELECT
						// statements yields results nr=1 and nr=2 and a results count of 2. Each
						// result carries the whole command text, not the single statement that
						// produced it.
						do
						{	
			
							XmlNode		resultElement	=	xmlInDoc.CreateElement("result");
							
							attr	=	xmlInDoc.CreateAttribute("nr");
							attr.InnerText	=	(nrResults+1).ToString();
							resultElement.Attributes.Append(attr);
			
							attr			=	xmlInDoc.CreateAttribute("command");
							attr.InnerText	=	cmdString;
							resultElement.Attributes.Append(attr);
							
							resultsElement.AppendChild(resultElement);
							
							try
							{
								// create one table per command in 'cmdString' that has a non empty return set
								XmlNode	tableElement	=	xmlInDoc.CreateElement("table");
								resultElement.AppendChild(tableElement);
								
								attr		=	xmlInDoc.CreateAttribute("name");
								// Every table gets this fixed name, so result sets are told apart
								// only by the nr of their result element.
								attr.InnerText	=	"table_arbitrary";	
								tableElement.Attributes.Append(attr);
				
				
								// Create table columns structure
								XmlNode	colsElement		=	xmlInDoc.CreateElement("cols");
								tableElement.AppendChild(colsElement);
				
								attr		=	xmlInDoc.CreateAttribute("count");
								// The column count and names are written before any row is read. A
								// result set with no rows still gets its cols list and a rows
								// count of 0.
								attr.InnerText	=	drRes.FieldCount.ToString();
								colsElement.Attributes.Append(attr);

								for(int i=0;i<drRes.FieldCount;i++)
								{
									XmlNode	colElement	=	xmlInDoc.CreateElement("col");
									colElement.InnerText	=	drRes.GetName(i);
				
									attr		=	xmlInDoc.CreateAttribute("nr");
									attr.InnerText	=	(i+1).ToString();	
									colElement.Attributes.Append(attr);
								
									colsElement.AppendChild(colElement);
								}
				
								
								// Create table rows structure
								XmlNode	rowsElement		=	xmlInDoc.CreateElement("rows");
								tableElement.AppendChild(rowsElement);
								
								int nrRows	=	0;
								// Values are converted with ToString, so a database null becomes
								// empty field text. Row and field nr attributes both start at 1.
								while(drRes.Read())
								{
									XmlNode	rowElement	=	xmlInDoc.CreateElement("row");
									rowsElement.AppendChild(rowElement);
				
									attr		=	xmlInDoc.CreateAttribute("nr");
									attr.InnerText	=	(nrRows+1).ToString();	
									rowElement.Attributes.Append(attr);
									nrRows++;
				
									for(int i=0;i<drRes.FieldCount;i++)
									{
										XmlNode	fieldElement	=	xmlInDoc.CreateElement("field");
										rowElement.AppendChild(fieldElement);
										fieldElement.InnerText	=	drRes.GetValue(i).ToString();
				
										attr			=	xmlInDoc.CreateAttribute("nr");
										attr.InnerText	=	(i+1).ToString();
										fieldElement.Attributes.Append(attr);
									}
								}
								
								attr			=	xmlInDoc.CreateAttribute("count");
								attr.InnerText	=	nrRows.ToString();
								rowsElement.Attributes.Append(attr);
							}
							catch (OleDbException oleexc)
							{
								// An error while reading one result set is recorded under that
								// result only. The loop still counts the result and then tries to
								// move to the next result set.
								SqlExecuteMakeFault(resultElement,oleexc);
							}
							catch (Exception exc)
							{
								SqlExecuteMakeFault(resultElement, exc);
								sXmlDoc	=	xmlInDoc.OuterXml;
							}
							
							// count number of results
							nrResults++;
							
						} while(drRes.NextResult());
						
						// Write number of results
						attr		=	xmlInDoc.CreateAttribute("count");
						// The count is written only after the last set. If NextResult throws, the
						// count attribute is never written and the fault goes under out instead.
						attr.InnerText	=	nrResults.ToString();
						resultsElement.Attributes.Append(attr);
			
						drRes.Close();
						drRes.Dispose();
					}
				}
				catch (OleDbException oleexcx)
				{
					// Failures from opening the connection, the command check or execution end up
					// here, with the fault recorded under the out element.
					SqlExecuteMakeFault(outElement,oleexcx);
					sXmlDoc	=	xmlInDoc.OuterXml;
				}
				catch (Exception ex)
				{
					SqlExecuteMakeFault(outElement,ex);
					sXmlDoc	=	xmlInDoc.OuterXml;
				}
				finally
				{
					// Conn is never null inside the using block, so this branch always runs. It
					// closes the connection and serializes the document into sXmlDoc on success
					// and failure alike.
					if(Conn!=null)
					{
						Conn.Close();
						sXmlDoc	=	xmlInDoc.OuterXml;
					}
				}
			}
		}
               
		//Returns the group names
		[OperationContract]
		[FaultContract(typeof(DpuFaultContainer))]
		public void GetGroupList(int nSecure, string sStation, string sUser, out string[] StrGroups, ref string sMessage)
		{
			// A decryption failure is ignored, leaving sStation and sUser as received. Every
			// operation below follows the same pattern.
			try
			{
				sStation      = RentaRo.Crypto.Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
				sUser         = RentaRo.Crypto.Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
			}
			catch
			{
			}
			// nSecure is cast directly to the cryptography method enum. The label passed here
			// prefixes the log lines and faults written by the Int method.
			GetGroupListInt(this.GetType().Name + ".GetGroupList1()", (RentaRo.Crypto.Cryptography.Method) nSecure, out StrGroups);
			sMessage	=	GetMessageForClient(sMessage);
		}

		/// <summary>
		/// Collects group names from the station-group rows loaded with a null station and the '*'
		/// group argument, and returns them as a plain array.
		/// </summary>
		public void GetGroupListInt(string _sFunction, 
			RentaRo.Crypto.Cryptography.Method CryptoMethod,
			out string[] StrGroups)
		{
			try
			{
				CheckLicense(_sFunction);
				LogMsg((uint)LogLevelValues.FUNCTION_ENTRY, _sFunction + " entry function");
			
				// Fetch data from the database
				try
				{
					DM_StationGroup	mdStationGroup	= new DM_StationGroup();
					DS_Station		dsStation		= new DS_Station();
				
					// The final true flag is passed the same way by every Fill_DS call in this
					// class.
					mdStationGroup.Fill_DS(null, "*", ref dsStation, true);

					// A group linked to several stations appears in several rows, so names are
					// gathered through UniqueStringArray before being turned into the returned
					// array.
					RentaRo.HelpClasses.UniqueStringArray			uValues	= new RentaRo.HelpClasses.UniqueStringArray();
					foreach(DS_Station.STATION_GROUPRow rowStationGroup in dsStation.STATION_GROUP)
					{
						uValues.Add(rowStationGroup.STATIONGROUP.ToString());
					}
				
					StrGroups	=	uValues.ToStringArray();
				}
				catch(DpuException e)
				{
					throw e;
				}
				catch (Exception e)
				{
					// Any non-Dpu error from the data layer is reported as REC_DOES_NOT_EXIST,
					// whatever its real cause, while keeping the original message.
					throw new DpuException("DBLayer", _sFunction, e.Message, ErrorCode.REC_DOES_NOT_EXIST);
				}

				LogMsg(LOG_LEVEL_FUNCTION, _sFunction, "successful");
			}
			catch (DpuException e)
			{
				// Both catches log and convert the error to the fault contract. Because both
				// rethrow, the leave-function log below is written only on success.
				LogException(_sFunction, e);
				throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(e));
			}
			catch (Exception e)
			{
				LogException(_sFunction, e);
				throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(e));
			}
			LogMsg((uint)LogLevelValues.FUNCTION_ENTRY, _sFunction + " leave function");
		}
		
		/// <summary>
		/// Shared lookup with no license check, entry log or fault conversion, used by
		/// GetStationGroupInt and by SetStationGroupInt. It returns two index-aligned arrays: rows
		/// (S1,G1) and (S1,G2) give StrGroups [G1,G2] and StrStations [S1,S1].
		/// </summary>
		public void GetStationGroupIntern(string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod,
			string sStation, out string[] StrGroups, out string[] StrStations)
		{
			try
			{
				// Fetch data from the database
				DM_StationGroup	mdStationGroup	= new DM_StationGroup();
				DS_Station		dsStation		= new DS_Station();
				
				mdStationGroup.Fill_DS(sStation, null, ref dsStation, true);

				// Crete string arrays for all found station/group pairs
				StrGroups	=	new string[dsStation.STATION_GROUP.Rows.Count];
				StrStations	=	new string[dsStation.STATION_GROUP.Rows.Count];
				
				int	idx	=	0;
				foreach(DS_Station.STATION_GROUPRow rowStationGroup in dsStation.STATION_GROUP)
				{
					StrGroups[idx]	=	rowStationGroup.STATIONGROUP.ToString();
					StrStations[idx]	=	rowStationGroup.STATION.ToString();
					idx++;
				}
				
				// Clear skips encryption. Internal callers pass Clear so they can compare plain
				// names against request values.
				if(CryptoMethod != RentaRo.Crypto.Cryptography.Method.Clear)
				{
					try
					{
						StrGroups		=	RentaRo.Crypto.Cryptography.Encrypt(StrGroups, m_sW2C, CryptoMethod);
						StrStations		=	RentaRo.Crypto.Cryptography.Encrypt(StrStations, m_sW2C, CryptoMethod);
					}
					catch (Exception e)
					{
						// This DpuException passes the outer DpuException catch unchanged, so
						// encryption failures keep ENCRYPTION_ERROR instead of REC_DOES_NOT_EXIST.
						throw new DpuException(_sActor, "GetStationGroupIntern", e.Message, ErrorCode.ENCRYPTION_ERROR);
					}
				}

				LogMsg(LOG_LEVEL_FUNCTION, _sFunction, "successful");
			}
			catch (DpuException e)
			{
				throw e;
			}
			catch (Exception e)
			{
				throw new DpuException("DBLayer", "GetStationGroupIntern", e.Message, ErrorCode.REC_DOES_NOT_EXIST);
			}
			LogMsg((uint)LogLevelValues.FUNCTION_ENTRY, _sFunction + " leave function");
		}

		// Set and get the within service association between one or many station and one or several groups
		[OperationContract]
		[FaultContract(typeof(DpuFaultContainer))]
		public void GetStationGroup(int nSecure, string sStation, string sUser, out string[] StrGroups, out string[] StrStations, ref string sMessage)
		{
			try
			{
				sStation      = RentaRo.Crypto.Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
				sUser         = RentaRo.Crypto.Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
			}
			catch
			{
			}
			
			// The returned arrays are encrypted with the method given by nSecure unless that
			// method is Clear.
			GetStationGroupInt(GetType().Name + ".GetStationGroup1()", (RentaRo.Crypto.Cryptography.Method)nSecure, sStation, true, out StrGroups, out StrStations);
			sMessage	=	GetMessageForClient(sMessage);
		}

		/// <summary>
		/// Adds the license check, entry logging and fault conversion around GetStationGroupIntern.
		/// A DpuException from the lookup keeps its own error code.
		/// </summary>
		public void GetStationGroupInt(string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod,
			string sStation, bool fCheckCrypt, out string[] StrGroups, out string[] StrStations)
		{
			try
			{
				CheckLicense(_sFunction);
				LogMsg((uint)LogLevelValues.FUNCTION_ENTRY, _sFunction + " entry function", " sStation=\"", sStation, "\"");
			
				// Fetch data from the database
				try
				{
					GetStationGroupIntern("GetStationGroupInt()", CryptoMethod, sStation, out StrGroups, out StrStations);
				}
				catch(DpuException e)
				{
					throw e;
				}
				catch (Exception e)
				{
					throw new DpuException("DBLayer", _sFunction, e.Message, ErrorCode.REC_DOES_NOT_EXIST);
				}

				LogMsg(LOG_LEVEL_FUNCTION, _sFunction, "successful");
			}
			catch (DpuException e)
			{
				LogException(_sFunction, e);
				throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(e));
			}
			catch (Exception e)
			{
				LogException(_sFunction, e);
				throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(e));
			}
			LogMsg((uint)LogLevelValues.FUNCTION_ENTRY, _sFunction + " leave function");
		}
				
		[OperationContract]
		[FaultContract(typeof(DpuFaultContainer))]
		public void SetStationGroup(int nSecure, string sStation, string sUser, string[] StrGroups, ref string sMessage)
		{
			try
			{
				sStation      = RentaRo.Crypto.Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
				sUser         = RentaRo.Crypto.Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
			}
			catch
			{
			}
			SetStationGroupInt(GetType().Name + ".SetStationGroup1()", (RentaRo.Crypto.Cryptography.Method)nSecure, sStation, StrGroups);
			sMessage	=	GetMessageForClient(sMessage);
		}

		public void SetStationGroupInt(string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod,
			string sStation, string[] StrGroups)
		{
			try
			{
				CheckLicense(_sFunction);
				LogMsg((uint)LogLevelValues.FUNCTION_ENTRY, _sFunction + " entry function", " sStation=\"", sStation, "\"");
				
				// An empty station or the '*' wildcard is rejected before any database access, so
				// links are added only for one named station.
				if(sStation=="" || sStation=="*")
					throw new DpuException(_sActor, _sFunction, m_Translator.GetResourceString("TXT_BAD_STATION_PARAM1"), ErrorCode.BAD_CONFIG_PARAMETER);
					
				// Fetch data from the database
				try
				{
					DM_StationGroup	mdStationGroup	= new DM_StationGroup();
					DS_Station		dsStation		= new DS_Station();
				
					// dsStation holds this station's rows and receives the new ones. The existing
					// group names are read again in clear through GetStationGroupIntern, so the
					// Contains check compares plain text.
					mdStationGroup.Fill_DS(sStation, null, ref dsStation, true);

					string[]	StrDbGroup;
					string[]	StrDbStation;
					GetStationGroupIntern(_sFunction, RentaRo.Crypto.Cryptography.Method.Clear, sStation, out StrDbGroup, out StrDbStation);
					
					RentaRo.HelpClasses.StringArray strDbGroup	=	new StringArray(StrDbGroup);
					
					// Groups are only added, never removed: with G1 stored and StrGroups [G1, G3],
					// only the pair (station, G3) is inserted. The check looks only at stored
					// links, so a group repeated in StrGroups gets one row per occurrence.
					foreach(string strGroupToAdd in StrGroups)
					{
						if(!strDbGroup.Contains(strGroupToAdd))
						{
							DS_Station.STATION_GROUPRow	rowStationGroup	=	dsStation.STATION_GROUP.NewSTATION_GROUPRow();

							rowStationGroup.STATION		=	sStation;
							rowStationGroup.STATIONGROUP=	strGroupToAdd;

							dsStation.STATION_GROUP.AddSTATION_GROUPRow(rowStationGroup);
						}
					}
					
					// All new rows are committed in one update. If the update throws, the error is
					// wrapped as REC_DOES_NOT_EXIST.
					mdStationGroup.UpdateDataSet(dsStation);
				}
				catch(DpuException e)
				{
					throw e;
				}
				catch (Exception e)
				{
					throw new DpuException("DBLayer", _sFunction, e.Message, ErrorCode.REC_DOES_NOT_EXIST);
				}

				LogMsg(LOG_LEVEL_FUNCTION, _sFunction, "successful");
			}
			catch (DpuException e)
			{
				LogException(_sFunction, e);
				throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(e));
			}
			catch (Exception e)
			{
				LogException(_sFunction, e);
				throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(e));
			}
			LogMsg((uint)LogLevelValues.FUNCTION_ENTRY, _sFunction + " leave function");
		}
		
		[OperationContract]
		[FaultContract(typeof(DpuFaultContainer))]
		public void SetGroupsStations(int nSecure, string sStation, string sUser, string[] Groups, string[] Stations, bool fRemoveAllFirst, ref string sMessage)
		{
			try
			{
				sStation      = RentaRo.Crypto.Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
				sUser         = RentaRo.Crypto.Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
			}
			catch
			{
			}
			SetGroupsStationsInt(GetType().Name + ".SetGroupsStations1()", (RentaRo.Crypto.Cryptography.Method)nSecure, Groups, Stations, fRemoveAllFirst);
			sMessage	=	GetMessageForClient(sMessage);
		}

		/// <summary>
		/// Applies the same station list to each group in turn through SetGroupStationsInt. Each
		/// call commits on its own, so a failure for one group stops the loop while the groups
		/// already processed stay changed. A failure inside the call already arrives as a
		/// FaultException, which the general catch here logs and wraps again.
		/// </summary>
		public void SetGroupsStationsInt(string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod,
			string[] Groups, string[] Stations, bool fRemoveAllFirst)
		{
			try
			{
				CheckLicense(_sFunction);
				LogMsg((uint)LogLevelValues.FUNCTION_ENTRY, _sFunction + " entry function");
				
				foreach(string sGroup in Groups)
					SetGroupStationsInt(_sFunction, CryptoMethod, sGroup, Stations, fRemoveAllFirst);
				
				LogMsg(LOG_LEVEL_FUNCTION, _sFunction, "successful");
			}
			catch (DpuException e)
			{
				LogException(_sFunction, e);
				throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(e));
			}
			catch (Exception e)
			{
				LogException(_sFunction, e);
				throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(e));
			}
			LogMsg((uint)LogLevelValues.FUNCTION_ENTRY, _sFunction + " leave function");
		}

		[OperationContract]
		[FaultContract(typeof(DpuFaultContainer))]
		public void SetGroupStations(int nSecure, string sStation, string sUser, string sGroup, string[] Stations, bool fRemoveAllFirst, ref string sMessage)
		{
			try
			{
				sStation      = RentaRo.Crypto.Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
				sUser         = RentaRo.Crypto.Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
			}
			catch
			{
			}
			SetGroupStationsInt(GetType().Name + ".SetGroupStations1()", (RentaRo.Crypto.Cryptography.Method)nSecure, sGroup, Stations, fRemoveAllFirst);
			sMessage	=	GetMessageForClient(sMessage);
		}

		/// <summary>
		/// Links the given stations to one group. With fRemoveAllFirst the group's stored stations
		/// are dropped first. Afterwards SetAliveReturnStateIntern is called for both the
		/// dropped-out and the requested stations.
		/// </summary>
		public void SetGroupStationsInt(string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod,
			string sGroup, string[] Stations, bool fRemoveAllFirst)
		{
			try
			{
				CheckLicense(_sFunction);
				LogMsg((uint)LogLevelValues.FUNCTION_ENTRY, _sFunction + " entry function", " sGroup=\"", sGroup, "\"");
				
				RentaRo.HelpClasses.UniqueStringArray		userStations	=	new UniqueStringArray();
				
				// Group and station list are checked before any database work. A null Stations
				// array would otherwise fail in the subtraction and the loop below.
				if(sGroup=="" || sGroup=="*")
					throw new DpuException(_sActor, _sFunction, m_Translator.GetResourceString("TXT_BAD_GROUP_PARAM1"), ErrorCode.BAD_CONFIG_PARAMETER);
				if(Stations==null)
					throw new DpuException(_sActor, _sFunction, m_Translator.GetResourceString("TXT_BAD_STATION_PARAM2"), ErrorCode.BAD_CONFIG_PARAMETER);
					
				// Fetch data from the database
				try
				{
					DM_StationGroup	mdStationGroup	= new DM_StationGroup();
					DS_Station		dsStation		= new DS_Station();
				
					mdStationGroup.Fill_DS(null, sGroup, ref dsStation, true);
					
					RentaRo.HelpClasses.UniqueStringArray		dbStations	=	new UniqueStringArray();
					
					foreach(DS_Station.STATION_GROUPRow rowStationGroup in dsStation.STATION_GROUP)
					{
						dbStations.Add(rowStationGroup.STATION.ToString());
					}
					// Built from the requested stations before trimming, as the result of
					// subtracting them from the stored ones. It is used only after the commit.
					userStations	=	dbStations - new UniqueStringArray(Stations);

					// Deletions are committed and the rows are reloaded before the add loop. The
					// found-check below reads the STATION column, and in ADO.NET reading a column
					// of a row marked Deleted throws.
					if(fRemoveAllFirst)
					{
						foreach(DS_Station.STATION_GROUPRow rowStationGroup in dsStation.STATION_GROUP)
							rowStationGroup.Delete();
						
						mdStationGroup.UpdateDataSet(dsStation);
						mdStationGroup.Fill_DS(null, sGroup, ref dsStation, true);
					}
					
					foreach(string strStationToAdd in Stations)
					{
						// Trim some characters
						string	strTrimmedStation	=	strStationToAdd.TrimStart(new char[] {' ', '\r', '\n' , '\t'});
						// Leading and trailing spaces, CR, LF and tabs are removed, so " S1\r\n"
						// is stored and matched as "S1".
						strTrimmedStation			=	strTrimmedStation.TrimEnd(new char[] {' ', '\r', '\n' , '\t'});
						
						// The table includes rows added earlier in this loop, so a station
						// repeated in the request is added only once. The comparison is exact and
						// case-sensitive.
						bool	fFound				=	false;
						foreach(DS_Station.STATION_GROUPRow rowStationGroup in dsStation.STATION_GROUP)
						{
							if(strTrimmedStation==rowStationGroup.STATION.ToString())
							{
								fFound	=	true;
								break;
							}
						}
						
						if(!fFound)
						{
							DS_Station.STATION_GROUPRow	rowStationGroup	=	dsStation.STATION_GROUP.NewSTATION_GROUPRow();

							rowStationGroup.STATION		=	strTrimmedStation;
							rowStationGroup.STATIONGROUP=	sGroup;

							dsStation.STATION_GROUP.AddSTATION_GROUPRow(rowStationGroup);
						}
					}
					
					// Without fRemoveAllFirst, stored links stay and only the missing stations are
					// inserted by this update.
					mdStationGroup.UpdateDataSet(dsStation);
				}
				catch(DpuException e)
				{
					throw e;
				}
				catch (Exception e)
				{
					throw new DpuException("DBLayer", _sFunction, e.Message, ErrorCode.REC_DOES_NOT_EXIST);
				}
				
				// If the service have service request associated with a station 
				// it can no longer service must set them as out of service
				SetAliveReturnStateIntern(_sFunction, "", "", userStations.ToStringArray(), 0, true);
				SetAliveReturnStateIntern(_sFunction, "", "", Stations, 0, true);

				LogMsg(LOG_LEVEL_FUNCTION, _sFunction, "successful");
			}
			catch (DpuException e)
			{
				LogException(_sFunction, e);
				throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(e));
			}
			catch (Exception e)
			{
				LogException(_sFunction, e);
				throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(e));
			}
			LogMsg((uint)LogLevelValues.FUNCTION_ENTRY, _sFunction + " leave function");
		}

		[OperationContract]
		[FaultContract(typeof(DpuFaultContainer))]
		public void CreateGroups(int nSecure, string sStation, string sUser, string[] StrGroups, ref string sMessage)
		{
			try
			{
				sStation      = RentaRo.Crypto.Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
				sUser         = RentaRo.Crypto.Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
			}
			catch
			{
			}
			CreateGroupsInt(GetType().Name + ".CreateGroups1()", (RentaRo.Crypto.Cryptography.Method)nSecure, StrGroups);
			sMessage	=	GetMessageForClient(sMessage);
		}

		/// <summary>
		/// Registers group names that have no stations yet by inserting one row per new name, after
		/// rejecting the wildcard.
		/// </summary>
		public void CreateGroupsInt(string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod,
			string[] StrGroups)
		{
			try
			{
				CheckLicense(_sFunction);
				LogMsg((uint)LogLevelValues.FUNCTION_ENTRY, _sFunction + " entry function");
				
				foreach(string str in StrGroups)
				{
					// Every name is checked before any database work, so one '*' rejects the whole
					// call.
					if(str=="*")
						throw new DpuException(_sActor, _sFunction, "use of '*' as groupname is not allowed", ErrorCode.BAD_CONFIG_PARAMETER);
				}
					
				// Fetch data from the database
				try
				{
					DM_StationGroup	mdStationGroup	= new DM_StationGroup();
					DS_Station		dsStation		= new DS_Station();
				
					mdStationGroup.Fill_DS("*", null, ref dsStation, true);

					string[]	StrDbGroup;
					string[]	StrDbStation;
					string		sAdminWildCard="*";
					// This calls the license-checked GetStationGroupInt, so a failure there
					// arrives as a FaultException and is rewrapped by the general catch below as
					// REC_DOES_NOT_EXIST.
					GetStationGroupInt(_sFunction, RentaRo.Crypto.Cryptography.Method.Clear, sAdminWildCard, true, out StrDbGroup, out StrDbStation);
					
					RentaRo.HelpClasses.UniqueStringArray	strDbGroup	=	new UniqueStringArray(StrDbGroup);
					
					foreach(string strGroupToAdd in StrGroups)
					{
						if(!strDbGroup.Contains(strGroupToAdd))
						{
							DS_Station.STATION_GROUPRow	rowStationGroup	=	dsStation.STATION_GROUP.NewSTATION_GROUPRow();

							// A new group is stored with station '*', the same station value this
							// method reads existing groups with, so repeating a call adds nothing.
							// With stored [A] and request [A, B], only (*, B) is written.
							rowStationGroup.STATION		=	"*";
							rowStationGroup.STATIONGROUP=	strGroupToAdd;

							dsStation.STATION_GROUP.AddSTATION_GROUPRow(rowStationGroup);
						}
					}
					
					mdStationGroup.UpdateDataSet(dsStation);
				}
				catch(DpuException e)
				{
					throw e;
				}
				catch (Exception e)
				{
					throw new DpuException("DBLayer", _sFunction, e.Message, ErrorCode.REC_DOES_NOT_EXIST);
				}

				LogMsg(LOG_LEVEL_FUNCTION, _sFunction, "successful");
			}
			catch (DpuException e)
			{
				LogException(_sFunction, e);
				throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(e));
			}
			catch (Exception e)
			{
				LogException(_sFunction, e);
				throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(e));
			}
			LogMsg((uint)LogLevelValues.FUNCTION_ENTRY, _sFunction + " leave function");
		}
		
		[OperationContract]
		[FaultContract(typeof(DpuFaultContainer))]
		public void ChangeGroupName(int nSecure, string sStation, string sUser, string sOldName, string sNewName, ref string sMessage)
		{
			try
			{
				sStation      = RentaRo.Crypto.Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
				sUser         = RentaRo.Crypto.Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
			}
			catch
			{
			}
			ChangeGroupNameInt(GetType().Name + ".ChangeGroupName1()", (RentaRo.Crypto.Cryptography.Method)nSecure, sOldName, sNewName);
			sMessage	=	GetMessageForClient(sMessage);
		}

		/// <summary>
		/// Renames a group in both the station-group rows and the profile-group rows. It fails if
		/// no station-group row carries the old name.
		/// </summary>
		public void ChangeGroupNameInt(string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod,
			string sOldName, string sNewName)
		{
			try
			{
				CheckLicense(_sFunction);
				LogMsg((uint)LogLevelValues.FUNCTION_ENTRY, _sFunction + " entry function", " sOldName=\"", sOldName, " sNewName=\"", sNewName, "\"");
			
				// Fetch data from the database
				try
				{
					DM_StationGroup	mdStationGroup	= new DM_StationGroup();
					DS_Station		dsStation		= new DS_Station();
				
					mdStationGroup.Fill_DS("*", null, ref dsStation, true);

					bool fFoundGroup		=	false;

					// Every matching row is renamed, not just the first. An unknown old name
					// throws REC_DOES_NOT_EXIST, which passes the inner DpuException catch
					// unchanged.
					foreach(DS_Station.STATION_GROUPRow rowStationGroup in dsStation.STATION_GROUP)
					{
						if(rowStationGroup.STATIONGROUP.ToString()==sOldName)
						{
							rowStationGroup.STATIONGROUP	=	sNewName;
							fFoundGroup						=	true;
						}
					}
					if(!fFoundGroup)
						throw new DpuException(_sActor, _sFunction, "group to change does not exist", ErrorCode.REC_DOES_NOT_EXIST);
					
					// Change the same group in the Profile-Group
					DM_ProfileGroup	mdProfileGroup	= new DM_ProfileGroup();
					DS_Station		dsProfile		= new DS_Station();
				
					// Profile rows are renamed without a found check, so a group with no profile
					// rows is still renamed in the station-group table.
					mdProfileGroup.Fill_DS("*", "*", ref dsProfile, true);

					foreach(DS_Station.PROFILE_GROUPRow rowProfileGroup in dsProfile.PROFILE_GROUP)
					{
						if(rowProfileGroup.STATIONGROUP.ToString()==sOldName)
							rowProfileGroup.STATIONGROUP	=	sNewName;
					}
					
					// Station-group rows are committed before profile rows. If the second update
					// throws, the first is already stored and the two tables disagree on the name.
					mdStationGroup.UpdateDataSet(dsStation);
					mdProfileGroup.UpdateDataSet(dsProfile);
				}
				catch(DpuException e)
				{
					throw e;
				}
				catch (Exception e)
				{
					throw new DpuException("DBLayer", _sFunction, e.Message, ErrorCode.REC_DOES_NOT_EXIST);
				}

				LogMsg(LOG_LEVEL_FUNCTION, _sFunction, "successful");
			}
			catch (DpuException e)
			{
				LogException(_sFunction, e);
				throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(e));
			}
			catch (Exception e)
			{
				LogException(_sFunction, e);
				throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(e));
			}
			LogMsg((uint)LogLevelValues.FUNCTION_ENTRY, _sFunction + " leave function");
		}
		
		[OperationContract]
		[FaultContract(typeof(DpuFaultContainer))]
		public void RemoveGroups(int nSecure, string sStation, string sUser, string[] Groups, ref string sMessage)
		{
			try
			{
				sStation      = RentaRo.Crypto.Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
				sUser         = RentaRo.Crypto.Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
			}
			catch
			{
			}
			RemoveGroupsInt(GetType().Name + ".RemoveGroups1()", (RentaRo.Crypto.Cryptography.Method)nSecure, Groups);
			sMessage	=	GetMessageForClient(sMessage);
		}

		/// <summary>
		/// Deletes the listed groups from the station-group rows and then from the profile-group
		/// rows. Names not found are skipped without error.
		/// </summary>
		public void RemoveGroupsInt(string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod, string[] sGroups)
		{
			try
			{
				CheckLicense(_sFunction);
				LogMsg((uint)LogLevelValues.FUNCTION_ENTRY, _sFunction + " entry function", "\"");
			
				// Fetch data from the database
				try
				{
					DM_StationGroup	mdStationGroup	= new DM_StationGroup();
					DS_Station		dsStation		= new DS_Station();
				
					mdStationGroup.Fill_DS("*", null, ref dsStation, true);

					foreach(DS_Station.STATION_GROUPRow rowStationGroup in dsStation.STATION_GROUP)
					{
						// Only the text before the first '¿' is compared, so a stored name "G1¿x"
						// is removed when G1 is requested. Profile rows below are matched on the
						// whole name.
						string[]	strSplit	=	rowStationGroup.STATIONGROUP.ToString().Split(new Char [] {'¿'});
						
						foreach(string sGroupToRem in sGroups)
						{
							if(strSplit[0]==sGroupToRem)
							{
								// break stops after the first matching request name, so each row
								// is deleted once.
								rowStationGroup.Delete();
								break;
							}
						}
					}
					
					// Station-group deletions are committed before profile rows are loaded, so a
					// failure in the profile step leaves them removed.
					mdStationGroup.UpdateDataSet(dsStation);
					
					// Remove the same group from the Profile-Group
					DM_ProfileGroup	mdProfileGroup	= new DM_ProfileGroup();
					DS_Station		dsProfile		= new DS_Station();
				
					mdProfileGroup.Fill_DS("*", "*", ref dsProfile, true);

					foreach(DS_Station.PROFILE_GROUPRow rowProfileGroup in dsProfile.PROFILE_GROUP)
					{
						foreach(string sGroupToRem in sGroups)
						{
							if(rowProfileGroup.STATIONGROUP.ToString()==sGroupToRem)
							{
								rowProfileGroup.Delete();
								break;
							}
						}
					}
					
					mdProfileGroup.UpdateDataSet(dsProfile);
				}
				catch(DpuException e)
				{
					throw e;
				}
				catch (Exception e)
				{
					throw new DpuException("DBLayer", _sFunction, e.Message, ErrorCode.REC_DOES_NOT_EXIST);
				}

				LogMsg(LOG_LEVEL_FUNCTION, _sFunction, "successful");
			}
			catch (DpuException e)
			{
				LogException(_sFunction, e);
				throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(e));
			}
			catch (Exception e)
			{
				LogException(_sFunction, e);
				throw new FaultException<DpuFaultContainer>(new DpuFaultContainer(e));
			}
			LogMsg((uint)LogLevelValues.FUNCTION_ENTRY, _sFunction + " leave function");
		}
	}
}
