/*
 * Part of the DpuService web service: SOAP endpoints to claim, release and send feedback on
 * licenses, a background loop that checks the dongle and the server's own license, and endpoints
 * that read or write profile datasets. Each public [WebMethod] turns a bool or int secure flag
 * into a Cryptography.Method and calls an *Int method, passing its own name for logging; the *1
 * variants also return m_MessageContainer's XML through the ref docMessage. Each *Int method calls
 * CheckSecureLevel, then branches on the field m_CryptoMethod rather than on its parameter,
 * decrypts its strings with m_sW2C, does the work and turns any exception into a SoapException.
 * Every license operation, including the background loop, runs inside lock (m_LicMgr). The loop
 * runs until DpuThread.IsShutdown, and CheckLicenseByBackgroundThread can wake it early through
 * m_CheckHardLock.
 */
using System;
using System.Threading;
using System.Web.Services;
using System.Xml;

using DBLayer.DataManager;

using RentaRo;
using RentaRo.Crypto;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;
using RentaRo.License;
using RentaRo.Logging;
using RentaRo.Threading;
using RentaRo.Windows;

namespace DpuWebServiceLayer
{
	public partial class DpuService
	{
		/// <summary>
		/// Compared with the return value of DpuThread.Wait in ExecuteCheckLicense; a match leaves
		/// the check loop at once.
		/// </summary>
		private const int WAIT_RESULT_SHUTDOWN = 259;

		#region "License Management"

