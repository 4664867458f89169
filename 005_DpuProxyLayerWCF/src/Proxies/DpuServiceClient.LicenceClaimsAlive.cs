/*
 * Forwards licence claims, releases and feedback, alive notifications, and station and profile
 * lookups to a remote service over one of two transports, chosen by m_WSTechnologyType. Each
 * public method switches on that field and calls either a WSE variant or a WCF variant with the
 * same arguments. A WSE variant builds a DpuProxyLayer client, connects it to m_sHost and m_nPort,
 * and hands the call on. A WCF variant gets a client from CreateServiceClientWCF and stamps
 * m_dtLastAccessAttempt just before the remote call. It times the call, reports success or fault
 * through SetAccessSuccess or SetAccessFault, turns every failure into a DpuException and aborts
 * the client afterwards. No client object outlives the call that created it.
 */
using System;
using System.ServiceModel;
using System.Text;
using System.Diagnostics;
using System.Security.Principal;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using System.Xml.Schema;

using RentaRo;
using RentaRo.Common;
using RentaRo.Common.Enums;
using RentaRo.Crypto;
using RentaRo.Exceptions;
using RentaRo.Statistics;
using RentaRo.SuspectSharing;
using RentaRo.ErrorCodes;
using RentaRo.MsXml;
using RentaRo.PEModule;
using RentaRo.Proxies;
using RentaRo.HelpClasses;
using RentaRo.MessageHandling;
using RentaRo.ConfigurationClasses;

using DpuProxyLayerWCF.DpuWCFServiceProxy; //WCF


namespace DpuProxyLayerWCF.Proxies
{
	public partial class DpuServiceClient
	{
		#region LicenseManager

