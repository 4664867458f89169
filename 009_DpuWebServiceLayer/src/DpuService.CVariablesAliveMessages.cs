/*
 * Exposes SOAP web methods for looking up the stations tied to a profile or subprofile, setting
 * bits in alive rows, returning and queuing messages, and managing named counters (C variables)
 * with their packets. Each public web method maps its bool or int security argument to a
 * Cryptography.Method and hands off to an Int method. That Int method runs CheckSecureLevel (and
 * CheckLicense for counters) and decrypts its string arguments with m_sW2C when m_CryptoMethod is
 * not NOT_CRYPTED. It then works on the database through DM_ and DS_ classes and turns any failure
 * into a SoapException whose detail node carries function, message and error code. The web methods
 * ending in 1 also hand back the queued messages from m_MessageContainer in docMessage after a
 * successful call.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

using RentaRo;
using RentaRo.Logging;
using RentaRo.Exceptions;
using RentaRo.Crypto;
using RentaRo.HelpClasses;
using RentaRo.Messaging;
using ErrorCodes = RentaRo.ErrorCodes;
using DBLayer.DataManager;

namespace DpuWebServiceLayer
{
	public partial class DpuService : System.Web.Services.WebService
	{
		#region GetInvolvedStations

		/// <summary>
		/// return all station which are involved in a subprofile, either explicit or implicit
		/// </summary>
		/// <param name="_sFunction">function name</param>
		/// <param name="CryptoMethod">crypto method</param>
		/// <param name="sExtPName">subprofile name</param>
		/// <returns>array of station names</returns>
		public string[] GetInvolvedStationsInt(string _sFunction, Cryptography.Method CryptoMethod, string sExtPName)
		{
			// Starts as an empty array, but it is only returned on success, since every failure
			// leaves by a SoapException.
			string[] sReturn = new string[0];
			try
			{
				// The decision to decrypt below is taken from the field m_CryptoMethod as it
				// stands after this check, not from the CryptoMethod argument itself.
				CheckSecureLevel(_sFunction, CryptoMethod);
				if (this.m_CryptoMethod != Cryptography.Method.NOT_CRYPTED)
				{
					try
					{
						sExtPName = Cryptography.Decrypt(sExtPName, this.m_sW2C, this.m_CryptoMethod);
					}
					catch (Exception e)
					{
						// A failed decryption of the profile name is reported as CRYPTO_REQUIRED,
						// not as a general error.
						throw new DpuException(_sActor, _sFunction, e.Message, ErrorCodes.ErrorCode.CRYPTO_REQUIRED);
					}
				}	

				// The name is parsed into an ExtProfileName so the helper can tell a DPU profile
				// from a subprofile; the helper works on plain text, so encryption is applied
				// afterwards.
				sReturn = GetInvolvedStations(new ExtProfileName(sExtPName)).ToStringArray();
	
				if (this.m_CryptoMethod != Cryptography.Method.NOT_CRYPTED)
				{
					try 
					{ 
						// The station names are encrypted in the same method as the incoming name,
						// so the caller decrypts the result with the same key it used to send.
						sReturn = Cryptography.Encrypt(sReturn, this.m_sW2C, this.m_CryptoMethod); 
					}
					catch (Exception e)
					{ 
						throw new DpuException(_sActor, _sFunction, e.Message, ErrorCodes.ErrorCode.CRYPTO_REQUIRED);
					}
				}	

				LogMsg(MSGTYPES.FCT_LEAVE, _sFunction, "successful");
			}
			catch (DpuException e)
			{
				LogException(_sFunction, e);
				// A DpuException keeps its own actor, function and error code in the SOAP fault
				// detail.
				throw new SoapException(e.Message, SoapException.ServerFaultCode, e.Actor, CreateSoapDetailNode(e.Function, e.Message, e.ErrorCode), e.InnerException);
			}
			catch (Exception e)
			{
				LogException(_sFunction, e);
		 		// Any other exception is reported against this function with GENERAL_EXCEPTION.
		 		throw new SoapException(e.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode(_sFunction, e.Message, ErrorCodes.ErrorCode.GENERAL_EXCEPTION), e.InnerException);
			}
			return sReturn;
		}

		/// <summary>
		/// return all station which are involved in a subprofile, either explicit or implicit
		/// </summary>
		/// <param name="en">subprofile name</param>
		/// <returns>collection of string</returns>
		protected UniqueStringArray GetInvolvedStations(ExtProfileName en)
		{
			// create return array
			UniqueStringArray usaReturn = new UniqueStringArray();

			// determent all profiles which are visible (i.e. in the profile view window)
			UniqueStringArray usaVisibleProfiles = new UniqueStringArray();
			// A DPU profile is itself the only visible profile; a subprofile instead contributes
			// every profile it is assigned to.
			if (en.BaseType == ExtProfileName.BASETYPE.DPUPROFILE)
			{ //case DPUPROFILE
				usaVisibleProfiles.Add(en.ExtName);
			}
			else
			{ //case SUBPROFILE
				DM_DpuProfile dmDpuProfile = new DM_DpuProfile();
				DS_Profile dsDpuProfile = new DS_Profile();

				// Loads the PROFILE_ASSIGN rows of the subprofile identified by its name, type and
				// version; each row's PROFILE becomes a visible profile.
				dmDpuProfile.Fill_DS_Tbl_SubProfile_Assign_bySubProfileName(
					en.Name, //sType_Name
					en.Type,
					en.Version_,
					ref dsDpuProfile,
					true
					);

				foreach (DS_Profile.PROFILE_ASSIGNRow dr in dsDpuProfile.PROFILE_ASSIGN.Rows)
				{
					usaVisibleProfiles.Add(dr.PROFILE.ToString());
				}
			}

			// get all groups which are assigned to these visible profiles
			UniqueStringArray usaGroupsOfProfile = new UniqueStringArray();

			//receive _all_ profiles
			string[] sProfiles = new string[0]; // profile names of GetProfileGroupInt()
			string[] sGroups = new string[0]; // group names of GetProfileGroupInt()
			uint[] uiGroupID = new uint[0]; // group IDs of GetProfileGroupInt()

			// Fetches every profile-to-group pairing as parallel arrays: index i of sProfiles
			// belongs with index i of sGroups and uiGroupID. The literal is passed as the function
			// name for that call's logging and fault detail.
			GetProfileGroupInt("GetInvolvedStations()", this.m_CryptoMethod, out sProfiles, out sGroups, out uiGroupID);
			if (this.m_CryptoMethod != Cryptography.Method.NOT_CRYPTED)
			{
				// GetProfileGroupInt returns its arrays encrypted when m_CryptoMethod is set, so
				// they are decrypted here before the plain-text name comparison below.
				sProfiles = Cryptography.Decrypt(sProfiles, this.m_sW2C, this.m_CryptoMethod);
				sGroups = Cryptography.Decrypt(sGroups, this.m_sW2C, this.m_CryptoMethod);
			}


			// Wrapped in a StringArray so Find can search forward from a start index.
			StringArray saAllProfiles = new StringArray(sProfiles);


			// foreach visible profile search for the groups
			foreach (string s in usaVisibleProfiles)
			{
				// A profile can appear in several pairings, so the search restarts one past each
				// hit until Find returns -1. Example: sProfiles {A, B, A}, sGroups {G1, G2, G3},
				// visible A: hits at 0 and 2, then -1, giving groups G1 and G3.
				int iStart = 0;
				int iFound = 0;
				do 
				{
					iFound = saAllProfiles.Find(s, iStart);
					iStart = iFound + 1;
					if (iFound != -1)
					{
						// Relies on sGroups being index-aligned with sProfiles.
						usaGroupsOfProfile.Add(sGroups[iFound]);
					}
				} while (iFound != -1);
			}

			string[] sStationsOfProfile = null;
			// Encrypt group names, the function is called with encrypted names
			string[] sGroupsOfProfileEncrypted = usaGroupsOfProfile.ToStringArray();
			if (this.m_CryptoMethod != Cryptography.Method.NOT_CRYPTED)
			{
				// GetGroupStationsInt decrypts its input under the same m_CryptoMethod, so the
				// plain group names must be encrypted first or it would decrypt plain text.
				sGroupsOfProfileEncrypted = Cryptography.Encrypt(sGroupsOfProfileEncrypted, this.m_sW2C, this.m_CryptoMethod);
			}

			// With no groups collected, an empty array is passed in.
			GetGroupStationsInt("GetInvolvedStations()", this.m_CryptoMethod, sGroupsOfProfileEncrypted, out sStationsOfProfile);
			// decrypt station names and return result
			if (this.m_CryptoMethod != Cryptography.Method.NOT_CRYPTED)
			{
				// The stations come back encrypted when a crypto method is active and are turned
				// back to plain text before being merged.
				sStationsOfProfile = Cryptography.Decrypt(sStationsOfProfile, this.m_sW2C, this.m_CryptoMethod);
			}

			// All stations of all collected groups go into the one result collection.
			usaReturn.Add(sStationsOfProfile);

			return usaReturn;
		}


		#endregion

		#region SetAliveReturnState

		/// <summary>
		/// SetAliveReturnState
		/// sets the Return state of the alive functionality to true or false.
		/// </summary>
		/// <param name="fSecure"></param>
		/// <param name="sStation"></param>
		/// <param name="sUser"></param>
		/// <param name="Stations"></param>
		/// <param name="nBit"></param>
		/// <param name="fState"></param>
		[WebMethod]
		public void SetAliveReturnState(bool fSecure, string sStation, string sUser, string[] Stations, int nBit, bool fState)
		{
			// A true fSecure selects SYMMETRIC and false selects NOT_CRYPTED.
			SetAliveReturnStateInt(this.GetType().Name + ".SetAliveReturnState()", (fSecure ? Cryptography.Method.SYMMETRIC : Cryptography.Method.NOT_CRYPTED),
				sStation, sUser, Stations, nBit, fState);
		}

		/// <summary>
		/// SetAliveReturnState
		/// sets the Return state of the alive functionality to true or false.
		/// </summary>
		/// <param name="nSecure"></param>
		/// <param name="sStation"></param>
		/// <param name="sUser"></param>
		/// <param name="Stations"></param>
		/// <param name="nBit"></param>
		/// <param name="fState"></param>
		/// <param name="docMessage"></param>
		[WebMethod]
		public void SetAliveReturnState1(int nSecure, string sStation, string sUser, string[] Stations, int nBit, bool fState, ref XmlDocument docMessage)
		{
			// The int is cast straight to Cryptography.Method, so the caller chooses any method
			// value and CheckSecureLevel judges it.
			SetAliveReturnStateInt(this.GetType().Name + ".SetAliveReturnState1()", (Cryptography.Method)nSecure,
				sStation, sUser, Stations, nBit, fState);
			// Only reached if the Int call did not throw; queued messages are then written into
			// the caller's document.
			docMessage = this.m_MessageContainer.GetMessageXml(true, docMessage);
		}

		public void SetAliveReturnStateInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string sUser, string[] Stations, int nBit, bool fState)
		{
			try
			{
				// Station, user and the station list are all decrypted under the same method and
				// key; if any one fails, the call stops with CRYPTO_REQUIRED before anything is
				// written.
				CheckSecureLevel(_sFunction, CryptoMethod);
				if (this.m_CryptoMethod != Cryptography.Method.NOT_CRYPTED)
				{
					LogMsg(MSGTYPES.FCT_ENTRY, _sFunction + " entry function (parameters encrypted)");
					try 
					{
						sStation = Cryptography.Decrypt(sStation, this.m_sW2C, this.m_CryptoMethod);
						sUser = Cryptography.Decrypt(sUser, this.m_sW2C, this.m_CryptoMethod);
						Stations = Cryptography.Decrypt(Stations, this.m_sW2C, this.m_CryptoMethod);
					}
					catch(Exception e) { throw new DpuException(_sActor, _sFunction, e.Message, ErrorCodes.ErrorCode.CRYPTO_REQUIRED); }
				}
				else LogMsg(MSGTYPES.FCT_ENTRY, _sFunction + " entry function", " sStation=\"", sStation, "\" sUser=\"", sUser, "\"");


				try
				{
					// The helper reports failure by returning the exception text instead of
					// throwing, so a non-empty string is turned into a DB_INSERT_FAILED
					// DpuException here.
					string sError = SetAliveReturnStateIntern(_sFunction,sStation, sUser,Stations,nBit, fState);
					if (sError.Length > 0)
						throw new DpuException(_sActor, _sFunction, sError, ErrorCodes.ErrorCode.DB_INSERT_FAILED);
				}
				catch (DpuException e)
				{
					// DpuExceptions pass through unchanged so the outer handler keeps their error
					// code; any other exception becomes DB_INSERT_FAILED.
					throw e;
				}
				catch (Exception e)
				{
					throw new DpuException(e, _sActor, _sFunction, ErrorCodes.ErrorCode.DB_INSERT_FAILED);
				}

				LogMsg(MSGTYPES.FCT_LEAVE, _sFunction, "successful");
			}
			catch (DpuException e)
			{
				LogException(_sFunction, e);
				throw new SoapException(e.Message, SoapException.ServerFaultCode, e.Actor, CreateSoapDetailNode(e.Function, e.Message, e.ErrorCode), e.InnerException);
			}
			catch (Exception e)
			{
				LogException(_sFunction, e);
				// The fault detail names the function as the type name plus
				// ".SetAliveReturnState", whichever web method made the call.
				throw new SoapException(e.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode(this.GetType().Name + ".SetAliveReturnState", e.Message, ErrorCodes.ErrorCode.GENERAL_EXCEPTION), e.InnerException);
			}
			finally
			{
			}
			// Only logged when no exception escaped the try block above.
			LogMsg(MSGTYPES.FCT_ENTRY, _sFunction + " leave function");
		}


		/// <summary>
		/// Sets or clears bit nBit in the ACTION field of the chosen alive rows and writes all
		/// changes in one UpdateDataSet call. Errors are caught, logged to the event log and trace,
		/// and returned as the message text; an empty string means success.
		/// </summary>
		protected string SetAliveReturnStateIntern(string _sFunction, string sStation,
			string sUser,
			string[] Stations,
			int nBit,
			bool fState)
		{
			string sErrorReturn = string.Empty;
			LogMsg(MSGTYPES.FCT_ENTRY, _sFunction + " entry function");
			try
			{
				//get all Stations in Alive Table
				DM_Alive dmAlive = new DM_Alive();
				DS_Alive dsAlive = new DS_Alive();
				// Rows are changed in memory first and written back together at the end, so an
				// exception before UpdateDataSet writes none of them.
				dmAlive.Fill_DS("*", "*", ref dsAlive, true);
				StringArray f = new StringArray(Stations);
				bool fAll = false;
				// A "*" anywhere in the station list selects every row, whatever other names are
				// listed.
				if (f.Contains("*"))
				{
					f = new StringArray("*");
					fAll = true;
				}
				foreach (DS_Alive.ALIVERow dr in dsAlive.ALIVE.Rows)
				{
					// The non-short-circuit | still evaluates Contains for each row; fAll alone is
					// enough to select a row.
					if (f.Contains(dr.STATION.ToString())|fAll)
					{
						//update alive row
						if (fState)
						{
							// Example: nBit 2 and ACTION 1 gives 1 | 4 = 5. C# masks the shift
							// count of an int to its low five bits, so nBit 34 acts as nBit 2.
							dr.ACTION |= 1 << nBit;	
						}
						else
						{
							// Example: clearing bit 2 from ACTION 5 gives 5 & ~4 = 1; a bit that
							// is already clear stays clear.
							dr.ACTION &= ~(1 << nBit);						
						}
					}
				}
				dmAlive.UpdateDataSet(dsAlive);
			}
			catch (Exception e)
			{
				// The message is returned to the caller, which turns it into a DB_INSERT_FAILED
				// fault.
				sErrorReturn = e.Message;
				string sMessage = string.Format("SetAliveReturnStateIntern() exception:{0}", e.Message);
				DpuEventLog.WriteError("DpuServer", sMessage, DpuEventLog.EventID.SERVER_EXCEPTION);
				LogMsg(MSGTYPES.EXCEPTION, sMessage);
			}
			finally
			{
			}
			LogMsg(MSGTYPES.FCT_ENTRY, _sFunction + " leave function");
			return sErrorReturn;
		}



		#endregion

		#region Message interface

		/// <summary>
		/// GetMessage
		/// for up to 4.x
		/// </summary>
		/// <param name="fSecure"></param>
		/// <param name="sStation"></param>
		/// <param name="sUser"></param>
		/// <param name="docMessage"></param>
		[WebMethod]
		public void GetMessage(bool fSecure, string sStation, string sUser, ref XmlDocument docMessage)
		{
			// Same bool-to-method mapping as the other bool-based web methods.
			GetMessageInt(this.GetType().Name + ".GetMessage()", (fSecure ? Cryptography.Method.SYMMETRIC : Cryptography.Method.NOT_CRYPTED),
				sStation, sUser, ref docMessage);
		}

		[WebMethod]
		public void GetMessage1(int nSecure, string sStation, string sUser, ref XmlDocument docMessage)
		{
			// Passes the raw int as the crypto method, as the other int-based web methods do.
			GetMessageInt(this.GetType().Name + ".GetMessage1()", (Cryptography.Method)nSecure,
				sStation, sUser, ref docMessage);
		}

		public void GetMessageInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string sUser, ref XmlDocument docMessage)
		{
			try
			{
				CheckSecureLevel(_sFunction, CryptoMethod);
				if (this.m_CryptoMethod != Cryptography.Method.NOT_CRYPTED)
				{
					LogMsg(MSGTYPES.FCT_ENTRY, _sFunction + " entry function (parameters encrypted)");
					try 
					{
						// Station and user are only decrypted and logged; the returned messages do
						// not depend on them.
						sStation = Cryptography.Decrypt(sStation, this.m_sW2C, this.m_CryptoMethod);
						sUser = Cryptography.Decrypt(sUser, this.m_sW2C, this.m_CryptoMethod);
					}
					catch(Exception e) { throw new DpuException(_sActor, _sFunction, e.Message, ErrorCodes.ErrorCode.CRYPTO_REQUIRED); }
				}
				else LogMsg(MSGTYPES.FCT_ENTRY, _sFunction + " entry function", " sStation=\"", sStation, "\" sUser=\"", sUser, "\"");

				try
				{
					// The caller's document is passed in and replaced by the result of
					// GetMessageXml.
					docMessage = m_MessageContainer.GetMessageXml(true,docMessage);
				}
				catch (DpuException e)
				{
					throw e;
				}
				catch (Exception e)
				{
					throw new DpuException(e, _sActor, _sFunction, ErrorCodes.ErrorCode.DB_INSERT_FAILED);
				}

				LogMsg(MSGTYPES.FCT_LEAVE, _sFunction, "successful");
			}
			catch (DpuException e)
			{
				LogException(_sFunction, e);
				throw new SoapException(e.Message, SoapException.ServerFaultCode, e.Actor, CreateSoapDetailNode(e.Function, e.Message, e.ErrorCode), e.InnerException);
			}
			catch (Exception e)
			{
				LogException(_sFunction, e);
				// The detail uses the fixed name ".GetMessage" after the type name instead of
				// _sFunction.
				throw new SoapException(e.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode(this.GetType().Name + ".GetMessage", e.Message, ErrorCodes.ErrorCode.GENERAL_EXCEPTION), e.InnerException);
			}
			finally
			{
			}
			LogMsg(MSGTYPES.FCT_ENTRY, _sFunction + " leave function");
		}


		[WebMethod]
		public void PostMessage1(int nSecure, string sStation, string sUser, XmlDocument docMessage)
		{
			// Adding under a lock on the container keeps concurrent posts from entering AddMessage
			// at the same time.
			lock(this.m_MessageContainer)
			{
				// The posted document is wrapped as a DpuMessage as is; no secure-level check or
				// decryption is done on this path.
				this.m_MessageContainer.AddMessage( new DpuMessage(docMessage) );
			}
		}

		#endregion

		#region counter

		/// <summary>
		/// GetCVariablePacket
		/// for up to 4.1
		/// </summary>
		/// <param name="fSecure"></param>
		/// <param name="sStation"></param>
		/// <param name="sUser"></param>
		/// <param name="sName"></param>
		/// <param name="uiPacketSize"></param>
		/// <param name="uiValueRangeStart"></param>
		/// <param name="uiValueRangeStop"></param>
		[WebMethod]
		public void GetCVariablePacket(bool fSecure, string sStation, string sUser, string sName,
			uint uiPacketSize,
			ref uint uiValueRangeStart, ref uint uiValueRangeStop)
		{
			// Start and stop are ref parameters so the reserved range reaches the caller.
			GetCVariablePacketInt(this.GetType().Name + ".GetCVariablePacket()", (fSecure ? Cryptography.Method.SYMMETRIC : Cryptography.Method.NOT_CRYPTED),
				sStation, sUser, sName, uiPacketSize,
				ref uiValueRangeStart, ref uiValueRangeStop);
		}

		[WebMethod]
		public void GetCVariablePacket1(int nSecure, string sStation, string sUser, string sName,
			uint uiPacketSize,
			ref uint uiValueRangeStart, ref uint uiValueRangeStop,
			ref XmlDocument docMessage)
		{
			// The reserved range is set before the messages are fetched; if the reservation fails,
			// a SoapException is thrown and docMessage is left unchanged.
			GetCVariablePacketInt(this.GetType().Name + ".GetCVariablePacket1()", (Cryptography.Method)nSecure,
				sStation, sUser, sName, uiPacketSize,
				ref uiValueRangeStart, ref uiValueRangeStop);
			docMessage = this.m_MessageContainer.GetMessageXml(true, docMessage);
		}

		public void GetCVariablePacketInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string sUser, string sName,
			uint uiPacketSize,
			ref uint uiValueRangeStart, ref uint uiValueRangeStop)
		{
			try
			{
				// The license check runs before the secure-level check, so an unlicensed caller
				// gets the license error first.
				CheckLicense(_sFunction);
				CheckSecureLevel(_sFunction, CryptoMethod);
				if (this.m_CryptoMethod != Cryptography.Method.NOT_CRYPTED)
				{
					LogMsg(MSGTYPES.FCT_ENTRY, _sFunction + " entry function (parameters encrypted)");
					try 
					{
						sStation = Cryptography.Decrypt(sStation, this.m_sW2C, this.m_CryptoMethod);
						sUser = Cryptography.Decrypt(sUser, this.m_sW2C, this.m_CryptoMethod);
						sName = Cryptography.Decrypt(sName, this.m_sW2C, this.m_CryptoMethod);
					}
					catch(Exception e) { throw new DpuException(_sActor, _sFunction, e.Message, ErrorCodes.ErrorCode.CRYPTO_REQUIRED); }
				}
				else LogMsg(MSGTYPES.FCT_ENTRY, _sFunction + " entry function", " sStation='", sStation, "' sUser='", sUser, "' sName='", sName, "' uiPacketSize='", uiPacketSize, "'");

				try
				{
					DS_C_Variable dsCVariable = new DS_C_Variable();
					DM_C_Variable dmCVariable = new DM_C_Variable();
					// Loads the counter row by name; only the first row returned is used.
					dmCVariable.Fill_DS(sName, ref dsCVariable, true);
					if (dsCVariable.C_VARIABLE.Rows.Count > 0)
					{
						DS_C_Variable.C_VARIABLERow ro = (DS_C_Variable.C_VARIABLERow)dsCVariable.C_VARIABLE.Rows[0];
						// The packet size stored with the counter is the default. A nonzero
						// uiPacketSize from the caller overrides it.
						uint uiPacketSize2 = Convert.ToUInt32(ro.PACKET);
						if (uiPacketSize > 0) uiPacketSize2 = uiPacketSize;
						uiValueRangeStart = Convert.ToUInt32(ro.ACTUAL);
						// Reserves an inclusive range and advances the counter past it. Example:
						// ACTUAL 100, stored PACKET 10, request 0: range 100 to 109 and ACTUAL
						// becomes 110; with request 5 the range is 100 to 104 and ACTUAL becomes
						// 105.
						uiValueRangeStop = uiValueRangeStart + uiPacketSize2 - 1;
						// Convert.ToInt32 throws OverflowException when the next value exceeds
						// int.MaxValue; that is reported as DB_INSERT_FAILED and nothing is
						// stored.
						ro.ACTUAL = Convert.ToInt32(uiValueRangeStop+1);		
						dmCVariable.UpdateDataSet(dsCVariable);
					}
					else
					{
						// The translated TXT_COUNTER_NOT_AVAIL text gets the counter name as its
						// {0} argument, and the fault carries CVARIABLE_NOT_AVAILABLE.
						string sMessage = string.Format(this.m_Translator.GetResourceString("TXT_COUNTER_NOT_AVAIL"), sName);
						throw new DpuException(_sActor, _sFunction, sMessage, ErrorCodes.ErrorCode.CVARIABLE_NOT_AVAILABLE);
					}
				}
				catch (DpuException e)
				{
					// Lets the not-available error keep its own code instead of being recast as
					// DB_INSERT_FAILED.
					throw e;
				}
				catch (Exception e)
				{
					throw new DpuException(e, _sActor, _sFunction, ErrorCodes.ErrorCode.DB_INSERT_FAILED);
				}
			}
			catch (DpuException e)
			{
				LogException(_sFunction, e);
				throw new SoapException(e.Message, SoapException.ServerFaultCode, e.Actor, CreateSoapDetailNode(e.Function, e.Message, e.ErrorCode), e.InnerException);
			}
			catch (Exception e)
			{
				LogException(_sFunction, e);
				throw new SoapException(e.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode(_sFunction, e.Message, ErrorCodes.ErrorCode.GENERAL_EXCEPTION), e.InnerException);
			}
			finally
			{
			}
			LogMsg(MSGTYPES.FCT_ENTRY, _sFunction + " leave function");
		}



		/// <summary>
		/// RegisterCVariable
		/// for up to 4.x
		/// </summary>
		/// <param name="fSecure"></param>
		/// <param name="sStation"></param>
		/// <param name="sUser"></param>
		/// <param name="sName"></param>
		/// <param name="uiPacketSize"></param>
		/// <param name="uiInitialValue"></param>
		[WebMethod]
		public void RegisterCVariable(bool fSecure, string sStation, string sUser, string sName,
			uint uiPacketSize, uint uiInitialValue)
		{
			RegisterCVariableInt(this.GetType().Name + ".RegisterCVariable()", (fSecure ? Cryptography.Method.SYMMETRIC : Cryptography.Method.NOT_CRYPTED),
				sStation, sUser, sName, uiPacketSize, uiInitialValue);
		}

		[WebMethod]
		public void RegisterCVariable1(int nSecure, string sStation, string sUser, string sName,
			uint uiPacketSize, uint uiInitialValue,
			ref XmlDocument docMessage)
		{
			// Registers the counter first and returns queued messages only if that succeeded.
			RegisterCVariableInt(this.GetType().Name + ".RegisterCVariable1()", (Cryptography.Method)nSecure,
				sStation, sUser, sName, uiPacketSize, uiInitialValue);
			docMessage = this.m_MessageContainer.GetMessageXml(true, docMessage);
		}

		public void RegisterCVariableInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string sUser, string sName,
			uint uiPacketSize, uint uiInitialValue)
		{
			try
			{
				CheckLicense(_sFunction);
				CheckSecureLevel(_sFunction, CryptoMethod);
				if (this.m_CryptoMethod != Cryptography.Method.NOT_CRYPTED)
				{
					LogMsg(MSGTYPES.FCT_ENTRY, _sFunction + " entry function (parameters encrypted)");
					try 
					{
						sStation = Cryptography.Decrypt(sStation, this.m_sW2C, this.m_CryptoMethod);
						sUser = Cryptography.Decrypt(sUser, this.m_sW2C, this.m_CryptoMethod);
						sName = Cryptography.Decrypt(sName, this.m_sW2C, this.m_CryptoMethod);
					}
					catch(Exception e) { throw new DpuException(_sActor, _sFunction, e.Message, ErrorCodes.ErrorCode.CRYPTO_REQUIRED); }
				}
				else LogMsg(MSGTYPES.FCT_ENTRY, _sFunction + " entry function", " sStation='", sStation, "' sUser='", sUser, "' sName='", sName, "' uiPacketSize='", uiPacketSize, "' uiInitialValue='", uiInitialValue, "'");

				try
				{
					DS_C_Variable dsCVariable = new DS_C_Variable();
					DM_C_Variable dmCVariable = new DM_C_Variable();
					// Builds a new counter row holding the name, the starting value and the
					// default packet size, then inserts it with UpdateDataSet.
					DS_C_Variable.C_VARIABLERow ro = dsCVariable.C_VARIABLE.NewC_VARIABLERow();
					ro.NAME = sName;
					// Convert.ToInt32 throws OverflowException for a uint above int.MaxValue; that
					// ends up as a DB_INSERT_FAILED fault.
					ro.ACTUAL = Convert.ToInt32(uiInitialValue);
					ro.PACKET = Convert.ToInt32(uiPacketSize);
					dsCVariable.C_VARIABLE.AddC_VARIABLERow(ro);
					dmCVariable.UpdateDataSet(dsCVariable);
				}
				catch (DpuException e)
				{
					throw e;
				}
				catch (Exception e)
				{
					throw new DpuException(e, _sActor, _sFunction, ErrorCodes.ErrorCode.DB_INSERT_FAILED);
				}
			}
			catch (DpuException e)
			{
				LogException(_sFunction, e);
				throw new SoapException(e.Message, SoapException.ServerFaultCode, e.Actor, CreateSoapDetailNode(e.Function, e.Message, e.ErrorCode), e.InnerException);
			}
			catch (Exception e)
			{
				LogException(_sFunction, e);
				throw new SoapException(e.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode(_sFunction, e.Message, ErrorCodes.ErrorCode.GENERAL_EXCEPTION), e.InnerException);
			}
			finally
			{
			}
			LogMsg(MSGTYPES.FCT_ENTRY, _sFunction + " leave function");
		}



		/// <summary>
		/// GetCVariable
		/// for up to 4.x
		/// </summary>
		/// <param name="fSecure"></param>
		/// <param name="sStation"></param>
		/// <param name="sUser"></param>
		/// <param name="sName"></param>
		/// <param name="uiValue"></param>
		[WebMethod]
		public void GetCVariable(bool fSecure, string sStation, string sUser, string sName, ref uint uiValue)
		{
			// Same bool-to-method mapping as the other bool-based web methods.
			GetCVariableInt(this.GetType().Name + ".GetCVariable()", (fSecure ? Cryptography.Method.SYMMETRIC : Cryptography.Method.NOT_CRYPTED),
				sStation, sUser, sName, ref uiValue);

		}

		[WebMethod]
		public void GetCVariable1(int nSecure, string sStation, string sUser, string sName, ref uint uiValue,
			ref XmlDocument docMessage)
		{
			// Counter value first, then the queued messages into docMessage.
			GetCVariableInt(this.GetType().Name + ".GetCVariable1()", (Cryptography.Method)nSecure,
				sStation, sUser, sName, ref uiValue);
			docMessage = this.m_MessageContainer.GetMessageXml(true, docMessage);
		}

		public void GetCVariableInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string sUser, string sName, ref uint uiValue)
		{
			try
			{
				CheckLicense(_sFunction);
				CheckSecureLevel(_sFunction, CryptoMethod);
				if (this.m_CryptoMethod != Cryptography.Method.NOT_CRYPTED)
				{
					LogMsg(MSGTYPES.FCT_ENTRY, _sFunction + " entry function (parameters encrypted)");
					try 
					{
						sStation = Cryptography.Decrypt(sStation, this.m_sW2C, this.m_CryptoMethod);
						sUser = Cryptography.Decrypt(sUser, this.m_sW2C, this.m_CryptoMethod);
						sName = Cryptography.Decrypt(sName, this.m_sW2C, this.m_CryptoMethod);
					}
					catch(Exception e) { throw new DpuException(_sActor, _sFunction, e.Message, ErrorCodes.ErrorCode.CRYPTO_REQUIRED); }
				}
				else LogMsg(MSGTYPES.FCT_ENTRY, _sFunction + " entry function", " sStation='", sStation, "' sUser='", sUser, "' sName='", sName, "'");

				try
				{
					DS_C_Variable dsCVariable = new DS_C_Variable();
					DM_C_Variable dmCVariable = new DM_C_Variable();
					// Reads the counter row by name, hands out its current value and stores the
					// value plus one.
					dmCVariable.Fill_DS(sName, ref dsCVariable, true);
					if (dsCVariable.C_VARIABLE.Rows.Count > 0)
					{
						DS_C_Variable.C_VARIABLERow ro = (DS_C_Variable.C_VARIABLERow)dsCVariable.C_VARIABLE.Rows[0];
						// Example: ACTUAL 7 gives uiValue 7 and stores 8. A negative ACTUAL makes
						// Convert.ToUInt32 throw, which becomes DB_INSERT_FAILED.
						uiValue = Convert.ToUInt32(ro.ACTUAL);
						ro.ACTUAL = ro.ACTUAL + 1;
						dmCVariable.UpdateDataSet(dsCVariable);
					}
					else
					{
						// Same not-available fault as for packets, with the counter name filled
						// into the translated text.
						string sMessage = string.Format(this.m_Translator.GetResourceString("TXT_COUNTER_NOT_AVAIL"), sName);
						throw new DpuException(_sActor, _sFunction, sMessage, ErrorCodes.ErrorCode.CVARIABLE_NOT_AVAILABLE);
					}
				}
				catch (DpuException e)
				{
					throw e;
				}
				catch (Exception e)
				{
					throw new DpuException(e, _sActor, _sFunction, ErrorCodes.ErrorCode.DB_INSERT_FAILED);
				}
			}
			catch (DpuException e)
			{
				LogException(_sFunction, e);
				throw new SoapException(e.Message, SoapException.ServerFaultCode, e.Actor, CreateSoapDetailNode(e.Function, e.Message, e.ErrorCode), e.InnerException);
			}
			catch (Exception e)
			{
				LogException(_sFunction, e);
				throw new SoapException(e.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode(_sFunction, e.Message, ErrorCodes.ErrorCode.GENERAL_EXCEPTION), e.InnerException);
			}
			finally
			{
			}
			LogMsg(MSGTYPES.FCT_ENTRY, _sFunction + " leave function");
		}



		/// <summary>
		/// DeleteCVariable
		/// for up to 4.x
		/// </summary>
		/// <param name="fSecure"></param>
		/// <param name="sStation"></param>
		/// <param name="sUser"></param>
		/// <param name="Names"></param>
		[WebMethod]
		public void DeleteCVariable(bool fSecure, string sStation, string sUser, string[] Names)
		{
			// Names is a list, so several counters can be deleted in one call.
			DeleteCVariableInt(this.GetType().Name + ".DeleteCVariable()", (fSecure ? Cryptography.Method.SYMMETRIC : Cryptography.Method.NOT_CRYPTED),
				sStation, sUser, Names);
		}

		[WebMethod]
		public void DeleteCVariable1(int nSecure, string sStation, string sUser, string[] Names,
			ref XmlDocument docMessage)
		{
			DeleteCVariableInt(this.GetType().Name + ".DeleteCVariable1()", (Cryptography.Method)nSecure,
				sStation, sUser, Names);
			docMessage = this.m_MessageContainer.GetMessageXml(true, docMessage);
		}


		public void DeleteCVariableInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string sUser, string[] Names)
		{
			try
			{
				CheckLicense(_sFunction);
				CheckSecureLevel(_sFunction, CryptoMethod);
				if (this.m_CryptoMethod != Cryptography.Method.NOT_CRYPTED)
				{
					LogMsg(MSGTYPES.FCT_ENTRY, _sFunction + " entry function (parameters encrypted)");
					try 
					{
						sStation = Cryptography.Decrypt(sStation, this.m_sW2C, this.m_CryptoMethod);
						sUser = Cryptography.Decrypt(sUser, this.m_sW2C, this.m_CryptoMethod);
						// The whole name list is decrypted together with station and user.
						Names = Cryptography.Decrypt(Names, this.m_sW2C, this.m_CryptoMethod);
					}
					catch(Exception e) { throw new DpuException(_sActor, _sFunction, e.Message, ErrorCodes.ErrorCode.CRYPTO_REQUIRED); }
				}
				else LogMsg(MSGTYPES.FCT_ENTRY, _sFunction + " entry function", " sStation='", sStation, "' sUser='", sUser, "'");

				try
				{
					DS_C_Variable dsCVariable = new DS_C_Variable();
					DM_C_Variable dmCVariable = new DM_C_Variable();
					// Loads counter rows with an empty name and filters them here against the
					// requested names; names with no matching row are ignored.
					dmCVariable.Fill_DS("", ref dsCVariable, true);
					// With no rows loaded nothing is written, and the call still succeeds.
					if (dsCVariable.C_VARIABLE.Rows.Count > 0)
					{
						StringArray saNames = new StringArray(Names);
						foreach (DS_C_Variable.C_VARIABLERow ro in dsCVariable.C_VARIABLE.Rows)
						{
							if (saNames.Contains(ro.NAME))
							{
								// For rows loaded from the database, Delete only marks them as
								// deleted, so enumerating Rows continues. The deletions are sent
								// by the single UpdateDataSet below.
								ro.Delete();
							}
						}
						dmCVariable.UpdateDataSet(dsCVariable);
					}
				}
				catch (DpuException e)
				{
					throw e;
				}
				catch (Exception e)
				{
					throw new DpuException(e, _sActor, _sFunction, ErrorCodes.ErrorCode.DB_INSERT_FAILED);
				}
			}
			catch (DpuException e)
			{
				LogException(_sFunction, e);
				// Delete failures from the data layer arrive here as DB_INSERT_FAILED, like those
				// of the other counter methods.
				throw new SoapException(e.Message, SoapException.ServerFaultCode, e.Actor, CreateSoapDetailNode(e.Function, e.Message, e.ErrorCode), e.InnerException);
			}
			catch (Exception e)
			{
				LogException(_sFunction, e);
				throw new SoapException(e.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode(_sFunction, e.Message, ErrorCodes.ErrorCode.GENERAL_EXCEPTION), e.InnerException);
			}
			finally
			{
			}
			LogMsg(MSGTYPES.FCT_ENTRY, _sFunction + " leave function");
		}


		/// <summary>
		/// ResetCVariable
		/// for up to 4.x
		/// </summary>
		/// <param name="fSecure"></param>
		/// <param name="sStation"></param>
		/// <param name="sUser"></param>
		/// <param name="Names"></param>
		[WebMethod]
		public void ResetCVariable(bool fSecure, string sStation, string sUser, string[] Names)
		{
			// Same bool-to-method mapping; the names are passed on as a list.
			ResetCVariableInt(this.GetType().Name + ".ResetCVariable()", (fSecure ? Cryptography.Method.SYMMETRIC : Cryptography.Method.NOT_CRYPTED),
				sStation, sUser, Names);
		}

		#endregion
	}
}