		#region "Claim"
		/// <summary>
		/// Claims one license per index of the parallel arrays. Manufacturer.Length sets the count,
		/// so every other array must be at least that long. An index with a null or empty Module is
		/// skipped and keeps the default Guid.Empty and a null key. A refused license
		/// (LicenseNoLicenseAllowed) also gives Guid.Empty for that index, but the call still
		/// succeeds. Any other failure ends the whole call with a SoapException.
		/// </summary>
		public void ClaimLicenseInt( string _sFunction,
			Cryptography.Method CryptoMethod,
			string sStation,
			string sUser,
			string[] Manufacturer,
			string[] Module,
			string[] Version,
			string[] Type,
			string[] SubType,
			out Guid[] guid,
			out string[] keys )
		{
			try
			{
				// Must run before the decryption branch, because that branch tests m_CryptoMethod,
				// not the CryptoMethod parameter.
				CheckSecureLevel( _sFunction, CryptoMethod );

				if ( m_CryptoMethod != Cryptography.Method.Unsecure )
				{
					LogMsg( LogMessageMatrix.LogLevel.Log_FuncBeg_check, _sFunction + " entry function (parameters encrypted)" );
					try
					{
						// Any decryption failure becomes a DpuException with CommunikationDecrypt,
						// which the outer catch turns into a SoapException.
						sStation = Cryptography.Decrypt( sStation, m_sW2C, m_CryptoMethod );
						sUser = Cryptography.Decrypt( sUser, m_sW2C, m_CryptoMethod );
						Manufacturer = Cryptography.Decrypt( Manufacturer, m_sW2C, m_CryptoMethod );
						Module = Cryptography.Decrypt( Module, m_sW2C, m_CryptoMethod );
						Version = Cryptography.Decrypt( Version, m_sW2C, m_CryptoMethod );
						Type = Cryptography.Decrypt( Type, m_sW2C, m_CryptoMethod );
						SubType = Cryptography.Decrypt( SubType, m_sW2C, m_CryptoMethod );
					}
					catch ( Exception eExecption )
					{
						throw new DpuException( _sActor, _sFunction, eExecption.Message, ErrorCode.CommunikationDecrypt );
					}
				}
				else
				{
					// Only the unsecure path logs station and user values; the encrypted path logs
					// just the fact that the call was entered.
					LogMsg( LogMessageMatrix.LogLevel.Log_FuncBeg_check, _sFunction + " entry function", " sStation=\"", sStation, "\" sUser=\"", sUser, "\"" );
				}

				// A null Manufacturer throws here; the generic catch reports it as a SoapException
				// with ErrorCode.DpuException.
				int nCount = Manufacturer.Length;
				guid = new Guid[nCount];
				keys = new string[nCount];

				string sWarning = string.Empty;
				// Serializes with release, feedback and the background dongle check, which all
				// lock the same m_LicMgr.
				lock ( m_LicMgr )
				{
					// Snapshot taken so that, after the loop, a change in the used scan license
					// count is logged once for the whole batch.
					uint unUsedDpuScanLicOld = m_LicMgr.UsedDpuScanLics;
					// SlotInfo and sWarning are single variables passed by ref through every
					// iteration. Each key receives sWarning as it stands after that index's claim.
					LicenseSlot SlotInfo = null;
					for ( int nIndex = 0; nIndex < nCount; nIndex++ )
					{
						if ( string.IsNullOrEmpty( Module[nIndex] ) == false )
						{
							try
							{
								// Only DpuException is caught per index. Any other exception from
								// parsing or claiming leaves the loop and fails the entire call.
								LicenseSlot._LicBaseType _License = LicTypeParser.GetBaseType( Type[nIndex] );
								LicenseSlot._LicGLSubType _GLLicSubType = LicTypeParser.GetSubType( _License, SubType[nIndex] );
								guid[nIndex] = m_LicMgr.ClaimLicense( sStation, //		sClientStation
									sUser, //		sClientUser
									Manufacturer[nIndex], //		sManufacturer
									Module[nIndex], //		sModule
									Version[nIndex], //		sModuleVersion
									_License, //		nBaseType; 
									_GLLicSubType, //		nSubType; 
									GetStationTypes( sStation, sUser ), //		nStationType;
									ref SlotInfo, //		SlotInfo
									ref sWarning //		sWarning
									);
								keys[nIndex] = sWarning;

								string str_ = string.Format( "{0} successful station='{1}', user='{2}' manufacturer='{3}', module='{4}', version='{5}', type='{6}', subtype='{7}', ", _sFunction, sStation, sUser, Manufacturer[nIndex], Module[nIndex], Version[nIndex], Type[nIndex], SubType[nIndex] );
								LogMsg( LogMessageMatrix.LogLevel.Log_LicenseCall, _sFunction, str_ );
							}
							catch ( DpuException ex )
							{
								// The slot stays empty for this index whether the failure is
								// tolerated or rethrown.
								guid[nIndex] = Guid.Empty;
								keys[nIndex] = sWarning;

								// Only LicenseNoLicenseAllowed is tolerated: it is logged, written
								// to the event log as a warning, and the loop goes on to the next
								// index. Every other DpuException is rethrown to the outer
								// handler.
								if ( ex.ErrorCode == ErrorCode.LicenseNoLicenseAllowed && string.IsNullOrEmpty( Module[nIndex] ) == false )
								{
									string str = string.Empty;
									// The comparison ignores case through ToLower. The two
									// messages differ only by a trailing separator.
									if ( Type[nIndex].ToLower() == "plugin" )
									{
										str = string.Format( "{0} no license avail. station='{1}', user='{2}' manufacturer='{3}', module='{4}', version='{5}', type='{6}', subtype='{7}', ", _sFunction, sStation, sUser, Manufacturer[nIndex], Module[nIndex], Version[nIndex], Type[nIndex], SubType[nIndex] );
									}
									else
									{
										str = string.Format( "{0} no license avail. station='{1}', user='{2}' manufacturer='{3}', module='{4}', version='{5}', type='{6}', subtype='{7}'", _sFunction, sStation, sUser, Manufacturer[nIndex], Module[nIndex], Version[nIndex], Type[nIndex], SubType[nIndex] );
									}
									LogMsg( LogMessageMatrix.LogLevel.Log_LicenseCall, _sFunction, str );
									DpuEventLog.WriteWarn( "DpuServer", str, DpuEventLog.EventID.NoLicenseAvailable );
								}
								else
								{
									throw ex;
								}

							} // catch ( DpuException ex )
						} // if ( Module[ nIndex ].Length > 0 ) 
					} // for ( int nIndex = 0; nIndex < nCount; nIndex++ ) 

					// Compared with the snapshot from before the loop. For example, 3 before and 5
					// after logs "changed from 3 to 5"; no change logs nothing.
					uint unUsedDpuScanLicNew = m_LicMgr.UsedDpuScanLics;

					if ( unUsedDpuScanLicNew != unUsedDpuScanLicOld )
					{
						string str = string.Format( "{0} UsedDpuScanLics changed from {1} to {2}", _sFunction, unUsedDpuScanLicOld, unUsedDpuScanLicNew );
						LogMsg( LogMessageMatrix.LogLevel.Log_LicenseCall, _sFunction, str );
					}
				} // lock ( m_LicMgr )

				// Keys are encrypted on the way back with the same method and key. A failure here
				// is also reported under the CommunikationDecrypt code.
				if ( m_CryptoMethod != Cryptography.Method.Unsecure )
				{
					try
					{
						keys = Cryptography.Encrypt( keys, m_sW2C, m_CryptoMethod );
					}
					catch ( Exception eExecption )
					{
						throw new DpuException( _sActor, _sFunction, eExecption.Message, ErrorCode.CommunikationDecrypt );
					}
				}

				// Queues a license update message for this station and user. The *1 wrappers
				// return it through GetMessageXml. It is reached only when no exception occurred.
				m_MessageContainer.AddMessage( sStation, sUser, "DEM", "license", "update" );

			} // try
			catch ( DpuException eDpuException )
			{
				// A DpuException keeps its own actor, function and error code in the SOAP detail.
				// Any other exception is reported with _sActor, the caller's function name and
				// ErrorCode.DpuException.
				LogException( _sFunction, eDpuException );
				throw new System.Web.Services.Protocols.SoapException( eDpuException.Message,
					System.Web.Services.Protocols.SoapException.ServerFaultCode,
					eDpuException.Actor,
					CreateSoapDetailNode( eDpuException.Function, eDpuException.Message, eDpuException.ErrorCode ),
					eDpuException.InnerException );
			} // catch ( DpuException eDpuException )
			catch ( Exception eError )
			{
				LogException( _sFunction, eError );
				throw new System.Web.Services.Protocols.SoapException( eError.Message,
					System.Web.Services.Protocols.SoapException.ServerFaultCode,
					_sActor,
					CreateSoapDetailNode( _sFunction, eError.Message, ErrorCode.DpuException ),
					eError.InnerException );
			} // catch ( System.Exception eError )
			// Logged only on success, since both catch blocks always throw.
			LogMsg( LogMessageMatrix.LogLevel.Log_FuncBeg_check, _sFunction + " leave function" );
		} // ClaimLicenseInt
		#endregion "Claim"

