/*
 * Exposes SOAP operations that read and change which profiles belong to which station groups,
 * along with the sync value stored on each profile–group row and the profiles of one station. Web
 * methods taking a bool fSecure map it to REGISTRY or NONE, those taking an int nSecure cast it to
 * the crypto method enum, and both forward to Int worker methods. The workers defined here that
 * take a crypto method call CheckLicense and CheckSecureLevel first, then decrypt string
 * parameters and encrypt returned strings with the shared key m_sW2C and the field m_CryptoMethod.
 * Database work goes through a DM_ProfileGroup that fills and saves the PROFILE_GROUP table of a
 * DS_Station, and failures become a DpuException and finally a SoapException for the client. The
 * nSecure variants also hand back the XML of the shared m_MessageContainer.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Xml;

namespace DpuWebServiceLayer
{
	public partial class DpuService : System.Web.Services.WebService
	{
		#region Profile groups

		/// <summary>
		/// Returns the profiles assigned to sGroup. It decrypts the group name when encryption is
		/// active, passes it to the three-argument GetGroupProfilesInt overload, which must fill
		/// Profiles, and encrypts that array before returning it. The encrypt and decrypt branches
		/// test the field m_CryptoMethod; the CryptoMethod argument is only handed to
		/// CheckSecureLevel.
		/// </summary>
		public void GetGroupProfilesInt( string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod, string sGroup, out string[] Profiles )
		{
			// Both catch blocks below end by throwing a SoapException. A DpuException keeps its
			// own actor, function and error code in the detail node, while any other exception is
			// reported under _sActor with MSG_INTERNAL.
			try
			{
				CheckLicense( _sFunction );
				CheckSecureLevel( _sFunction, CryptoMethod );

				if ( m_CryptoMethod != RentaRo.Crypto.Cryptography.Method.NONE )
				{
					// In encrypted mode the entry log leaves out sGroup; only the plain branch
					// below writes the group name to the log.
					LogMsg( RentaRo.Messaging.DpuMessage.Level.DEBUG, _sFunction + " entry function (parameters encrypted)" );

					// A decryption failure is rethrown as a DpuException with MSG_DECRYPT_FAILED,
					// so the outer catch builds a SOAP fault carrying that code rather than
					// MSG_INTERNAL.
					try { sGroup = RentaRo.Crypto.Cryptography.Decrypt( sGroup, m_sW2C, m_CryptoMethod ); }
					catch ( System.Exception exc ) { throw new RentaRo.Exceptions.DpuException( _sActor, _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_DECRYPT_FAILED ); }
				}
				else
					LogMsg( RentaRo.Messaging.DpuMessage.Level.DEBUG, _sFunction + " entry function", " sGroup=\"", sGroup, "\"" );

				GetGroupProfilesInt( _sFunction, sGroup, out Profiles );

				#region Encrypting return parameters
				if ( m_CryptoMethod != RentaRo.Crypto.Cryptography.Method.NONE )
				{
					// A failure to encrypt the result is reported with the same MSG_DECRYPT_FAILED
					// code as a decryption failure.
					try { Profiles = RentaRo.Crypto.Cryptography.Encrypt( Profiles, m_sW2C, m_CryptoMethod ); }
					catch ( System.Exception exc ) { throw new RentaRo.Exceptions.DpuException( _sActor, _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_DECRYPT_FAILED ); }
				}
				#endregion // Encrypting return parameters
				
				LogMsg( RentaRo.Messaging.DpuMessage.Level.COPYRIGHT, _sFunction, "successful" );
			}
			catch ( RentaRo.Exceptions.DpuException dpue )
			{
				// log in file
				LogException( _sFunction, dpue );
				// throw Soap exception to client
				throw new SoapException( dpue.Message, SoapException.ServerFaultCode, dpue.Actor, CreateSoapDetailNode( dpue.Function, dpue.Message, dpue.ErrorCode ), dpue.InnerException );
			}
			catch ( System.Exception exc )
			{
				// log in file
				LogException( _sFunction, exc );
				// throw Soap exception to client
				throw new SoapException( exc.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode( _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_INTERNAL ), exc.InnerException );
			}

			// Reached only when the try block completes, because both catch blocks rethrow; a
			// failed call logs its exception but no leave message.
			LogMsg( RentaRo.Messaging.DpuMessage.Level.DEBUG, _sFunction + " leave function" );
		}

		/// <summary>
		/// Bool entry point: true selects REGISTRY encryption and false selects NONE. The
		/// type-qualified name built here is the function label used in log lines and fault details
		/// for the whole call.
		/// </summary>
		[WebMethod]
		public void SetGroupsProfiles( bool fSecure, string[] Groups, string[] Profiles, bool fRemoveAllFirst )
		{
			SetGroupsProfilesInt( this.GetType().Name + ".SetGroupsProfiles()", fSecure ? RentaRo.Crypto.Cryptography.Method.REGISTRY : RentaRo.Crypto.Cryptography.Method.NONE,
								  Groups, Profiles, fRemoveAllFirst );
		}

		/// <summary>
		/// nSecure is cast directly to the crypto method enum, so the client's integer is read by
		/// the enum's numeric values. docMessage is replaced only when the worker returns normally,
		/// because a failing worker throws a SoapException that leaves this method at once.
		/// </summary>
		[WebMethod]
		public void SetGroupsProfiles1( int nSecure, string sStation, string sUser, string[] Groups, string[] Profiles, bool fRemoveAllFirst, ref XmlDocument docMessage )
		{
			#region Decode code
			// A failure while decrypting station or user is swallowed. Each variable keeps
			// whatever it held when the exception occurred, and the call goes on.
			try
			{
				sStation = RentaRo.Crypto.Cryptography.Decrypt( sStation, m_sW2C, m_CryptoMethod );
				sUser = RentaRo.Crypto.Cryptography.Decrypt( sUser, m_sW2C, m_CryptoMethod );
			}
			catch { }
			#endregion Decode code

			SetGroupsProfilesInt( this.GetType().Name + ".SetGroupsProfiles1()", (RentaRo.Crypto.Cryptography.Method)nSecure,
									Groups, Profiles, fRemoveAllFirst );

			// The message container's XML is requested with true and the caller's document, and
			// the result replaces the ref parameter sent back to the client.
			docMessage = m_MessageContainer.GetMessageXml( true, docMessage );
		}

		/// <summary>
		/// Applies one profile list to every group in Groups by calling SetGroupProfilesInt once
		/// per group with the arguments in the form received. Each of those calls repeats the
		/// license and secure-level checks and does its own decryption. The groups run in order and
		/// each saves its own changes, so a failure stops the loop with the earlier groups already
		/// written.
		/// </summary>
		public void SetGroupsProfilesInt( string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod, string[] Groups, string[] Profiles, bool fRemoveAllFirst )
		{
			try
			{
				CheckLicense( _sFunction );
				CheckSecureLevel( _sFunction, CryptoMethod );

				if ( m_CryptoMethod != RentaRo.Crypto.Cryptography.Method.NONE )
				{
					LogMsg( RentaRo.Messaging.DpuMessage.Level.DEBUG, _sFunction + " entry function (parameters encrypted)" );
				}
				else
					LogMsg( RentaRo.Messaging.DpuMessage.Level.DEBUG, _sFunction + " entry function" );

				// A failing group call throws a SoapException, which is not a DpuException, so it
				// reaches the general catch below and is logged again and rethrown with
				// MSG_INTERNAL. A null Groups array fails here in the same way.
				foreach ( string sGroup in Groups )
					SetGroupProfilesInt( _sFunction, CryptoMethod, sGroup, Profiles, fRemoveAllFirst );
				
				LogMsg( RentaRo.Messaging.DpuMessage.Level.COPYRIGHT, _sFunction, "successful" );
			}
			catch ( RentaRo.Exceptions.DpuException dpue )
			{
				// log in file
				LogException( _sFunction, dpue );
				// throw Soap exception to client
				throw new SoapException( dpue.Message, SoapException.ServerFaultCode, dpue.Actor, CreateSoapDetailNode( dpue.Function, dpue.Message, dpue.ErrorCode ), dpue.InnerException );
			}
			catch ( System.Exception exc )
			{
				// log in file
				LogException( _sFunction, exc );
				// throw Soap exception to client
				throw new SoapException( exc.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode( _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_INTERNAL ), exc.InnerException );
			}

			LogMsg( RentaRo.Messaging.DpuMessage.Level.DEBUG, _sFunction + " leave function" );
		}

		[WebMethod]
		public void SetGroupProfiles( bool fSecure, string sGroup, string[] Profiles, bool fRemoveAllFirst )
		{
			// Bool entry point for a single group, with the same REGISTRY or NONE mapping as
			// SetGroupsProfiles.
			SetGroupProfilesInt( this.GetType().Name + ".SetGroupProfiles()", fSecure ? RentaRo.Crypto.Cryptography.Method.REGISTRY : RentaRo.Crypto.Cryptography.Method.NONE,
								sGroup, Profiles, fRemoveAllFirst );
		}

		[WebMethod]
		public void SetGroupProfiles1( int nSecure, string sStation, string sUser, string sGroup, string[] Profiles, bool fRemoveAllFirst, ref XmlDocument docMessage )
		{
			#region Decode code
			try
			{
				sStation = RentaRo.Crypto.Cryptography.Decrypt( sStation, m_sW2C, m_CryptoMethod );
				sUser = RentaRo.Crypto.Cryptography.Decrypt( sUser, m_sW2C, m_CryptoMethod );
			}
			catch { }
			#endregion Decode code

			// Same flow as SetGroupsProfiles1, but for one group.
			SetGroupProfilesInt( this.GetType().Name + ".SetGroupProfiles1()", (RentaRo.Crypto.Cryptography.Method)nSecure,
									sGroup, Profiles, fRemoveAllFirst );

			docMessage = m_MessageContainer.GetMessageXml( true, docMessage );
		}

		/// <summary>
		/// Makes the stored profile set of sGroup follow Profiles and passes the stations reached
		/// by removed or added profiles to SetAliveReturnStateIntern. It compares the stored and
		/// requested lists as UniqueStringArray values. When they differ, it gathers the stations
		/// of removed profiles, writes new rows (optionally after deleting all of the group's
		/// rows), gathers the stations of added profiles and hands the merged station list on in
		/// one call. When Equals reports them equal, nothing is written and no station is passed
		/// on.
		/// </summary>
		public void SetGroupProfilesInt( string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod, string sGroup, string[] Profiles, bool fRemoveAllFirst )
		{
			try
			{
				CheckLicense( _sFunction );
				CheckSecureLevel( _sFunction, CryptoMethod );

				if ( m_CryptoMethod != RentaRo.Crypto.Cryptography.Method.NONE )
				{
					LogMsg( RentaRo.Messaging.DpuMessage.Level.DEBUG, _sFunction + " entry function (parameters encrypted)" );

					try
					{
						sGroup = RentaRo.Crypto.Cryptography.Decrypt( sGroup, m_sW2C, m_CryptoMethod );
						// From here on every name is plain: stored rows are compared with the
						// decrypted values and written from them.
						Profiles = RentaRo.Crypto.Cryptography.Decrypt( Profiles, m_sW2C, m_CryptoMethod );
					}
					catch ( System.Exception exc ) { throw new RentaRo.Exceptions.DpuException( _sActor, _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_DECRYPT_FAILED ); }
				}
				else
					LogMsg( RentaRo.Messaging.DpuMessage.Level.DEBUG, _sFunction + " entry function", " sGroup=\"", sGroup, "\"" );

				#region Assigning profiles to group (adding and deleting)
				try
				{
					DBLayer.DataManager.DM_ProfileGroup DM_Profiles = new DBLayer.DataManager.DM_ProfileGroup();
					DBLayer.DataManager.DS_Station DS_Profiles = new DBLayer.DataManager.DS_Station();
					// Loads this group's PROFILE_GROUP rows, with "*" and sGroup as the two filter
					// arguments; these rows are both the old set and the table that is edited and
					// saved below.
					DM_Profiles.Fill_DS( "*", sGroup, ref DS_Profiles, true );

					RentaRo.HelpClasses.UniqueStringArray saOldProfiles = new RentaRo.HelpClasses.UniqueStringArray();
					foreach ( DBLayer.DataManager.DS_Station.PROFILE_GROUPRow PG_Row in DS_Profiles.PROFILE_GROUP.Rows )
						saOldProfiles.Add( PG_Row.PROFILE.ToString() );

					RentaRo.HelpClasses.UniqueStringArray saNewProfiles = new RentaRo.HelpClasses.UniqueStringArray( Profiles );
	
					if ( !RentaRo.HelpClasses.UniqueStringArray.Equals( saOldProfiles, saNewProfiles ) )
					{
						// The removed side feeds only the station lookup below. Rows are deleted
						// only through fRemoveAllFirst.
						RentaRo.HelpClasses.UniqueStringArray saInfected_DSB_Profiles_Del = saOldProfiles - saNewProfiles;
						RentaRo.HelpClasses.UniqueStringArray saInfected_DSB_Profiles_New = saNewProfiles - saOldProfiles;

						#region Get operable stations
						RentaRo.HelpClasses.UniqueStringArray saInvolvedStations = new RentaRo.HelpClasses.UniqueStringArray();
						// Stations for removed profiles are gathered before any row is changed,
						// while those rows are still stored. Each profile name is first put back
						// into the client's encrypted form because GetInvolvedStationsInt is
						// called with CryptoMethod, and the station names it returns are decrypted
						// before merging.
						foreach ( string sProfile in saInfected_DSB_Profiles_Del )
						{
							string _sProfile = sProfile;
							if ( m_CryptoMethod != RentaRo.Crypto.Cryptography.Method.NONE )
							{
								try { _sProfile = RentaRo.Crypto.Cryptography.Encrypt( sProfile, m_sW2C, m_CryptoMethod ); }
								catch ( System.Exception exc ) { throw new RentaRo.Exceptions.DpuException( _sActor, _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_DECRYPT_FAILED ); }
							}
							string[] stations = GetInvolvedStationsInt( _sFunction, CryptoMethod, _sProfile );
							if ( m_CryptoMethod != RentaRo.Crypto.Cryptography.Method.NONE )
							{
								// += merges the returned stations into saInvolvedStations, which
								// collects stations from removed and added profiles for the single
								// call at the end.
								try { saInvolvedStations += RentaRo.Crypto.Cryptography.Decrypt( stations, m_sW2C, m_CryptoMethod ); }
								catch ( System.Exception exc ) { throw new RentaRo.Exceptions.DpuException( _sActor, _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_DECRYPT_FAILED ); }
							}
							else
								saInvolvedStations += stations;
						}
						#endregion // Get operable stations

						// With fRemoveAllFirst, every row loaded for the group is deleted and
						// saved, and the table is then refilled (null as first filter) so the add
						// loop checks against what the store now holds. Without it, no row is
						// deleted: profiles missing from Profiles keep their rows and only new
						// ones are added.
						if ( fRemoveAllFirst )
						{
							foreach ( DBLayer.DataManager.DS_Station.PROFILE_GROUPRow PR_Row in DS_Profiles.PROFILE_GROUP.Rows )
								PR_Row.Delete();

							DM_Profiles.UpdateDataSet( DS_Profiles );
							DM_Profiles.Fill_DS( null, sGroup, ref DS_Profiles, true );
						}

						// Walks the decrypted Profiles array, not the set, and checks each name
						// against the rows now in the table by linear scan. A row added in an
						// earlier pass is already in Rows, so for Profiles [A, C, C] with only A
						// stored, A is skipped, C is added once and the second C is found.
						foreach ( string sProfile in Profiles )
						{
							bool fExist = false;
							foreach ( DBLayer.DataManager.DS_Station.PROFILE_GROUPRow Row in DS_Profiles.PROFILE_GROUP.Rows )
							{
								if ( sProfile == Row.PROFILE.ToString() )
								{
									fExist = true;
									break;
								}
							}

							if ( !fExist )
							{
								DBLayer.DataManager.DS_Station.PROFILE_GROUPRow Row = DS_Profiles.PROFILE_GROUP.NewPROFILE_GROUPRow();
								// New assignments start with SYNCINFO 0 and carry the plain
								// profile and group names.
								Row.SYNCINFO = 0;
								Row.PROFILE = sProfile;
								Row.STATIONGROUP = sGroup;
								DS_Profiles.PROFILE_GROUP.AddPROFILE_GROUPRow( Row );
							}
						}

						// One save writes every row added above; when fRemoveAllFirst was set, the
						// deletions were already saved before the refill.
						DM_Profiles.UpdateDataSet( DS_Profiles );

						#region Set SYNCINFO stations with changed profile/group assignments
						// Added profiles are looked up only after the save, so their rows for this
						// group are already stored when their stations are gathered.
						foreach ( string sProfile in saInfected_DSB_Profiles_New )
						{
							string _sProfile = sProfile;
							if ( m_CryptoMethod != RentaRo.Crypto.Cryptography.Method.NONE )
							{
								try { _sProfile = RentaRo.Crypto.Cryptography.Encrypt( sProfile, m_sW2C, m_CryptoMethod ); }
								catch ( System.Exception exc ) { throw new RentaRo.Exceptions.DpuException( _sActor, _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_DECRYPT_FAILED ); }
							}
							string[] stations = GetInvolvedStationsInt( _sFunction, CryptoMethod, _sProfile );
							if ( m_CryptoMethod != RentaRo.Crypto.Cryptography.Method.NONE )
							{
								try { saInvolvedStations += RentaRo.Crypto.Cryptography.Decrypt( stations, m_sW2C, m_CryptoMethod ); }
								catch ( System.Exception exc ) { throw new RentaRo.Exceptions.DpuException( _sActor, _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_DECRYPT_FAILED ); }
							}
							else
								saInvolvedStations += stations;
						}

						// Passes the merged plain station names in one call. It is reached only
						// when the old and new lists were found to differ.
						SetAliveReturnStateIntern( _sFunction, "", "", saInvolvedStations.ToStringArray(), 0, true );
						#endregion // Set SYNCINFO stations with changed profile/group assignments
					}
				}
				catch ( RentaRo.Exceptions.DpuException dpue ) { throw dpue; }
				catch ( System.Exception exc ) { throw new RentaRo.Exceptions.DpuException( "DBLayer", _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_GET_VALUE ); }
				#endregion // Assigning profiles to group (adding and deleting)
				
				LogMsg( RentaRo.Messaging.DpuMessage.Level.COPYRIGHT, _sFunction, "successful" );
			}
			catch ( RentaRo.Exceptions.DpuException dpue )
			{
				// log in file
				LogException( _sFunction, dpue );
				// throw Soap exception to client
				throw new SoapException( dpue.Message, SoapException.ServerFaultCode, dpue.Actor, CreateSoapDetailNode( dpue.Function, dpue.Message, dpue.ErrorCode ), dpue.InnerException );
			}
			catch ( System.Exception exc )
			{
				// log in file
				LogException( _sFunction, exc );
				// throw Soap exception to client
				throw new SoapException( exc.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode( _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_INTERNAL ), exc.InnerException );
			}

			LogMsg( RentaRo.Messaging.DpuMessage.Level.DEBUG, _sFunction + " leave function" );
		}

		/// <summary>
		/// Deletes every loaded PROFILE_GROUP row whose profile appears in Profiles, whatever its
		/// group, and saves once. It expects plain names and does no license or secure-level check
		/// itself; the public three-argument overload does those and then calls it. Errors other
		/// than DpuException become a DpuException with actor DBLayer and MSG_GET_VALUE, which the
		/// caller's catch turns into a SOAP fault.
		/// </summary>
		private void RemoveGroupProfilesInt( string _sFunction, string[] Profiles )
		{
			try
			{
				DBLayer.DataManager.DM_ProfileGroup DM_Profiles = new DBLayer.DataManager.DM_ProfileGroup();
				DBLayer.DataManager.DS_Station DS_Profiles = new DBLayer.DataManager.DS_Station();
				// Both filter arguments are "*", so rows of all groups are loaded and checked.
				DM_Profiles.Fill_DS( "*", "*", ref DS_Profiles, true );

				RentaRo.HelpClasses.UniqueStringArray saProfiles = new RentaRo.HelpClasses.UniqueStringArray( Profiles );

				foreach ( DBLayer.DataManager.DS_Station.PROFILE_GROUPRow PR_Row in DS_Profiles.PROFILE_GROUP.Rows )
				{
					if ( saProfiles.Contains( PR_Row.PROFILE.ToString() ) )
						PR_Row.Delete();
				}

				// The save runs even when no row matched.
				DM_Profiles.UpdateDataSet( DS_Profiles );

				LogMsg( RentaRo.Messaging.DpuMessage.Level.COPYRIGHT, _sFunction, "successful" );
			}
			catch ( RentaRo.Exceptions.DpuException dpue ) { throw dpue; }
			catch ( System.Exception exc ) { throw new RentaRo.Exceptions.DpuException( "DBLayer", _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_GET_VALUE ); }
		}

		[WebMethod]
		public void RemoveGroupProfiles( bool fSecure, string[] Profiles )
		{
			// The crypto method argument makes overload resolution choose the public
			// three-argument RemoveGroupProfilesInt, which performs the checks before the private
			// deletion.
			RemoveGroupProfilesInt( this.GetType().Name + ".RemoveGroupProfiles()", fSecure ? RentaRo.Crypto.Cryptography.Method.REGISTRY : RentaRo.Crypto.Cryptography.Method.NONE,
									Profiles );
		}

		[WebMethod]
		public void RemoveGroupProfiles1( int nSecure, string sStation, string sUser, string[] Profiles, ref XmlDocument docMessage )
		{
			#region Decode code
			try
			{
				sStation = RentaRo.Crypto.Cryptography.Decrypt( sStation, m_sW2C, m_CryptoMethod );
				sUser = RentaRo.Crypto.Cryptography.Decrypt( sUser, m_sW2C, m_CryptoMethod );
			}
			catch { }
			#endregion Decode code

			// Same flow as the other nSecure variants: cast, swallowed station and user
			// decryption, then the removal.
			RemoveGroupProfilesInt( this.GetType().Name + ".RemoveGroupProfiles1()", (RentaRo.Crypto.Cryptography.Method)nSecure,
									Profiles );

			docMessage = m_MessageContainer.GetMessageXml( true, docMessage );
		}

		/// <summary>
		/// Runs the checks, decrypts the profile names when m_CryptoMethod is active, and removes
		/// them from all groups through the private two-argument overload. Both this method and the
		/// private one log a success message, so a successful call logs it twice.
		/// </summary>
		public void RemoveGroupProfilesInt( string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod, string[] Profiles )
		{
			try
			{
				CheckLicense( _sFunction );
				CheckSecureLevel( _sFunction, CryptoMethod );

				if ( m_CryptoMethod != RentaRo.Crypto.Cryptography.Method.NONE )
				{
					LogMsg( RentaRo.Messaging.DpuMessage.Level.DEBUG, _sFunction + " entry function (parameters encrypted)" );

					try { Profiles = RentaRo.Crypto.Cryptography.Decrypt( Profiles, m_sW2C, m_CryptoMethod ); }
					catch ( System.Exception exc ) { throw new RentaRo.Exceptions.DpuException( _sActor, _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_DECRYPT_FAILED ); }
				}
				else
					LogMsg( RentaRo.Messaging.DpuMessage.Level.DEBUG, _sFunction + " entry function", "\"" );

				RemoveGroupProfilesInt( _sFunction, Profiles );

				LogMsg( RentaRo.Messaging.DpuMessage.Level.COPYRIGHT, _sFunction, "successful" );
			}
			catch ( RentaRo.Exceptions.DpuException dpue )
			{
				// log in file
				LogException( _sFunction, dpue );
				// throw Soap exception to client
				throw new SoapException( dpue.Message, SoapException.ServerFaultCode, dpue.Actor, CreateSoapDetailNode( dpue.Function, dpue.Message, dpue.ErrorCode ), dpue.InnerException );
			}
			catch ( System.Exception exc )
			{
				// log in file
				LogException( _sFunction, exc );
				// throw Soap exception to client
				throw new SoapException( exc.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode( _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_INTERNAL ), exc.InnerException );
			}

			LogMsg( RentaRo.Messaging.DpuMessage.Level.DEBUG, _sFunction + " leave function" );
		}

		#endregion // Profile groups

		#region Profile - station profiles and groups
		
		[WebMethod]
		public void GetProfileGroup( bool fSecure, out string[] StrProfile, out string[] StrGroups, out uint[] UIAdjustInfo )
		{
			// Bool entry point that returns the whole profile–group table.
			GetProfileGroupInt( this.GetType().Name + ".GetProfileGroup()", fSecure ? RentaRo.Crypto.Cryptography.Method.REGISTRY : RentaRo.Crypto.Cryptography.Method.NONE,
						out StrProfile, out StrGroups, out UIAdjustInfo );
		}

		[WebMethod]
		public void GetProfileGroup1( int nSecure, string sStation, string sUser, out string[] Profiles, out string[] Groups, out uint[] UIAdjustInfo, ref XmlDocument docMessage )
		{
			#region Decode code
			try
			{
				sStation = RentaRo.Crypto.Cryptography.Decrypt( sStation, m_sW2C, m_CryptoMethod );
				sUser = RentaRo.Crypto.Cryptography.Decrypt( sUser, m_sW2C, m_CryptoMethod );
			}
			catch { }
			#endregion Decode code

			// Same cast and swallowed decryption as the other nSecure variants; docMessage is
			// filled only after the table was read without error.
			GetProfileGroupInt( this.GetType().Name + ".GetProfileGroup1()", (RentaRo.Crypto.Cryptography.Method)nSecure,
								out Profiles, out Groups, out UIAdjustInfo );

			docMessage = m_MessageContainer.GetMessageXml( true, docMessage );
		}

		/// <summary>
		/// Returns the whole PROFILE_GROUP table as three parallel arrays, where entry i of
		/// Profiles, Groups and UIAdjustInfo comes from the same row. Profiles and Groups are
		/// encrypted when m_CryptoMethod is active, and UIAdjustInfo is always returned plain.
		/// SetProfileGroupInt reads the current table through this method, so the output form is
		/// part of that method's contract.
		/// </summary>
		public void GetProfileGroupInt( string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod,
										out string[] Profiles, out string[] Groups, out uint[] UIAdjustInfo )
		{
			try
			{
				CheckLicense( _sFunction );
				CheckSecureLevel( _sFunction, CryptoMethod );

				if ( m_CryptoMethod != RentaRo.Crypto.Cryptography.Method.NONE )
					LogMsg( RentaRo.Messaging.DpuMessage.Level.DEBUG, _sFunction + " entry function (parameters encrypted)" );
				else
					LogMsg( RentaRo.Messaging.DpuMessage.Level.DEBUG, _sFunction + " entry function" );

				#region Get profiles and groups
				try
				{
					DBLayer.DataManager.DM_ProfileGroup DM_Profiles = new DBLayer.DataManager.DM_ProfileGroup();
					DBLayer.DataManager.DS_Station DS_Profiles = new DBLayer.DataManager.DS_Station();
					DM_Profiles.Fill_DS( "*", "*", ref DS_Profiles, true );

					// All three arrays are sized from the same row count, so they have equal
					// length, and an empty table yields three empty arrays.
					Profiles = new string[DS_Profiles.PROFILE_GROUP.Rows.Count];
					Groups = new string[DS_Profiles.PROFILE_GROUP.Rows.Count];
					UIAdjustInfo = new uint[DS_Profiles.PROFILE_GROUP.Rows.Count];

					int count = 0;
					foreach ( DBLayer.DataManager.DS_Station.PROFILE_GROUPRow Row in DS_Profiles.PROFILE_GROUP.Rows )
					{
						Profiles[count] = Row.PROFILE.ToString();
						Groups[count] = Row.STATIONGROUP.ToString();
						// Convert.ToUInt32 throws OverflowException for a negative SYNCINFO, for
						// example -1. That exception reaches the catch below and is reported as a
						// DBLayer error with MSG_GET_VALUE.
						UIAdjustInfo[count] = Convert.ToUInt32( Row.SYNCINFO );
						count++;
					}

					#region Encrypting return parameters
					// Only the two name arrays are encrypted; the adjust values travel
					// unencrypted.
					if ( m_CryptoMethod != RentaRo.Crypto.Cryptography.Method.NONE )
					{
						try
						{
							Profiles = RentaRo.Crypto.Cryptography.Encrypt( Profiles, m_sW2C, m_CryptoMethod );
							Groups = RentaRo.Crypto.Cryptography.Encrypt( Groups, m_sW2C, m_CryptoMethod );
						}
						catch ( System.Exception exc ) { throw new RentaRo.Exceptions.DpuException( _sActor, _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_DECRYPT_FAILED ); }
					}
					#endregion // Encrypting return parameters
				}
				catch ( RentaRo.Exceptions.DpuException dpue ) { throw dpue; }
				catch ( System.Exception exc ) { throw new RentaRo.Exceptions.DpuException( "DBLayer", _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_GET_VALUE ); }
				#endregion // Get profiles and groups

				LogMsg( RentaRo.Messaging.DpuMessage.Level.COPYRIGHT, _sFunction, "successful" );
			}
			catch ( RentaRo.Exceptions.DpuException dpue )
			{
				// log in file
				LogException( _sFunction, dpue );
				// throw Soap exception to client
				throw new SoapException( dpue.Message, SoapException.ServerFaultCode, dpue.Actor, CreateSoapDetailNode( dpue.Function, dpue.Message, dpue.ErrorCode ), dpue.InnerException );
			}
			catch ( System.Exception exc )
			{
				// log in file
				LogException( _sFunction, exc );
				// throw Soap exception to client
				throw new SoapException( exc.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode( _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_INTERNAL ), exc.InnerException );
			}

			LogMsg( RentaRo.Messaging.DpuMessage.Level.DEBUG, _sFunction + " leave function" );
		}

		[WebMethod]
		public void SetProfileGroup( bool fSecure, string[] StrProfile, string[] StrGroups, uint[] UIAdjustInfo )
		{
			// Bool entry point for writing profile–group rows with their adjust values.
			SetProfileGroupInt( this.GetType().Name + ".SetProfileGroup()", fSecure ? RentaRo.Crypto.Cryptography.Method.REGISTRY : RentaRo.Crypto.Cryptography.Method.NONE,
								StrProfile, StrGroups, UIAdjustInfo );
		}

		[WebMethod]
		public void SetProfileGroup1( int nSecure, string sStation, string sUser, string[] Profiles, string[] Groups, uint[] UIAdjustInfo, ref XmlDocument docMessage )
		{
			#region Decode code
			try
			{
				sStation = RentaRo.Crypto.Cryptography.Decrypt( sStation, m_sW2C, m_CryptoMethod );
				sUser = RentaRo.Crypto.Cryptography.Decrypt( sUser, m_sW2C, m_CryptoMethod );
			}
			catch { }
			#endregion Decode code

			// Same cast and swallowed decryption as the other nSecure variants.
			SetProfileGroupInt( this.GetType().Name + ".SetProfileGroup1()", (RentaRo.Crypto.Cryptography.Method)nSecure,
									Profiles, Groups, UIAdjustInfo );

			docMessage = m_MessageContainer.GetMessageXml( true, docMessage );
		}

		/// <summary>
		/// Writes (profile, group, SYNCINFO) triples given as three parallel arrays. A pair already
		/// stored gets its SYNCINFO overwritten, and an unknown pair gets a new row; stored pairs
		/// absent from the input are left as they are. StrGroups and UIAdjustInfo must be at least
		/// as long as StrProfile, otherwise indexing throws and the call fails before anything is
		/// saved.
		/// </summary>
		public void SetProfileGroupInt( string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod,
										string[] StrProfile, string[] StrGroups, uint[] UIAdjustInfo )
		{
			try
			{
				CheckLicense( _sFunction );
				CheckSecureLevel( _sFunction, CryptoMethod );

				if ( m_CryptoMethod != RentaRo.Crypto.Cryptography.Method.NONE )
				{
					LogMsg( RentaRo.Messaging.DpuMessage.Level.DEBUG, _sFunction + " entry function (parameters encrypted)" );
					
					#region Decrypting parameters
					try
					{
						StrProfile = RentaRo.Crypto.Cryptography.Decrypt( StrProfile, m_sW2C, m_CryptoMethod );
						StrGroups = RentaRo.Crypto.Cryptography.Decrypt( StrGroups, m_sW2C, m_CryptoMethod );
					}
					catch ( System.Exception exc ) { throw new RentaRo.Exceptions.DpuException( _sActor, _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_DECRYPT_FAILED ); }
					#endregion // Decrypting parameters
				}
				else
					LogMsg( RentaRo.Messaging.DpuMessage.Level.DEBUG, _sFunction + " entry function" );

				#region Assigning profiles to group (adding and deleting)
				try
				{
					DBLayer.DataManager.DM_ProfileGroup DM_Profiles = new DBLayer.DataManager.DM_ProfileGroup();
					DBLayer.DataManager.DS_Station DS_Profiles = new DBLayer.DataManager.DS_Station();
					// This fill supplies the table that is edited and saved; the arrays read next
					// are used only to find matches.
					DM_Profiles.Fill_DS( "*", "*", ref DS_Profiles, true );

					string[] sOldProfile, sOldGroups;
					uint[] UIOldAdjustInfo;
					// Reads the current table again through GetProfileGroupInt, which repeats the
					// license and secure-level checks and returns encrypted names when
					// m_CryptoMethod is active. They are decrypted back so they compare with the
					// decrypted input. A failure inside it arrives here as a SoapException and is
					// rewrapped by the general catch below.
					GetProfileGroupInt( _sFunction, CryptoMethod, out sOldProfile, out sOldGroups, out UIOldAdjustInfo );
					if ( m_CryptoMethod != RentaRo.Crypto.Cryptography.Method.NONE )
					{
						sOldProfile = RentaRo.Crypto.Cryptography.Decrypt( sOldProfile, m_sW2C, m_CryptoMethod );
						sOldGroups = RentaRo.Crypto.Cryptography.Decrypt( sOldGroups, m_sW2C, m_CryptoMethod );
					}

					// For stored rows [(P1, G1, 0), (P2, G1, 3)] and input [(P2, G1, 5), (P3, G2,
					// 1)], P2/G1 matches index 1 and its SYNCINFO becomes 5. P3/G2 has no match
					// and is added with SYNCINFO 1.
					for ( int index = 0; index < StrProfile.Length; index++ )
					{
						string sNewProfile = StrProfile[index];
						string sNewGroup = StrGroups[index];
						
						int iOldIndex = -1;
						for ( int ix = 0; ix < sOldProfile.Length; ix++ )
						{
							// A match needs both profile and group to be equal; the same profile
							// under another group counts as a new pair.
							if ( sNewProfile == sOldProfile[ix] && sNewGroup == sOldGroups[ix] )
							{
								iOldIndex = ix;
								break;
							}
						}

						// iOldIndex comes from the arrays returned by GetProfileGroupInt but
						// indexes DS_Profiles.PROFILE_GROUP.Rows from this method's own fill. Both
						// fills must therefore return the same rows in the same order.
						if ( iOldIndex == -1 )
						{
							DBLayer.DataManager.DS_Station.PROFILE_GROUPRow Row = DS_Profiles.PROFILE_GROUP.NewPROFILE_GROUPRow();
							Row.PROFILE = sNewProfile;
							Row.STATIONGROUP = sNewGroup;

							// Convert.ToInt32 throws OverflowException for adjust values above
							// int.MaxValue, for example 4294967295, which fails the whole call
							// before the save.
							Row.SYNCINFO = Convert.ToInt32( UIAdjustInfo[index] );
							DS_Profiles.PROFILE_GROUP.AddPROFILE_GROUPRow( Row );
						}
						else
						{
							( (DBLayer.DataManager.DS_Station.PROFILE_GROUPRow)DS_Profiles.PROFILE_GROUP.Rows[iOldIndex] ).SYNCINFO = Convert.ToInt32( UIAdjustInfo[index] );
						}
					}

					// One save writes all updates and additions together.
					DM_Profiles.UpdateDataSet( DS_Profiles );
				}
				catch ( RentaRo.Exceptions.DpuException dpue ) { throw dpue; }
				catch ( System.Exception exc ) { throw new RentaRo.Exceptions.DpuException( "DBLayer", _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_GET_VALUE ); }
				#endregion // Assigning profiles to group (adding and deleting)

				LogMsg( RentaRo.Messaging.DpuMessage.Level.COPYRIGHT, _sFunction, "successful" );
			}
			catch ( RentaRo.Exceptions.DpuException dpue )
			{
				// log in file
				LogException( _sFunction, dpue );
				// throw Soap exception to client
				throw new SoapException( dpue.Message, SoapException.ServerFaultCode, dpue.Actor, CreateSoapDetailNode( dpue.Function, dpue.Message, dpue.ErrorCode ), dpue.InnerException );
			}
			catch ( System.Exception exc )
			{
				// log in file
				LogException( _sFunction, exc );
				// throw Soap exception to client
				throw new SoapException( exc.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode( _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_INTERNAL ), exc.InnerException );
			}

			LogMsg( RentaRo.Messaging.DpuMessage.Level.DEBUG, _sFunction + " leave function" );
		}
		
		#endregion // Profile - station profiles and groups

		#region Station profiles

		/// <summary>
		/// Returns the profiles of one station. It calls CheckSecureLevel directly, decrypts the
		/// station name itself, passes Method.NONE with the plain name to GetStationProfilesInt,
		/// and encrypts the resulting array itself. No entry or leave message is logged here.
		/// </summary>
		[WebMethod]
		public void GetStationProfiles( bool fSecure, string sStationC, out string[] Profiles )
		{
			string _sFunction = this.GetType().Name + ".GetStationProfiles()";
			try
			{
				RentaRo.Crypto.Cryptography.Method CryptoMethod =
						fSecure ? RentaRo.Crypto.Cryptography.Method.REGISTRY : RentaRo.Crypto.Cryptography.Method.NONE;
				CheckSecureLevel( _sFunction, CryptoMethod );

				// Unlike the other methods here, decryption and encryption are not guarded by a
				// test of m_CryptoMethod; both are called with whatever method the field holds.
				sStationC = RentaRo.Crypto.Cryptography.Decrypt( sStationC, m_sW2C, m_CryptoMethod );

				GetStationProfilesInt( _sFunction, RentaRo.Crypto.Cryptography.Method.NONE, sStationC, false, out Profiles );

				Profiles = RentaRo.Crypto.Cryptography.Encrypt( Profiles, m_sW2C, m_CryptoMethod );
			}
			catch ( RentaRo.Exceptions.DpuException dpue )
			{
				// log in file
				LogException( _sFunction, dpue );
				// throw Soap exception to client
				throw new SoapException( dpue.Message, SoapException.ServerFaultCode, dpue.Actor, CreateSoapDetailNode( dpue.Function, dpue.Message, dpue.ErrorCode ), dpue.InnerException );
			}
			catch ( System.Exception exc )
			{
				// log in file
				LogException( _sFunction, exc );
				// throw Soap exception to client
				throw new SoapException( exc.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode( _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_INTERNAL ), exc.InnerException );
			}
		}

		/// <summary>
		/// Same flow as GetStationProfiles, for the station given as sStation. Here a failure to
		/// decrypt sStation or sUser is not swallowed, as it is in the other nSecure variants, but
		/// goes through the catch blocks below. docMessage is filled inside the try, so only a
		/// successful call returns it.
		/// </summary>
		[WebMethod]
		public void GetStationProfiles1( int nSecure, string sStation, string sUser, out string[] Profiles, ref XmlDocument docMessage )
		{
			string _sFunction = this.GetType().Name + ".GetStationProfiles1()";
			try
			{
				RentaRo.Crypto.Cryptography.Method CryptoMethod = (RentaRo.Crypto.Cryptography.Method)nSecure;
				CheckSecureLevel( _sFunction, CryptoMethod );

				sStation = RentaRo.Crypto.Cryptography.Decrypt( sStation, m_sW2C, m_CryptoMethod );
				sUser = RentaRo.Crypto.Cryptography.Decrypt( sUser, m_sW2C, m_CryptoMethod );

				GetStationProfilesInt( _sFunction, RentaRo.Crypto.Cryptography.Method.NONE, sStation, false, out Profiles );

				Profiles = RentaRo.Crypto.Cryptography.Encrypt( Profiles, m_sW2C, m_CryptoMethod );

				docMessage = m_MessageContainer.GetMessageXml( true, docMessage );
			}
			catch ( RentaRo.Exceptions.DpuException dpue )
			{
				// log in file
				LogException( _sFunction, dpue );
				// throw Soap exception to client
				throw new SoapException( dpue.Message, SoapException.ServerFaultCode, dpue.Actor, CreateSoapDetailNode( dpue.Function, dpue.Message, dpue.ErrorCode ), dpue.InnerException );
			}
			catch ( System.Exception exc )
			{
				// log in file
				LogException( _sFunction, exc );
				// throw Soap exception to client
				throw new SoapException( exc.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode( _sFunction, exc.Message, RentaRo.ErrorCodes.ErrorCode.MSG_INTERNAL ), exc.InnerException );
			}
		}

		#endregion // Station profiles
	}
}
