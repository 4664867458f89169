/*
 * Manages station groups, their station memberships and their profile links through SOAP web
 * methods. Each operation has a legacy entry that maps a bool to hw2c or none, a newer "1" entry
 * that also returns the message container as XML, and an "Int" worker that holds the logic. Every
 * worker checks the license and the requested security level, decrypts its parameters when the
 * service-wide m_CryptoMethod is set, and then edits rows through DM_StationGroup and
 * DM_ProfileGroup. Failures are logged and turned into SoapExceptions. A group with no stations is
 * kept as a row whose STATION is "*".
 */
using System;
using System.Web;
using System.Timers;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using RentaRo;
using RentaRo.GUI;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;
using RentaRo.Crypto;
using RentaRo.Messaging;
using RentaRo.FileCollector;
using RentaRo.HelpClasses;
using RentaRo.GUI.Translator;
using DBLayer.DataManager;
using DBLayer.TableLayouts;
using DBLayer.DBConnection;


namespace DpuWebServiceLayer
{
	public partial class DpuService : WebService
	{

	#region Groups and Stations

		/// <summary>
		/// Decryption failures for sStation and sUser are swallowed here, so they never stop the
		/// call. After the worker returns, docMessage is replaced with the XML built from
		/// m_MessageContainer.
		/// </summary>
		[WebMethod]
		public void SetGroupsStations1(int nSecure, string sStation, string sUser, string[] Groups, string[] Stations, bool fRemoveAllFirst, ref XmlDocument docMessage) 
		{ 
			try   
			{
				sStation=Cryptography.Decrypt(sStation,m_sW2C,m_CryptoMethod);
				sUser=Cryptography.Decrypt(sUser,m_sW2C,m_CryptoMethod);
			}
			catch {}

			SetGroupsStationsInt(this.GetType().Name + ".SetGroupsStations1()", (Cryptography.Method)nSecure,Groups,Stations,fRemoveAllFirst);
			docMessage=m_MessageContainer.GetMessageXml(true,docMessage);
		}

		/// <summary>
		/// Applies the same station list to each group in turn by calling SetGroupStationsInt. Each
		/// group's changes are saved before the next group starts, so if a later group fails, the
		/// earlier ones stay changed. The inner method throws SoapException, which is not a
		/// DpuException, so the outer catch(Exception) wraps it again with ErrorCode.UNEXPECTED.
		/// </summary>
		public void SetGroupsStationsInt(string _sFunction, Cryptography.Method CryptoMethod, string[] Groups, string[] Stations, bool fRemoveAllFirst) 
		{
			try
			{
				CheckLicense(_sFunction);
				CheckSecureLevel(_sFunction,CryptoMethod);
                
				// Branches on the service field m_CryptoMethod, not on the CryptoMethod argument,
				// which is used only for the level check.
				if (m_CryptoMethod!=Cryptography.Method.none)
				{
					LogMsg((int)LogLevel.SERVICE_PROTOCOL,_sFunction+" entry function (parameters encrypted)");
				}
				else 
				{
					LogMsg((int)LogLevel.SERVICE_PROTOCOL,_sFunction+" entry function");
				}
				foreach(string sGroup in Groups) 
				{
					SetGroupStationsInt(_sFunction,CryptoMethod,sGroup, Stations, fRemoveAllFirst);
				}
				// Reached only when no exception escaped. Both catch blocks rethrow, so "leave
				// function" is logged only on success.
				LogMsg((int)LogLevel.SERVICE_RESULT,_sFunction,"successful");
			}
			catch(DpuException e) 
			{
				LogException(_sFunction,e);
				// A DpuException keeps its own actor, function and error code in the SOAP detail.
				// Any other exception is reported under _sActor as UNEXPECTED.
				throw new SoapException(e.Message,SoapException.ServerFaultCode,e.Actor,CreateSoapDetailNode(e.Function,e.Message,e.ErrorCode),e.InnerException);
			}
			catch(Exception e) 
			{
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,_sActor,CreateSoapDetailNode(_sFunction,e.Message,ErrorCode.UNEXPECTED),e.InnerException);
			}
			LogMsg((int)LogLevel.SERVICE_PROTOCOL, _sFunction+" leave function");
		}