		/// <summary>
		/// Claims licences over WCF and turns the returned string identifiers into Guids, but
		/// returns keys exactly as the service sent them, without splitting off any user info. The
		/// dispatcher below passes ten arguments, so it binds to the public overload further down,
		/// not to this one.
		/// </summary>
		private void ClaimLicenseWCF(
			string sMachine,
			string sUser,
			string[] Manufacturer,
			string[] Module,
			string[] Version,
			string[] License,
			string[] SubLicense,
			out Guid[] Result,
			out string[] keys)
		{
			// Out parameters must be assigned on every path; these empty arrays hold only until
			// the call succeeds, because every failure path throws.
			Result = new Guid[0];
			keys = new string[0];

			#region WCF Invoke

			// The client is created before the try, so if CreateServiceClientWCF itself throws, no
			// timing or fault is recorded and the finally block never runs.
			DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceClient dpuServiceClient = this.CreateServiceClientWCF();

			Stopwatch stopWatch = new Stopwatch();
			// GetType() gives the runtime type, so a derived class's name appears in fault
			// reports; this string also names the method for SetAccessSuccess, SetAccessFault and
			// the thrown DpuException.
			string sMethodName = this.GetType().Name + "." + "ClaimLicenseWCF()";
			try
			{
				stopWatch.Start();
				// Passed by ref to the remote call, so the service proxy can hand back a security
				// header; nothing in this method reads it afterwards.
				string sSecurityHeaderXml = string.Empty;

	            // Stamped in UTC right before the remote call, so it is updated even when the call
	            // then fails.
	            this.m_dtLastAccessAttempt = DateTime.UtcNow;
				string[] lg = dpuServiceClient.ClaimLicense(
					(int)this.m_SecureTransmissionMethod,
					sMachine,
					sUser,
					Manufacturer,
					Module,
					Version,
					License,
					SubLicense,
					ref sSecurityHeaderXml,
					out keys);

				// Each returned string is parsed with new Guid(string); an entry that is not a
				// valid Guid raises FormatException, which the general catch below turns into a
				// PM_NET_UNKNOWN DpuException after the fault is recorded.
				Result = new Guid[lg.Length];
				for (int i = 0; i < lg.Length; i++)
				{
					Result[i] = new Guid(lg[i]);
				}

				// Stopped only after the Guid conversion, so the reported time includes parsing as
				// well as the network round trip.
				stopWatch.Stop();

				///
				/// ON SUCCESS
				///
				this.SetAccessSuccess((sMethodName), stopWatch.Elapsed);
			}
			catch (FaultException<DpuServiceDpuFaultContainer> faultEx)
			{
				// The typed fault carries a DpuServiceDpuFaultContainer, so
				// DpuExceptionFactory.Convert can build the DpuException from the service's own
				// fault detail instead of only a message.
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw DpuExceptionFactory.Convert(faultEx, _sActor, sMethodName);
			} 
			catch (CommunicationObjectFaultedException ex)
			{
				// CommunicationObjectFaultedException and FaultException both derive from
				// CommunicationException, and FaultException<T> derives from FaultException, so
				// these catches must stay ordered from most to least specific or the code will not
				// compile.
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				// Only ex.Message is carried into the DpuException, so the original exception type
				// and stack are not kept here; every non-typed failure gets the same
				// PM_NET_UNKNOWN code.
				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}		
			catch (FaultException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}		
			catch (CommunicationException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}			
			catch (Exception ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			finally
			{
				// Runs after success and failure alike, so every call tears down its own client
				// and no channel is reused between calls.
				dpuServiceClient.Abort();
				dpuServiceClient.Close();
			}

			#endregion
			
		}
  
		/// <summary>
		/// Claims licences through the configured transport; guids, keys and UserInfo come back in
		/// the order the service returns them.
		/// </summary>
		public void ClaimLicense(
			string sStation,
			string sUser,
			string[] Manufacturer,
			string[] Module,
			string[] Version,
			string[] License,
			string[] SubLicense,
			out Guid[] guids,
			out string[] keys,
			out string[] UserInfo)
		{
			// If m_WSTechnologyType matches neither case, no call is made and the caller gets
			// these three empty arrays with no error.
			guids = new Guid[0];
			keys  = new string[0];
			UserInfo = new string[0];
			
			switch(this.m_WSTechnologyType)
			{
				case WS_TECHNOLOGY_TYPE.WSE_LOCAL:
				{
					ClaimLicenseWSE(
						 sStation,
						 sUser,
						 Manufacturer,
						 Module,
						 Version,
						 License,
						 SubLicense,
						 out guids,
						 out keys,
						 out UserInfo);
					break;
				}
				case WS_TECHNOLOGY_TYPE.WCF:
				{
					// Ten arguments including out UserInfo, so overload resolution picks the
					// public ClaimLicenseWCF that separates user info from keys.
					ClaimLicenseWCF(
						sStation,
						sUser,
						Manufacturer,
						Module,
						Version,
						License,
						SubLicense,
						out guids,
						out keys,
						out UserInfo);
					break;
				}
			}			
		}

		/// <summary>
		/// The legacy path passes all out arrays straight through to the DpuProxyLayer client; it
		/// records no timing, fault or m_dtLastAccessAttempt.
		/// </summary>
		public void ClaimLicenseWSE(
			string sStation,
			string sUser,
			string[] Manufacturer,
			string[] Module,
			string[] Version,
			string[] License,
			string[] SubLicense,
			out Guid[] guids,
			out string[] keys,
			out string[] UserInfo)
		{
			guids = new Guid[0];
			keys  = new string[0];
			UserInfo = new string[0];

			string sMethodName = this.GetType().Name + "." + "ClaimLicenseWSE()";

			try
			{
				// A new legacy client is built and connected on every call; the same construction
				// and InitConnection arguments repeat in each WSE method of this file.
				DpuProxyLayer.Proxies.DpuServiceClient dpuServiceClient
					= new DpuProxyLayer.Proxies.DpuServiceClient(
					false,
					-1,
					null);

				// Connects with the instance's m_sHost, m_nPort and m_sModule and the BP_DPS base
				// protocol; the remaining flags and -1 are passed as literals.
				dpuServiceClient.InitConnection(
					m_sHost,
					m_nPort,
					BaseProtocol.BP_DPS,
					false,
					-1,
					true, m_sModule);
				dpuServiceClient.ClaimLicense(
					sStation,
					sUser,
					Manufacturer,
					Module,
					Version,
					License,
					SubLicense,
					out guids,
					out keys,
					out UserInfo);
			}
			catch (System.Exception ex)
			{
				throw ex;
			}			
		}

		/// <summary>
		/// Claims licences over WCF, converts the returned identifiers to Guids and splits each
		/// returned key into the key proper and its user info.
		/// </summary>
		public void ClaimLicenseWCF(
			string sStation,
			string sUser,
			string[] Manufacturer,
			string[] Module,
			string[] Version,
			string[] License,
			string[] SubLicense,
			out Guid[] guids,
			out string[] keys,
			out string[] UserInfo)
		{
			// Reads Manufacturer.Length before the try, so a null Manufacturer throws a plain
			// NullReferenceException that is not wrapped in DpuException and records no fault.
			int nLength = Manufacturer.Length;
			guids = new Guid[0];
			keys  = new string[0];
			UserInfo = new string[0];

			#region WCF Invoke

			DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceClient dpuServiceClient = this.CreateServiceClientWCF();

			Stopwatch stopWatch = new Stopwatch();
			string sMethodName = this.GetType().Name + "." + "ClaimLicenseWCF()";
			try
			{
				stopWatch.Start();
				string sSecurityHeaderXml = string.Empty;
				string[] lg = new string[nLength];
				this.m_dtLastAccessAttempt = DateTime.UtcNow;
				// The array returned by the service replaces lg, so guids takes the length of the
				// service's answer, not the length of Manufacturer.
				lg = dpuServiceClient.ClaimLicense(
					(int)this.m_SecureTransmissionMethod,
					sStation,
					sUser,
					Manufacturer,
					Module,
					Version,
					License,
					SubLicense,
					ref sSecurityHeaderXml,
					out keys);
				guids = new Guid[lg.Length];
				for (int i = 0; i < lg.Length; i++)
				{
					guids[i] = new Guid(lg[i]);
				}
				// UserInfo is sized from keys, not from guids, so the two output arrays can differ
				// in length if the service returns different counts.
				UserInfo = new string[keys.Length];
				for (int i = 0; i < keys.Length; i++)
				{
                    // A returned key may carry user info after a '¶'; for example "K1¶U1" splits
                    // into parts {"K1", "U1"}.
                    string[] parts = keys[i].Split('¶');
                    // With no '¶', keys[i] is left unchanged and its user info is empty.
                    if (parts.Length == 1)
                    {
                        UserInfo[i] = string.Empty;
                    }
                    else
                    {
                        // keys is rewritten in place to hold only the text before the first '¶';
                        // for "A¶B¶C" the key becomes "A", the info becomes "B", and "C" is
                        // dropped.
                        keys[i]     = parts[0];
                        UserInfo[i] = parts[1];
                    }
				}
				stopWatch.Stop();

				///
				/// ON SUCCESS
				///
				this.SetAccessSuccess((sMethodName), stopWatch.Elapsed);
			}
			catch (FaultException<DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer> faultEx)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw DpuExceptionFactory.Convert(faultEx, _sActor, sMethodName);
			}
			catch (CommunicationObjectFaultedException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (FaultException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (CommunicationException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (Exception ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			finally
			{
				dpuServiceClient.Abort();
				dpuServiceClient.Close();
			}

			#endregion
		}

  
		/// <summary>
		/// Releases the given licence Guids through the configured transport; when
		/// m_WSTechnologyType matches neither case, nothing happens.
		/// </summary>
		public void ReleaseLicense(
			string sMachine,
			string sUserName,
			string sStation,
			string sUser,
			Guid[] guids)
		{
			switch(this.m_WSTechnologyType)
			{
				case WS_TECHNOLOGY_TYPE.WSE_LOCAL:
				{
					ReleaseLicenseWSE(
						sMachine,
						sUserName,
						sStation,
						sUser,
						guids);
					break;
				}
				case WS_TECHNOLOGY_TYPE.WCF:
				{
					ReleaseLicenseWCF(
						sMachine,
						sUserName,
						sStation,
						sUser,
						guids);
					break;
				}
			}
		}

		/// <summary>
		/// Forwards all five arguments unchanged to the legacy client's ReleaseLicense.
		/// </summary>
		private void ReleaseLicenseWSE(
			string sMachine,
			string sUserName,
			string sStation,
			string sUser,
			Guid[] guids)
		{
			string sMethodName = this.GetType().Name + "." + "ReleaseLicenseWSE()";

			try
			{
				DpuProxyLayer.Proxies.DpuServiceClient dpuServiceClient
					= new DpuProxyLayer.Proxies.DpuServiceClient(
					false,
					-1,
					null);

				dpuServiceClient.InitConnection(
					m_sHost,
					m_nPort,
					BaseProtocol.BP_DPS,
					false,
					-1,
					true,
					m_sModule);
				dpuServiceClient.ReleaseLicense(
					sMachine,
					sUserName,
					sStation,
					sUser,
					guids);
			}
			catch (System.Exception ex)
			{
				throw ex;
			}	         		
		}

		/// <summary>
		/// Releases licences over WCF and sends the Guids to the service as strings.
		/// </summary>
		private void ReleaseLicenseWCF(
			string sMachine,
			string sUserName,
			string sStation,
			string sUser,
			Guid[] guids)
		{

			#region WCF Invoke

			DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceClient dpuServiceClient = this.CreateServiceClientWCF();

			Stopwatch stopWatch = new Stopwatch();
			string sMethodName = this.GetType().Name + "." + "ReleaseLicenseWCF()";
			try
			{
				stopWatch.Start();
				string sSecurityHeaderXml = string.Empty;
				// Guid.ToString() gives the default hyphenated form, for example
				// "00000000-0000-0000-0000-000000000000" layout with 32 hex digits; a null guids
				// array fails here inside the try and is reported as a PM_NET_UNKNOWN
				// DpuException.
				string[] _guids = new string[guids.Length];
				for (int i = 0; i < guids.Length; i++)
				{
					_guids[i] = guids[i].ToString();
				}
				this.m_dtLastAccessAttempt = DateTime.UtcNow;
				dpuServiceClient.ReleaseLicense(
					(int)this.m_SecureTransmissionMethod,
					sStation,
					sUser,
					_guids,
					ref sSecurityHeaderXml);
				stopWatch.Stop();

				///
				/// ON SUCCESS
				///
				this.SetAccessSuccess((sMethodName), stopWatch.Elapsed);
			}
			catch (FaultException<DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer> faultEx)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw DpuExceptionFactory.Convert(faultEx, _sActor, sMethodName);
			}
			catch (CommunicationObjectFaultedException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (FaultException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (CommunicationException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (Exception ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			finally
			{
				dpuServiceClient.Abort();
				dpuServiceClient.Close();
			}

			#endregion
		}

    
		/// <summary>
		/// Reports licence feedback for the given Guids through the configured transport; it does
		/// nothing when m_WSTechnologyType matches neither case.
		/// </summary>
		public void FeedBackLicense(
			string sStation,
			string sUser,
			Guid[] guids)
		{

			switch(this.m_WSTechnologyType)
			{
				case WS_TECHNOLOGY_TYPE.WSE_LOCAL:
				{
					FeedBackLicenseWSE(sStation,
										sUser,
										guids);
					break;
				}
				case WS_TECHNOLOGY_TYPE.WCF:
				{
					FeedBackLicenseWCF(sStation,
										sUser,
										guids);
					break;
				}
			}
		}

		/// <summary>
		/// Passes station, user and Guids directly to the legacy client, with no conversion of the
		/// Guids.
		/// </summary>
		private void FeedBackLicenseWSE(
			string sStation,
			string sUser,
			Guid[] guids)
		{
			string sMethodName = this.GetType().Name + "." + "FeedBackLicenseWSE()";

			try
			{
				DpuProxyLayer.Proxies.DpuServiceClient dpuServiceClient
					= new DpuProxyLayer.Proxies.DpuServiceClient(
					false,
					-1,
					null);

				dpuServiceClient.InitConnection(
					m_sHost,
					m_nPort,
					BaseProtocol.BP_DPS,
					false,
					-1,
					true,
					m_sModule);
				dpuServiceClient.FeedBackLicense(
					sStation,
					sUser,
					guids);
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Sends licence feedback over WCF; it follows the same steps as ReleaseLicenseWCF but
		/// calls the service's FeedBackLicense.
		/// </summary>
		private void FeedBackLicenseWCF(
			string sStation,
			string sUser,
			Guid[] guids)
		{

			#region WCF Invoke

			DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceClient dpuServiceClient = this.CreateServiceClientWCF();

			Stopwatch stopWatch = new Stopwatch();
			string sMethodName = this.GetType().Name + "." + "FeedBackLicenseWCF()";
			try
			{
				stopWatch.Start();
				string sSecurityHeaderXml = string.Empty;
				// The Guids go out as strings in their default ToString form, in the same order as
				// given.
				string[] _guids = new string[guids.Length];
				for (int i = 0; i < guids.Length; i++)
				{
					_guids[i] = guids[i].ToString();
				}
                    this.m_dtLastAccessAttempt = DateTime.UtcNow;
				dpuServiceClient.FeedBackLicense(
					(int)this.m_SecureTransmissionMethod,
					sStation,
					sUser,
					_guids,
					ref sSecurityHeaderXml);
				stopWatch.Stop();

				///
				/// ON SUCCESS
				///
				this.SetAccessSuccess((sMethodName), stopWatch.Elapsed);
			}
			catch (FaultException<DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer> faultEx)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw DpuExceptionFactory.Convert(faultEx, _sActor, sMethodName);
			}
			catch (CommunicationObjectFaultedException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (FaultException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (CommunicationException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (Exception ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			finally
			{
				dpuServiceClient.Abort();
				dpuServiceClient.Close();
			}

			#endregion
		}
    
		/// <summary>
		/// Sends an alive notification through the configured transport; uiAction is passed by ref
		/// so the chosen backend can return an action value to the caller.
		/// </summary>
		public void SendALiveNotification(
			string sMachine,
			string sUserName,
			string sStation,
			string sUser,
			string sModule,
			DateTime dtClient,
			string sMessage,
			ref uint uiAction)
		{
			
			switch(this.m_WSTechnologyType)
			{
				case WS_TECHNOLOGY_TYPE.WSE_LOCAL:
				{
					SendALiveNotificationWSE(sMachine,
											 sUserName,
											 sStation,
											 sUser,
											 sModule,
											 dtClient,
											 sMessage,
											 ref uiAction);
					break;
				}
				case WS_TECHNOLOGY_TYPE.WCF:
				{
					SendALiveNotificationWCF(sMachine,
											 sUserName,
											 sStation,
											 sUser,
											 sModule,
											 dtClient,
											 sMessage,
											 ref uiAction);
					break;
				}
			}

		}

		/// <summary>
		/// Forwards every argument, including ref uiAction, to the legacy client, so the caller
		/// sees whatever value that client writes back.
		/// </summary>
		private void SendALiveNotificationWSE(
			string sMachine,
			string sUserName,
			string sStation,
			string sUser,
			string sModule,
			DateTime dtClient,
			string sMessage,
			ref uint uiAction)
		{
			string sMethodName = this.GetType().Name + "." + "SendALiveNotificationWSE()";

			try
			{
				DpuProxyLayer.Proxies.DpuServiceClient dpuServiceClient
					= new DpuProxyLayer.Proxies.DpuServiceClient(
					false,
					-1,
					null);

				dpuServiceClient.InitConnection(
					m_sHost,
					m_nPort,
					BaseProtocol.BP_DPS,
					false,
					-1,
					true,
					m_sModule);
				dpuServiceClient.SendALiveNotification(
					sMachine,
					sUserName,
					sStation,
					sUser,
					sModule,
					dtClient,
					sMessage,
					ref uiAction);
			}
			catch (System.Exception ex)
			{
				throw ex;
			}	         		
		}

		/// <summary>
		/// Sends an alive notification over WCF; uiAction is passed by ref into the remote call,
		/// and any value the service returns reaches the caller only if the call succeeds.
		/// </summary>
		private void SendALiveNotificationWCF(
			string sMachine,
			string sUserName,
			string sStation,
			string sUser,
			string sModule,
			DateTime dtClient,
			string sMessage,
			ref uint uiAction)
		{

			#region WCF Invoke

			DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceClient dpuServiceClient = this.CreateServiceClientWCF();

			Stopwatch stopWatch = new Stopwatch();
			string sMethodName = this.GetType().Name + "." + "SendALiveNotificationWCF()";
			try
			{
				stopWatch.Start();
				string sSecurityHeaderXml = string.Empty;
                this.m_dtLastAccessAttempt = DateTime.UtcNow;
				// dtClient is sent exactly as given; this method does not convert it to UTC,
				// unlike the access timestamp set just above.
				dpuServiceClient.SendALiveNotification(
					(int)this.m_SecureTransmissionMethod,
					sMachine,
					sUserName,
					sModule,
					dtClient,
					sMessage,
					ref uiAction,
					ref sSecurityHeaderXml);
				stopWatch.Stop();

				///
				/// ON SUCCESS
				///
				this.SetAccessSuccess((sMethodName), stopWatch.Elapsed);
			}
			catch (FaultException<DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer> faultEx)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw DpuExceptionFactory.Convert(faultEx, _sActor, sMethodName);
			}
			catch (CommunicationObjectFaultedException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (FaultException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (CommunicationException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (Exception ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			finally
			{
				dpuServiceClient.Abort();
				dpuServiceClient.Close();
			}

			#endregion
		}

		/// <summary>
		/// Returns the station names for sExtPName from the configured transport; when
		/// m_WSTechnologyType matches neither case, the result is an empty array.
		/// </summary>
		public string[] GetInvolvedStations(
			string sMachine,
			string sUser,
			string sExtPName)
		{
			// This empty array is returned only when neither case runs; otherwise it is replaced
			// by the backend's result.
			string[] StrNames = new string[0];

			switch(this.m_WSTechnologyType)
			{
				case WS_TECHNOLOGY_TYPE.WSE_LOCAL:
				{
					StrNames = GetInvolvedStationsWSE(sMachine, sUser, sExtPName);
					break;
				}
				case WS_TECHNOLOGY_TYPE.WCF:
				{
					StrNames = GetInvolvedStationsWCF(sMachine, sUser, sExtPName);
					break;
				}
			}
			
			return StrNames;
		}

		/// <summary>
		/// Returns whatever array the legacy client's GetInvolvedStations produces; any exception
		/// is rethrown.
		/// </summary>
		private string[] GetInvolvedStationsWSE(
			string sMachine,
			string sUser,
			string sExtPName)
		{
			string[] StrNames = new string[0];

			try
			{
				DpuProxyLayer.Proxies.DpuServiceClient dpuServiceClient
					= new DpuProxyLayer.Proxies.DpuServiceClient(
					false,
					-1,
					null);

				dpuServiceClient.InitConnection(
					m_sHost,
					m_nPort,
					BaseProtocol.BP_DPS,
					false,
					-1,
					true,
					m_sModule);
				StrNames = dpuServiceClient.GetInvolvedStations(
					sMachine, 
					sUser, 
					sExtPName);
			}
			catch (System.Exception ex)
			{
				throw ex;
			}	
			
			return StrNames;
		}

		/// <summary>
		/// Fetches station names over WCF and returns the service's array as it is, so a null from
		/// the service is passed on unchanged.
		/// </summary>
		private string[] GetInvolvedStationsWCF(
			string sMachine,
			string sUser,
			string sExtPName)
		{
			string[] StrNames = new string[0];

			#region WCF Invoke

			string sMethodName = this.GetType().Name + "." + "GetInvolvedStationsWCF()";

			DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceClient dpuServiceClient = this.CreateServiceClientWCF();

			Stopwatch stopWatch = new Stopwatch();
			try
			{
				stopWatch.Start();
				string sSecurityHeaderXml = string.Empty;
                this.m_dtLastAccessAttempt = DateTime.UtcNow;
				// The assignment happens only if the call returns, so on failure the method throws
				// and nothing is returned.
				StrNames = dpuServiceClient.GetInvolvedStations(
					(int)this.m_SecureTransmissionMethod,
					sMachine,
					sUser,
					sExtPName,
					ref sSecurityHeaderXml);
				stopWatch.Stop();

				///
				/// ON SUCCESS
				///
				this.SetAccessSuccess((sMethodName), stopWatch.Elapsed);
			}
			catch (FaultException<DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer> faultEx)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw DpuExceptionFactory.Convert(faultEx, _sActor, sMethodName);
			}
			catch (CommunicationObjectFaultedException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (FaultException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (CommunicationException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (Exception ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			finally
			{
				dpuServiceClient.Abort();
				dpuServiceClient.Close();
			}

			#endregion

			return StrNames;
		}

		/// <summary>
		/// Collects the SUBPROFILE value of every PROFILE_ASSIGN row for the given profile; when
		/// m_WSTechnologyType matches neither case, an empty UniqueStringArray is returned.
		/// </summary>
		public UniqueStringArray GetSubProfileAssigned(
			string sMachine,
			string sUser,
			string sSName,
			string sSType,
			int nSVersion)
		{
			UniqueStringArray strList = new UniqueStringArray();

			switch(this.m_WSTechnologyType)
			{
				case WS_TECHNOLOGY_TYPE.WSE_LOCAL:
				{
					strList = GetSubProfileAssignedWSE(sMachine, sUser, sSName, sSType, nSVersion);
					break;
				}
				case WS_TECHNOLOGY_TYPE.WCF:
				{
					strList = GetSubProfileAssignedWCF(sMachine, sUser, sSName, sSType, nSVersion);
					break;
				}
			}

			return strList;
		}

		/// <summary>
		/// The legacy client hands back a typed DS_Profile dataset through an out parameter, and
		/// this method flattens it into a string list.
		/// </summary>
		private UniqueStringArray GetSubProfileAssignedWSE(
			string sMachine,
			string sUser,
			string sSName,
			string sSType,
			int nSVersion)
		{
			UniqueStringArray strList = new UniqueStringArray();
			string sMethodName = this.GetType().Name + "." + "GetSubProfileAssignedWSE()";

			try
			{
				DpuProxyLayer.Proxies.DpuServiceClient dpuServiceClient
					= new DpuProxyLayer.Proxies.DpuServiceClient(
					false,
					-1,
					null);

				dpuServiceClient.InitConnection(
					m_sHost,
					m_nPort,
					BaseProtocol.BP_DPS,
					false,
					-1,
					true,
					m_sModule);
				// Declared with the legacy proxy's DS_Profile type, which the legacy client's out
				// parameter requires.
				DpuProxyLayer.DpuServiceProxy.DS_Profile dsProfile;
				dpuServiceClient.GetSubProfileDS(
					sMachine, 
					sUser, 
					sSName, 
					sSType, 
					nSVersion, 
					out dsProfile);
				// Rows are added in the table's row order; a null dataset or table raises
				// NullReferenceException, which is rethrown.
				foreach(DpuProxyLayer.DpuServiceProxy.DS_Profile.PROFILE_ASSIGNRow row in dsProfile.PROFILE_ASSIGN.Rows)
				{
					strList.Add(row.SUBPROFILE);
				}
			}
			catch (System.Exception ex)
			{
				throw ex;
			}	
			
			return strList;
		}

		/// <summary>
		/// Fetches the profile dataset over WCF and builds the subprofile list from its
		/// PROFILE_ASSIGN rows.
		/// </summary>
		private UniqueStringArray GetSubProfileAssignedWCF(
			string sMachine,
			string sUser,
			string sSName,
			string sSType,
			int nSVersion)
		{
			UniqueStringArray strList = new UniqueStringArray();

			#region WCF Invoke

			DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceClient dpuServiceClient = this.CreateServiceClientWCF();

			Stopwatch stopWatch = new Stopwatch();
			string sMethodName = this.GetType().Name + "." + "GetSubProfileAssignedWCF()";
			try
			{
				stopWatch.Start();
				string sSecurityHeaderXml = string.Empty;
                this.m_dtLastAccessAttempt = DateTime.UtcNow;
				// Here the dataset is the method's return value rather than an out parameter,
				// unlike the legacy call above.
				DS_Profile dsProfile = dpuServiceClient.GetSubProfileDS(
					(int)this.m_SecureTransmissionMethod,
					sMachine,
					sUser,
					sSName,
					sSType,
					nSVersion,
					ref sSecurityHeaderXml);
				// The rows are read inside the timed section, so the reported elapsed time
				// includes building the list, and a null dataset is reported as a fault.
				foreach (DS_Profile.PROFILE_ASSIGNRow pa in dsProfile.PROFILE_ASSIGN.Rows)
				{
					strList.Add(pa.SUBPROFILE);
				}
				stopWatch.Stop();

				///
				/// ON SUCCESS
				///
				this.SetAccessSuccess((sMethodName), stopWatch.Elapsed);
			}
			catch (FaultException<DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer> faultEx)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw DpuExceptionFactory.Convert(faultEx, _sActor, sMethodName);
			}
			catch (CommunicationObjectFaultedException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (FaultException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (CommunicationException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (Exception ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			finally
			{
				dpuServiceClient.Abort();
				dpuServiceClient.Close();
			}

			#endregion

			return strList;
		}

		/// <summary>
		/// Fills StrNames with profile names through the configured transport; fDecorate is passed
		/// through unchanged, and StrNames keeps its incoming value when neither case runs.
		/// </summary>
		public void GetProfileNames(
			string sMachine,
			string sUser,
			string sSName,
			string sSType,
			int nSVersion,
			bool fDecorate,
			ref string[] StrNames)
		{
			switch(this.m_WSTechnologyType)
			{
				case WS_TECHNOLOGY_TYPE.WSE_LOCAL:
				{
					GetProfileNamesWSE(sMachine, sUser, sSName, sSType, nSVersion, fDecorate, ref StrNames);
					break;
				}
				case WS_TECHNOLOGY_TYPE.WCF:
				{
					GetProfileNamesWCF(sMachine, sUser, sSName, sSType, nSVersion, fDecorate, ref StrNames);
					break;
				}
			}
		}

		/// <summary>
		/// StrNames is passed by ref to the legacy client, which may read the incoming array as
		/// well as replace it.
		/// </summary>
		private void GetProfileNamesWSE(
			string sMachine,
			string sUser,
			string sSName,
			string sSType,
			int nSVersion,
			bool fDecorate,
			ref string[] StrNames)
		{	
			string sMethodName = this.GetType().Name + "." + "GetProfileNamesWSE()";

			try
			{
				DpuProxyLayer.Proxies.DpuServiceClient dpuServiceClient
					= new DpuProxyLayer.Proxies.DpuServiceClient(
					false,
					-1,
					null);

				dpuServiceClient.InitConnection(
					m_sHost,
					m_nPort,
					BaseProtocol.BP_DPS,
					false,
					-1,
					true,
					m_sModule);
				dpuServiceClient.GetProfileNames(
					sMachine, 
					sUser, 
					sSName, 
					sSType,
					nSVersion,
					fDecorate,
					ref StrNames); 
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Gets profile names over WCF; the incoming StrNames is never read, only replaced by the
		/// service's result.
		/// </summary>
		private void GetProfileNamesWCF(
			string sMachine,
			string sUser,
			string sSName,
			string sSType,
			int nSVersion,
			bool fDecorate,
			ref string[] StrNames)
		{
			#region WCF Invoke

			DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceClient dpuServiceClient = this.CreateServiceClientWCF();

			Stopwatch stopWatch = new Stopwatch();
			string sMethodName = this.GetType().Name + "." + "GetProfileNamesWCF()";
			try
			{
				stopWatch.Start();
				string sSecurityHeaderXml = string.Empty;
                this.m_dtLastAccessAttempt = DateTime.UtcNow;
				// If the call throws, this assignment does not happen, so the caller's StrNames
				// keeps its previous value while the DpuException propagates.
				StrNames = dpuServiceClient.GetProfileNames(
					(int)this.m_SecureTransmissionMethod,
					sMachine,
					sUser,
					sSName,
					sSType,
					nSVersion,
					fDecorate,
					ref sSecurityHeaderXml);
				stopWatch.Stop();

				///
				/// ON SUCCESS
				///
				this.SetAccessSuccess((sMethodName), stopWatch.Elapsed);
			}
			catch (FaultException<DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer> faultEx)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw DpuExceptionFactory.Convert(faultEx, _sActor, sMethodName);
			}
			catch (CommunicationObjectFaultedException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (FaultException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (CommunicationException ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			catch (Exception ex)
			{
				stopWatch.Stop();

				///
				/// ON Error
				///
				this.SetAccessFault((sMethodName), stopWatch.Elapsed);

				throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.PM_NET_UNKNOWN);
			}
			finally
			{
				dpuServiceClient.Abort();
				dpuServiceClient.Close();
			}

			#endregion
		}

		/// <summary>
		/// Fills StrNames with subprofile names for sPName and nPVersion through the configured
		/// transport, and leaves it unchanged when neither case runs.
		/// </summary>
		public void GetSubProfileNames(
			string sMachine,
			string sUser,
			string sPName,
			int nPVersion,
			bool fDecorate,
			ref string[] StrNames)
		{
			switch(this.m_WSTechnologyType)
			{
				case WS_TECHNOLOGY_TYPE.WSE_LOCAL:
				{
					GetSubProfileNamesWSE(sMachine, sUser, sPName, nPVersion, fDecorate, ref StrNames);
					break;
				}
				case WS_TECHNOLOGY_TYPE.WCF:
				{
					// The WCF branch passes StrNames as out, so the called method must assign it
					// before returning and cannot see the array the caller supplied.
					GetSubProfileNamesWCF(sMachine, sUser, sPName, nPVersion, fDecorate, out StrNames);
					break;
				}
			}
		}

		/// <summary>
		/// Passes StrNames by ref to the legacy client, so that client may use the caller's
		/// incoming array.
		/// </summary>
		private void GetSubProfileNamesWSE(
			string sMachine,
			string sUser,
			string sPName,
			int nPVersion,
			bool fDecorate,
			ref string[] StrNames)
		{	
			string sMethodName = this.GetType().Name + "." + "GetSubProfileNamesWSE()";

			try
			{
				DpuProxyLayer.Proxies.DpuServiceClient dpuServiceClient
					= new DpuProxyLayer.Proxies.DpuServiceClient(
					false,
					-1,
					null);

				dpuServiceClient.InitConnection(
					m_sHost,
					m_nPort,
					BaseProtocol.BP_DPS,
					false,
					-1,
					true,
					m_sModule);
				// Any result the legacy client writes to StrNames reaches the caller directly
				// through the ref chain.
				dpuServiceClient.GetSubProfileNames(
					sMachine, 
					sUser, 
					sPName, 
					nPVersion,
					fDecorate,
					ref StrNames); 
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
		}
		#endregion
    }
}
