/*
 * Exposes the profile and sub-profile operations of the DpuService web service: listing names,
 * adding a profile, changing its configuration or adjust info, and reading one. Each public
 * WebMethod is a thin wrapper that builds a function label, maps its security flag or integer to a
 * Cryptography.Method, and passes the call to an Int method. The numbered variants also hand back
 * the message container's XML through docMessage. The Int methods check the license and secure
 * level, and decrypt incoming strings with m_sW2C when m_CryptoMethod is set. They then work
 * through DM_DpuProfile on a DS_Profile dataset and turn failures into a SoapException whose
 * detail carries the function, message and ErrorCode.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Text.RegularExpressions;		// for rgx (configuration consistence check)
using System.Xml;
using System.Xml.Serialization;

using RentaRo.Exceptions;
using RentaRo.ErrorCodes;
using RentaRo.Naming;
using RentaRo.HelpClasses;
using RentaRo.Crypto;
using RentaRo.Log;
using RentaRo.Messaging;
using RentaRo.GUI.Translator;


using DBLayer.DataManager;
using DBLayer.DataTier;

namespace DpuWebServiceLayer {
	/// <summary>
	/// Summary description for DpuService.
	/// </summary>
	public partial class DpuService: System.Web.Services.WebService {
		#region Web Services
		/// <summary>
		/// Legacy entry point: true selects Rijndael and false selects no encryption; fDecorate
		/// selects the string form of the last-change time.
		/// </summary>
		[WebMethod]
		public void GetProfileNames(bool fSecure, string sStation, string sUser, string sSubProfileName, string sSubProfileType, int nSubProfileVersion, bool fDecorate, out string[] StrProfileNames) {
			GetProfileNamesInt(this.GetType().Name + ".GetProfileNames()", fSecure? Cryptography.Method.Rijndael: Cryptography.Method.None, sStation, sUser, sSubProfileName, sSubProfileType, nSubProfileVersion, fDecorate? DecorationType.DateTime_AsString: DecorationType.None, out StrProfileNames);
		}


		/// <summary>
		/// nSecure is cast directly to Cryptography.Method, so the client must send that enum's
		/// numeric value; messages gathered during the call are returned in docMessage.
		/// </summary>
		[WebMethod]
		public void GetProfileNames1(int nSecure, string sStation, string sUser, string sSubProfileName, string sSubProfileType, int nSubProfileVersion, bool fDecorate, out string[] StrProfileNames, ref XmlDocument docMessage) {
			GetProfileNamesInt(this.GetType().Name + ".GetProfileNames1()", (Cryptography.Method)nSecure, sStation, sUser, sSubProfileName, sSubProfileType, nSubProfileVersion, fDecorate? DecorationType.DateTime_AsString: DecorationType.None, out StrProfileNames);
			docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
		}


		/// <summary>
		/// Same as GetProfileNames1 except that decoration writes the last-change time as a Ticks
		/// count instead of DateTime.ToString() text.
		/// </summary>
		[WebMethod]
		public void GetProfileNames2(int nSecure, string sStation, string sUser, string sSubProfileName, string sSubProfileType, int nSubProfileVersion, bool fDecorate, out string[] StrProfileNames, ref XmlDocument docMessage) {
			GetProfileNamesInt(this.GetType().Name + ".GetProfileNames2()", (Cryptography.Method)nSecure, sStation, sUser, sSubProfileName, sSubProfileType, nSubProfileVersion, fDecorate? DecorationType.DateTime_AsLong: DecorationType.None, out StrProfileNames);
			docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
		}


		/// <summary>
		/// Lists the profiles attached to a sub-profile. Each entry is either the bare name or
		/// "name¿time¿syncinfo", and each entry is encrypted on its own when encryption is active.
		/// </summary>
		private void GetProfileNamesInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string sUser, string sSubProfileName, string sSubProfileType, int nSubProfileVersion, DecorationType DecoType, out string[] StrProfileNames) {
			// Parameters are logged as received, so in encrypted mode the log holds the ciphertext
			// of the sub-profile name and type.
			LogMsg(LogFilter.LogMethodCall, _sFunction+" entry function", " sStation=\"", sStation, "\" sUser=\"", sUser, "\" sSubProfileName=\"", sSubProfileName, "\" sSubProfileType=\"", sSubProfileType, "\" nSubProfileVersion=\"", nSubProfileVersion, "\"");
			try {
				CheckLicense(_sFunction);
				// Decryption and encryption below test the m_CryptoMethod field, not the
				// CryptoMethod argument, so the secure-level check has to run first.
				CheckSecureLevel(_sFunction, CryptoMethod);

				if (m_CryptoMethod != Cryptography.Method.None) {
					try {
						sSubProfileName = Cryptography.Decrypt(sSubProfileName, m_sW2C, m_CryptoMethod);
						sSubProfileType = Cryptography.Decrypt(sSubProfileType, m_sW2C, m_CryptoMethod);
					}
					catch (Exception e) {
						// A decrypt failure becomes GeneralDecryptingFailure, which the outer
						// catch turns into a SoapException.
						throw new DpuException(_sActor, _sFunction, e.Message, ErrorCode.GeneralDecryptingFailure);
					}
				}

				try {
					DBLayer.DataManager.DS_Profile DS = new DS_Profile();
					DM_DpuProfile DM = new DM_DpuProfile();
					// The sub-profile name, type and version select the PROFILE rows; the literal
					// true is passed through to the data manager unchanged.
					DM.Fill_DS_Tbl_Profile_bySubProfileName(sSubProfileName, sSubProfileType, nSubProfileVersion, true, ref DS);

					int cnt = DS.PROFILE.Rows.Count;
					if (cnt > 0) {
						StrProfileNames = new string[cnt];
						for (int i = 0; i < cnt; i ++) {
							DBLayer.DataManager.DS_Profile.PROFILERow PR = (DBLayer.DataManager.DS_Profile.PROFILERow)DS.PROFILE.Rows[i];
							DateTime dtLastChange = PR.LASTCHANGE;
							// The UTC marking is applied to a local copy, so the dataset row
							// itself is not changed.
							DpuDateTime.MarkAsUtc(ref dtLastChange);

							// Example with AsLong: profile "A", sync info 3 and a time of
							// 0001-01-02 00:00 give "A¿864000000000¿3", because one day is
							// 864000000000 ticks of 100 ns.
							switch (DecoType) {
								case DecorationType.None:
									StrProfileNames[i] = PR.PROFILE;
									break;

								case DecorationType.DateTime_AsString:
									StrProfileNames[i] = PR.PROFILE+"¿"+dtLastChange.ToString()+"¿"+PR.SYNCINFO;
									break;

								case DecorationType.DateTime_AsLong:
									StrProfileNames[i] = PR.PROFILE+"¿"+dtLastChange.Ticks.ToString()+"¿"+PR.SYNCINFO;
									break;
							}
							// Encryption is applied after decoration, so the separators and time
							// are hidden inside the ciphertext and the client must decrypt before
							// splitting on "¿".
							if (m_CryptoMethod != Cryptography.Method.None) {
								try {
									StrProfileNames[i] = Cryptography.Encrypt(StrProfileNames[i], m_sW2C, m_CryptoMethod);
								}
								catch (Exception e) {
									throw new DpuException(_sActor, _sFunction, e.Message, ErrorCode.GeneralDecryptingFailure);
								}
							}
						}
					}
					else {
						// No matching rows yields an empty array, not null.
						StrProfileNames = new string[0];
					}

					LogMsg(LogFilter.Usage1, _sFunction, "successful");
				}

				catch (DpuException e) {
					// DpuExceptions are rethrown so their own error code is kept; only unexpected
					// exceptions are relabelled DataBaseFailure below.
					throw e;
				}

				catch (Exception e) {
					throw new DpuException(e, _sActor, _sFunction, ErrorCode.DataBaseFailure);
				}
			}

			catch (DpuException de) {
				LogException(_sFunction, de);
				// The DpuException's actor, function and error code are carried into the SOAP
				// fault detail so the client can tell failure kinds apart.
				throw new SoapException(de.Message, SoapException.ServerFaultCode, de.Actor, CreateSoapDetailNode(de.Function, de.Message, de.ErrorCode), de.InnerException);
			}

			catch (Exception e) {
				LogException(_sFunction, e);
				throw new SoapException(e.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode(_sFunction, e.Message, ErrorCode.General), e.InnerException);
			}

			// Only reached on success, because both catch blocks always throw.
			LogMsg(LogFilter.LogMethodCall, _sFunction+" leave function");
		}


		/// <summary>
		/// Worker overload without license or crypto checks: it expects an already decrypted
		/// profile name and is called only from the checking overload below. Results are encrypted
		/// here when m_CryptoMethod is set.
		/// </summary>
		private void GetSubProfileNamesInt(string _sFunction, string sProfileName, int nProfileVersion, DecorationType DecoType, out string[] StrNames) {
			try {
				DBLayer.DataManager.DS_Profile DS = new DBLayer.DataManager.DS_Profile();
				DM_DpuProfile DM = new DM_DpuProfile();
				// Loads the SUBPROFILE rows for the profile name and version.
				DM.Fill_DS_Tbl_SubProfile_NameSet(sProfileName, nProfileVersion, true, ref DS);

				int cnt = DS.SUBPROFILE.Rows.Count;
				if (cnt > 0) {
					StrNames = new string[cnt];
					for (int i = 0; i < cnt; i ++) {
						DBLayer.DataManager.DS_Profile.SUBPROFILERow SR = (DBLayer.DataManager.DS_Profile.SUBPROFILERow)DS.SUBPROFILE.Rows[i];
						DateTime dtLastChange = SR.LASTCHANGE;
						DpuDateTime.MarkAsUtc(ref dtLastChange);

						switch (DecoType) {
							case DecorationType.None:
								StrNames[i] = SR.SUBPROFILE;
								break;

							case DecorationType.DateTime_AsString:
								StrNames[i] = SR.SUBPROFILE+"¿"+dtLastChange.ToString()+"¿"+SR.SYNCINFO;
								break;

							case DecorationType.DateTime_AsLong:
								// Unlike the profile listing, the ticks are taken after
								// ToUniversalTime() is applied to the marked value.
								StrNames[i] = SR.SUBPROFILE+"¿"+dtLastChange.ToUniversalTime().Ticks.ToString()+"¿"+SR.SYNCINFO;
								break;
						}
						if (m_CryptoMethod != Cryptography.Method.None) {
							try {
								StrNames[i] = Cryptography.Encrypt(StrNames[i], m_sW2C, m_CryptoMethod);
							}
							catch (Exception e) {
								throw new DpuException(_sActor, _sFunction, e.Message, ErrorCode.GeneralDecryptingFailure);
							}
						}
					}
				}
				else {
					// An empty set returns a zero-length array.
					StrNames = new string[0];
				}

				LogMsg(LogFilter.Usage1, _sFunction, "successful");
			}

			catch (DpuException e) {
				throw e;
			}

			catch (Exception e) {
				// Exceptions leave this overload as DpuException; the calling overload converts
				// them to a SoapException.
				throw new DpuException(e, _sActor, _sFunction, ErrorCode.DataBaseFailure);
			}
		}


		/// <summary>
		/// true maps to Rijndael, false to no encryption; decoration uses the string time form.
		/// </summary>
		[WebMethod]
		public void GetSubProfileNames(bool fSecure, string sStation, string sUser, string sProfileName, int nProfileVersion, bool fDecorate, out string[] StrNames) {
			GetSubProfileNamesInt(this.GetType().Name + ".GetSubProfileNames()", fSecure? Cryptography.Method.Rijndael: Cryptography.Method.None, sStation, sUser, sProfileName, nProfileVersion, fDecorate? DecorationType.DateTime_AsString: DecorationType.None, out StrNames);
		}


		/// <summary>
		/// nSecure must be a numeric Cryptography.Method value; collected messages come back in
		/// docMessage.
		/// </summary>
		[WebMethod]
		public void GetSubProfileNames1(int nSecure, string sStation, string sUser, string sProfileName, int nProfileVersion, bool fDecorate, out string[] StrNames, ref XmlDocument docMessage) {
			GetSubProfileNamesInt(this.GetType().Name + ".GetSubProfileNames1()", (Cryptography.Method)nSecure, sStation, sUser, sProfileName, nProfileVersion, fDecorate? DecorationType.DateTime_AsString: DecorationType.None, out StrNames);
			docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
		}


		/// <summary>
		/// Like GetSubProfileNames1, but decoration writes the time as a Ticks count.
		/// </summary>
		[WebMethod]
		public void GetSubProfileNames2(int nSecure, string sStation, string sUser, string sProfileName, int nProfileVersion, bool fDecorate, out string[] StrNames, ref XmlDocument docMessage) {
			GetSubProfileNamesInt(this.GetType().Name + ".GetSubProfileNames2()", (Cryptography.Method)nSecure, sStation, sUser, sProfileName, nProfileVersion, fDecorate? DecorationType.DateTime_AsLong: DecorationType.None, out StrNames);
			docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
		}


		/// <summary>
		/// Checking overload: it runs the license and secure-level checks, decrypts the profile
		/// name if needed, and then calls the worker overload.
		/// </summary>
		private void GetSubProfileNamesInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string sUser, string sProfileName, int nProfileVersion, DecorationType DecoType, out string[] StrNames) {
			try {
				CheckLicense(_sFunction);
				CheckSecureLevel(_sFunction, CryptoMethod);

				// In encrypted mode the entry log leaves out the parameters entirely, unlike the
				// profile listing, which logs them as received.
				if (m_CryptoMethod != Cryptography.Method.None) {
					LogMsg(LogFilter.LogMethodCall, _sFunction+" entry function (encrypted parameters)");
					try {
						sProfileName = Cryptography.Decrypt(sProfileName, m_sW2C, m_CryptoMethod);
					}
					catch (Exception e) {
						throw new DpuException(_sActor, _sFunction, e.Message, ErrorCode.GeneralDecryptingFailure);
					}
				}
				else
					LogMsg(LogFilter.LogMethodCall, _sFunction+" entry function", " sStation=\"", sStation, "\" sUser=\"", sUser, "\" sProfileName=\"", sProfileName, "\" nProfileVersion=", nProfileVersion, "\"");

				// The worker may throw DpuException; the catches below log it and convert it to a
				// SoapException.
				GetSubProfileNamesInt(_sFunction, sProfileName, nProfileVersion, DecoType, out StrNames);
			}

			catch (DpuException de) {
				LogException(_sFunction, de);
				throw new SoapException(de.Message, SoapException.ServerFaultCode, de.Actor, CreateSoapDetailNode(de.Function, de.Message, de.ErrorCode), de.InnerException);
			}

			catch (Exception e) {
				LogException(_sFunction, e);
				throw new SoapException(e.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode(_sFunction, e.Message, ErrorCode.General), e.InnerException);
			}

			LogMsg(LogFilter.LogMethodCall, _sFunction+" leave function");
		}


		/// <summary>
		/// The last-change time is fixed to the server's UTC clock, and fSecure=true selects the
		/// current m_CryptoMethod field rather than a fixed method.
		/// </summary>
		[WebMethod]
		public void AddProfile(bool fSecure, string sStation, string sUser, string sPName, int nPVersion, string sConfiguration, uint uiAdjustInfo, string sMetaInfo) {
			DateTime dtLastChange = DateTime.UtcNow;
			AddProfileInt(this.GetType().Name + ".AddProfile()", fSecure? m_CryptoMethod: Cryptography.Method.None, sStation, sUser, sPName, nPVersion, dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo);
		}


		/// <summary>
		/// Unlike AddProfile, the client supplies the last-change time.
		/// </summary>
		[WebMethod]
		public void AddProfile1(int nSecure, string sStation, string sUser, string sPName, int nPVersion, DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo, ref XmlDocument docMessage) {
			AddProfileInt(this.GetType().Name + ".AddProfile1()", (Cryptography.Method)nSecure, sStation, sUser, sPName, nPVersion, dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo);
			docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
		}


		/// <summary>
		/// Inserts one new PROFILE row and then flags the stations that use the profile. The insert
		/// is written to the database before any station is touched, so a failed write flags no
		/// station.
		/// </summary>
		public void AddProfileInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string sUser, string sPName, int nPVersion, DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo) {
			LogMsg(LogFilter.LogMethodCall, _sFunction+" entry function", " sStation=\"", sStation, "\" sUser=\"", sUser, "\" sPName=\"", sPName, "\" nPVersion=", nPVersion, "\" uiAdjustInfo=", uiAdjustInfo, "\"");
			try {
				CheckLicense(_sFunction);
				CheckSecureLevel(_sFunction, CryptoMethod);
				// The time is passed through DpuDateTime.DBDateTime before it is stored; both
				// branches below write this converted value.
				dtLastChange = DpuDateTime.DBDateTime(dtLastChange);

				try {
					DBLayer.DataManager.DM_DpuProfile DM = new DM_DpuProfile();
					DBLayer.DataManager.DS_Profile DS_P = new DS_Profile();
					DBLayer.DataManager.DS_Profile.PROFILERow PR = DS_P.PROFILE.NewPROFILERow();	// new profile

					if (m_CryptoMethod != Cryptography.Method.None) {
						ExtProfileName xEPN;
						try {
							sPName = Cryptography.Decrypt(sPName, m_sW2C, m_CryptoMethod);
							// The stored PROFILE key is the ExtName built from the decrypted name
							// and the version as a string.
							xEPN = new ExtProfileName(sPName, System.Convert.ToString(nPVersion));

							PR.PROFILE = xEPN.ExtName;
							// In this branch the decrypted configuration is stored directly, while
							// the plain branch passes it through EncodeString.
							PR.CONFIGURATION = Cryptography.Decrypt(sConfiguration, m_sW2C, m_CryptoMethod);
							PR.METAINFO = Cryptography.Decrypt(sMetaInfo, m_sW2C, m_CryptoMethod);
							// Convert.ToInt32 throws for adjust info above int.MaxValue (for
							// example 3000000000). Here that surfaces as GeneralDecryptingFailure;
							// in the plain branch it surfaces as DataBaseFailure.
							PR.SYNCINFO = System.Convert.ToInt32(uiAdjustInfo);
							PR.LASTCHANGE = dtLastChange;
						}
						catch (Exception e) {
							throw new DpuException(_sActor, _sFunction, e.Message, ErrorCode.GeneralDecryptingFailure);
						}
					}
					else {
						ExtProfileName xEPN = new ExtProfileName(sPName, System.Convert.ToString(nPVersion));

						PR.PROFILE = xEPN.ExtName;
						PR.CONFIGURATION = EncodeString(sConfiguration);
						PR.METAINFO = sMetaInfo;
						PR.SYNCINFO = System.Convert.ToInt32(uiAdjustInfo);
						PR.LASTCHANGE = dtLastChange;
					}

					// The row is only attached to the in-memory table; nothing reaches the
					// database until UpdateDataSet.
					DS_P.PROFILE.AddPROFILERow(PR);

					#region Final Database Acction
					DM.UpdateDataSet(DS_P);
					#endregion

					// sPName is plain text by this point in both branches, so the same extended
					// name as the stored row is used to find the involved stations.
					UniqueStringArray usaStationNames = GetInvolvedStations(new ExtProfileName(sPName, System.Convert.ToString(nPVersion)));
					SetAliveReturnStateIntern(_sFunction, sStation, sUser, usaStationNames.ToStringArray(), (int)RunMode.Default, true);

					LogMsg(LogFilter.Usage1, _sFunction, "successful");
				}

				catch (DpuException e) {
					throw e;
				}

				catch (Exception e) {
					// Unexpected errors, including any from the database update, are reported with
					// actor "DBLayer" and DataBaseFailure.
					throw new DpuException(e, "DBLayer", _sFunction, ErrorCode.DataBaseFailure);
				}
			}

			catch (DpuException e) {
				LogException(_sFunction, e);
				throw new SoapException(e.Message, SoapException.ServerFaultCode, e.Actor, CreateSoapDetailNode(e.Function, e.Message, e.ErrorCode), e.InnerException);
			}

			catch (Exception e) {
				LogException(_sFunction, e);
				throw new SoapException(e.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode(_sFunction, e.Message, ErrorCode.General), e.InnerException);
			}

			LogMsg(LogFilter.LogMethodCall, _sFunction+" leave function");
		}



		/// <summary>
		/// DateTime.MinValue is passed as the time, which the Int method treats as "leave
		/// LASTCHANGE as it is".
		/// </summary>
		[WebMethod]
		public void ChangeProfileAdjustInfo(bool fSecure, string sStation, string sUser, string sPName, int nPVersion, uint uiAdjustInfo) {
			ChangeProfileAdjustInfoInt(this.GetType().Name + ".ChangeProfileAdjustInfo()", fSecure? Cryptography.Method.Rijndael: Cryptography.Method.None, sStation, sUser, sPName, nPVersion, DateTime.MinValue, uiAdjustInfo);
		}


		/// <summary>
		/// Numeric nSecure variant of ChangeProfileAdjustInfo; it also leaves LASTCHANGE untouched
		/// and returns messages in docMessage.
		/// </summary>
		[WebMethod]
		public void ChangeProfileAdjustInfo1(int nSecure, string sStation, string sUser, string sPName, int nPVersion, uint uiAdjustInfo, ref XmlDocument docMessage) {
			ChangeProfileAdjustInfoInt(this.GetType().Name + ".ChangeProfileAdjustInfo1()", (Cryptography.Method)nSecure, sStation, sUser, sPName, nPVersion, DateTime.MinValue, uiAdjustInfo);
			docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
		}


		/// <summary>
		/// Updates only SYNCINFO, and optionally LASTCHANGE, of an existing profile.
		/// </summary>
		public void ChangeProfileAdjustInfoInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string sUser, string sPName, int nPVersion, DateTime dtLastChange, uint uiAdjustInfo) {
			LogMsg(LogFilter.LogMethodCall, _sFunction+" entry function", " sStation=\"", sStation, "\" sUser=\"", sUser, "\" sPName=\"", sPName, "\" nPVersion=", nPVersion, "\" uiAdjustInfo=", uiAdjustInfo, "\"");
			try {
				CheckLicense(_sFunction);
				CheckSecureLevel(_sFunction, CryptoMethod);
				// The MinValue test further down compares the value after this conversion, so
				// LASTCHANGE is kept only if DBDateTime returns MinValue unchanged.
				dtLastChange = DpuDateTime.DBDateTime(dtLastChange);

				if (m_CryptoMethod != Cryptography.Method.None) {
					try {
						sPName = Cryptography.Decrypt(sPName, m_sW2C, m_CryptoMethod);
					}
					catch (Exception e) {
						throw new DpuException(_sActor, _sFunction, e.Message, ErrorCode.GeneralDecryptingFailure);
					}
				}

				try {
					DBLayer.DataManager.DM_DpuProfile DM = new DM_DpuProfile();
					DBLayer.DataManager.DS_Profile DS = new DS_Profile();

					DM.Fill_DS_Tbl_All_byProfileName(sPName, nPVersion, ref DS, true);
					// No existence check is made here: a missing profile makes Rows[0] throw,
					// which is reported as DataBaseFailure.
					DBLayer.DataManager.DS_Profile.PROFILERow PR = (DBLayer.DataManager.DS_Profile.PROFILERow)DS.PROFILE.Rows[0];

					PR.SYNCINFO = System.Convert.ToInt32(uiAdjustInfo);
					if (dtLastChange != DateTime.MinValue)
						PR.LASTCHANGE = dtLastChange;

					DM.UpdateDataSet(DS);

					LogMsg(LogFilter.Usage1, _sFunction, "successful");
				}

				catch (DpuException e) {
					throw e;
				}

				catch (Exception e) {
					throw new DpuException(e, "DBLayer", _sFunction, ErrorCode.DataBaseFailure);
				}
			}

			catch (DpuException e) {
				LogException(_sFunction, e);
				throw new SoapException(e.Message, SoapException.ServerFaultCode, e.Actor, CreateSoapDetailNode(e.Function, e.Message, e.ErrorCode), e.InnerException);
			}

			catch (Exception e) {
				LogException(_sFunction, e);
				// Here the actor is the literal "WebServiceLayer" rather than _sActor.
				throw new SoapException(e.Message, SoapException.ServerFaultCode, "WebServiceLayer", CreateSoapDetailNode(_sFunction, e.Message, ErrorCode.General), e.InnerException);
			}

			LogMsg(LogFilter.LogMethodCall, _sFunction+" leave function");
		}


		/// <summary>
		/// Uses the server's UTC time as the new last-change time and maps fSecure to Rijndael.
		/// </summary>
		[WebMethod]
		public void ChangeProfile(bool fSecure, string sStation, string sUser, string sPName, int nPVersion, string sConfiguration, uint uiAdjustInfo, string sMetaInfo) {
			DateTime dtLastChange = DateTime.UtcNow;
			ChangeProfileInt(this.GetType().Name + ".ChangeProfile()", fSecure? Cryptography.Method.Rijndael: Cryptography.Method.None, sStation, sUser, sPName, nPVersion, dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo);
		}


		/// <summary>
		/// Client-supplied last-change time; messages return in docMessage.
		/// </summary>
		[WebMethod]
		public void ChangeProfile1(int nSecure, string sStation, string sUser, string sPName, int nPVersion, DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo, ref XmlDocument docMessage) {
			ChangeProfileInt(this.GetType().Name + ".ChangeProfile1()", (Cryptography.Method)nSecure, sStation, sUser, sPName, nPVersion, dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo);
			docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
		}


		/// <summary>
		/// Replaces the configuration, meta info, sync info and last-change time of an existing
		/// profile, keeping its name and version, and then flags the involved stations.
		/// </summary>
		public void ChangeProfileInt(string _sFunction, Cryptography.Method CryptoMethod, string sStation, string sUser, string sPName, int nPVersion, DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo) {
			LogMsg(LogFilter.LogMethodCall, _sFunction+" entry function", " sStation=\"", sStation, "\" sUser=\"", sUser, "\" sPName=\"", sPName, "\" nPVersion=", nPVersion, "\" uiAdjustInfo=", uiAdjustInfo, "\"");
			try {
				CheckLicense(_sFunction);
				CheckSecureLevel(_sFunction, CryptoMethod);
				dtLastChange = DpuDateTime.DBDateTime(dtLastChange);

				if (m_CryptoMethod != Cryptography.Method.None) {
					try {
						sPName = Cryptography.Decrypt(sPName, m_sW2C, m_CryptoMethod);
					}
					catch (Exception e) {
						throw new DpuException(_sActor, _sFunction, e.Message, ErrorCode.GeneralDecryptingFailure);
					}
				}

				try {
					DBLayer.DataManager.DM_DpuProfile DM = new DM_DpuProfile();
					DBLayer.DataManager.DS_Profile DS = new DS_Profile();
					// Only the first PROFILE row returned is updated.
					DM.Fill_DS_Tbl_All_byProfileName(sPName, nPVersion, ref DS, true);

					#region If any exist write a warning and return null
					// When the row exists it is updated; otherwise NoSuchRow1 is thrown below, so
					// no null is ever returned.
					if (DS.PROFILE.Rows.Count > 0) {
						DBLayer.DataManager.DS_Profile.PROFILERow PR = (DBLayer.DataManager.DS_Profile.PROFILERow)DS.PROFILE.Rows[0];
						if (m_CryptoMethod != Cryptography.Method.None) {
							try {
								PR.CONFIGURATION = Cryptography.Decrypt(sConfiguration, m_sW2C, m_CryptoMethod);
								PR.METAINFO = Cryptography.Decrypt(sMetaInfo, m_sW2C, m_CryptoMethod);
								PR.SYNCINFO = System.Convert.ToInt32(uiAdjustInfo);
								PR.LASTCHANGE = dtLastChange;
							}

							catch (Exception e) {
								throw new DpuException(_sActor, _sFunction, e.Message, ErrorCode.GeneralDecryptingFailure);
							}
						}
						else {
							// Plain input is stored through EncodeString, while encrypted input is
							// stored as decrypted.
							PR.CONFIGURATION = EncodeString(sConfiguration);
							PR.METAINFO = sMetaInfo;
							PR.SYNCINFO = System.Convert.ToInt32(uiAdjustInfo);
							PR.LASTCHANGE = dtLastChange;
						}

						DM.UpdateDataSet(DS);


						#region Get Involved Stations
						UniqueStringArray usaStationNames = GetInvolvedStations(new ExtProfileName(sPName, System.Convert.ToString(nPVersion)));
						#endregion

						// Stations are flagged only after UpdateDataSet has succeeded.
						SetAliveReturnStateIntern(_sFunction, sStation, sUser, usaStationNames.ToStringArray(), (int)RunMode.Default, true);
					}

					else {
						// The translated message is formatted with the plain name and the version,
						// so the resource must take two placeholders.
						throw new DpuException("DBLayer", _sFunction, string.Format(m_Translator.GetResourceString("TXT_ROW_DOES_NOT_EXIST1"), sPName, nPVersion), ErrorCode.NoSuchRow1);
					}
					#endregion

					LogMsg(LogFilter.Usage1, _sFunction, "successful");
				}

				catch (DpuException e) {
					throw e;
				}

				catch (Exception e) {
					// Unexpected errors in this step are reported as UpdateDatabaseFailure under
					// _sActor, not as DataBaseFailure.
					throw new DpuException(_sActor, _sFunction, e.Message, ErrorCode.UpdateDatabaseFailure);
				}
			}

			catch (DpuException de) {
				LogException(_sFunction, de);
				throw new SoapException(de.Message, SoapException.ServerFaultCode, de.Actor, CreateSoapDetailNode(de.Function, de.Message, de.ErrorCode), de.InnerException);
			}

			catch (Exception e) {
				LogException(_sFunction, e);
				throw new SoapException(e.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode(_sFunction, e.Message, ErrorCode.General), e.InnerException);
			}

			LogMsg(LogFilter.LogMethodCall, _sFunction+" leave function");
		}


		/// <summary>
		/// Reads one profile into the ref parameters; true maps to Rijndael and false to no
		/// encryption.
		/// </summary>
		[WebMethod]
		public void GetProfile(bool fSecure, string sStation, string sUser, string sPName, int nPVersion, ref string sConfiguration, ref uint uiAdjustInfo, ref string sMetaInfo, ref DateTime dtLastChange) {
			GetProfileInt(this.GetType().Name + ".GetProfile()", fSecure? Cryptography.Method.Rijndael: Cryptography.Method.None, sStation, sUser, sPName, nPVersion, ref sConfiguration, ref uiAdjustInfo, ref sMetaInfo, ref dtLastChange);
		}


		[WebMethod]
		public void GetProfile1(int nSecure, string sStation, string sUser, string sPName, int nPVersion, ref string sConfiguration, ref uint uiAdjustInfo, ref string sMetaInfo, ref DateTime dtLastChange, ref XmlDocument docMessage) {
			// nSecure is cast to Cryptography.Method; the ref values are filled by GetProfileInt.
			GetProfileInt(this.GetType().Name + ".GetProfile1()", (Cryptography.Method)nSecure, sStation, sUser, sPName, nPVersion, ref sConfiguration, ref uiAdjustInfo, ref sMetaInfo, ref dtLastChange);
			// Messages are collected only after the read completes; if GetProfileInt throws, this
			// line is skipped and docMessage is not refreshed.
			docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
		}
		#endregion
	}
}