		/// <summary>
		/// Passing fRemoveAllFirst = true clears the group before the new stations are added.
		/// </summary>
		[WebMethod]
		public void SetGroupStations(bool fSecure, string sGroup, string[] Stations, bool fRemoveAllFirst) 
		{
			//old method for compatibility

			//fRemoveAllFirst = true: compability with 1.* versions Replace behaviour.

			SetGroupStationsInt(this.GetType().Name + ".SetGroupStations()", fSecure ? Cryptography.Method.hw2c : Cryptography.Method.none ,sGroup, Stations, fRemoveAllFirst);
		}

		[WebMethod]
		public void SetGroupStations1(int nSecure, string sStation, string sUser, string sGroup, string[] Stations, bool fRemoveAllFirst, ref XmlDocument docMessage) 
		{ 
			try   
			{
				sStation=Cryptography.Decrypt(sStation,m_sW2C,m_CryptoMethod);
				sUser=Cryptography.Decrypt(sUser,m_sW2C,m_CryptoMethod);
			}
			catch {}

			SetGroupStationsInt(this.GetType().Name + ".SetGroupStations1()", (Cryptography.Method)nSecure,sGroup,Stations,fRemoveAllFirst);
			docMessage=m_MessageContainer.GetMessageXml(true,docMessage);
		}

