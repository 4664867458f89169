/*
 * Exposes the DPU service's group, station, profile and log operations through public methods that
 * each switch on m_WSTechnologyType and forward to a WSE or a WCF variant. The WSE variants build
 * a new DpuProxyLayer client on each call, connect it over HTTP to m_sHost, m_nPort and m_sModule,
 * and pass the arguments through unchanged. The WCF variants create a new channel client on each
 * call, stamp m_dtLastAccessAttempt, time the remote call with a Stopwatch, and report the result
 * through SetAccessSuccess or SetAccessFault. They convert every exception from the call into a
 * DpuException, then release the channel in finally. No method takes connection settings as
 * arguments; all of them read the instance fields.
 */
#region

using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using DpuProxyLayerWCF.DpuWCFServiceProxy;
using DpuProxyLayerWCF.Properties;
using RentaRo.Common.Enums;
using RentaRo.Encoding;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;
using RentaRo.Statistics;

#endregion

namespace DpuProxyLayerWCF.Proxies
{
    /// <summary>
    /// Wraps the DPU services into a technology independent manner.
    /// It handles also the different faults of the services.
    /// </summary>
    public partial class DpuServiceClient
    {
        #region TECHNOLOGY INDEPENDENT

        /// <summary>
        /// Chooses the transport from m_WSTechnologyType. If the field holds neither WSE nor WCF,
        /// no case matches and the call returns without contacting the server and without throwing.
        /// </summary>
        public void RemoveGroupProfiles(string sMachine, string sUser, string[] Profiles)
        {
            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    RemoveGroupProfilesWSE(sMachine, sUser, Profiles);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    RemoveGroupProfilesWCF(sMachine, sUser, Profiles);
                    break;
            }
        }

        private void RemoveGroupProfilesWSE(string sMachine, string sUser, string[] Profiles)
        {
            // Uses GetType(), so a subclass reports its own runtime type name. For a plain
            // DpuServiceClient the result is "DpuServiceClient.RemoveGroupProfilesWSE()".
            string sMethod = GetType().Name + ".RemoveGroupProfilesWSE()";

            try
            {
                // A new WSE client is built and connected on every call, over HTTP to the host,
                // port and module held by this instance, and this method keeps no reference to it
                // afterwards.
                DpuProxyLayer.Proxies.DpuServiceClient client = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                client.InitConnection(m_sHost, m_nPort, BaseProtocol.HTTP, false, -1, true, m_sModule);

                // This path does not set m_dtLastAccessAttempt and makes no SetAccessSuccess or
                // SetAccessFault call, so WSE calls leave the access statistics unchanged.
                client.RemoveGroupProfiles(sMachine, sUser, Profiles);
            }
            catch (Exception ex)
            {
                // Exceptions from the WSE client go to the caller as the same objects, with no
                // DpuException wrapper, unlike the WCF variant below.
                throw ex;
            }
        }