		#region "Release"
		/// <summary>
		/// true maps to Cryptography.Method.Encryption and false to Unsecure.
		/// </summary>
		[WebMethod]
		public void ReleaseLicense( bool fSecure,
			string sStation,
			string sUser,
			Guid[] guids )
		{
			ReleaseLicenseInt( this.GetType().Name + ".ReleaseLicense()",
				( fSecure == true ? Cryptography.Method.Encryption : Cryptography.Method.Unsecure ),
				sStation,
				sUser,
				guids );
		}

		/// <summary>
		/// The integer is cast straight to Cryptography.Method, with no range check in this method.
		/// </summary>
		[WebMethod]
		public void ReleaseLicense1( int nSecure,
			string sStation,
			string sUser,
			Guid[] guids,
			ref XmlDocument docMessage )
		{
			ReleaseLicenseInt( this.GetType().Name + ".ReleaseLicense1()",
				( Cryptography.Method )( nSecure ),
				sStation,
				sUser,
				guids );

			// Reached only when ReleaseLicenseInt returns normally. docMessage is replaced with
			// the container's message XML.
			docMessage = m_MessageContainer.GetMessageXml( true, docMessage );
		}

		/// <summary>
		/// Only station and user are decrypted; the guids arrive unencrypted. Releases run in array
		/// order, so if one throws, the later guids are left unreleased and the call fails with a
		/// SoapException.
		/// </summary>
		public void ReleaseLicenseInt( string _sFunction,
			Cryptography.Method CryptoMethod,
			string sStation,
			string sUser,
			Guid[] guids )
		{
			try
			{
				CheckSecureLevel( _sFunction, CryptoMethod );

				if ( m_CryptoMethod != Cryptography.Method.Unsecure )
				{
					LogMsg( LogMessageMatrix.LogLevel.Log_FuncBeg_check, _sFunction + " entry function (parameters encrypted)" );
					try
					{
						sStation = Cryptography.Decrypt( sStation, m_sW2C, m_CryptoMethod );
						sUser = Cryptography.Decrypt( sUser, m_sW2C, m_CryptoMethod );
					}
					catch ( Exception eExecption )
					{
						throw new DpuException( _sActor, _sFunction, eExecption.Message, ErrorCode.CommunikationDecrypt );
					}
				}
				else
				{
					LogMsg( LogMessageMatrix.LogLevel.Log_FuncBeg_check, _sFunction + " entry function", " sStation=\"", sStation, "\" sUser=\"", sUser, "\"" );
				}

				// Same scan license count snapshot and change log as in ClaimLicenseInt, but
				// around the releases.
				lock ( m_LicMgr )
				{
					uint unUsedDpuScanLicOld = m_LicMgr.UsedDpuScanLics;
					foreach ( Guid guid in guids )
					{
						// The last argument is always 0 here.
						m_LicMgr.ReleaseLicense( sStation, sUser, guid, 0 );
						string str = string.Format( "license successful released='{0}'", guid );
						LogMsg( LogMessageMatrix.LogLevel.Log_LicenseCall, _sFunction, str );
					}
					uint unUsedDpuScanLicNew = m_LicMgr.UsedDpuScanLics;
					if ( unUsedDpuScanLicNew != unUsedDpuScanLicOld )
					{
						string str = string.Format( "{0} UsedDpuScanLics changed from {1} to {2}", _sFunction, unUsedDpuScanLicOld, unUsedDpuScanLicNew );
						LogMsg( LogMessageMatrix.LogLevel.Log_LicenseCall, _sFunction, str );
					}
				}

				// Queued only after every guid has been released without error.
				m_MessageContainer.AddMessage( sStation, sUser, "DEM", "license", "update" );

			} // try
			catch ( DpuException eDpuException )
			{
				LogException( _sFunction, eDpuException );
				throw new System.Web.Services.Protocols.SoapException( eDpuException.Message,
					System.Web.Services.Protocols.SoapException.ServerFaultCode,
					eDpuException.Actor,
					CreateSoapDetailNode( eDpuException.Function, eDpuException.Message, eDpuException.ErrorCode ),
					eDpuException.InnerException );
			} // catch ( DpuException eDpuException )
			catch ( Exception eError )
			{
				LogException( _sFunction, eError );
				throw new System.Web.Services.Protocols.SoapException( eError.Message,
					System.Web.Services.Protocols.SoapException.ServerFaultCode,
					_sActor,
					CreateSoapDetailNode( _sFunction, eError.Message, ErrorCode.DpuException ),
					eError.InnerException );
			} // catch ( System.Exception eError )
			LogMsg( LogMessageMatrix.LogLevel.Log_FuncBeg_check, _sFunction + " leave function" );
		}
		#endregion "Release"

		#region "Feedback"
		[WebMethod]
		public void FeedBackLicense( bool fSecure,
			string sStation,
			string sUser,
			Guid[] guids )
		{
			// Same bool mapping as ReleaseLicense.
			FeedBackLicenseInt( this.GetType().Name + ".FeedBackLicense()",
				( fSecure == true ? Cryptography.Method.Encryption : Cryptography.Method.Unsecure ),
				sStation,
				sUser,
				guids );
		}

