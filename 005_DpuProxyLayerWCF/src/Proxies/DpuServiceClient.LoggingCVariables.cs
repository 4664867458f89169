/*
 * Routes logging, station-profile and C-variable requests to the DPU service over one of two
 * transports, picked by m_WSTechnologyType. Each public method is a switch that hands its
 * arguments to a WSE or a WCF variant. The WSE variants build a new legacy proxy per call and pass
 * exceptions through unwrapped. The WCF variants share one pattern: create a client, stamp
 * m_dtLastAccessAttempt, time the remote call with a Stopwatch, report the outcome through
 * SetAccessSuccess or SetAccessFault, and turn every failure into a DpuException. The finally
 * block then tears the client down, so no WCF client outlives a single call.
 */
using System;
using System.ServiceModel;
using System.Text;
using DpuProxyLayer.Proxies;
using RentaRo.Exceptions;

namespace DpuProxyLayerWCF.Proxies
{
    /// <summary>
    /// Main class to access the Dpu services.
    /// </summary>
    public partial class DpuServiceClient
    {
        /// <summary>
        /// Fetches log lines and the logging-enabled flag over WCF only; no WSE counterpart or
        /// dispatcher for it appears here. nCount, sMachine and sUser go to the service unchanged,
        /// and LogMsg receives whatever array the service returns.
        /// </summary>
        private void 
        GetLogContentWCF(string sMachine, string sUser, int nCount, out string [] LogMsg, out bool fEnabled)
        {
            // Both out parameters get defined values (an empty array and false) before any remote
            // work starts, so they never hold stale data.
            LogMsg = new string[0];
            fEnabled = false;
            // The client is created outside the try, so a failure inside CreateServiceClientWCF
            // reaches the caller unwrapped. In that case SetAccessFault is not called and the
            // finally block does not run.
            DpuWCFServiceProxy.DpuServiceClient client = CreateServiceClientWCF();
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            // GetType() returns the runtime type, so a derived class changes the method name that
            // is reported to SetAccessSuccess, SetAccessFault and the exceptions.
            string sMethodName = this.GetType().Name + ".GetLogContentWCF()";
            try
            {
                sw.Start();
                string sMachineNet = string.Empty;
                // The attempt time is stamped in UTC before the call, so it moves forward even
                // when the call then fails.
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // sMachineNet starts empty and is passed by ref as the service contract requires;
                // its returned value is not read here. The secure transmission method travels as
                // its integer value.
                LogMsg = client.GetLogContent((int)m_SecureTransmissionMethod, sMachine, sUser, nCount, ref sMachineNet, out fEnabled);
                sw.Stop();
                // The stopwatch is stopped before reporting, so the elapsed time covers only the
                // remote round-trip and not the client creation done above.
                SetAccessSuccess(sMethodName, sw.Elapsed);
            }
            catch (FaultException<DpuWCFServiceProxy.DpuServiceDpuFaultContainer> fe)
            {
                // The typed fault must be caught first: FaultException<T> derives from
                // FaultException, which derives from CommunicationException. C# rejects a catch of
                // a derived type placed after its base. DpuExceptionFactory.Convert builds the
                // thrown exception from the fault detail, _sActor and the method name.
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw DpuExceptionFactory.Convert(fe, _sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException cofe)
            {
                // CommunicationObjectFaultedException is also a CommunicationException, so it has
                // to come before that clause to be seen on its own. It ends up with the same
                // SOAP_PROTOCOL_FAILURE code, carrying the original message.
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, cofe.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (FaultException fe)
            {
                // An untyped fault lands here only when its detail is not a
                // DpuServiceDpuFaultContainer. Only its message text survives in the new
                // DpuException.
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, fe.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (CommunicationException ce)
            {
                // Other WCF transport errors, such as an unreachable endpoint, are reported with
                // the same error code as the branches above.
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, ce.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (Exception e)
            {
                // Everything else, including a TimeoutException (which is not a
                // CommunicationException), is also reported as SOAP_PROTOCOL_FAILURE. The fault is
                // recorded before the exception is thrown.
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, e.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            finally
            {
                // The finally block runs on success as well, so each WCF client serves exactly one
                // call. Abort comes first because it tears down the channel even when it is
                // faulted, without waiting for a graceful shutdown.
                client.Abort();
                client.Close();
            }
        }

        /// <summary>
        /// Chooses the transport from m_WSTechnologyType. Any value other than WSE30 or WCF matches
        /// no case, so the method returns without contacting the service and without throwing.
        /// </summary>
        public void ClearLogContent(string sMachine, string sUser)
        {
            switch (m_WSTechnologyType)
            {
                case RentaRo.Common.Enums.WS_TECHNOLOGY_TYPE.WSE30:
                    ClearLogContentWSE(sMachine, sUser);
                    break;
                case RentaRo.Common.Enums.WS_TECHNOLOGY_TYPE.WCF:
                    ClearLogContentWCF(sMachine, sUser);
                    break;
            }
        }

        /// <summary>
        /// The WSE path records no access time, timing or success/fault state, so those statistics
        /// reflect WCF calls only.
        /// </summary>
        private void
        ClearLogContentWSE(string sMachine, string sUser)
        {
            string sMethodName = this.GetType().Name + ".ClearLogContentWSE()";
            try
            {
                // A fresh legacy proxy is built and connected for every call, using the stored
                // host, port and module name.
                DpuProxyLayer.Proxies.DpuServiceClient proxy = new DpuProxyLayer.Proxies.DpuServiceClient(false);
                proxy.InitConnection(m_sHost, m_nPort, RentaRo.Common.Enums.BaseProtocol.SOAP, false, -1, true, m_sModule);
                proxy.ClearLogContent(sMachine, sUser);
            }
            catch (Exception e)
            {
                // The same exception object is rethrown, not wrapped in DpuException, so WSE
                // callers see the legacy proxy's own exception types.
                throw e;
            }
        }

        /// <summary>
        /// Same create, stamp, time, report and tear-down sequence as GetLogContentWCF. The service
        /// receives sMachine and sUser as given.
        /// </summary>
        private void
        ClearLogContentWCF(string sMachine, string sUser)
        {
            DpuWCFServiceProxy.DpuServiceClient client = CreateServiceClientWCF();
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            string sMethodName = this.GetType().Name + ".ClearLogContentWCF()";
            try
            {
                sw.Start();
                string sMachineNet = string.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The operation returns nothing; success is inferred only from the absence of an
                // exception.
                client.ClearLogContent((int)m_SecureTransmissionMethod, sMachine, sUser, ref sMachineNet);
                sw.Stop();
                SetAccessSuccess(sMethodName, sw.Elapsed);
            }
            catch (FaultException<DpuWCFServiceProxy.DpuServiceDpuFaultContainer> fe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                // A typed service fault keeps its converted form; every other failure below
                // becomes a generic SOAP_PROTOCOL_FAILURE.
                throw DpuExceptionFactory.Convert(fe, _sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException cofe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, cofe.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (FaultException fe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, fe.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (CommunicationException ce)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, ce.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (Exception e)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, e.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            finally
            {
                // Runs whether the clear succeeded or threw, so the client is never reused for a
                // later call.
                client.Abort();
                client.Close();
            }
        }

        /// <summary>
        /// fEnable is passed by ref through either transport, so after the call the caller's
        /// variable holds whatever value the service sends back. If m_WSTechnologyType matches no
        /// case, fEnable keeps the caller's value.
        /// </summary>
        public void EnableLogging(string sMachine, string sUser, ref bool fEnable)
        {
            switch (m_WSTechnologyType)
            {
                case RentaRo.Common.Enums.WS_TECHNOLOGY_TYPE.WSE30:
                    EnableLoggingWSE(sMachine, sUser, ref fEnable);
                    break;
                case RentaRo.Common.Enums.WS_TECHNOLOGY_TYPE.WCF:
                    EnableLoggingWCF(sMachine, sUser, ref fEnable);
                    break;
            }
        }

        /// <summary>
        /// Forwards to the legacy proxy; the by-ref flag goes through unchanged, so the caller sees
        /// the legacy service's returned value.
        /// </summary>
        private void
        EnableLoggingWSE(string sMachine, string sUser, ref bool fEnable)
        {
            string sMethodName = this.GetType().Name + ".EnableLoggingWSE()";
            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient proxy = new DpuProxyLayer.Proxies.DpuServiceClient(false);
                proxy.InitConnection(m_sHost, m_nPort, RentaRo.Common.Enums.BaseProtocol.SOAP, false, -1, true, m_sModule);
                proxy.EnableLogging(sMachine, sUser, ref fEnable);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void
        EnableLoggingWCF(string sMachine, string sUser, ref bool fEnable)
        {
            DpuWCFServiceProxy.DpuServiceClient client = CreateServiceClientWCF();
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            string sMethodName = this.GetType().Name + ".EnableLoggingWCF()";
            try
            {
                sw.Start();
                string sMachineNet = string.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // fEnable is placed before sMachineNet in the WCF contract, unlike the other
                // operations, where sMachineNet comes last or follows other ref values.
                client.EnableLogging((int)m_SecureTransmissionMethod, sMachine, sUser, ref fEnable, ref sMachineNet);
                sw.Stop();
                SetAccessSuccess(sMethodName, sw.Elapsed);
            }
            catch (FaultException<DpuWCFServiceProxy.DpuServiceDpuFaultContainer> fe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw DpuExceptionFactory.Convert(fe, _sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException cofe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, cofe.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (FaultException fe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, fe.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (CommunicationException ce)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, ce.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (Exception e)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, e.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            finally
            {
                client.Abort();
                client.Close();
            }
        }

        /// <summary>
        /// Profiles is a ref parameter the callee adds to, so the caller must supply an existing
        /// StringArray. If m_WSTechnologyType matches no case, Profiles is left untouched.
        /// </summary>
        public void
        GetStationProfiles(string sMachine, string sUser, string sStation, ref RentaRo.HelpClasses.StringArray Profiles)
        {
            switch (m_WSTechnologyType)
            {
                case RentaRo.Common.Enums.WS_TECHNOLOGY_TYPE.WSE30:
                    GetStationProfilesWSE(sMachine, sUser, sStation, ref Profiles);
                    break;
                case RentaRo.Common.Enums.WS_TECHNOLOGY_TYPE.WCF:
                    GetStationProfilesWCF(sMachine, sUser, sStation, ref Profiles);
                    break;
            }
        }

        /// <summary>
        /// Public, unlike the other WSE variants, so callers can reach this transport directly and
        /// bypass the m_WSTechnologyType switch.
        /// </summary>
        public void
        GetStationProfilesWSE(string sMachine, string sUser, string sStation, ref RentaRo.HelpClasses.StringArray Profiles)
        {
            string sMethodName = this.GetType().Name + ".GetStationProfilesWSE()";
            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient proxy = new DpuProxyLayer.Proxies.DpuServiceClient(false);
                proxy.InitConnection(m_sHost, m_nPort, RentaRo.Common.Enums.BaseProtocol.SOAP, false, -1, true, m_sModule);
                // The legacy proxy receives the caller's StringArray by ref and fills it itself.
                proxy.GetStationProfiles(sMachine, sUser, sStation, ref Profiles);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Also public, so it can be called whatever m_WSTechnologyType is set to. It still uses
        /// the same WCF client set-up and bookkeeping as the private variants.
        /// </summary>
        public void
        GetStationProfilesWCF(string sMachine, string sUser, string sStation, ref RentaRo.HelpClasses.StringArray Profiles)
        {
            DpuWCFServiceProxy.DpuServiceClient client = CreateServiceClientWCF();
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            string sMethodName = this.GetType().Name + ".GetStationProfilesWCF()";
            try
            {
                sw.Start();
                string sMachineNet = string.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The WCF call names the station whose profiles are asked for, as the old path does.
                string[] myProfiles = client.GetStationProfiles((int)m_SecureTransmissionMethod, sStation, sUser, ref sMachineNet);
                // The returned array is handed to the caller's StringArray rather than replacing
                // it. If Profiles is null, this line throws a NullReferenceException after the
                // remote call has already succeeded.
                Profiles.Add(myProfiles);
                // The stopwatch stops only after Profiles.Add, so the reported time includes
                // adding the results locally.
                sw.Stop();
                SetAccessSuccess(sMethodName, sw.Elapsed);
            }
            catch (FaultException<DpuWCFServiceProxy.DpuServiceDpuFaultContainer> fe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw DpuExceptionFactory.Convert(fe, _sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException cofe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, cofe.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (FaultException fe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, fe.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (CommunicationException ce)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, ce.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (Exception e)
            {
                // This clause also receives local failures such as a null Profiles. Those are
                // recorded through SetAccessFault and reported as SOAP_PROTOCOL_FAILURE, even
                // though the service answered.
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, e.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            finally
            {
                client.Abort();
                client.Close();
            }
        }

        /// <summary>
        /// uiValueStart and uiValueStop are ref on both transports, so the values the service
        /// returns land in the caller's variables. uiPacketSize is only sent. If m_WSTechnologyType
        /// matches no case, both keep the caller's values.
        /// </summary>
        public void
        GetCVariablePacket(string sMachine, string sUser, string sName, uint uiPacketSize, ref uint uiValueStart, ref uint uiValueStop)
        {
            switch (m_WSTechnologyType)
            {
                case RentaRo.Common.Enums.WS_TECHNOLOGY_TYPE.WSE30:
                    GetCVariablePacketWSE(sMachine, sUser, sName, uiPacketSize, ref uiValueStart, ref uiValueStop);
                    break;
                case RentaRo.Common.Enums.WS_TECHNOLOGY_TYPE.WCF:
                    GetCVariablePacketWCF(sMachine, sUser, sName, uiPacketSize, ref uiValueStart, ref uiValueStop);
                    break;
            }
        }

        /// <summary>
        /// Pure forwarding: the ref values pass straight through to the legacy proxy, with no
        /// timing or fault bookkeeping.
        /// </summary>
        private void
        GetCVariablePacketWSE(string sMachine, string sUser, string sName, uint uiPacketSize, ref uint uiValueStart, ref uint uiValueStop)
        {
            string sMethodName = this.GetType().Name + ".GetCVariablePacketWSE()";
            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient proxy = new DpuProxyLayer.Proxies.DpuServiceClient(false);
                proxy.InitConnection(m_sHost, m_nPort, RentaRo.Common.Enums.BaseProtocol.SOAP, false, -1, true, m_sModule);
                proxy.GetCVariablePacket(sMachine, sUser, sName, uiPacketSize, ref uiValueStart, ref uiValueStop);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void
        GetCVariablePacketWCF(string sMachine, string sUser, string sName, uint uiPacketSize, ref uint uiValueStart, ref uint uiValueStop)
        {
            DpuWCFServiceProxy.DpuServiceClient client = CreateServiceClientWCF();
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            string sMethodName = this.GetType().Name + ".GetCVariablePacketWCF()";
            try
            {
                sw.Start();
                string sMachineNet = string.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // Argument order here is secure method, machine, user, name, packet size, the two
                // ref values, then sMachineNet last. Swapping any of the uint arguments would
                // still compile but send the wrong numbers.
                client.GetCVariablePacket((int)m_SecureTransmissionMethod, sMachine, sUser, sName, uiPacketSize, ref uiValueStart, ref uiValueStop, ref sMachineNet);
                sw.Stop();
                SetAccessSuccess(sMethodName, sw.Elapsed);
            }
            catch (FaultException<DpuWCFServiceProxy.DpuServiceDpuFaultContainer> fe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw DpuExceptionFactory.Convert(fe, _sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException cofe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, cofe.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (FaultException fe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, fe.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (CommunicationException ce)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, ce.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (Exception e)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, e.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            finally
            {
                client.Abort();
                client.Close();
            }
        }

        /// <summary>
        /// uiValue is ref, so the caller's variable is overwritten with the value the chosen
        /// transport returns. If m_WSTechnologyType matches no case, it keeps its input.
        /// </summary>
        public void
        GetCVariable(string sMachine, string sUser, string sName, ref uint uiValue)
        {
            switch (m_WSTechnologyType)
            {
                case RentaRo.Common.Enums.WS_TECHNOLOGY_TYPE.WSE30:
                    GetCVariableWSE(sMachine, sUser, sName, ref uiValue);
                    break;
                case RentaRo.Common.Enums.WS_TECHNOLOGY_TYPE.WCF:
                    GetCVariableWCF(sMachine, sUser, sName, ref uiValue);
                    break;
            }
        }

        /// <summary>
        /// The legacy proxy performs the read; any exception it raises is rethrown unchanged.
        /// </summary>
        private void
        GetCVariableWSE(string sMachine, string sUser, string sName, ref uint uiValue)
        {
            string sMethodName = this.GetType().Name + ".GetCVariableWSE()";
            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient proxy = new DpuProxyLayer.Proxies.DpuServiceClient(false);
                proxy.InitConnection(m_sHost, m_nPort, RentaRo.Common.Enums.BaseProtocol.SOAP, false, -1, true, m_sModule);
                proxy.GetCVariable(sMachine, sUser, sName, ref uiValue);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void
        GetCVariableWCF(string sMachine, string sUser, string sName, ref uint uiValue)
        {
            DpuWCFServiceProxy.DpuServiceClient client = CreateServiceClientWCF();
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            string sMethodName = this.GetType().Name + ".GetCVariableWCF()";
            try
            {
                sw.Start();
                string sMachineNet = string.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // uiValue is written by the service response. If the call throws, the caller gets
                // a DpuException instead and should not rely on uiValue.
                client.GetCVariable((int)m_SecureTransmissionMethod, sMachine, sUser, sName, ref uiValue, ref sMachineNet);
                sw.Stop();
                SetAccessSuccess(sMethodName, sw.Elapsed);
            }
            catch (FaultException<DpuWCFServiceProxy.DpuServiceDpuFaultContainer> fe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw DpuExceptionFactory.Convert(fe, _sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException cofe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, cofe.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (FaultException fe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, fe.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (CommunicationException ce)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, ce.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (Exception e)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, e.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            finally
            {
                client.Abort();
                client.Close();
            }
        }

        /// <summary>
        /// Passes the name, packet size and initial value to the selected transport; nothing is
        /// returned. As with the other dispatchers, an unmatched technology type silently does
        /// nothing.
        /// </summary>
        public void
        RegisterCVariable(string sMachine, string sUser, string sName, uint uiPacketSize, uint uiInitialValue)
        {
            switch (m_WSTechnologyType)
            {
                case RentaRo.Common.Enums.WS_TECHNOLOGY_TYPE.WSE30:
                    RegisterCVariableWSE(sMachine, sUser, sName, uiPacketSize, uiInitialValue);
                    break;
                case RentaRo.Common.Enums.WS_TECHNOLOGY_TYPE.WCF:
                    RegisterCVariableWCF(sMachine, sUser, sName, uiPacketSize, uiInitialValue);
                    break;
            }
        }

        /// <summary>
        /// Creates its own legacy connection per call, like every other WSE variant in this class.
        /// </summary>
        private void
        RegisterCVariableWSE(string sMachine, string sUser, string sName, uint uiPacketSize, uint uiInitialValue)
        {
            string sMethodName = this.GetType().Name + ".RegisterCVariableWSE()";
            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient proxy = new DpuProxyLayer.Proxies.DpuServiceClient(false);
                proxy.InitConnection(m_sHost, m_nPort, RentaRo.Common.Enums.BaseProtocol.SOAP, false, -1, true, m_sModule);
                proxy.RegisterCVariable(sMachine, sUser, sName, uiPacketSize, uiInitialValue);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void
        RegisterCVariableWCF(string sMachine, string sUser, string sName, uint uiPacketSize, uint uiInitialValue)
        {
            DpuWCFServiceProxy.DpuServiceClient client = CreateServiceClientWCF();
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            string sMethodName = this.GetType().Name + ".RegisterCVariableWCF()";
            try
            {
                sw.Start();
                string sMachineNet = string.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // uiPacketSize and uiInitialValue are both uint and sit next to each other, so
                // their order must match the contract exactly.
                client.RegisterCVariable((int)m_SecureTransmissionMethod, sMachine, sUser, sName, uiPacketSize, uiInitialValue, ref sMachineNet);
                sw.Stop();
                SetAccessSuccess(sMethodName, sw.Elapsed);
            }
            catch (FaultException<DpuWCFServiceProxy.DpuServiceDpuFaultContainer> fe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw DpuExceptionFactory.Convert(fe, _sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException cofe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, cofe.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (FaultException fe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, fe.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (CommunicationException ce)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, ce.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (Exception e)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, e.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            finally
            {
                client.Abort();
                client.Close();
            }
        }

        /// <summary>
        /// Names goes to the service as given; neither transport checks this array for null or
        /// empty before sending.
        /// </summary>
        public void 
        ResetCVariable(string sMachine, string sUser, string [] Names)
        {
            switch (m_WSTechnologyType)
            {
                case RentaRo.Common.Enums.WS_TECHNOLOGY_TYPE.WSE30:
                    ResetCVariableWSE(sMachine, sUser, Names);
                    break;
                case RentaRo.Common.Enums.WS_TECHNOLOGY_TYPE.WCF:
                    ResetCVariableWCF(sMachine, sUser, Names);
                    break;
            }
        }

        /// <summary>
        /// Forwards the whole name array to the legacy proxy in one request.
        /// </summary>
        private void
        ResetCVariableWSE(string sMachine, string sUser, string[] Names)
        {
            string sMethodName = this.GetType().Name + ".ResetCVariableWSE()";
            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient proxy = new DpuProxyLayer.Proxies.DpuServiceClient(false);
                proxy.InitConnection(m_sHost, m_nPort, RentaRo.Common.Enums.BaseProtocol.SOAP, false, -1, true, m_sModule);
                proxy.ResetCVariable(sMachine, sUser, Names);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void
        ResetCVariableWCF(string sMachine, string sUser, string[] Names)
        {
            DpuWCFServiceProxy.DpuServiceClient client = CreateServiceClientWCF();
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            string sMethodName = this.GetType().Name + ".ResetCVariableWCF()";
            try
            {
                sw.Start();
                string sMachineNet = string.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // All names go in one request. A fault covering any of them surfaces as a single
                // exception for the whole call.
                client.ResetCVariable((int)m_SecureTransmissionMethod, sMachine, sUser, Names, ref sMachineNet);
                sw.Stop();
                SetAccessSuccess(sMethodName, sw.Elapsed);
            }
            catch (FaultException<DpuWCFServiceProxy.DpuServiceDpuFaultContainer> fe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw DpuExceptionFactory.Convert(fe, _sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException cofe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, cofe.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (FaultException fe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, fe.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (CommunicationException ce)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, ce.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (Exception e)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, e.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            finally
            {
                client.Abort();
                client.Close();
            }
        }

        /// <summary>
        /// Same shape as ResetCVariable: one array of names, passed to the selected transport
        /// without any local checks.
        /// </summary>
        public void
        DeleteCVariable(string sMachine, string sUser, string[] Names)
        {
            switch (m_WSTechnologyType)
            {
                case RentaRo.Common.Enums.WS_TECHNOLOGY_TYPE.WSE30:
                    DeleteCVariableWSE(sMachine, sUser, Names);
                    break;
                case RentaRo.Common.Enums.WS_TECHNOLOGY_TYPE.WCF:
                    DeleteCVariableWCF(sMachine, sUser, Names);
                    break;
            }
        }

        /// <summary>
        /// A legacy proxy is built per call; its exceptions are rethrown without wrapping.
        /// </summary>
        private void
        DeleteCVariableWSE(string sMachine, string sUser, string[] Names)
        {
            string sMethodName = this.GetType().Name + ".DeleteCVariableWSE()";
            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient proxy = new DpuProxyLayer.Proxies.DpuServiceClient(false);
                proxy.InitConnection(m_sHost, m_nPort, RentaRo.Common.Enums.BaseProtocol.SOAP, false, -1, true, m_sModule);
                proxy.DeleteCVariable(sMachine, sUser, Names);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void
        DeleteCVariableWCF(string sMachine, string sUser, string[] Names)
        {
            DpuWCFServiceProxy.DpuServiceClient client = CreateServiceClientWCF();
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            string sMethodName = this.GetType().Name + ".DeleteCVariableWCF()";
            try
            {
                sw.Start();
                string sMachineNet = string.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // One request deletes every name in the array; success or failure is reported once
                // for the whole batch.
                client.DeleteCVariable((int)m_SecureTransmissionMethod, sMachine, sUser, Names, ref sMachineNet);
                sw.Stop();
                SetAccessSuccess(sMethodName, sw.Elapsed);
            }
            catch (FaultException<DpuWCFServiceProxy.DpuServiceDpuFaultContainer> fe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw DpuExceptionFactory.Convert(fe, _sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException cofe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, cofe.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (FaultException fe)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, fe.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (CommunicationException ce)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, ce.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            catch (Exception e)
            {
                sw.Stop();
                SetAccessFault(sMethodName, sw.Elapsed);
                throw new DpuException(_sActor, sMethodName, e.Message, RentaRo.ErrorCodes.ErrorCode.SOAP_PROTOCOL_FAILURE);
            }
            finally
            {
                client.Abort();
                client.Close();
            }
        }

        /// <summary>
        /// nCount is passed by ref, so the selected transport can both read and replace it.
        /// </summary>
        public void
        GetCVariableList(string sMachine, string sUser, ref int nCount, out string[] Names, out UInt32[] Values)
        {
            // C# requires out parameters to be assigned before the method returns, and the switch
            // may match no case. Example: with an unknown technology type, the caller gets two
            // empty arrays and an unchanged nCount, and no exception is thrown.
            Values = new uint[0];
            Names = new string[0];
            switch (m_WSTechnologyType)
            {
                case RentaRo.Common.Enums.WS_TECHNOLOGY_TYPE.WSE30:
                    GetCVariableListWSE(sMachine, sUser, ref nCount, out Names, out Values);
                    break;
                case RentaRo.Common.Enums.WS_TECHNOLOGY_TYPE.WCF:
                    GetCVariableListWCF(sMachine, sUser, ref nCount, out Names, out Values);
                    break;
            }
        }

        /// <summary>
        /// Same per-call legacy proxy as the other WSE variants. Names, Values and nCount are
        /// filled by the legacy GetCVariableList.
        /// </summary>
        private void
        GetCVariableListWSE(string sMachine, string sUser, ref int nCount, out string[] Names, out UInt32[] Values)
        {
            // Both out parameters get empty arrays before the remote call, so they have defined
            // values before anything is attempted.
            Values = new uint[0];
            Names = new string[0];
            string sMethodName = this.GetType().Name + ".GetCVariableListWSE()";
            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient proxy = new DpuProxyLayer.Proxies.DpuServiceClient(false);
                proxy.InitConnection(m_sHost, m_nPort, RentaRo.Common.Enums.BaseProtocol.SOAP, false, -1, true, m_sModule);
                // On success, the proxy's out arguments replace the empty arrays set above, and
                // nCount takes the value the proxy writes back.
                proxy.GetCVariableList(sMachine, sUser, ref nCount, out Names, out Values);
            }
            catch (Exception e)
            {
                // The same exception object is rethrown, unwrapped.
                throw e;
            }
        }
    }
}