        private void RemoveGroupProfilesWCF(string sMachine, string sUser, string[] Profiles)
        {
            // Created outside the try block. If creating the client throws, no attempt time is
            // stamped, no fault is recorded and the finally block does not run.
            DpuWCFServiceProxy.DpuServiceClient clientWCF = CreateServiceClientWCF();
            Stopwatch watch = new Stopwatch();
            string sMethod = GetType().Name + ".RemoveGroupProfilesWCF()";

            try
            {
                // Passed by ref to the WCF operation. It starts empty, and any value the service
                // writes back into it is dropped when the method returns.
                string sCrypto = string.Empty;

                // Stamped before the call, so an attempt that fails or times out still records
                // when it was made.
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The stopwatch wraps only the remote call, so the elapsed time passed on is the
                // round trip alone.
                watch.Start();
                // The secure-transmission enum is cast to int because the service contract takes
                // it as a plain integer argument.
                clientWCF.RemoveGroupProfiles((int)m_SecureTransmissionMethod, sMachine, sUser, Profiles, ref sCrypto);
                watch.Stop();

                // Reached only when the remote call returned normally, so the success timing never
                // includes a failed call.
                SetAccessSuccess(sMethod, watch.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> ex)
            {
                // The typed fault must be caught first. FaultException<T> derives from
                // FaultException, which derives from CommunicationException, and C# rejects a
                // catch for a base type placed before a catch for its derived type.
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                // The service's fault container goes to DpuExceptionFactory, so its details shape
                // the exception. The later catches keep only the message and tag it with
                // ErrorCode.rpcFault.
                throw DpuExceptionFactory.Convert(ex, this._sActor, sMethod);
            }
            catch (CommunicationObjectFaultedException ex)
            {
                // Thrown when the channel has already entered the Faulted state. It derives from
                // CommunicationException, so it has to come before that catch to be reached.
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (FaultException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                // An untyped SOAP fault, one whose detail is not DpuServiceDpuFaultContainer, is
                // reported with only its message.
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (CommunicationException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                // Transport-level failures such as a refused connection or a dropped connection
                // arrive here.
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (Exception ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                // Any remaining exception ends here, including TimeoutException, which WCF throws
                // when a call runs too long and which is not a CommunicationException. Errors from
                // the remote call therefore reach the caller as DpuException.
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            finally
            {
                // Runs after success and after every catch, so the per-call client is released
                // either way. Abort tears the channel down immediately, without a graceful
                // shutdown handshake.
                clientWCF.Abort();
                clientWCF.Close();
            }
        }


        /// <summary>
        /// Both out arrays start empty. If m_WSTechnologyType matches neither case, the caller gets
        /// two empty arrays rather than unassigned or null values.
        /// </summary>
        public void GetStationGroup(string sMachine, string sUser, string sStation, out string[] Groups,
            out string[] Stations)
        {
            Groups = new string[0];
            Stations = new string[0];

            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    GetStationGroupWSE(sMachine, sUser, sStation, out Groups, out Stations);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    GetStationGroupWCF(sMachine, sUser, sStation, out Groups, out Stations);
                    break;
            }
        }

        private void GetStationGroupWSE(string sMachine, string sUser, string sStation, out string[] Groups,
            out string[] Stations)
        {
            // The out parameters get empty defaults first. The WSE client's call then overwrites
            // both with whatever it returns.
            Groups = new string[0];
            Stations = new string[0];

            string sMethod = GetType().Name + ".GetStationGroupWSE()";

            try
            {
                // Same per-call WSE connection as the other WSE variants: new client, HTTP, and
                // this instance's host, port and module.
                DpuProxyLayer.Proxies.DpuServiceClient client = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                client.InitConnection(m_sHost, m_nPort, BaseProtocol.HTTP, false, -1, true, m_sModule);

                // sMachine, sUser and sStation are passed in the same order as this method
                // received them.
                client.GetStationGroup(sMachine, sUser, sStation, out Groups, out Stations);
            }
            catch (Exception ex)
            {
                // The WSE client's exception propagates unwrapped, so callers of GetStationGroup
                // see different exception types depending on the transport.
                throw ex;
            }
        }

        private void GetStationGroupWCF(string sMachine, string sUser, string sStation, out string[] Groups,
            out string[] Stations)
        {
            // Defaults for the out parameters; they are replaced by the service's reply on
            // success.
            Groups = new string[0];
            Stations = new string[0];

            // A new channel client for this single call; it is released in the finally block
            // below.
            DpuWCFServiceProxy.DpuServiceClient clientWCF = CreateServiceClientWCF();
            Stopwatch watch = new Stopwatch();
            string sMethod = GetType().Name + ".GetStationGroupWCF()";

            try
            {
                string sCrypto = string.Empty;

                // Set before the remote call, so the attempt time is kept even when the call
                // throws.
                m_dtLastAccessAttempt = DateTime.UtcNow;
                watch.Start();
                // Groups is the return value and Stations comes back through the out parameter.
                Groups = clientWCF.GetStationGroup((int)m_SecureTransmissionMethod, sStation, sUser, ref sCrypto,
                    out Stations);
                // The stopwatch stops before success is reported, so the logged time covers only
                // the service call.
                watch.Stop();

                SetAccessSuccess(sMethod, watch.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                // Typed DPU faults keep their service-side details through DpuExceptionFactory.
                // The catches below collapse other failures to ErrorCode.rpcFault.
                throw DpuExceptionFactory.Convert(ex, this._sActor, sMethod);
            }
            catch (CommunicationObjectFaultedException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                // A faulted channel cannot be reused; since the client is created per call, the
                // next call starts with a fresh one.
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (FaultException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (CommunicationException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                // CommunicationException is caught after its derived types, so only communication
                // errors not handled above arrive here.
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (Exception ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                // The catch-all also covers non-WCF exceptions from the generated proxy and
                // converts them to a DpuException with rpcFault.
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            finally
            {
                // Runs whether the call succeeded or threw, so each per-call client is torn down
                // before the method exits.
                clientWCF.Abort();
                clientWCF.Close();
            }
        }


        /// <summary>
        /// Invokes the SetGroupsProfiles method on the server - technology independent
        /// </summary>
        public void SetGroupsProfiles(string sMachine, string sUser, string[] Groups, string[] Profiles,
            bool fRemoveFirst)
        {
            // fRemoveFirst is passed through unchanged on both transports; what it does is decided
            // by the server.
            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    SetGroupsProfilesWSE(sMachine, sUser, Groups, Profiles, fRemoveFirst);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    SetGroupsProfilesWCF(sMachine, sUser, Groups, Profiles, fRemoveFirst);
                    break;
            }
        }


        /// <summary>
        /// Invokes the SetGroupsProfiles method on the server - using the WSE protocol
        /// </summary>
        private void SetGroupsProfilesWSE(string sMachine, string sUser, string[] Groups, string[] Profiles,
            bool fRemoveFirst)
        {
            // Built from the runtime type name, the same way as in the WCF variants.
            string sMethod = GetType().Name + ".SetGroupsProfilesWSE()";

            try
            {
                // No client is kept between calls; each call pays for building and connecting a
                // new WSE client.
                DpuProxyLayer.Proxies.DpuServiceClient client = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                client.InitConnection(m_sHost, m_nPort, BaseProtocol.HTTP, false, -1, true, m_sModule);

                // The WSE client receives the same five arguments; no secure-transmission method
                // or sCrypto value is passed on this path.
                client.SetGroupsProfiles(sMachine, sUser, Groups, Profiles, fRemoveFirst);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Invokes the SetGroupsProfiles method on the server - using the WCF protocol
        /// </summary>
        private void SetGroupsProfilesWCF(string sMachine, string sUser, string[] Groups, string[] Profiles,
            bool fRemoveFirst)
        {
            // Created outside the try, so a failure here skips both the statistics and the finally
            // block.
            DpuWCFServiceProxy.DpuServiceClient clientWCF = CreateServiceClientWCF();
            Stopwatch watch = new Stopwatch();
            string sMethod = GetType().Name + ".SetGroupsProfilesWCF()";

            try
            {
                // Here the stopwatch starts before sCrypto and the access stamp are set, so the
                // measured time also includes that brief local work. In RemoveGroupProfilesWCF and
                // GetStationGroupWCF timing starts right before the remote call.
                watch.Start();

                string sCrypto = string.Empty;

                m_dtLastAccessAttempt = DateTime.UtcNow;
                // Groups and Profiles are sent as given; a null or empty array is not checked here
                // and is left for the service to handle.
                clientWCF.SetGroupsProfiles((int)m_SecureTransmissionMethod, sMachine, sUser, Groups, Profiles,
                    fRemoveFirst, ref sCrypto);
                watch.Stop();

                SetAccessSuccess(sMethod, watch.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                // The converted exception is built with _sActor and sMethod, so it names this
                // instance's actor and "…SetGroupsProfilesWCF()".
                throw DpuExceptionFactory.Convert(ex, this._sActor, sMethod);
            }
            catch (CommunicationObjectFaultedException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (FaultException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (CommunicationException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (Exception ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                // Anything else from the call is also wrapped with ErrorCode.rpcFault, so callers
                // cannot tell a local exception from a remote failure by the code alone.
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            finally
            {
                // Cleanup also runs on success, so every call opens and releases its own channel.
                clientWCF.Abort();
                clientWCF.Close();
            }
        }

        /// <summary>
        /// Invokes the CollectKnownStations method on the server - technology independent
        /// </summary>
        public void CollectKnownStations(string sMachine, string sUser, out string[] Stations)
        {
            // Stations starts as an empty array; that is what the caller gets if no transport case
            // matches.
            Stations = new string[0];

            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    CollectKnownStationsWSE(sMachine, sUser, out Stations);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    CollectKnownStationsWCF(sMachine, sUser, out Stations);
                    break;
            }
        }


        /// <summary>
        /// Invokes the CollectKnownStations method on the server - using the WSE protocol
        /// </summary>
        private void CollectKnownStationsWSE(string sMachine, string sUser, out string[] Stations)
        {
            // The default is replaced by whatever the WSE client writes to its out parameter.
            Stations = new string[0];

            string sMethod = GetType().Name + ".CollectKnownStationsWSE()";

            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient client = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                client.InitConnection(m_sHost, m_nPort, BaseProtocol.HTTP, false, -1, true, m_sModule);

                // Connection settings come from the instance fields; only the caller identity is
                // passed in.
                client.CollectKnownStations(sMachine, sUser, out Stations);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Invokes the CollectKnownStations method on the server - using the WCF protocol
        /// </summary>
        private void CollectKnownStationsWCF(string sMachine, string sUser, out string[] Stations)
        {
            // Default kept only if the call throws before assignment; on success the service's
            // reply replaces it.
            Stations = new string[0];

            DpuWCFServiceProxy.DpuServiceClient clientWCF = CreateServiceClientWCF();
            Stopwatch watch = new Stopwatch();
            string sMethod = GetType().Name + ".CollectKnownStationsWCF()";

            try
            {
                watch.Start();

                string sCrypto = string.Empty;

                // The attempt time is recorded before the call and is not cleared if the call
                // fails.
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The returned array replaces the empty default as it is, so a null reply from the
                // service reaches the caller as null, not as an empty array.
                Stations = clientWCF.CollectKnownStations((int)m_SecureTransmissionMethod, sMachine, sUser, ref sCrypto);
                watch.Stop();

                // Reports the elapsed time; it runs only after Stations has been assigned.
                SetAccessSuccess(sMethod, watch.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                // Typed service faults are converted by DpuExceptionFactory with this method's
                // name for context.
                throw DpuExceptionFactory.Convert(ex, this._sActor, sMethod);
            }
            catch (CommunicationObjectFaultedException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (FaultException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (CommunicationException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (Exception ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            finally
            {
                // Releases the per-call client on every exit path.
                clientWCF.Abort();
                clientWCF.Close();
            }
        }


        /// <summary>
        /// Invokes the SetGroupsStations method on the server - technology independent
        /// </summary>
        public void SetGroupsStations(string sMachine, string sUser, string[] Groups, string[] Stations,
            bool fRemoveAllFirst)
        {
            // fRemoveAllFirst is passed through to the server unchanged on both transports.
            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    SetGroupsStationsWSE(sMachine, sUser, Groups, Stations, fRemoveAllFirst);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    SetGroupsStationsWCF(sMachine, sUser, Groups, Stations, fRemoveAllFirst);
                    break;
            }
        }

        /// <summary>
        /// Invokes the SetGroupsStations method on the server - using the WSE protocol
        /// </summary>
        private void SetGroupsStationsWSE(string sMachine, string sUser, string[] Groups, string[] Stations,
            bool fRemoveAllFirst)
        {
            string sMethod = GetType().Name + ".SetGroupsStationsWSE()";

            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient client = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                // Each call connects a new WSE client over HTTP using this instance's host, port
                // and module.
                client.InitConnection(m_sHost, m_nPort, BaseProtocol.HTTP, false, -1, true, m_sModule);

                client.SetGroupsStations(sMachine, sUser, Groups, Stations, fRemoveAllFirst);
            }
            catch (Exception ex)
            {
                // The WSE client's exception reaches the caller unwrapped.
                throw ex;
            }
        }


        /// <summary>
        /// Invokes the SetGroupsStations method on the server - using the WCF protocol
        /// </summary>
        private void SetGroupsStationsWCF(string sMachine, string sUser, string[] Groups, string[] Stations,
            bool fRemoveAllFirst)
        {
            DpuWCFServiceProxy.DpuServiceClient clientWCF = CreateServiceClientWCF();
            Stopwatch watch = new Stopwatch();
            string sMethod = GetType().Name + ".SetGroupsStationsWCF()";

            try
            {
                // Timing starts before local setup, as in SetGroupsProfilesWCF, so the elapsed
                // time includes the access stamp.
                watch.Start();

                string sCrypto = string.Empty;

                m_dtLastAccessAttempt = DateTime.UtcNow;
                // Groups and Stations are sent as they are, with the secure-transmission method as
                // an integer and sCrypto by ref.
                clientWCF.SetGroupsStations((int)m_SecureTransmissionMethod, sMachine, sUser, Groups, Stations,
                    fRemoveAllFirst, ref sCrypto);
                watch.Stop();

                SetAccessSuccess(sMethod, watch.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                // A typed DPU fault is turned into a DpuException by the factory, keeping the
                // server's details.
                throw DpuExceptionFactory.Convert(ex, this._sActor, sMethod);
            }
            catch (CommunicationObjectFaultedException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (FaultException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (CommunicationException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (Exception ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            finally
            {
                clientWCF.Abort();
                // The client is released after both success and failure.
                clientWCF.Close();
            }
        }

        /// <summary>
        /// Invokes the GetGroupStations metod on the server - technology independent
        /// </summary>
        public string[] GetGroupStations(string sMachine, string sUser, string[] Groups)
        {
            // Starts empty and is returned unchanged when m_WSTechnologyType matches neither case,
            // so callers get an empty array rather than null.
            string[] Stations = new string[0];

            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    Stations = GetGroupStationsWSE(sMachine, sUser, Groups);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    Stations = GetGroupStationsWCF(sMachine, sUser, Groups);
                    break;
            }

            // Returns whatever the chosen variant produced; that can be null if the service
            // returned null.
            return Stations;
        }


        /// <summary>
        /// Invokes the GetGroupStations method on the server - using the WSE protocol
        /// </summary>
        private string[] GetGroupStationsWSE(string sMachine, string sUser, string[] Groups)
        {
            string[] Stations = new string[0];

            string sMethod = GetType().Name + ".GetGroupStationsWSE()";

            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient client = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                client.InitConnection(m_sHost, m_nPort, BaseProtocol.HTTP, false, -1, true, m_sModule);

                // The WSE client's result replaces the empty default directly.
                Stations = client.GetGroupStations(sMachine, sUser, Groups);
            }
            catch (Exception ex)
            {
                // Exceptions from the WSE client go out unwrapped.
                throw ex;
            }

            return Stations;
        }


        /// <summary>
        /// Invokes the GetGroupStations method on the server - using the WCF protocol
        /// </summary>
        private string[] GetGroupStationsWCF(string sMachine, string sUser, string[] Groups)
        {
            // Empty default; the service's reply replaces it on success.
            string[] Stations = new string[0];

            DpuWCFServiceProxy.DpuServiceClient clientWCF = CreateServiceClientWCF();
            Stopwatch watch = new Stopwatch();
            string sMethod = GetType().Name + ".GetGroupStationsWCF()";

            try
            {
                watch.Start();

                string sCrypto = string.Empty;

                m_dtLastAccessAttempt = DateTime.UtcNow;
                // Only the first three arguments come from the caller; the secure-transmission
                // method and sCrypto come from this instance.
                Stations = clientWCF.GetGroupStations((int)m_SecureTransmissionMethod, sMachine, sUser, Groups,
                    ref sCrypto);
                watch.Stop();

                SetAccessSuccess(sMethod, watch.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                // Service-defined faults keep their details; other failures below become plain
                // rpcFault exceptions.
                throw DpuExceptionFactory.Convert(ex, this._sActor, sMethod);
            }
            catch (CommunicationObjectFaultedException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (FaultException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (CommunicationException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (Exception ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            finally
            {
                clientWCF.Abort();
                // Runs before the return below on success and before the exception leaves on
                // failure.
                clientWCF.Close();
            }

            // Reached only after a successful call, since every catch block throws.
            return Stations;
        }


        /// <summary>
        /// Invokes the CreateGroups method on the server - technology independent
        /// </summary>
        public void CreateGroups(string sMachine, string sUser, string[] Groups)
        {
            // If neither transport matches, no groups are created and no error is raised.
            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    CreateGroupsWSE(sMachine, sUser, Groups);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    CreateGroupsWCF(sMachine, sUser, Groups);
                    break;
            }
        }

        /// <summary>
        /// Invokes the CreateGroups method on the server - using the WSE protocol
        /// </summary>
        private void CreateGroupsWSE(string sMachine, string sUser, string[] Groups)
        {
            string sMethod = GetType().Name + ".CreateGroupsWSE()";

            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient client = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                client.InitConnection(m_sHost, m_nPort, BaseProtocol.HTTP, false, -1, true, m_sModule);

                // Passes the group names unchanged to the WSE client.
                client.CreateGroups(sMachine, sUser, Groups);
            }
            catch (Exception ex)
            {
                // The WSE client's exception reaches the caller unwrapped.
                throw ex;
            }
        }


        /// <summary>
        /// Invokes the CreateGroups method on the server - using the WCF protocol
        /// </summary>
        private void CreateGroupsWCF(string sMachine, string sUser, string[] Groups)
        {
            DpuWCFServiceProxy.DpuServiceClient clientWCF = CreateServiceClientWCF();
            Stopwatch watch = new Stopwatch();
            string sMethod = GetType().Name + ".CreateGroupsWCF()";

            try
            {
                watch.Start();

                string sCrypto = string.Empty;

                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The group names are sent in the caller's order; any handling of duplicates or
                // existing names is left to the service.
                clientWCF.CreateGroups((int)m_SecureTransmissionMethod, sMachine, sUser, Groups, ref sCrypto);
                watch.Stop();

                SetAccessSuccess(sMethod, watch.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                // DPU faults from CreateGroups become DpuExceptions through the factory, with
                // "…CreateGroupsWCF()" as the method name.
                throw DpuExceptionFactory.Convert(ex, this._sActor, sMethod);
            }
            catch (CommunicationObjectFaultedException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (FaultException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (CommunicationException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (Exception ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                // Any other failure is reported as rpcFault with the original message.
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            finally
            {
                clientWCF.Abort();
                clientWCF.Close();
            }
        }

        /// <summary>
        /// Invokes the ChangeGroupName method on the server - technology independent
        /// </summary>
        public void ChangeGroupName(string sMachine, string sUser, string sOldName, string sNewName)
        {
            // Renames one group, identified by sOldName, to sNewName. Nothing happens if no
            // transport case matches.
            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    ChangeGroupNameWSE(sMachine, sUser, sOldName, sNewName);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    ChangeGroupNameWCF(sMachine, sUser, sOldName, sNewName);
                    break;
            }
        }

        /// <summary>
        /// Invokes the ChangeGroupName method on the server - using the WSE protocol
        /// </summary>
        private void ChangeGroupNameWSE(string sMachine, string sUser, string sOldName, string sNewName)
        {
            string sMethod = GetType().Name + ".ChangeGroupNameWSE()";

            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient client = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                client.InitConnection(m_sHost, m_nPort, BaseProtocol.HTTP, false, -1, true, m_sModule);

                // Old and new names are forwarded unchanged to the WSE client.
                client.ChangeGroupName(sMachine, sUser, sOldName, sNewName);
            }
            catch (Exception ex)
            {
                // The WSE client's exception reaches the caller unwrapped.
                throw ex;
            }
        }


        /// <summary>
        /// Invokes the ChangeGroupName method on the server - using the WCF protocol
        /// </summary>
        private void ChangeGroupNameWCF(string sMachine, string sUser, string sOldName, string sNewName)
        {
            DpuWCFServiceProxy.DpuServiceClient clientWCF = CreateServiceClientWCF();
            Stopwatch watch = new Stopwatch();
            string sMethod = GetType().Name + ".ChangeGroupNameWCF()";

            try
            {
                watch.Start();

                string sCrypto = string.Empty;

                m_dtLastAccessAttempt = DateTime.UtcNow;
                // Both names are sent as given; this method neither validates them nor checks that
                // they differ.
                clientWCF.ChangeGroupName((int)m_SecureTransmissionMethod, sMachine, sUser, sOldName, sNewName,
                    ref sCrypto);
                watch.Stop();

                SetAccessSuccess(sMethod, watch.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                // Typed service faults, such as a rejected rename, come back through
                // DpuExceptionFactory with their details.
                throw DpuExceptionFactory.Convert(ex, this._sActor, sMethod);
            }
            catch (CommunicationObjectFaultedException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (FaultException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (CommunicationException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (Exception ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            finally
            {
                clientWCF.Abort();
                // The per-call client is released on every path.
                clientWCF.Close();
            }
        }

        /// <summary>
        /// Invokes the RemoveGroups method on the server - technology independent
        /// </summary>
        public void RemoveGroups(string sMachine, string sUser, string[] Groups)
        {
            // Removes the named groups through the chosen transport; if no transport case matches,
            // the call does nothing.
            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    RemoveGroupsWSE(sMachine, sUser, Groups);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    RemoveGroupsWCF(sMachine, sUser, Groups);
                    break;
            }
        }

        /// <summary>
        /// Invokes the RemoveGroups method on the server - using the WSE protocol
        /// </summary>
        private void RemoveGroupsWSE(string sMachine, string sUser, string[] Groups)
        {
            string sMethod = GetType().Name + ".RemoveGroupsWSE()";

            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient client = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                client.InitConnection(m_sHost, m_nPort, BaseProtocol.HTTP, false, -1, true, m_sModule);

                // The group array goes to the WSE client unchanged.
                client.RemoveGroups(sMachine, sUser, Groups);
            }
            catch (Exception ex)
            {
                // Exceptions from the WSE client reach the caller unwrapped.
                throw ex;
            }
        }


        /// <summary>
        /// Invokes the RemoveGroups method on the server - using the WCF protocol
        /// </summary>
        private void RemoveGroupsWCF(string sMachine, string sUser, string[] Groups)
        {
            DpuWCFServiceProxy.DpuServiceClient clientWCF = CreateServiceClientWCF();
            Stopwatch watch = new Stopwatch();
            string sMethod = GetType().Name + ".RemoveGroupsWCF()";

            try
            {
                watch.Start();

                string sCrypto = string.Empty;

                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The attempt time was stamped just before this call, so it stays set even if the
                // removal fails.
                clientWCF.RemoveGroups((int)m_SecureTransmissionMethod, sMachine, sUser, Groups, ref sCrypto);
                watch.Stop();

                SetAccessSuccess(sMethod, watch.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                // A typed fault from RemoveGroups is converted with this instance's actor and
                // method name.
                throw DpuExceptionFactory.Convert(ex, this._sActor, sMethod);
            }
            catch (CommunicationObjectFaultedException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (FaultException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (CommunicationException ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            catch (Exception ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw new DpuException(this._sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            finally
            {
                // Releases the channel opened for this call, whether the removal succeeded or not.
                clientWCF.Abort();
                clientWCF.Close();
            }
        }

        /// <summary>
        /// Invokes the GetLogContent method on the server to retrieve the last count entries of the log file
        /// technology independent
        /// </summary>
        /// <param name="sMachine">the machine of the caller</param>
        /// <param name="sUser">the user of the caller</param>
        /// <param name="nCount">the number of the last log entries to be returned</param>
        public void GetLogContent(string sMachine, string sUser, int nCount, out string[] LogMsg, out bool fEnabled)
        {
            // LogMsg defaults to an empty array and fEnabled to false; the caller sees these
            // values when no transport case matches.
            LogMsg = new string[0];
            fEnabled = false;

            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    // On WSE the out values come from the WSE client; on WCF they come from
                    // GetLogContentWCF.
                    GetLogContentWSE(sMachine, sUser, nCount, out LogMsg, out fEnabled);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    GetLogContentWCF(sMachine, sUser, nCount, out LogMsg, out fEnabled);
                    break;
            }
        }

        /// <summary>
        /// Invokes the GetLogContent method on the server to retrieve the last count entries of the log file
        /// using WSE
        /// </summary>
        /// <param name="sMachine">the machine of the caller</param>
        /// <param name="sUser">the user of the caller</param>
        /// <param name="nCount">the number of the last log entries to be returned</param>
        private void GetLogContentWSE(string sMachine, string sUser, int nCount, out string[] LogMsg, out bool fEnabled)
        {
            // These defaults stay in place only until the WSE client assigns its out parameters.
            LogMsg = new string[0];
            fEnabled = false;

            string sMethod = GetType().Name + ".GetLogContentWSE()";

            try
            {
                // As in the other WSE variants, a new client is built and connected over HTTP for
                // this one call.
                DpuProxyLayer.Proxies.DpuServiceClient client = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                client.InitConnection(m_sHost, m_nPort, BaseProtocol.HTTP, false, -1, true, m_sModule);

                // nCount goes to the WSE client unchanged; how many entries come back is up to the
                // server.
                client.GetLogContent(sMachine, sUser, nCount, out LogMsg, out fEnabled);
            }
            catch (Exception ex)
            {
                // The WSE client's exception reaches the caller unwrapped, with no access
                // statistics recorded.
                throw ex;
            }
        }

        #endregion
    }
}