		[WebMethod]
		public void FeedBackLicense1( int nSecure,
			string sStation,
			string sUser,
			Guid[] guids,
			ref XmlDocument docMessage )
		{
			// Integer cast to the enum as in ReleaseLicense1; the message XML is filled only after
			// a successful call.
			FeedBackLicenseInt( this.GetType().Name + ".FeedBackLicense1()",
				( Cryptography.Method )( nSecure ),
				sStation,
				sUser,
				guids );

			docMessage = m_MessageContainer.GetMessageXml( true, docMessage );
		}

		/// <summary>
		/// Same flow as ReleaseLicenseInt, but calls FeedBackLicense for each guid and does not log
		/// the scan license count.
		/// </summary>
		public void FeedBackLicenseInt( string _sFunction,
			Cryptography.Method CryptoMethod,
			string sStation,
			string sUser,
			Guid[] guids )
		{
			try
			{
				CheckSecureLevel( _sFunction, CryptoMethod );

				if ( m_CryptoMethod != Cryptography.Method.Unsecure )
				{
					LogMsg( LogMessageMatrix.LogLevel.Log_FuncBeg_check, _sFunction + " entry function (parameters encrypted)" );
					try
					{
						sStation = Cryptography.Decrypt( sStation, m_sW2C, m_CryptoMethod );
						sUser = Cryptography.Decrypt( sUser, m_sW2C, m_CryptoMethod );
					}
					catch ( Exception eExecption )
					{
						throw new DpuException( _sActor, _sFunction, eExecption.Message, ErrorCode.CommunikationDecrypt );
					}
				}
				else
				{
					LogMsg( LogMessageMatrix.LogLevel.Log_FuncBeg_check, _sFunction + " entry function", " sStation=\"", sStation, "\" sUser=\"", sUser, "\"" );
				}

				lock ( m_LicMgr )
				{
					foreach ( Guid guid in guids )
					{
						m_LicMgr.FeedBackLicense( sStation, sUser, guid );
						string str = string.Format( "license feedback successful='{0}'", guid );
						LogMsg( LogMessageMatrix.LogLevel.Log_LicenseCall, _sFunction, str );
					}
				}

				m_MessageContainer.AddMessage( sStation, sUser, "DEM", "license", "update" );

			} // try
			catch ( DpuException eDpuException )
			{
				LogException( _sFunction, eDpuException );
				throw new System.Web.Services.Protocols.SoapException( eDpuException.Message,
					System.Web.Services.Protocols.SoapException.ServerFaultCode,
					eDpuException.Actor,
					CreateSoapDetailNode( eDpuException.Function, eDpuException.Message, eDpuException.ErrorCode ),
					eDpuException.InnerException );
			} // catch ( DpuException eDpuException )
			catch ( Exception eError )
			{
				LogException( _sFunction, eError );
				throw new System.Web.Services.Protocols.SoapException( eError.Message,
					System.Web.Services.Protocols.SoapException.ServerFaultCode,
					_sActor,
					CreateSoapDetailNode( _sFunction, eError.Message, ErrorCode.DpuException ),
					eError.InnerException );
			} // catch ( System.Exception eError )
			LogMsg( LogMessageMatrix.LogLevel.Log_FuncBeg_check, _sFunction + " leave function" );
		}
		#endregion "Feedback"
		#endregion "License Management"

		#region "License Check"       
		/// <summary>
		/// Claims the server's own license slot once: while m_GuidServerSlot is set, it returns 0
		/// without claiming. It returns 85 only when the claim throws and sWarning starts with
		/// "|E:85"; otherwise it returns 0. ExecuteCheckLicense uses 85 to retry after 2000 ms.
		/// </summary>
		private int ClaimServerLicense()
		{
			int nReturn = 0;

			string sWarning = string.Empty;
			if ( m_GuidServerSlot == Guid.Empty )
			{
				try
				{
					// Called from inside ExecuteCheckLicense's lock on the same object. Monitor
					// locks are re-entrant, so this nested lock does not block.
					lock ( m_LicMgr )
					{
						int nWinSessID = Kernel32.GetWindowsSessionID();
						LicenseSlot SlotInfo = null;
						string sVersion = GetServerVersionUInt().ToString();

						if ( m_LicMgr.m_HardlockStatus.IsExpired == false )
						{
							// The station is the machine name followed by the Windows session id,
							// e.g. "HOST(1)". No claim is made once the hardlock status is
							// expired.
							m_GuidServerSlot = m_LicMgr.ClaimLicense( string.Format( "{0}({1})", Environment.MachineName, nWinSessID ), //		sClientStation
								Environment.UserName, //		sClientUser
								"DPU", //		sManufacturer
								"DpuSvr", //		sModule
								sVersion, //		sModuleVersion
								LicenseSlot._LicBaseType.Modules, //		nBaseType; 
								LicenseSlot._LicGLSubType.MaxSubType, //		nSubType; 
								null,
								ref SlotInfo, //		SlotInfo
								ref sWarning                                //		sWarning
								);
						}

						if ( m_GuidServerSlot != Guid.Empty )
						{
							// After a successful claim, the server license state is refreshed
							// right away and feedback is sent for the new slot.
							m_fServerLicenseFree = m_LicMgr.CheckServerLic( m_GuidServerSlot );
							m_LicMgr.FeedBackLicense( null, null, m_GuidServerSlot );
						}
					} // lock
				}
				catch ( Exception eError )
				{
					LogException( "DpuServer Init()", eError, "claim Server license failed" );
					// The length check keeps Substring from throwing on warnings shorter than five
					// characters.
					if ( sWarning.Length >= 5 && sWarning.Substring( 0, 5 ) == "|E:85" )
					{
						nReturn = 85;
					}
				}
			}

			return nReturn;
		}