		/// <summary>
		/// Merges or replaces the stations of one group. StationDiff collects the stations that
		/// were in the group but are not in Stations. Both that set and the given Stations are then
		/// passed to SetAliveReturnStateIntern in DELETE mode. Example: the group holds {A,B,C} and
		/// Stations is {B,D}, so StationDiff is {A,C}. With fRemoveAllFirst false, the group
		/// becomes {A,B,C,D}. With fRemoveAllFirst true, it becomes {B,D}.
		/// </summary>
		public void SetGroupStationsInt(string _sFunction, Cryptography.Method CryptoMethod, string sGroup, string[] Stations, bool fRemoveAllFirst) 
		{
			try
			{
				CheckLicense(_sFunction);
				CheckSecureLevel(_sFunction,CryptoMethod);
                
				if (m_CryptoMethod!=Cryptography.Method.none)
				{
					LogMsg((int)LogLevel.SERVICE_PROTOCOL,_sFunction+" entry function (parameters encrypted)");
					try
					{
						sGroup=Cryptography.Decrypt(sGroup,m_sW2C,m_CryptoMethod);
						// In encrypted mode, every station name is decrypted before use, so later
						// comparisons run on plain names.
						Stations=Cryptography.Decrypt(Stations,m_sW2C,m_CryptoMethod);
					}
					catch(Exception e)
					{
						throw new DpuException(_sActor,_sFunction
							,e.Message,ErrorCode.CRYPTO_ERROR);
					}
				}
				else 
				{
					// Parameters are written to the log only on this unencrypted path.
					LogMsg((int)LogLevel.SERVICE_PROTOCOL,_sFunction
						+" entry function"
						," sGroup=\"",sGroup,"\"");
				}

				UniqueStringArray StationDiff = new UniqueStringArray();

				// This check runs after decryption, so it tests the plain name. It rejects an
				// empty string or the "*" wildcard as the group name. A null name is not caught
				// here.
				if (sGroup == "" || sGroup == "*") throw new DpuException(_sActor, _sFunction, m_Translator.GetResourceString("TXT_BAD_GROUP_PARAM1"), ErrorCode.INVALID_PARAM);

				if (Stations==null) throw new DpuException(_sActor, _sFunction, m_Translator.GetResourceString("TXT_BAD_STATION_PARAM2"), ErrorCode.INVALID_PARAM);

				try
				{
					DM_StationGroup dm = new DM_StationGroup();
					DS_Station ds = new DS_Station();
					// Loads the existing station-group rows of sGroup into ds. These rows serve
					// both for the difference and for the duplicate check below.
					dm.Fill_DS(null,sGroup, ref ds, true);

					UniqueStringArray UniqueOldStations = new UniqueStringArray();
					foreach(DS_Station.STATION_GROUPRow row in ds.STATION_GROUP.Rows)
					{
						UniqueOldStations.Add(row.STATION.ToString());
					}

					// StationDiff is built from the untrimmed Stations entries, while the rows
					// added below use trimmed names.
					StationDiff = UniqueOldStations - new UniqueStringArray(Stations);

					if (fRemoveAllFirst) 
					{
						// Delete() on a loaded row only marks it as deleted and leaves it in Rows,
						// so deleting inside this foreach does not change the collection being
						// enumerated.
						foreach(DS_Station.STATION_GROUPRow row in ds.STATION_GROUP.Rows)
						{
							row.Delete();
						}
						dm.UpdateDataSet(ds);

						// Refilling ds after the delete is saved lets the duplicate check below
						// look at the reloaded rows instead of rows marked as deleted.
						dm.Fill_DS(null, sGroup, ref ds, true);
					}

					foreach(string sNewStation2 in Stations)
					{
						bool fFound=false;
						// Strips spaces, CR, LF and tabs from both ends, so " A\r\n" is stored and
						// compared as "A".
						string sNewStation = sNewStation2.TrimStart(new Char[]{' ', '\r', '\n', '\t'});
						sNewStation = sNewStation.TrimEnd(new Char[]{' ', '\r', '\n', '\t'});
						// New rows are added to ds.STATION_GROUP as they are created. A name that
						// appears twice in Stations therefore matches its own earlier row and is
						// added only once.
						foreach(DS_Station.STATION_GROUPRow row in ds.STATION_GROUP.Rows)
						{
							if (sNewStation==row.STATION.ToString()) 
							{
								fFound=true;
								break;
							}
						}
						if (!fFound)
						{
							DS_Station.STATION_GROUPRow row2 = ds.STATION_GROUP.NewSTATION_GROUPRow();
							row2.STATION = sNewStation;
							row2.STATIONGROUP = sGroup;
							ds.STATION_GROUP.AddSTATION_GROUPRow(row2);
						}
					}
					// All additions, and without fRemoveAllFirst no deletions, are saved in one
					// UpdateDataSet call.
					dm.UpdateDataSet(ds);
				}
				catch(DpuException e)
				{
					// Passes a DpuException on as it is, so only other database-layer errors are
					// relabelled as DATABASE_EXCEPTION with actor "DBLayer".
					throw e;
				}
				catch(Exception e)
				{
					throw new DpuException("DBLayer",_sFunction,e.Message,ErrorCode.DATABASE_EXCEPTION);
				}
				// Runs only after the database update succeeded. It is called both for the
				// stations dropped from the group and for every station now named for it.
				SetAliveReturnStateIntern(_sFunction, "", "", StationDiff.ToStringArray(), (int)EAlivemModes.DELETE , true);
				SetAliveReturnStateIntern(_sFunction, "", "", Stations, (int)EAlivemModes.DELETE , true);

				LogMsg((int)LogLevel.SERVICE_RESULT,_sFunction
					,"successful");
			}
			catch(DpuException e) 
			{
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,e.Actor,CreateSoapDetailNode(e.Function,e.Message,e.ErrorCode),e.InnerException);
			}
			catch(Exception e) 
			{
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,_sActor,CreateSoapDetailNode(_sFunction,e.Message,ErrorCode.UNEXPECTED),e.InnerException);
			}
			LogMsg((int)LogLevel.SERVICE_PROTOCOL, _sFunction+" leave function");
		}

		[WebMethod]
		public void CreateGroups(bool fSecure, string[] StrGroups) 
		{
			//old method for compatibility

			CreateGroupsInt(this.GetType().Name + ".CreateGroups()", fSecure ? Cryptography.Method.hw2c : Cryptography.Method.none ,StrGroups);
		}

		[WebMethod]
		public void CreateGroups1(int nSecure, string sStation, string sUser, string[] StrGroups, ref XmlDocument docMessage) 
		{ 
			try   
			{
				sStation=Cryptography.Decrypt(sStation,m_sW2C,m_CryptoMethod);
				sUser=Cryptography.Decrypt(sUser,m_sW2C,m_CryptoMethod);
			}
			catch {}

			CreateGroupsInt(this.GetType().Name + ".CreateGroups1()", (Cryptography.Method)nSecure, StrGroups);
			docMessage=m_MessageContainer.GetMessageXml(true,docMessage);
		}

		/// <summary>
		/// Creates each named group that does not exist yet by adding a placeholder row with
		/// STATION "*". Existing names are skipped, so repeating a call adds nothing new.
		/// </summary>
		public void CreateGroupsInt(string _sFunction, Cryptography.Method CryptoMethod, string[] StrGroups) 
		{
			try
			{
				CheckLicense(_sFunction);
				CheckSecureLevel(_sFunction,CryptoMethod);
                
				if (m_CryptoMethod!=Cryptography.Method.none)
				{
					LogMsg((int)LogLevel.SERVICE_PROTOCOL,_sFunction+" entry function (parameters encrypted)");
					try
					{
						StrGroups=Cryptography.Decrypt(StrGroups,m_sW2C,m_CryptoMethod);
					}
					catch(Exception e)
					{
						throw new DpuException(_sActor,_sFunction
							,e.Message,ErrorCode.CRYPTO_ERROR);
					}
				}
				else 
				{
					LogMsg((int)LogLevel.SERVICE_PROTOCOL,_sFunction+" entry function");
				}

				// Any "*" in the list aborts the whole call before the database is touched.
				foreach(string sGroup in StrGroups)
				{
					if(sGroup=="*") throw new DpuException(_sActor,_sFunction
							,"use of '*' as groupname is not allowed",ErrorCode.INVALID_PARAM);
				}

				try
				{
					DM_StationGroup dm = new DM_StationGroup();
					DS_Station ds = new DS_Station();
					dm.Fill_DS("*",null, ref ds, true);
					string[] StrAllStationsGroups,StrAllGroups;
					string sAllStation = "*";
					if (m_CryptoMethod!=Cryptography.Method.none)
					{
						try 
						{
							// GetStationGroupInt receives its station argument in the same encoded
							// form a client would send, so "*" is encrypted first when encryption
							// is on. Its results are decrypted afterwards.
							sAllStation=Cryptography.Encrypt(sAllStation,m_sW2C,m_CryptoMethod);
						}
						catch(Exception e)
						{
							throw new DpuException(_sActor,_sFunction
								,e.Message,ErrorCode.CRYPTO_ERROR);
						}
					}
					GetStationGroupInt(_sFunction, CryptoMethod, sAllStation, true, out StrAllStationsGroups, out StrAllGroups);

					if (m_CryptoMethod!=Cryptography.Method.none)
					{
						try 
						{
							StrAllStationsGroups=Cryptography.Decrypt(StrAllStationsGroups,m_sW2C,m_CryptoMethod);
							StrAllGroups=Cryptography.Decrypt(StrAllGroups,m_sW2C,m_CryptoMethod);
						}
						catch(Exception e)
						{
							throw new DpuException(_sActor,_sFunction
								,e.Message,ErrorCode.CRYPTO_ERROR);
						}
					}

					// The first array returned by GetStationGroupInt holds group names.
					// GetGroupStationsInt matches it against group names in the same way.
					UniqueStringArray AllGroups = new UniqueStringArray(StrAllStationsGroups);

					foreach(string g in StrGroups)
					{
						// AllGroups is not updated inside this loop, so the check sees only the
						// groups that existed before this call.
						if(!AllGroups.Contains(g))
						{
							DS_Station.STATION_GROUPRow row = ds.STATION_GROUP.NewSTATION_GROUPRow();
							row.STATION = "*";
							row.STATIONGROUP = g;
							ds.STATION_GROUP.AddSTATION_GROUPRow(row);
						}
					}
					dm.UpdateDataSet(ds);
				}
				catch(DpuException e)
				{
					throw e;
				}
				catch(Exception e)
				{
					throw new DpuException("DBLayer",_sFunction,e.Message,ErrorCode.DATABASE_EXCEPTION);
				}

				LogMsg((int)LogLevel.SERVICE_RESULT,_sFunction
					,"successful");
			}
			catch(DpuException e) 
			{
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,e.Actor,CreateSoapDetailNode(e.Function,e.Message,e.ErrorCode),e.InnerException);
			}
			catch(Exception e) 
			{
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,_sActor,CreateSoapDetailNode(_sFunction,e.Message,ErrorCode.UNEXPECTED),e.InnerException);
			}
			LogMsg((int)LogLevel.SERVICE_PROTOCOL, _sFunction+" leave function");
		}

		[WebMethod]
		public void ChangeGroupName(bool fSecure, string sOldName, string sNewName) 
		{
			//old method for compatibility

			ChangeGroupNameInt(this.GetType().Name + ".ChangeGroupName()", fSecure ? Cryptography.Method.hw2c : Cryptography.Method.none ,sOldName, sNewName);
		}

		[WebMethod]
		public void ChangeGroupName1(int nSecure, string sStation, string sUser, string sOldName, string sNewName, ref XmlDocument docMessage) 
		{ 
			try   
			{
				sStation=Cryptography.Decrypt(sStation,m_sW2C,m_CryptoMethod);
				sUser=Cryptography.Decrypt(sUser,m_sW2C,m_CryptoMethod);
			}
			catch {}

			ChangeGroupNameInt(this.GetType().Name + ".ChangeGroupName1()", (Cryptography.Method)nSecure, sOldName, sNewName);
			docMessage=m_MessageContainer.GetMessageXml(true,docMessage);
		}

		/// <summary>
		/// Renames a group in both the station-group rows and the profile-group rows. If no
		/// station-group row carries sOldName, it throws before anything is saved. Example: the
		/// rows (A,G1) and (*,G1) both become G2, and every profile row for G1 also becomes G2.
		/// </summary>
		public void ChangeGroupNameInt(string _sFunction, Cryptography.Method CryptoMethod, string sOldName, string sNewName) 
		{
			try
			{
				CheckLicense(_sFunction);
				CheckSecureLevel(_sFunction,CryptoMethod);
                
				if (m_CryptoMethod!=Cryptography.Method.none)
				{
					LogMsg((int)LogLevel.SERVICE_PROTOCOL,_sFunction+" entry function (parameters encrypted)");
					try
					{
						sOldName=Cryptography.Decrypt(sOldName,m_sW2C,m_CryptoMethod);
						sNewName=Cryptography.Decrypt(sNewName,m_sW2C,m_CryptoMethod);
					}
					catch(Exception e)
					{
						throw new DpuException(_sActor,_sFunction
							,e.Message,ErrorCode.CRYPTO_ERROR);
					}
				}
				else 
				{
					LogMsg((int)LogLevel.SERVICE_PROTOCOL,_sFunction+" entry function"
						," sOldName=\"",sOldName," sNewName=\"",sNewName,"\"");
				}

				try
				{
					DM_StationGroup dm = new DM_StationGroup();
					DS_Station ds = new DS_Station();
					dm.Fill_DS("*",null, ref ds, true);
					bool fChanged = false;
					foreach(DS_Station.STATION_GROUPRow row in ds.STATION_GROUP.Rows)
					{
						if(row.STATIONGROUP.ToString() == sOldName)
						{
							row.STATIONGROUP = sNewName;
							fChanged=true;
						}
					}

					// The existence check looks only at station-group rows. A group known only
					// from profile rows counts as missing.
					if (!fChanged) throw new DpuException(_sActor,_sFunction
											  ,"group to change does not exist"
											  ,ErrorCode.DATABASE_EXCEPTION);

					DM_ProfileGroup dmProfileGroup = new DM_ProfileGroup();
					DS_Station dsProfileGroup = new DS_Station();
					dmProfileGroup.Fill_DS("*","*", ref dsProfileGroup, true);
					foreach(DS_Station.PROFILE_GROUPRow row in dsProfileGroup.PROFILE_GROUP.Rows)
					{
						if(row.STATIONGROUP.ToString() == sOldName)
						{
							row.STATIONGROUP = sNewName;
						}
					}

					// The station-group rows are saved before the profile rows. If the second save
					// fails, the first one is already stored.
					dm.UpdateDataSet(ds);
					dmProfileGroup.UpdateDataSet(dsProfileGroup);
				}
				catch(DpuException e)
				{
					throw e;
				}
				catch(Exception e)
				{
					throw new DpuException("DBLayer",_sFunction,e.Message,ErrorCode.DATABASE_EXCEPTION);
				}

				LogMsg((int)LogLevel.SERVICE_RESULT,_sFunction
					,"successful");
			}
			catch(DpuException e) 
			{
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,e.Actor,CreateSoapDetailNode(e.Function,e.Message,e.ErrorCode),e.InnerException);
			}
			catch(Exception e) 
			{
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,_sActor,CreateSoapDetailNode(_sFunction,e.Message,ErrorCode.UNEXPECTED),e.InnerException);
			}
			LogMsg((int)LogLevel.SERVICE_PROTOCOL, _sFunction+" leave function");
		}


		[WebMethod]
		public void RemoveGroups(bool fSecure, string[] sGroups) 
		{
			//old method for compatibility

			RemoveGroupsInt(this.GetType().Name + ".RemoveGroups()", fSecure ? Cryptography.Method.hw2c : Cryptography.Method.none ,sGroups);
		}

		[WebMethod]
		public void RemoveGroups1(int nSecure, string sStation, string sUser, string[] Groups, ref XmlDocument docMessage) 
		{ 
			try   
			{
				sStation=Cryptography.Decrypt(sStation,m_sW2C,m_CryptoMethod);
				sUser=Cryptography.Decrypt(sUser,m_sW2C,m_CryptoMethod);
			}
			catch {}

			RemoveGroupsInt(this.GetType().Name + ".RemoveGroups1()", (Cryptography.Method)nSecure,Groups);
			docMessage=m_MessageContainer.GetMessageXml(true,docMessage);
		}

		/// <summary>
		/// Deletes every station-group row and profile-group row that belongs to one of the given
		/// names. A name that matches nothing is ignored, with no error.
		/// </summary>
		public void RemoveGroupsInt(string _sFunction, Cryptography.Method CryptoMethod, string[] sGroups) 
		{
			try
			{
				CheckLicense(_sFunction);
				CheckSecureLevel(_sFunction,CryptoMethod);
                
				if (m_CryptoMethod!=Cryptography.Method.none)
				{
					LogMsg((int)LogLevel.SERVICE_PROTOCOL,_sFunction+" entry function (parameters encrypted)");
					try
					{
						sGroups=Cryptography.Decrypt(sGroups,m_sW2C,m_CryptoMethod);
					}
					catch(Exception e)
					{
						throw new DpuException(_sActor,_sFunction
							,e.Message,ErrorCode.CRYPTO_ERROR);
					}
				}
				else 
				{
					LogMsg((int)LogLevel.SERVICE_PROTOCOL,_sFunction
						+" entry function"
						,"\"");
				}

				try
				{
					DM_StationGroup dm = new DM_StationGroup();
					DS_Station ds = new DS_Station();
					dm.Fill_DS("*",null, ref ds, true);
					foreach(DS_Station.STATION_GROUPRow row in ds.STATION_GROUP.Rows)
					{
						foreach(string sGroup in sGroups) 
						{
							// A station-group row matches on the text before its first '¿', so a
							// stored value of the form "G1¿…" counts as group G1. Profile rows
							// below need an exact match.
							if (row.STATIONGROUP.ToString().Split(new Char[]{'¿'})[0]==sGroup) 
							{
								row.Delete();
								// Leaving the inner loop once a row is deleted keeps it from being
								// deleted again by another name.
								break;
							}
						}
					}
					dm.UpdateDataSet(ds);

					DM_ProfileGroup dmProfileGroup = new DM_ProfileGroup();
					DS_Station dsProfileGroup = new DS_Station();
					dmProfileGroup.Fill_DS("*","*", ref dsProfileGroup, true);
					foreach(DS_Station.PROFILE_GROUPRow profilegrouprow in dsProfileGroup.PROFILE_GROUP.Rows)
					{
						foreach(string sGroup in sGroups) 
						{
							if (profilegrouprow.STATIONGROUP.ToString()==sGroup) 
							{
								profilegrouprow.Delete();
								break;
							}
						}
					}
					dmProfileGroup.UpdateDataSet(dsProfileGroup);
				}
				catch(DpuException e)
				{
					throw e;
				}
				catch(Exception e)
				{
					throw new DpuException("DBLayer",_sFunction,e.Message,ErrorCode.DATABASE_EXCEPTION);
				}

				LogMsg((int)LogLevel.SERVICE_RESULT,_sFunction
					,"successful");
			}
			catch(DpuException e) 
			{
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,e.Actor,CreateSoapDetailNode(e.Function,e.Message,e.ErrorCode),e.InnerException);
			}
			catch(Exception e) 
			{
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,_sActor,CreateSoapDetailNode(_sFunction,e.Message,ErrorCode.UNEXPECTED),e.InnerException);
			}
			LogMsg((int)LogLevel.SERVICE_PROTOCOL, _sFunction+" leave function");
		}

		[WebMethod]
		public void GetGroupStations(bool fSecure, string[] Groups, out string[] Stations) 
		{ 
			GetGroupStationsInt(this.GetType().Name + ".GetGroupStations()", fSecure ? Cryptography.Method.hw2c : Cryptography.Method.none, Groups, out Stations);
		}

		[WebMethod]
		public void GetGroupStations1(int nSecure, string sStation, string sUser, string[] Groups, out string[] Stations, ref XmlDocument docMessage) 
		{ 
			try   
			{
				sStation=Cryptography.Decrypt(sStation,m_sW2C,m_CryptoMethod);
				sUser=Cryptography.Decrypt(sUser,m_sW2C,m_CryptoMethod);
			}
			catch {}

			GetGroupStationsInt(this.GetType().Name + ".GetGroupStations1()", (Cryptography.Method)nSecure, Groups, out Stations);
			docMessage=m_MessageContainer.GetMessageXml(true,docMessage);
		}

		/// <summary>
		/// Returns the distinct stations of all requested groups. Stations starts as an empty
		/// array, so an empty Groups returns no stations. With the rows (G1,A), (G1,B), (G2,B) and
		/// Groups {G1,G2}, the result is {A,B}.
		/// </summary>
		public void GetGroupStationsInt(string _sFunction, Cryptography.Method CryptoMethod, string[] Groups, out string[] Stations) 
		{ 
			try
			{
				CheckLicense(_sFunction);
				CheckSecureLevel(_sFunction,CryptoMethod);
				if (m_CryptoMethod!=Cryptography.Method.none)
				{
					LogMsg((int)LogLevel.SERVICE_PROTOCOL,_sFunction+" entry function (parameters encrypted)");
					try
					{
						Groups=Cryptography.Decrypt(Groups,m_sW2C,m_CryptoMethod);
					}
					catch(Exception e)
					{
						throw new DpuException(_sActor,_sFunction
							,e.Message,ErrorCode.CRYPTO_ERROR);
					}
				}
				else 
				{
					LogMsg((int)LogLevel.SERVICE_PROTOCOL,_sFunction
						+" entry function"
						,"\"");
				}

				Stations=new string[0];
				if (Groups.Length>0)
				{
					string[] StrAllStationsGroups,StrAllGroups;
					string sAllStation = "*";
					if (m_CryptoMethod!=Cryptography.Method.none)
					{
						try 
						{
							sAllStation=Cryptography.Encrypt(sAllStation,m_sW2C,m_CryptoMethod);
						}
						catch(Exception e)
						{
							throw new DpuException(_sActor,_sFunction
								,e.Message,ErrorCode.CRYPTO_ERROR);
						}
					}

					// Reads every group/station pair as two parallel arrays. Index i of
					// StrAllStationsGroups holds a group name, and the same index of StrAllGroups
					// holds the station paired with it.
					GetStationGroupInt(_sFunction, CryptoMethod, sAllStation, true, out StrAllStationsGroups, out StrAllGroups);

					if (m_CryptoMethod!=Cryptography.Method.none)
					{
						try 
						{
							StrAllStationsGroups=Cryptography.Decrypt(StrAllStationsGroups,m_sW2C,m_CryptoMethod);
							StrAllGroups=Cryptography.Decrypt(StrAllGroups,m_sW2C,m_CryptoMethod);
						}
						catch(Exception e)
						{
							throw new DpuException(_sActor,_sFunction
								,e.Message,ErrorCode.CRYPTO_ERROR);
						}
					}

					// UniqueStringArray removes duplicates, so a station shared by several
					// requested groups appears once.
					UniqueStringArray res = new UniqueStringArray();
					foreach(string sGroup in Groups)
					{
						for (int i=0;i<StrAllStationsGroups.Length;i++)
						{
							if (StrAllStationsGroups[i]==sGroup) 
							{
								res.Add(StrAllGroups[i]);
							}
						}
					}
					if (m_CryptoMethod!=Cryptography.Method.none)
					{
						try 
						{
							// In encrypted mode, the result goes back to the client encrypted with
							// the same method as its input.
							Stations=Cryptography.Encrypt(res.ToStringArray(),m_sW2C,m_CryptoMethod);
						}
						catch(Exception e)
						{
							throw new DpuException(_sActor,_sFunction
								,e.Message,ErrorCode.CRYPTO_ERROR);
						}
					}
					else
					{
						Stations=res.ToStringArray();
					}
				}
				LogMsg((int)LogLevel.SERVICE_RESULT,_sFunction
					,"successful");
			}
			catch(DpuException e) 
			{
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,e.Actor,CreateSoapDetailNode(e.Function,e.Message,e.ErrorCode),e.InnerException);
			}
			catch(Exception e) 
			{
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,_sActor,CreateSoapDetailNode(_sFunction,e.Message,ErrorCode.UNEXPECTED),e.InnerException);
			}
			LogMsg((int)LogLevel.SERVICE_PROTOCOL, _sFunction+" leave function");
		}

		/// <summary>
		/// Lists the PROFILE value of every profile-group row loaded for sGroup, in the order of
		/// the rows. The array is sized from the row count, so a group with no profiles gives an
		/// empty array.
		/// </summary>
		private void GetGroupProfilesInt(string _sFunction, string sGroup, out string[] Profiles) 
		{ 
			try
			{
				DM_ProfileGroup dm = new DM_ProfileGroup();
				DS_Station ds = new DS_Station();
				dm.Fill_DS("*",sGroup, ref ds, true);

				Profiles=new string[ds.PROFILE_GROUP.Rows.Count];
			
				int i=0;
				foreach(DS_Station.PROFILE_GROUPRow row in ds.PROFILE_GROUP.Rows)
				{
					Profiles[i++]=row.PROFILE.ToString();
				}
				LogMsg((int)LogLevel.SERVICE_RESULT,_sFunction
					,"successful");
			}
			catch(DpuException e)
			{
				// Passes a DpuException on as it is. Other errors become DATABASE_EXCEPTION with
				// actor "DBLayer". This method does not convert them to SoapExceptions itself.
				throw e;
			}
			catch(Exception e)
			{
				throw new DpuException("DBLayer",_sFunction,e.Message,ErrorCode.DATABASE_EXCEPTION);
			}
		}

		[WebMethod]
		public void GetGroupProfiles(bool fSecure, string sGroup, out string[] Profiles) 
		{
			//old method for compatibility

			GetGroupProfilesInt(this.GetType().Name + ".GetGroupProfiles1()", fSecure ? Cryptography.Method.hw2c : Cryptography.Method.none ,sGroup, out Profiles);
		}

		/// <summary>
		/// Decryption failures for sStation and sUser are ignored. The profile lookup still runs,
		/// and docMessage is then rebuilt from the message container.
		/// </summary>
		[WebMethod]
		public void GetGroupProfiles1(int nSecure, string sStation, string sUser, string sGroup, out string[] Profiles, ref XmlDocument docMessage) 
		{ 
			try   
			{
				sStation=Cryptography.Decrypt(sStation,m_sW2C,m_CryptoMethod);
				sUser=Cryptography.Decrypt(sUser,m_sW2C,m_CryptoMethod);
			}
			catch {}

			GetGroupProfilesInt(this.GetType().Name + ".GetGroupProfiles1()", (Cryptography.Method)nSecure, sGroup, out Profiles);
			docMessage=m_MessageContainer.GetMessageXml(true,docMessage);
		}
		#endregion

	}
}
