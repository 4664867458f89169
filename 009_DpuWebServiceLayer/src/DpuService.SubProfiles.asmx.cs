/*
 * Extends the DpuService web service with lookup of a station's profiles, a list of known station
 * names, chunked stream upload, and creation, adjust-info change and reading of subprofiles. Most
 * public web methods are thin wrappers: they pick a crypto method from a bool or a cast int and
 * pass it to an Int method, and some then return message-container XML through docMessage. The Int
 * methods defined here check the license and usually the secure level, then decrypt parameters or
 * encrypt results with m_sW2C whenever the instance field m_CryptoMethod is not Disable. They do
 * their work through data managers, LDAP queries or the transfer manager and turn every exception
 * into a SoapException. Uploads must start with UploadStreamBegin, which creates the shared
 * m_TransferManager and the guid that UploadStream and UploadStreamEnd then need.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using RentaRo.Config;
using RentaRo.Crypto;
using RentaRo.ErrorCodes;
using RentaRo.Serialization;
using DpuWebServiceLayer.BaseClasses;
using DBLayer.DataManager;
using RentaRo.HelpClasses;
using RentaRo.Exceptions;
using RentaRo.HelpStreams;
using RentaRo.Messaging;
using RentaRo.LDAP;
using RentaRo.Network;
using RentaRo.SQL;
using RentaRo.Logging;
using RentaRo.TransferStream;

namespace DpuWebServiceLayer
{
	public partial class DpuService : System.Web.Services.WebService
	{
		//==============================================================================
		//==============================================================================
		public void GetStationProfilesInt(string _sFunction, Cryptography.Method CryptoMethod, string sStationC, bool fCheckCrypt, out string[] Profiles)
		{
			// Collects the profile names of every group the station belongs to. An entry in an
			// LDAP-backed group counts only if the station is a member of that LDAP group. Results
			// come back through Profiles, which is assigned only when the whole lookup succeeds.
			try{
				CheckLicense(_sFunction);
				// The secure level and decryption are checked only when the caller asks for it, so
				// internal callers can pass fCheckCrypt false to skip both.
				if (fCheckCrypt) CheckSecureLevel(_sFunction, CryptoMethod);
				string sStation = sStationC;
				// Decryption depends on the instance field m_CryptoMethod, not on the CryptoMethod
				// argument, which only feeds CheckSecureLevel.
				if (fCheckCrypt && m_CryptoMethod != Cryptography.Method.Disable){
					LogMsg(LogMaskDefs.GLOBAL_MASK_INTERFACE,_sFunction + " entry function (parameters encrypted)");
					try{
						sStation = Cryptography.Decrypt(sStationC, m_sW2C, m_CryptoMethod);
					}catch(Exception e){
						// Any decryption failure is reported as a Crypto error carrying the
						// original message.
						throw new DpuException(_sActor,_sFunction,e.Message, ErrorCode.Crypto);
					}
				}else{
					// The station is logged in plain form only when it was not encrypted.
					LogMsg(LogMaskDefs.GLOBAL_MASK_INTERFACE,_sFunction + " entry function",
						" sStation=\"",sStation,"\"");
				}

				Profiles = new string[0];
				string[] stationgroups;
				string[] allgroups;
				// Passes sStationC as received, not the decrypted sStation, together with the same
				// fCheckCrypt flag.
				GetStationGroupInt(_sFunction, CryptoMethod, sStationC, fCheckCrypt, out stationgroups, out allgroups);

				LDAPQuery Adir = new LDAPQuery(m_Log);
				UniqueStringArray ProfileArr = new UniqueStringArray();

				foreach(string stationgroup in stationgroups) {
					LogMsg(LogMaskDefs.GLOBAL_MASK_STATIONS,_sFunction,string.Format("probe group='{0}'",stationgroup));
					bool fIsMember = true;
					// A group entry is split on '¿'. An entry such as "Name¿LDAP¿dom¿filter" has
					// four parts with "LDAP" second, so it is treated as an LDAP group with domain
					// "dom" and filter "filter". Entries with three or fewer parts, or without
					// "LDAP" second, keep fIsMember true and are used unchanged.
					string []sG = stationgroup.Split(new char[]{'¿'});
					string StationGroup = stationgroup;
					if (sG.Length > 3 && sG[1] == "LDAP") {
						string sLDAPGroupFilter  = sG[3];
						string domain = sG[2];
						string sMsg = "";
						if (Adir.IsMemberOf(sStation,sLDAPGroupFilter,domain, RentaRo.LDAP.LDAPQuery.OBJECTCLASSES.group)) {
							sMsg = String.Format("Station '{0}' ist Mitglied in der LDAP-Gruppe '{1}'", sStation, stationgroup);
							// On membership the first part ("Name" in the example) replaces the
							// full entry as the group whose profiles are read.
							StationGroup = sG[0];
						}else{
							// A failed LDAP membership check drops this group's profiles but does
							// not stop the loop.
							fIsMember = false;
							sMsg = String.Format("Station '{0}' ist nicht Mitglied in der LDAP-Gruppe '{1}'", sStation, stationgroup);
						}
						LogMsg(LogMaskDefs.GLOBAL_MASK_STATIONS,_sFunction,sMsg);
					}
					
					if (fIsMember)
					{
						string []P1;
						// Profiles are read under StationGroup, while the logs below keep the full
						// original entry string.
						GetGroupProfilesInt(_sFunction, StationGroup, out P1);
						LogMsg(LogMaskDefs.GLOBAL_MASK_STATIONS,_sFunction,string.Format(
							"group='{0}' has '{1}' profiles",stationgroup,P1.Length));
						foreach(string nn in P1) {
							LogMsg(LogMaskDefs.GLOBAL_MASK_STATIONS,_sFunction,string.Format("group='{0}' profilename='{1}'",stationgroup,nn));
						}
						ProfileArr.Add(P1);
					}
				}
				Profiles = ProfileArr.ToStringArray();
				LogMsg(LogMaskDefs.GLOBAL_MASK_END,_sFunction,"successful");
			}
			catch(DpuException e){
				// DpuExceptions keep their own actor, function and error code in the SOAP detail
				// node. Any other exception is reported under _sActor as SoapComm. Both handlers
				// rethrow, so the leave message below is logged only after success.
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,e.Actor,
					CreateSoapDetailNode(e.Function,e.Message,e.ErrorCode),e.InnerException);
			}
			catch(Exception e) {
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,_sActor,
					CreateSoapDetailNode(_sFunction,e.Message,ErrorCode.SoapComm), e.InnerException);
			}
			LogMsg(LogMaskDefs.GLOBAL_MASK_INTERFACE,_sFunction + " leave function");
		}



		//==============================================================================
		//==============================================================================
		[WebMethod()]
		public void CollectKnownStations(bool fSecure, out string[] StrStations)
		{
			// A true fSecure maps to SSL and false to Disable.
			CollectKnownStationsInt(GetType().Name + ".CollectKnownStations()",
				fSecure ? Cryptography.Method.SSL : Cryptography.Method.Disable,
				out StrStations);
		}

		[WebMethod()]
		public void CollectKnownStations1(int nSecure, string sStation, string sUser, out string[] StrStations, ref XmlDocument docMessage)
		{
			// Decryption failures are ignored here, and the received values stay in place.
			try{
				sStation = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
			}catch{
			}

			// The int nSecure is cast straight to Cryptography.Method without a range check of its
			// own.
			CollectKnownStationsInt(GetType().Name + ".CollectKnownStations1()",
				(Cryptography.Method)nSecure, out StrStations);

			// Merges the collected messages into the caller's docMessage after the list has been
			// built.
			docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
		}

		/// <summary>
		/// Builds the list of every known station name. It always starts with "*", then adds
		/// stations from the station-group table, from the alive table and from the network
		/// browser, each added with the UpperOnly conversion mode. Returns the list encrypted per
		/// element or in plain form.
		/// </summary>
		public void CollectKnownStationsInt(string _sFunction,
			Cryptography.Method CryptoMethod,
			out string[] StrStations)
		{
			try{

				CheckLicense(_sFunction);
				CheckSecureLevel(_sFunction, CryptoMethod);
				if (m_CryptoMethod != Cryptography.Method.Disable){
					LogMsg(LogMaskDefs.GLOBAL_MASK_INTERFACE,_sFunction + " entry function (parameters encrypted)");
				}else{
					LogMsg(LogMaskDefs.GLOBAL_MASK_INTERFACE,_sFunction + " entry function");
				}

				//---------------------------------------
				//Teil1: Liste mit Stationnamen erstellen
				//--------------------------------------
				UniqueStringArray StList = new UniqueStringArray();
                // The "*" entry comes first, so it always leads the returned list.
                StList.Add("*", UniqueStringArray.ConvertEnum.UpperOnly);
				try{
					DM_StationGroup Station = new DM_StationGroup();
					DS_Station SGDs = new DS_Station();

					// Fills with "*" as the station argument.
					Station.Fill_DS("*", null, ref SGDs, true);
					//Fügen wir die Rechnernamen hinzu, die in der WSL registriert sind
					foreach (DS_Station.STATION_GROUPRow si in SGDs.STATION_GROUP)
					{
						StList.Add(si.STATION.ToString(), UniqueStringArray.ConvertEnum.UpperOnly);
					}

					DM_Alive ad = new DM_Alive();
					DS_Alive ADs = new DS_Alive();

					// Fills with "*" for both arguments.
					ad.Fill_DS("*", "*", ref ADs, true);

					//Fügen wir die Rechnernamen hinzu, die wir als Alive kennen
					foreach (DS_Alive.ALIVERow sai in ADs.ALIVE)
					{
						StList.Add(sai.STATION.ToString(), UniqueStringArray.ConvertEnum.UpperOnly);
					}

					//Fügen wir die Rechnernamen hinzu, die im Netzwerk registrierten
					NetworkBrowser nb = new NetworkBrowser();
					// Network browsing runs inside the same try, so a failure here is also
					// reported as a DatabaseAccess error under the "DBLayer" actor.
					UniqueStringArray AllNWCs = nb.getNetworkComputers();
					foreach (string sCompName in AllNWCs) 
					{
						StList.Add(sCompName, UniqueStringArray.ConvertEnum.UpperOnly);
					}
				}catch(DpuException e){
					// Rethrows DpuExceptions unchanged so that their own error code survives
					// instead of being turned into DatabaseAccess.
					throw e;
				}catch(Exception e){
					throw new DpuException("DBLayer",_sFunction,e.Message, ErrorCode.DatabaseAccess);
				}

				// Again the instance field m_CryptoMethod decides whether the result is encrypted,
				// whatever CryptoMethod the caller asked for.
				if (m_CryptoMethod != Cryptography.Method.Disable){
					try{
						// Encrypt takes the whole array and returns the array that is sent back.
						StrStations = Cryptography.Encrypt(StList.ToStringArray(), m_sW2C, m_CryptoMethod);
					}catch(Exception e){
						throw new DpuException(_sActor,_sFunction,e.Message,ErrorCode.Crypto);
					}
				}else{
					StrStations = StList.ToStringArray();
				}
				LogMsg(LogMaskDefs.GLOBAL_MASK_END,_sFunction,"successful");
			}
			catch(DpuException e){
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,e.Actor,
					CreateSoapDetailNode(e.Function,e.Message,e.ErrorCode),e.InnerException);
			}
			catch(Exception e) {
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,_sActor,
					CreateSoapDetailNode(_sFunction,e.Message,ErrorCode.SoapComm), e.InnerException);
			}
			LogMsg(LogMaskDefs.GLOBAL_MASK_INTERFACE,_sFunction + " leave function");
		}




		//==============================================================================
		//==============================================================================
		[WebMethod()]
		public void UploadStreamBegin(string sStation, string sUser, ref XmlNode nodeContainer, out Guid guid)
		{
			// Opens an upload transaction and returns its guid, which the client passes to
			// UploadStream for each piece and then to UploadStreamEnd.
			string _sFunction = GetType().Name + ".UploadStreamBegin()";
			LogMsg(LogMaskDefs.GLOBAL_MASK_INTERFACE,"UploadStreamBegin() entry function",
				" sStation=\"",sStation,"\" sUser=\"",sUser,"\"");
			try{
				CheckLicense(_sFunction);
				// The transfer manager is created lazily on the first Begin and is then shared by
				// the following upload calls on this instance.
				if (m_TransferManager == null) m_TransferManager = new TransferManager();
				// The initial nodeContainer is handed to the new transfer instance, which yields
				// the guid.
				guid = m_TransferManager.CreateInstance(nodeContainer);
				LogMsg(LogMaskDefs.GLOBAL_MASK_END,_sFunction,"successful");
			}
			catch(DpuException e){
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,e.Actor,
					CreateSoapDetailNode(e.Function,e.Message,e.ErrorCode),e.InnerException);
			}
			catch(Exception e) {
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,_sActor,
					CreateSoapDetailNode(_sFunction,e.Message,ErrorCode.SoapComm), e.InnerException);
			}
			LogMsg(LogMaskDefs.GLOBAL_MASK_INTERFACE,_sFunction + " leave function");
		}

		//==============================================================================
		//==============================================================================
		[WebMethod()]
		public void UploadStreamEnd(string sStation, string sUser, Guid guid, int nTransactionCommand)
		{
			string _sFunction = GetType().Name + ".UploadStreamEnd()";
			LogMsg(LogMaskDefs.GLOBAL_MASK_INTERFACE,"UploadStreamEnd() entry function",
				" sStation=\"",sStation,"\" sUser=\"",sUser,"\"");
			try{
				CheckLicense(_sFunction);
				// 0 rolls the transfer back and 1 commits it. Any other value falls through, does
				// nothing to the transfer and is still logged as successful.
				switch(nTransactionCommand){
					case 0: m_TransferManager.Rollback(guid); break;
					case 1: m_TransferManager.Commit(guid); break;
				}

				LogMsg(LogMaskDefs.GLOBAL_MASK_END,_sFunction,"successful");
			}
			catch(DpuException e){
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,e.Actor,
					CreateSoapDetailNode(e.Function,e.Message,e.ErrorCode),e.InnerException);
			}
			catch(Exception e) {
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,_sActor,
					CreateSoapDetailNode(_sFunction,e.Message,ErrorCode.SoapComm), e.InnerException);
			}
			LogMsg(LogMaskDefs.GLOBAL_MASK_INTERFACE,_sFunction + " leave function");
		}

		//==============================================================================
		//==============================================================================
		[WebMethod()]
		public void UploadStream(string sStation, string sUser, Guid guid, XmlNode nodeContainer)
		{
			string _sFunction = GetType().Name + ".UploadStream()";
			LogMsg(LogMaskDefs.GLOBAL_MASK_INTERFACE,"UploadStream() entry function",
				" sStation=\"",sStation,"\" sUser=\"",sUser,"\"");
			try{
				CheckLicense(_sFunction);
				// Hands the next XML piece to the transfer identified by guid.
				m_TransferManager.Receive(guid, nodeContainer);
				LogMsg(LogMaskDefs.GLOBAL_MASK_END,_sFunction,"successful");
			}
			catch(DpuException e){
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,e.Actor,
					CreateSoapDetailNode(e.Function,e.Message,e.ErrorCode),e.InnerException);
			}
			catch(Exception e) {
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,_sActor,
					CreateSoapDetailNode(_sFunction,e.Message,ErrorCode.SoapComm), e.InnerException);
			}
			LogMsg(LogMaskDefs.GLOBAL_MASK_INTERFACE,_sFunction + " leave function");
		}

		//==============================================================================
		//==============================================================================
		private void AddSubProfileIntHelper(string _sFunction, Cryptography.Method CryptoMethod,
			string sStation, string sUser, string sPName, int sPVersion, string sSName, string sSType, int nSVersion,
			DateTime dtlastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo, bool fUpdateAlive)
		{
			// Marks whether the parent profile already exists; only then is a
			// profile-to-subprofile link written.
			bool fChangeDate = false;

			// Builds the extended names used as keys in the SUBPROFILE and PROFILE_ASSIGN rows
			// from name, version and, for the subprofile, type.
			ExtProfileName pName = new ExtProfileName(sPName, sPVersion.ToString());
			string sPExtName = pName.ExtName;

			pName = new ExtProfileName(sSName, sSType, nSVersion.ToString());
			string sSExtName = pName.ExtName;

			DM_DpuProfile ProfileDM = new DM_DpuProfile();

			DS_Profile ProfileDs = new DS_Profile();
			DS_Profile ProfileSubDs = new DS_Profile();
			StringArray ProfileArray = new StringArray();

			ProfileDM.Fill_DS_Tbl_PROFILE_byProfileName(
				sPName, sPVersion, true, ref ProfileDs);

			if (ProfileDs.PROFILE.Rows.Count > 0)
				fChangeDate = true;

			// The date is normalized to the database form before it is stored in any row.
			dtlastChange = DpuDateTime.DBDateTime(dtlastChange);

			ProfileDM.Fill_DS_Tbl_Profile_bySubProfileName(
				sSName, sSType, nSVersion, true, ref ProfileDs);

			if (ProfileDs.PROFILE.Rows.Count > 0){
				foreach( DS_Profile.PROFILERow pR in ProfileDs.PROFILE){
					// Collects the PROFILE names found in ProfileDs after the subprofile lookup.
					// Each of these gets its last-change date updated after saving.
					ProfileArray.Add(pR.PROFILE);
				}
			}

			// Convert.ToInt32 throws OverflowException for a uint above int.MaxValue. For example,
			// 2147483648 aborts the whole call before anything is saved.
			int iAdjustInfo = Convert.ToInt32(uiAdjustInfo);
			ProfileDM.Fill_DS_Tbl_SubProfile_Assign_bySubProfileName(
				sSName, sSType, nSVersion, ref ProfileDs, false);
			DS_Profile.SUBPROFILERow SUBrow = null;
			// A missing subprofile gets a new row with every field set and the configuration
			// stored encoded.
			if (ProfileDs.SUBPROFILE.Rows.Count == 0){
				SUBrow = ProfileDs.SUBPROFILE.NewSUBPROFILERow();
				SUBrow.SUBPROFILE = sSExtName;
				SUBrow.LASTCHANGE = dtlastChange;
				SUBrow.SYNCINFO = iAdjustInfo;
				SUBrow.CONFIGURATION = EncodeString(sConfiguration);
				SUBrow.METAINFO = sMetaInfo;
				ProfileDs.SUBPROFILE.AddSUBPROFILERow(SUBrow);
			}else{
				// For an existing subprofile, only the first row is compared and updated.
				SUBrow = (DS_Profile.SUBPROFILERow)ProfileDs.SUBPROFILE.Rows[0];
				bool fSUBChanged = false;
				// The stored configuration is decoded before comparison, so an unchanged plain
				// text counts as unchanged even though it is kept encoded.
				if (DecodeString(SUBrow.CONFIGURATION) != sConfiguration){
					SUBrow.CONFIGURATION = EncodeString(sConfiguration);
					fSUBChanged = true;
				}
				if (SUBrow.SYNCINFO != iAdjustInfo){
					SUBrow.SYNCINFO = iAdjustInfo;
					fSUBChanged = true;
				}
				if (SUBrow.METAINFO != sMetaInfo){
					SUBrow.METAINFO = sMetaInfo;
					fSUBChanged = true;
				}
				// LASTCHANGE moves only if configuration, sync info or meta info actually
				// differed, so resending identical data keeps the old date.
				if (fSUBChanged){
					SUBrow.LASTCHANGE = dtlastChange;
				}
			}

			if(fChangeDate){
				ProfileDM.Fill_DS_Tbl_PROFILE_ASSIGN_byProfileName_and_SubProfileName(
					sPName, sPVersion, sSName, sSType, nSVersion, ref ProfileSubDs, true);

				// The link row is added only when none exists yet, so repeated calls do not add
				// duplicate assignments.
				if (ProfileSubDs.PROFILE_ASSIGN.Rows.Count == 0){
					DS_Profile.PROFILE_ASSIGNRow AROW = ProfileSubDs.PROFILE_ASSIGN.NewPROFILE_ASSIGNRow();
					AROW.PROFILE = sPExtName;
					AROW.SUBPROFILE = sSExtName;
					ProfileSubDs.PROFILE_ASSIGN.AddPROFILE_ASSIGNRow(AROW);
				}
			}

			// The profile data set is saved before the separate assignment data set.
			UpdateDataInt(_sFunction,sStation, sUser, ProfileDs);
			UpdateDataInt(_sFunction,sStation, sUser, ProfileSubDs);

			foreach(string sProfile in ProfileArray){
				pName = new ExtProfileName(sProfile);
				// Each profile named in ProfileArray gets the same normalized date as the
				// subprofile.
				ChangeProfileLastChange(pName.Name, pName.Version_, dtlastChange);
			}

			if (fUpdateAlive) {
				// The involved stations are found from the subprofile's extended name and passed
				// to SetAliveReturnStateIntern with 0 and true.
				UniqueStringArray InvolvedStations = GetInvolvedStations(
					new ExtProfileName(sSName, sSType, Convert.ToString(nSVersion))); 

				SetAliveReturnStateIntern(_sFunction, sStation, sUser, InvolvedStations.ToStringArray(), 0, true);
			}

			LogMsg(LogMaskDefs.GLOBAL_MASK_END,_sFunction,"successful");
			return;
		}


		//*************************************************************
		//******  AddSubProfile ************************
		//*************************************************************
		[WebMethod()]
		public void AddSubProfile(bool fSecure, string sStation, string sUser, 
			string sPName, int sPVersion, 
			string sSName, string sSType, int nSVersion,
			string sConfiguration, uint uiAdjustInfo, string sMetaInfo)
		{
			// Unlike the other bool wrappers, a true fSecure here selects the instance's own
			// m_CryptoMethod rather than SSL. The last-change time is the current UTC time.
			AddSubProfileInt(GetType().Name + ".AddSubProfile()",  fSecure ? m_CryptoMethod : Cryptography.Method.Disable,
				sStation, sUser, sPName, sPVersion, sSName, sSType, nSVersion, DateTime.UtcNow, 
				sConfiguration, uiAdjustInfo, sMetaInfo);
		}

		//*************************************************************
		//******  AddSubProfile1 ************************
		//*************************************************************
		[WebMethod()]
		public void AddSubProfile1(int nSecure, 
			string sStation, string sUser, 
			string sPName, int nPVersion, 
			string sSName, string sSType, int nSVersion, 
			DateTime dtLastChange,
			string sConfiguration,  uint uiAdjustInfo, string sMetaInfo,
			ref XmlDocument docMessage)
		{
			// The caller supplies the last-change date instead of the current time.
			AddSubProfileInt(GetType().Name + ".AddSubProfile1()",  (Cryptography.Method)nSecure,
				sStation, sUser, sPName, nPVersion, sSName, sSType, nSVersion, dtLastChange,
				sConfiguration, uiAdjustInfo, sMetaInfo);
			docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
		}

		/// <summary>
		/// Checks license and secure level, decrypts the textual profile data if needed, then
		/// stores it through AddSubProfileIntHelper with the alive update enabled. Helper
		/// exceptions, including overflow of uiAdjustInfo, come out as SoapExceptions from the
		/// handlers here.
		/// </summary>
		public void AddSubProfileInt(string _sFunction, Cryptography.Method CryptoMethod,
			string sStation, string sUser, string sPName, int nPVersion, string sSName, string sSType, int nSVersion,
			DateTime dtLastChange,
			string sConfiguration, uint uiAdjustInfo, string sMetaInfo)
		{
			try{
				CheckLicense(_sFunction);
				CheckSecureLevel(_sFunction, CryptoMethod);

				dtLastChange = DpuDateTime.DBDateTime(dtLastChange);
				if (m_CryptoMethod != Cryptography.Method.Disable){
					LogMsg(LogMaskDefs.GLOBAL_MASK_INTERFACE,_sFunction + " entry function() (encrypted parameters)");
					try{
						// Only names, type, configuration and meta info are decrypted; sStation
						// and sUser are passed on as received.
						sPName = Cryptography.Decrypt(sPName, m_sW2C, m_CryptoMethod);
						sSName = Cryptography.Decrypt(sSName, m_sW2C, m_CryptoMethod);
						sSType = Cryptography.Decrypt(sSType, m_sW2C, m_CryptoMethod);
						sConfiguration = Cryptography.Decrypt(sConfiguration, m_sW2C, m_CryptoMethod);
					    sMetaInfo = Cryptography.Decrypt(sMetaInfo, m_sW2C, m_CryptoMethod);
					}catch(Exception e){
						throw new DpuException(_sActor,_sFunction,e.Message,ErrorCode.Crypto);
					}
				}else{
					LogMsg(LogMaskDefs.GLOBAL_MASK_INTERFACE,_sFunction + " entry function",
						" sStation=\"",sStation,
						"\" sUser=\"",sUser,
					    "\" sPName=\"",sPName,"\" nPVersion=\"",nPVersion,
						"\" sSName=\"",sSName,
						"\" sSType=\"",sSType,
						"\" sSVersion=\"",nSVersion,
						"\" uiAdjustInfo=\"",uiAdjustInfo,"\"");
				}

				AddSubProfileIntHelper(_sFunction, CryptoMethod, 
					sStation, sUser, sPName, nPVersion, sSName, sSType, nSVersion, dtLastChange,
					sConfiguration, uiAdjustInfo, sMetaInfo, true);
			
				LogMsg(LogMaskDefs.GLOBAL_MASK_END,_sFunction,"successful");

			}
			catch(DpuException e){
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,e.Actor,
					CreateSoapDetailNode(e.Function,e.Message,e.ErrorCode),e.InnerException);
			}
			catch(Exception e) {
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,_sActor,
					CreateSoapDetailNode(_sFunction,e.Message,ErrorCode.SoapComm), e.InnerException);
			}
			LogMsg(LogMaskDefs.GLOBAL_MASK_INTERFACE,_sFunction + " leave function");
		}

		//==============================================================================
		//==============================================================================
		[WebMethod()] 
		public void ChangeSubProfileAdjustInfo(bool fSecure, string sStation, string sUser, 
			string sSName, string sSType, int nSVersion,
			uint uiAdjustInfo)
		{
			// Passes DateTime.MinValue as the last-change value.
			ChangeSubProfileAdjustInfoInt(GetType().Name + ".ChangeSubProfileAdjustInfo()", 
				fSecure ? Cryptography.Method.SSL : Cryptography.Method.Disable, sStation, sUser,
				sSName, sSType, nSVersion, DateTime.MinValue, uiAdjustInfo);
		}

		[WebMethod()] 
		public void ChangeSubProfileAdjustInfo1(int nSecure, string sStation, string sUser, 
			string sSName, string sSType, int nSVersion,
			DateTime dtLastChange,
			uint uiAdjustInfo, 
			ref XmlDocument docMessage)
		{
			// Passes the caller's date and then returns the message XML through docMessage.
			ChangeSubProfileAdjustInfoInt(GetType().Name + ".ChangeSubProfileAdjustInfo1()", 
				(Cryptography.Method)nSecure, sStation, sUser,
				sSName, sSType, nSVersion,  dtLastChange, uiAdjustInfo);
			docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
		}

		/// <summary>
		/// Updates only the sync info and, when a date is given, the last-change date of an
		/// existing subprofile. A subprofile that does not exist causes a NoContent error.
		/// </summary>
		public void ChangeSubProfileAdjustInfoInt(string _sFunction, Cryptography.Method CryptoMethod,
			string sStation, string sUser, 
			string sSName, string sSType, int nSVersion,
			DateTime dtLastChange,
			uint uiAdjustInfo)
		{
			// Logging happens before decryption, so with encryption on the logged name and type
			// are the encrypted forms.
			LogMsg(LogMaskDefs.GLOBAL_MASK_INTERFACE,_sFunction + " entry function",
				" sStation=\"",sStation,"\" sUser=\"",sUser,
				"\" sSName=\"",sSName,"\" sSType=\"",
				sSType,"\" nSVersion=",nSVersion,
				"\" uiAdjustInfo=",uiAdjustInfo,"\"");
			try{

				CheckLicense(_sFunction);
				CheckSecureLevel(_sFunction, CryptoMethod);

				// The date is normalized before the MinValue comparison below, which therefore
				// compares the converted value.
				dtLastChange = DpuDateTime.DBDateTime(dtLastChange);
				DM_DpuProfile DM = new DM_DpuProfile();
				DS_Profile DS = new DS_Profile();
				if (m_CryptoMethod != Cryptography.Method.Disable){
					try{

						sSName = Cryptography.Decrypt(sSName, m_sW2C, m_CryptoMethod);
						sSType = Cryptography.Decrypt(sSType, m_sW2C, m_CryptoMethod);
					}catch(Exception e){
						throw new DpuException(_sActor,_sFunction,e.Message,ErrorCode.Crypto);
					}
				}

				// The lookup uses the decrypted name and type.
				DM.Fill_DS_Tbl_SUBPROFILE(sSName, sSType, nSVersion, ref DS, true);
				if (DS.SUBPROFILE.Rows.Count > 0){
					DS_Profile.SUBPROFILERow SUBrow = (DS_Profile.SUBPROFILERow)DS.SUBPROFILE.Rows[0];
						// The same uint-to-int conversion applies, so values above int.MaxValue
						// raise OverflowException and come out as a SoapComm fault.
						SUBrow.SYNCINFO = Convert.ToInt32(uiAdjustInfo);
						if (dtLastChange != DateTime.MinValue){
							SUBrow.LASTCHANGE = dtLastChange;
						}
				}else{
					throw new DpuException(_sActor, _sFunction, 
						string.Format("no content for '{0}.{1}.{2}'",sSName, sSType, nSVersion), 
						ErrorCode.NoContent);
				}
				// Saving goes straight through the data manager, without the UpdateDataInt path
				// used when adding a subprofile.
				DM.UpdateDataSet(DS);

				LogMsg(LogMaskDefs.GLOBAL_MASK_END,_sFunction,"successful");
			}
			catch(DpuException e){
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,e.Actor,
					CreateSoapDetailNode(e.Function,e.Message,e.ErrorCode),e.InnerException);
			}
			catch(Exception e) {
				LogException(_sFunction,e);
				throw new SoapException(e.Message,SoapException.ServerFaultCode,_sActor,
					CreateSoapDetailNode(_sFunction,e.Message,ErrorCode.SoapComm), e.InnerException);
			}
			LogMsg(LogMaskDefs.GLOBAL_MASK_INTERFACE,_sFunction + " leave function");
		}


		//*************************************************************
		//******  GetSubProfile ************************
		//*************************************************************
		[WebMethod()]
		public void GetSubProfile(bool fSecure, string sStation, string sUser, string sSName, string sSType,
			int sSVersion, ref string sConfiguration, ref uint uiAdjustInfo, ref string sMetaInfo, ref DateTime dtLastChange)
		{
			// A true fSecure maps to SSL and false to Disable. Results come back through the ref
			// parameters filled by GetSubProfileInt.
			GetSubProfileInt(GetType().Name + ".GetSubProfile()", fSecure ? Cryptography.Method.SSL :
				Cryptography.Method.Disable, sStation, sUser, sSName, sSType, sSVersion, ref sConfiguration,
				ref uiAdjustInfo, ref sMetaInfo, ref dtLastChange);
		}


		[WebMethod()]
		public void GetSubProfile1(int nSecure, string sStation, string sUser, string sSName, string sSType,
			int nSVersion, ref string sConfiguration, ref uint uiAdjustInfo, ref string sMetaInfo, 
			ref DateTime dtLastChange, ref XmlDocument docMessage)
		{
			// Same read with an int crypto method cast directly. Message XML is appended after the
			// read completes.
			GetSubProfileInt(GetType().Name + ".GetSubProfile1()", (Cryptography.Method)nSecure, 
				sStation, sUser, sSName, sSType, nSVersion, ref sConfiguration,
				ref uiAdjustInfo, ref sMetaInfo, ref dtLastChange);
			docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
		}
	}
}