		/// <summary>
		/// Runs until shutdown, one pass per wait. Each pass reads the dongle status, reclaims or
		/// re-reads keys when needed, and updates m_fServerLicenseFree. It then logs the result and
		/// waits on m_CheckHardLock for the next pass. fSucessLog stops "license ok" from being
		/// logged every pass; it is logged again only after a failure.
		/// </summary>
		private void ExecuteCheckLicense()
		{
			bool fSucessLog = false;
			// Keeps the last ClaimServerLicense result across passes, so a value of 85 holds the
			// 2000 ms retry until a later claim returns something else.
			int nServerBrokerRetValue = 0;
			bool fFirstCheck = false;
			int nCountLicenseCheckDefectInARow = 0;

			while ( DpuThread.IsShutdown == false )
			{
				try
				{
					int nDueTimeSpan;

					try
					{
						lock ( m_LicMgr )
						{
							m_LicMgr.GetDongleStatus( true );

							// Overwriting the status with 99 makes the later ">= 0" checks in this
							// same pass treat the dongle as usable. The version limits are set,
							// and the server license is claimed.
							if ( ( m_LicMgr.m_HardlockStatus.DongleStatus_ == -92 ) && ( m_LicMgr.m_HardlockStatus.IsExpired == false ) )
							{
								m_LicMgr.m_HardlockStatus.DongleStatus_ = 99;
								try
								{
									m_LicMgr.SetDpuServerVersionMinMax( Convert.ToInt32( m_LicMgr.m_HardlockStatus.DongleVersionMin_ ),
										Convert.ToInt32( m_LicMgr.m_HardlockStatus.DongleVersionMax_ ) );
								}
								catch { }
							    nServerBrokerRetValue = ClaimServerLicense();
							}

							// Keys are re-read and the server license reclaimed when keys are not
							// yet read and the start dongle type is 0, or when the server license
							// is not free. The current dongle type and number are then recorded as
							// the start values.
							if ( ( ( m_fReadKeys == false ) && ( m_LicMgr.DongleTypeAtStart == 0 ) ) || ( m_fServerLicenseFree == false ) )
							{
								if ( m_LicMgr.m_HardlockStatus.DongleStatus_ >= 0 )
								{
									XmlDocument[] xmlProfile = new XmlDocument[0];
									string sWarning = string.Empty;
									m_LicMgr.ReadKeysFromRegistry( false,
										false,
										false,
										ref xmlProfile,
										ref sWarning );
								}
								nServerBrokerRetValue = ClaimServerLicense();
								m_LicMgr.DongleTypeAtStart = m_LicMgr.m_HardlockStatus.DongleType_;
								m_LicMgr.DongleNumberAtStart = m_LicMgr.m_HardlockStatus.DongleNumber_;
							}

							if ( m_LicMgr.m_HardlockStatus.DongleStatus_ >= 0 )
							{
								try
								{
									m_LicMgr.SetDpuServerVersionMinMax( Convert.ToInt32( m_LicMgr.m_HardlockStatus.DongleVersionMin_ ),
										Convert.ToInt32( m_LicMgr.m_HardlockStatus.DongleVersionMax_ ) );
								}
								catch { }
								// Dongle number unchanged since start: the server license, its
								// feedback and all slots are checked, and the mismatch counters
								// are reset.
								if ( m_LicMgr.m_HardlockStatus.DongleNumber_ == m_LicMgr.DongleNumberAtStart )
								{
									m_fServerLicenseFree = m_LicMgr.CheckServerLic( m_GuidServerSlot );
									m_LicMgr.FeedBackLicense( null, null, m_GuidServerSlot );
									m_LicMgr.CheckAllLicenses( m_nWatchDocTimeOutSlots );
									fFirstCheck = false;
									nCountLicenseCheckDefectInARow = 0;
								}
								else
								{
									// Traced from a reset state: the first three passes with a
									// different dongle number only count up (1, 2, 3). The fourth
									// pass sees a count of 3, which is over 2, and marks the
									// server license not free. During those passes the wait is 60
									// s.
									if ( fFirstCheck == true && nCountLicenseCheckDefectInARow > 2 )
									{
										m_fServerLicenseFree = false;
									}
									else
									{
										fFirstCheck = true;
										nCountLicenseCheckDefectInARow++;
									}
								}
							}
							else
							{
								// With a negative status, the dongle is read up to twice more, 2 s
								// apart. The license is marked not free only if both rereads are
								// still negative. A shutdown during either wait leaves the loop.
								if ( DpuThread.Wait( 2000 ) == WAIT_RESULT_SHUTDOWN )
									break;
								m_LicMgr.GetDongleStatus( true );
								if ( m_LicMgr.m_HardlockStatus.DongleStatus_ < 0 )
								{
									if ( DpuThread.Wait( 2000 ) == WAIT_RESULT_SHUTDOWN )
										break;
									m_LicMgr.GetDongleStatus( true );
									if ( m_LicMgr.m_HardlockStatus.DongleStatus_ < 0 )
									{
										m_fServerLicenseFree = false;
									}
									else
									{
										m_fServerLicenseFree = true;
									}
								}
								else
								{
									m_fServerLicenseFree = true;
								}
							}
						}
					}
					catch
					{
					}

					// Outcome logging runs whether or not the checks above threw, because their
					// exceptions are swallowed.
					if ( m_fServerLicenseFree )
					{
						if ( fSucessLog == false )
						{
							LogMsg( LogMessageMatrix.LogLevel.Log_LicenseCall, "dongle check", "license ok" );
							fSucessLog = true;
							WriteToConsole( "*** dongle check: license ok" );
						}
					}
					else
					{
						string str = string.Format( "license check failed, dongle status='{0}','{1}'",
							m_LicMgr.m_HardlockStatus.DongleStatus_,
							HardLock.ErrorTranslate( m_LicMgr.m_HardlockStatus.DongleStatus_ ) );
						LogMsg( LogMessageMatrix.LogLevel.Log_LicenseCall, "dongle check", str );
						fSucessLog = false;
						WriteToConsole( "*** dongle check: license failed" );
					}

					// Wait choice: 2000 ms after a result of 85, 60 s while a dongle number
					// mismatch is being counted, otherwise m_nWatchDocTimeOutServer. The loop
					// condition rechecks shutdown after each wait.
					if ( nServerBrokerRetValue == 85 )
					{
						nDueTimeSpan = 2000;
					}
					else
					{
						nDueTimeSpan = ( fFirstCheck ? 60 * 1000 // license check failed
							: m_nWatchDocTimeOutServer );
					}
					DpuThread.Wait( nDueTimeSpan, m_CheckHardLock, false );
				}
				catch
				{
				}
			}
		} // private void ExecuteCheckLicense()

		/// <summary>
		/// Reads keys from the registry with true as the first argument. This method does not lock
		/// m_LicMgr and does not catch exceptions.
		/// </summary>
		public void InitLicensingThreadCall()
		{
			string sWarning = string.Empty;
			XmlDocument[] xmlProfile = new XmlDocument[0];
			m_LicMgr.ReadKeysFromRegistry( true,
				false,
				false,
				ref xmlProfile,
				ref sWarning );
		}

		/// <summary>
		/// Runs InitLicensingThreadCall on a new thread and returns without waiting; the thread is
		/// kept in m_ThreadInitLicense.
		/// </summary>
		public void StartInitLicenseThread()
		{
			m_ThreadInitLicense = new System.Threading.Thread( new ThreadStart( InitLicensingThreadCall ) );
			m_ThreadInitLicense.Start();
		}

		/// <summary>
		/// Only sets m_CheckHardLock, the event the check loop waits on, so the next check pass can
		/// start early; it returns without waiting for that pass.
		/// </summary>
		public void CheckLicenseByBackgroundThread( bool fSynchron )
		{
			m_CheckHardLock.Set();
		}


		#endregion "License Check"
		#region "profile handling"
		[WebMethod]
		public DS_Profile GetProfileDS( bool fSecure,
			string sStation,
			string sUser,
			string sProfileName,
			int nProfileVersion )
		{
			// When fSecure is true this passes the current m_CryptoMethod, whereas the other bool
			// wrappers pass Cryptography.Method.Encryption.
			return GetProfileDSInt( this.GetType().Name + ".GetProfileDS()",
				( fSecure == true ? m_CryptoMethod : Cryptography.Method.Unsecure ),
				sStation,
				sUser,
				sProfileName,
				nProfileVersion );
		}

		[WebMethod]
		public DS_Profile GetProfileDS1( int nSecure,
			string sStation,
			string sUser,
			string sProfileName,
			int nProfileVersion,
			ref XmlDocument docMessage )  // docMessage contains messages
		{
			DS_Profile ds = GetProfileDSInt( this.GetType().Name + ".GetProfileDS1()",
				( Cryptography.Method )( nSecure ),
				sStation,
				sUser,
				sProfileName,
				nProfileVersion );

			docMessage = m_MessageContainer.GetMessageXml( true, docMessage );

			return ds;
		}

		/// <summary>
		/// Logs the raw parameters before any decryption, then checks the license and security
		/// level. Only sProfileName is decrypted; station and user are used only in that first log
		/// line. Fills the dataset by profile name and version. Any failure ends in a
		/// SoapException, so a partly filled ds is never returned.
		/// </summary>
		public DS_Profile GetProfileDSInt( string _sFunction,
			Cryptography.Method CryptoMethod,
			string sStation,
			string sUser,
			string sProfileName,
			int nProfileVersion )
		{
			LogMsg( LogMessageMatrix.LogLevel.Log_FuncBeg_check, _sFunction + " entry function", " sStation=\"", sStation, "\" sUser=\"", sUser, "\" sProfileName=\"", sProfileName, "\" nProfileVersion=", nProfileVersion, "\"" );
			DS_Profile ds = new DS_Profile();

			try
			{
				CheckLicense( _sFunction );
				CheckSecureLevel( _sFunction, CryptoMethod );

				if ( m_CryptoMethod != Cryptography.Method.Unsecure )
				{
					try
					{
						sProfileName = Cryptography.Decrypt( sProfileName, m_sW2C, m_CryptoMethod );
					}
					catch ( Exception eExecption )
					{
						throw new DpuException( _sActor, _sFunction, eExecption.Message, ErrorCode.CommunikationDecrypt );
					}
				}

				try
				{
					DM_DpuProfile dmProfile = new DM_DpuProfile();
					dmProfile.Fill_DS_Tbl_All_byProfileName( sProfileName, nProfileVersion, ref ds, true );

					LogMsg( LogMessageMatrix.LogLevel.Log_DatabaseCall, _sFunction, "successful" );
				}
				catch ( DpuException dpuException )
				{
					// Rethrown unchanged so its own error code survives. Only other exceptions are
					// wrapped as WebserviceProfileNotDefined.
					throw dpuException;
				}
				catch ( Exception exception )
				{
					throw new DpuException( exception, _sActor, _sFunction, ErrorCode.WebserviceProfileNotDefined );
				}
			} // try
			catch ( DpuException eDpuException )
			{
				LogException( _sFunction, eDpuException );
				throw new System.Web.Services.Protocols.SoapException( eDpuException.Message,
					System.Web.Services.Protocols.SoapException.ServerFaultCode,
					eDpuException.Actor,
					CreateSoapDetailNode( eDpuException.Function, eDpuException.Message, eDpuException.ErrorCode ),
					eDpuException.InnerException );
			} // catch ( DpuException eDpuException )
			catch ( Exception eError )
			{
				LogException( _sFunction, eError );
				throw new System.Web.Services.Protocols.SoapException( eError.Message,
					System.Web.Services.Protocols.SoapException.ServerFaultCode,
					_sActor,
					CreateSoapDetailNode( _sFunction, eError.Message, ErrorCode.DpuException ),
					eError.InnerException );
			} // catch ( System.Exception eError )
			LogMsg( LogMessageMatrix.LogLevel.Log_FuncBeg_check, _sFunction + " leave function" );

			return ds;
		}

		[WebMethod]
		public DS_Profile GetSubProfileDS( bool fSecure, string sStation, string sUser, string sSubProfileName,
												string sSubProfileType, int nSubProfileVersion )
		{
			// true maps to Encryption and false to Unsecure.
			return GetSubProfileDSInt( this.GetType().Name + ".GetSubProfileDS()",
				( fSecure == true ? Cryptography.Method.Encryption : Cryptography.Method.Unsecure ),
				sStation,
				sUser,
				sSubProfileName,
				sSubProfileType,
				nSubProfileVersion );
		}

		[WebMethod]
		public DS_Profile GetSubProfileDS1( int nSecure,
			string sStation,
			string sUser,
			string sSubProfileName,
			string sSubProfileType,
			int nSubProfileVersion,
			ref XmlDocument docMessage )  // docMessage contains messages
		{
			DS_Profile ds = GetSubProfileDSInt( this.GetType().Name + ".GetSubProfileDS1()",
				( Cryptography.Method )( nSecure ),
				sStation,
				sUser,
				sSubProfileName,
				sSubProfileType,
				nSubProfileVersion );

			docMessage = m_MessageContainer.GetMessageXml( true, docMessage );

			return ds;
		}

		/// <summary>
		/// Like GetProfileDSInt, but all four strings are decrypted. In the encrypted case the
		/// entry log is written after decryption, so it shows plain values.
		/// </summary>
		public DS_Profile GetSubProfileDSInt( string _sFunction,
			Cryptography.Method CryptoMethod,
			string sStation,
			string sUser,
			string sSubProfileName,
			string sSubProfileType,
			int nSubProfileVersion )
		{
			DS_Profile ds = new DS_Profile();

			try
			{
				CheckLicense( _sFunction );
				CheckSecureLevel( _sFunction, CryptoMethod );

				if ( m_CryptoMethod != Cryptography.Method.Unsecure )
				{
					try
					{
						sStation = Cryptography.Decrypt( sStation, m_sW2C, m_CryptoMethod );
						sUser = Cryptography.Decrypt( sUser, m_sW2C, m_CryptoMethod );
						sSubProfileName = Cryptography.Decrypt( sSubProfileName, m_sW2C, m_CryptoMethod );
						sSubProfileType = Cryptography.Decrypt( sSubProfileType, m_sW2C, m_CryptoMethod );
						LogMsg( LogMessageMatrix.LogLevel.Log_FuncBeg_check, _sFunction + " entry function encrypted", " sStation=\"", sStation, "\" sUser=\"", sUser, "\" sSubProfileName=\"", sSubProfileName, "\" sSubProfileType=\"", sSubProfileType, "\" nSubProfileVersion=\"", nSubProfileVersion, "\"" );
					}
					catch ( Exception eExecption )
					{
						throw new DpuException( _sActor, _sFunction, eExecption.Message, ErrorCode.CommunikationDecrypt );
					}
				}
				else
				{
					LogMsg( LogMessageMatrix.LogLevel.Log_FuncBeg_check, _sFunction + " entry function", " sStation=\"", sStation, "\" sUser=\"", sUser, "\" sSubProfileName=\"", sSubProfileName, "\" sSubProfileType=\"", sSubProfileType, "\" nSubProfileVersion=\"", nSubProfileVersion, "\"" );
				}

				try
				{
					DM_DpuProfile dmProfile = new DM_DpuProfile();
					// Fills ds by subprofile name, type and version. Non-DpuException failures are
					// wrapped as WebserviceProfileNotDefined.
					dmProfile.Fill_DS_Tbl_SubProfile_Assign_bySubProfileName( sSubProfileName, sSubProfileType, nSubProfileVersion, ref ds, true );

					LogMsg( LogMessageMatrix.LogLevel.Log_DatabaseCall, _sFunction, "successful" );
				}
				catch ( DpuException dpuException )
				{
					throw dpuException;
				}
				catch ( Exception exception )
				{
					throw new DpuException( exception, _sActor, _sFunction, ErrorCode.WebserviceProfileNotDefined );
				}

			} // try
			catch ( DpuException eDpuException )
			{
				LogException( _sFunction, eDpuException );
				throw new System.Web.Services.Protocols.SoapException( eDpuException.Message,
					System.Web.Services.Protocols.SoapException.ServerFaultCode,
					eDpuException.Actor,
					CreateSoapDetailNode( eDpuException.Function, eDpuException.Message, eDpuException.ErrorCode ),
					eDpuException.InnerException );
			} // catch ( DpuException eDpuException )
			catch ( Exception eError )
			{
				LogException( _sFunction, eError );
				throw new System.Web.Services.Protocols.SoapException( eError.Message,
					System.Web.Services.Protocols.SoapException.ServerFaultCode,
					_sActor,
					CreateSoapDetailNode( _sFunction, eError.Message, ErrorCode.DpuException ),
					eError.InnerException );
			} // catch ( System.Exception eError )
			LogMsg( LogMessageMatrix.LogLevel.Log_FuncBeg_check, _sFunction + " leave function" );

			return ds;
		}

		/// <summary>
		/// Writes the dataset back with no license, security or decryption step. The five-argument
		/// overload below does those checks and then calls this one.
		/// </summary>
		public void UpdateDataInt( string _sFunction,
			string sStation,
			string sUser,
			DS_Profile ds )
		{
			try
			{
				DM_DpuProfile dmProfile = new DM_DpuProfile();
				dmProfile.UpdateDataSet( ds );
			}
			catch ( DpuException dpuException )
			{
				throw dpuException;
			}
			catch ( Exception exception )
			{
				throw new DpuException( exception, _sActor, _sFunction, ErrorCode.WebserviceProfileNotDefined );
			}
		}

		[WebMethod]
		public void UpdateData( bool fSecure,
			string sStation,
			string sUser,
			DS_Profile ds )
		{
			// With five arguments this resolves to the overload that takes a Cryptography.Method.
			UpdateDataInt( this.GetType().Name + ".UpdateData()",
				( fSecure == true ? Cryptography.Method.Encryption : Cryptography.Method.Unsecure ),
				sStation,
				sUser,
				ds );
		}

		[WebMethod]
		public void UpdateData1( int nSecure,
			string sStation,
			string sUser,
			DS_Profile ds,
			ref XmlDocument docMessage )  // docMessage contains messages
		{
			UpdateDataInt( this.GetType().Name + ".UpdateData1()",
				( Cryptography.Method )( nSecure ),
				sStation,
				sUser,
				ds );

			docMessage = m_MessageContainer.GetMessageXml( true, docMessage );
		}

		/// <summary>
		/// Checks the license and security level, then hands ds to the four-argument overload as
		/// received. Station and user are logged only in unsecure mode and are not decrypted.
		/// </summary>
		public void UpdateDataInt( string _sFunction,
			Cryptography.Method CryptoMethod,
			string sStation,
			string sUser,
			DS_Profile ds )
		{
			try
			{
				CheckLicense( _sFunction );
				CheckSecureLevel( _sFunction, CryptoMethod );

				if ( m_CryptoMethod != Cryptography.Method.Unsecure )
				{
					LogMsg( LogMessageMatrix.LogLevel.Log_FuncBeg_check, _sFunction + " entry function (encrypted parameters)" );
				}
				else
				{
					LogMsg( LogMessageMatrix.LogLevel.Log_FuncBeg_check, _sFunction + " entry function", " sStation=\"", sStation, "\" sUser=\"", sUser, "\"" );
				}

				// Any DpuException thrown by the inner overload is turned into a SoapException by
				// the catch blocks below.
				UpdateDataInt( _sFunction, sStation, sUser, ds );

				LogMsg( LogMessageMatrix.LogLevel.Log_DatabaseCall, _sFunction, "successful" );
			} // try
			catch ( DpuException eDpuException )
			{
				LogException( _sFunction, eDpuException );
				throw new System.Web.Services.Protocols.SoapException( eDpuException.Message,
					System.Web.Services.Protocols.SoapException.ServerFaultCode,
					eDpuException.Actor,
					CreateSoapDetailNode( eDpuException.Function, eDpuException.Message, eDpuException.ErrorCode ),
					eDpuException.InnerException );
			} // catch ( DpuException eDpuException )
			catch ( Exception eError )
			{
				LogException( _sFunction, eError );
				throw new System.Web.Services.Protocols.SoapException( eError.Message,
					System.Web.Services.Protocols.SoapException.ServerFaultCode,
					_sActor,
					CreateSoapDetailNode( _sFunction, eError.Message, ErrorCode.DpuException ),
					eError.InnerException );
			} // catch ( System.Exception eError )
			LogMsg( LogMessageMatrix.LogLevel.Log_FuncBeg_check, _sFunction + " leave function" );
		}

		#endregion "profile handling"
	} // public partial class DpuService
} // namespace DpuWebServiceLayer
