/*
 * Forwards DPU service operations to a remote service: reading, writing, deleting, resetting and
 * listing GUI-variables, importing and inspecting licences, reading Emu information, claiming
 * licences, and loading stations with their aliases. Each public method switches on
 * m_WSTechnologyType and calls either a WSE variant or a WCF variant. The WSE variant builds a
 * fresh DpuProxyLayer client, connects it over HTTP with m_sHost, m_nPort and m_sModule, and
 * forwards the call. The WCF variant gets a client from CreateServiceClientWCF, stamps
 * m_dtLastAccessAttempt and times the call with a Stopwatch. It reports the result through
 * SetAccessSuccess or SetAccessFault and rethrows every failure as a DpuException. Each WCF client
 * is aborted in a finally block after its single call, so no channel outlives one operation.
 */
using System; 
using RentaRo.Common.Enums;
using RentaRo.Config;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;
using RentaRo.Statistics;
using System.Diagnostics;

namespace DpuProxyLayerWCF.Proxies
{
    /// <summary>
    /// Provides access to the IrisIIService Dpu services .
    /// </summary>
    public partial class DpuServiceClient
    {
        #region public Methods


        #region access

        /// <summary>
        /// Get all Stations and all Aliases from the current Station.
        /// </summary>
        /// <param name="sMachine">Station</param>
        /// <param name="sUser">Nt user</param>
        /// <param name="Stations">All Stations</param>
        /// <param name="Aliases">All Aliases list form current Station</param>
        /// <returns>True when the lists were loaded</returns>
        private bool GetAliasesListWCF(string sMachine, string sUser, out string[] Stations, out string[] Aliases)
        {
            // bResult becomes true only after the remote call returns. Every catch clause below
            // rethrows, so in practice the method either returns true or throws.
            bool bResult = false;

            // Both out arrays get empty defaults before anything else, because C# requires out
            // parameters to be assigned before the method can return. On success the remote call
            // replaces both.
            Aliases = new string[0];
            Stations = new string[0];
            // The client is created outside the try so that the finally block can reach it. If
            // CreateServiceClientWCF itself throws, no fault statistic is recorded and the
            // exception reaches the caller unwrapped.
            DpuWCFServiceProxy.DpuServiceClient oProxy = this.CreateServiceClientWCF();
            Stopwatch oStopwatch = new Stopwatch();
            // The name comes from the runtime type, so for this class it reads
            // "DpuServiceClient.GetAliasesListWCF()". It tags both the access statistics and any
            // DpuException raised below.
            string sMethodName = this.GetType().Name + ".GetAliasesListWCF()";

            try
            {
                // Timing starts before the access timestamp and the call, so the measured span
                // covers the whole round trip to the service.
                oStopwatch.Start();

                string sCompression = String.Empty;
                // m_dtLastAccessAttempt is instance state shared by every WCF call in this class.
                // It is set in UTC just before the service is contacted, whether or not the call
                // then succeeds.
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The secure transmission setting travels as its integer value. The station list
                // is the call's return value, while the alias list arrives through the out
                // parameter. sCompression starts empty for every call.
                Stations = oProxy.GetAliasesList((int)this.m_SecureTransmissionMethod, sMachine, sUser, ref sCompression, out Aliases);
                // The stopwatch stops before the success bookkeeping, so the reported duration is
                // the service call alone.
                oStopwatch.Stop();
                bResult = true;
                // This call sits inside the try, so an exception thrown here would fall into the
                // general catch below. It would then be counted as a fault as well.
                SetAccessSuccess(sMethodName, oStopwatch.Elapsed);

            }
            catch (System.ServiceModel.FaultException<DpuWCFServiceProxy.DpuServiceDpuFaultContainer> e)
            {
                // Each catch clause stops the stopwatch first, so the fault statistic carries the
                // time spent until the failure. Stopping an already stopped Stopwatch changes
                // nothing.
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                // Typed faults carry the service's DPU fault container, which
                // DpuExceptionFactory.Convert turns into the exception handed to the caller,
                // together with the actor and method name. This clause must precede the plain
                // FaultException clause, because FaultException<T> derives from FaultException.
                throw DpuExceptionFactory.Convert(e, _sActor, sMethodName);
            }
            catch (System.ServiceModel.CommunicationObjectFaultedException ce)
            {
                // This clause handles a channel that is already in the Faulted state. Its message
                // is wrapped in a DpuException with ErrorCode.GENERAL_COMMUNICATION.
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ce.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (System.ServiceModel.FaultException f)
            {
                // Untyped SOAP faults, which carry no DPU fault container, get the same
                // GENERAL_COMMUNICATION code as transport failures. Only the message text tells
                // them apart.
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            f.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                // This clause catches the remaining WCF communication failures, for example an
                // unreachable endpoint. It has to follow the two clauses above, since both of
                // their exception types derive from CommunicationException.
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ce.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (Exception ge)
            {
                // Everything else ends here, including a TimeoutException, which is not a
                // CommunicationException. It is still reported with GENERAL_COMMUNICATION and the
                // original message.
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ge.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            finally
            {
                // This block runs after success and after failure alike. Abort tears the channel
                // down at once instead of closing it gracefully, so every call needs a new client
                // from CreateServiceClientWCF.
                oProxy.Abort();
                oProxy.Close();
            }

            // This line is reached only when no exception escaped, so the value returned here is
            // true.
            return bResult;
        }
        #endregion

        #region GUI-Variablen
        /// <summary>
        /// Method to read a GUI-Variable form the DPU
        /// </summary>
        /// <param name="sMachine">Machine name e.g. #C01S01</param>
        /// <param name="sUser">NT user name</param>
        /// <param name="sName">Parameter name to be read.e.g. "KufenDicke"</param>
        /// <param name="sValue">The value of the parameter, XML formatted</param>
        public void GetGVariable(string sMachine, string sUser, String sName, ref String sValue)
        {
            // The call is dispatched on the configured web-service technology. Any value other
            // than WSE or WCF matches no case, so no request is made and sValue stays as the
            // caller passed it.
            switch (this.m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    GetGVariableWSE(sMachine, sUser, sName, ref sValue);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    GetGVariableWCF(sMachine, sUser, sName, ref sValue);
                    break;
            }
        }
        /// <summary>
        /// Reads one GUI-variable over the WSE path. There is no stopwatch, no access statistic and
        /// no update of m_dtLastAccessAttempt on this path.
        /// </summary>
        private void GetGVariableWSE(string sMachine, string sUser, String sName, ref String sValue)
        {
            string sMethodName = this.GetType().Name + ".GetGVariableWSE()";
            try
            {
                // A new client is built for every call, with literal constructor arguments; no
                // client is cached between calls.
                DpuProxyLayer.Proxies.DpuServiceClient oProxy = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                // InitConnection must run before any operation on the client. It points the client
                // at m_sHost and m_nPort over BaseProtocol.HTTP for module m_sModule.
                oProxy.InitConnection(m_sHost, this.m_nPort, BaseProtocol.HTTP, false, -1, true, m_sModule);
                // sValue is passed by reference, so the legacy client writes the read value
                // straight into the caller's variable.
                oProxy.GetGVariable(sMachine, sUser, sName, ref sValue);
            }
            catch (Exception ex)
            {
                // The caught exception object is rethrown as is. WSE callers therefore see
                // whatever type the legacy client raised, not a DpuException built here.
                throw ex;
            }
        }
        /// <summary>
        /// Reads one GUI-variable over the WCF path, using the same timing, statistics and fault
        /// mapping as GetAliasesListWCF.
        /// </summary>
        private void GetGVariableWCF(string sMachine, string sUser, String sName, ref String sValue)
        {
            // As in the other WCF variants, the client lives outside the try so that the finally
            // block can abort it.
            DpuWCFServiceProxy.DpuServiceClient oProxy = this.CreateServiceClientWCF();
            Stopwatch oStopwatch = new Stopwatch();
            string sMethodName = this.GetType().Name + ".GetGVariableWCF()";

            try
            {
                oStopwatch.Start();

                string sCompression = String.Empty;
                // The shared last-access stamp is refreshed just before the read request leaves.
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // sValue is a ref parameter of the WCF operation. The caller's current value is
                // sent with the request, and the service's reply overwrites it.
                oProxy.GetGVariable((int)this.m_SecureTransmissionMethod, sMachine, sUser, sName, ref sValue, ref sCompression);
                oStopwatch.Stop();
                // Success is recorded only once the service has answered; any exception skips this
                // line and goes to a catch clause instead.
                SetAccessSuccess(sMethodName, oStopwatch.Elapsed);

            }
            catch (System.ServiceModel.FaultException<DpuWCFServiceProxy.DpuServiceDpuFaultContainer> e)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                // A DPU fault raised while reading the variable is converted with this method's
                // name, so the resulting exception names the WCF read.
                throw DpuExceptionFactory.Convert(e, _sActor, sMethodName);
            }
            catch (System.ServiceModel.CommunicationObjectFaultedException ce)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ce.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (System.ServiceModel.FaultException f)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            f.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ce.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (Exception ge)
            {
                // Any failure not matched above, whatever its cause, is reported to the caller as
                // a communication error.
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ge.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            finally
            {
                // The client is aborted whether the read succeeded or not, so the next read
                // creates a fresh client.
                oProxy.Abort();
                oProxy.Close();
            }

        }

        /// <summary>
        /// Method to write  GUI-Variable to the DPU. Existing GUI-Variables with the same name will be overwritten.
        /// </summary>
        /// <param name="sStation">Machine name e.g. #C01S01</param>
        /// <param name="sUser">NT user name</param>
        /// <param name="sName">Parameter nameto be set .e.g. "KufenDicke".</param>
        /// <param name="sValue">The new value of the parameter,XML formatted</param>
        public void SetGVariable(string sStation, string sUser, String sName, String sValue)
        {
            // As with reads, a technology value other than WSE or WCF writes nothing and raises no
            // error.
            switch (this.m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    SetGVariableWSE(sStation, sUser, sName, sValue);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    SetGVariableWCF(sStation, sUser, sName, sValue);
                    break;
            }
        }
        /// <summary>
        /// Writes a GUI-variable through the WSE client, following the same create, InitConnection
        /// and forward steps as the read path.
        /// </summary>
        private void SetGVariableWSE(string sStation, string sUser, String sName, String sValue)
        {
            string sMethodName = this.GetType().Name + ".SetGVariableWSE()";
            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient oProxy = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                oProxy.InitConnection(m_sHost, this.m_nPort, BaseProtocol.HTTP, false, -1, true, m_sModule);
                // sValue goes by value here, so nothing is returned to the caller; success is
                // known only from the absence of an exception.
                oProxy.SetGVariable(sStation, sUser, sName, sValue);
            }
            catch (Exception ex)
            {
                // Exceptions from the legacy write propagate with their original type.
                throw ex;
            }
        }
        /// <summary>
        /// Writes one GUI-variable over WCF. The operation returns no data, so success is marked
        /// only by SetAccessSuccess being reached.
        /// </summary>
        private void SetGVariableWCF(string sStation, string sUser, String sName, String sValue)
        {
            DpuWCFServiceProxy.DpuServiceClient oProxy = this.CreateServiceClientWCF();
            Stopwatch oStopwatch = new Stopwatch();
            string sMethodName = this.GetType().Name + ".SetGVariableWCF()";

            try
            {
                oStopwatch.Start();

                string sCompression = String.Empty;
                // The stamp is taken before the write, so a failed write still counts as an access
                // attempt.
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The station, user, name and value go out unchanged. This layer performs no check
                // for empty names or values.
                oProxy.SetGVariable((int)this.m_SecureTransmissionMethod, sStation, sUser, sName, sValue, ref sCompression);
                oStopwatch.Stop();
                SetAccessSuccess(sMethodName, oStopwatch.Elapsed);

            }
            catch (System.ServiceModel.FaultException<DpuWCFServiceProxy.DpuServiceDpuFaultContainer> e)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                // A DPU fault raised by the write, for instance a rejected value, is converted
                // here with the write's method name.
                throw DpuExceptionFactory.Convert(e, _sActor, sMethodName);
            }
            catch (System.ServiceModel.CommunicationObjectFaultedException ce)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ce.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (System.ServiceModel.FaultException f)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            f.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ce.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (Exception ge)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                // Non-communication errors during the write are also mapped to
                // GENERAL_COMMUNICATION.
                throw new DpuException(_sActor,
                            sMethodName,
                            ge.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            finally
            {
                oProxy.Abort();
                // After the write, the client is always released by abort, whether the write
                // worked or failed.
                oProxy.Close();
            }

        }

        /// <summary>
        /// Method to delete a GUI-Variable from the DPU.
        /// </summary>
        /// <param name="sMachine">Machine name e.g. #C01S01</param>
        /// <param name="sUser">NT user name</param>
        /// <param name="Names">Contains the parameter (=gui-variable) names that shall be deleted</param>
        public void DeleteGVariable(string sMachine, string sUser, string[] Names)
        {
            // Names goes to whichever variant matches the technology type exactly as given, with
            // no null or empty check in this layer.
            switch (this.m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    DeleteGVariableWSE(sMachine, sUser, Names);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    DeleteGVariableWCF(sMachine, sUser, Names);
                    break;
            }
        }
        /// <summary>
        /// Deletes GUI-variables through the WSE client, using the same connection set-up as the
        /// other WSE variants.
        /// </summary>
        private void DeleteGVariableWSE(string sMachine, string sUser, string[] Names)
        {
            string sMethodName = this.GetType().Name + ".DeleteGVariableWSE()";
            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient oProxy = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                oProxy.InitConnection(m_sHost, this.m_nPort, BaseProtocol.HTTP, false, -1, true, m_sModule);
                // The whole Names array is passed in one request, not one request per name.
                oProxy.DeleteGVariable(sMachine, sUser, Names);
            }
            catch (Exception ex)
            {
                // Errors from the legacy delete reach the caller unwrapped.
                throw ex;
            }
        }
        /// <summary>
        /// Deletes GUI-variables over WCF. Like the write, it returns nothing, and only an
        /// exception signals failure.
        /// </summary>
        private void DeleteGVariableWCF(string sMachine, string sUser, string[] Names)
        {
            DpuWCFServiceProxy.DpuServiceClient oProxy = this.CreateServiceClientWCF();
            Stopwatch oStopwatch = new Stopwatch();
            string sMethodName = this.GetType().Name + ".DeleteGVariableWCF()";

            try
            {
                oStopwatch.Start();

                string sCompression = String.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // Names travels as a single array in one service operation; sCompression again
                // starts empty.
                oProxy.DeleteGVariable((int)this.m_SecureTransmissionMethod, sMachine, sUser, Names, ref sCompression);
                oStopwatch.Stop();
                SetAccessSuccess(sMethodName, oStopwatch.Elapsed);

            }
            catch (System.ServiceModel.FaultException<DpuWCFServiceProxy.DpuServiceDpuFaultContainer> e)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                // A DPU fault from the delete is converted with this method's name so that it can
                // be traced to the delete.
                throw DpuExceptionFactory.Convert(e, _sActor, sMethodName);
            }
            catch (System.ServiceModel.CommunicationObjectFaultedException ce)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ce.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (System.ServiceModel.FaultException f)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            f.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ce.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (Exception ge)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ge.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            finally
            {
                oProxy.Abort();
                // The client is aborted after the delete on every path.
                oProxy.Close();
            }

        }

        /// <summary>
        /// Method to reset a GUI-Variable from the DPU.
        /// </summary>
        /// <param name="sMachine">Machine name e.g. #C01S01</param>
        /// <param name="sUser">NT user name</param>
        /// <param name="Names">Contains the parameter (=gui-variable) names that shall be resetted</param>
        public void ResetGVariable(string sMachine, string sUser, string[] Names)
        {
            // This has the same dispatch shape as DeleteGVariable but calls the reset operations.
            // An unmatched technology type performs no reset.
            switch (this.m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    ResetGVariableWSE(sMachine, sUser, Names);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    ResetGVariableWCF(sMachine, sUser, Names);
                    break;
            }
        }
        /// <summary>
        /// Resets GUI-variables through the WSE client after the usual InitConnection step.
        /// </summary>
        private void ResetGVariableWSE(string sMachine, string sUser, string[] Names)
        {
            string sMethodName = this.GetType().Name + ".ResetGVariableWSE()";
            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient oProxy = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                oProxy.InitConnection(m_sHost, this.m_nPort, BaseProtocol.HTTP, false, -1, true, m_sModule);
                // The full Names array is forwarded in a single call.
                oProxy.ResetGVariable(sMachine, sUser, Names);
            }
            catch (Exception ex)
            {
                // The original exception from the legacy reset is rethrown.
                throw ex;
            }
        }
        /// <summary>
        /// Resets GUI-variables over WCF and returns no data.
        /// </summary>
        private void ResetGVariableWCF(string sMachine, string sUser, string[] Names)
        {
            DpuWCFServiceProxy.DpuServiceClient oProxy = this.CreateServiceClientWCF();
            Stopwatch oStopwatch = new Stopwatch();
            string sMethodName = this.GetType().Name + ".ResetGVariableWCF()";

            try
            {
                oStopwatch.Start();

                string sCompression = String.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The reset request has the same argument shape as the delete request:
                // transmission method, machine, user, names and compression.
                oProxy.ResetGVariable((int)this.m_SecureTransmissionMethod, sMachine, sUser, Names, ref sCompression);
                oStopwatch.Stop();
                SetAccessSuccess(sMethodName, oStopwatch.Elapsed);

            }
            catch (System.ServiceModel.FaultException<DpuWCFServiceProxy.DpuServiceDpuFaultContainer> e)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                // A DPU fault from the reset is converted with the reset's method name.
                throw DpuExceptionFactory.Convert(e, _sActor, sMethodName);
            }
            catch (System.ServiceModel.CommunicationObjectFaultedException ce)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ce.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (System.ServiceModel.FaultException f)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            f.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ce.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (Exception ge)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ge.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            finally
            {
                oProxy.Abort();
                // As with every WCF call here, the client is aborted once the reset completes or
                // fails.
                oProxy.Close();
            }

        }


        /// <summary>
        /// Method to read all available GUI-Variable and its values form the DPU.
        /// </summary>
        /// <param name="sMachine">Machine name e.g. #C01S01</param>
        /// <param name="sUser">NT user name</param>
        /// <param name="nCount">Number of GUI-Variables</param>
        /// <param name="Names">Value = name of GUI-Variables</param>
        /// <param name="Values">Value of GUI-Variables</param>
        public void GetGVariableList(string sMachine, string sUser, ref int nCount, out string[] Names, out string[] Values)
        {
            // Names and Values are preassigned empty so the caller receives empty arrays when the
            // technology type matches neither case. nCount is passed by reference, so it goes in
            // and comes back.
            Values = new string[0];
            Names = new string[0];
            switch (this.m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    GetGVariableListWSE(sMachine, sUser, ref nCount, out Names, out Values);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    GetGVariableListWCF(sMachine, sUser, ref nCount, out Names, out Values);
                    break;
            }
        }
        /// <summary>
        /// Lists all GUI-variables through the WSE client.
        /// </summary>
        private void GetGVariableListWSE(string sMachine, string sUser, ref int nCount, out string[] Names, out string[] Values)
        {
            // Empty defaults satisfy the out rules, and the legacy call below replaces them on
            // success.
            Values = new string[0];
            Names = new string[0];
            string sMethodName = this.GetType().Name + ".GetGVariableListWSE()";
            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient oProxy = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                oProxy.InitConnection(m_sHost, this.m_nPort, BaseProtocol.HTTP, false, -1, true, m_sModule);
                // nCount, Names and Values are all filled by the legacy client through ref and
                // out.
                oProxy.GetGVariableList(sMachine, sUser, ref nCount, out Names, out Values);
            }
            catch (Exception ex)
            {
                // A failure leaves the caller with the exception alone; the out values do not
                // reach the caller when an exception escapes.
                throw ex;
            }
        }
        /// <summary>
        /// Lists all GUI-variables over WCF, returning names and values as two arrays.
        /// </summary>
        private void GetGVariableListWCF(string sMachine, string sUser, ref int nCount, out string[] Names, out string[] Values)
        {
            // Defaults are set before the client exists, so they are assigned even if client
            // creation throws.
            Values = new string[0];
            Names = new string[0];
            DpuWCFServiceProxy.DpuServiceClient oProxy = this.CreateServiceClientWCF();
            Stopwatch oStopwatch = new Stopwatch();
            string sMethodName = this.GetType().Name + ".GetGVariableListWCF()";

            try
            {
                oStopwatch.Start();

                string sCompression = String.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The order differs from this method's own parameters: the names are the
                // operation's return value, while the values arrive through its out parameter.
                // nCount is both sent and updated by reference.
                Names = oProxy.GetGVariableList((int)this.m_SecureTransmissionMethod, sMachine, sUser, ref nCount, ref sCompression, out Values);
                oStopwatch.Stop();
                // The statistic is recorded after both arrays and the count have been received.
                SetAccessSuccess(sMethodName, oStopwatch.Elapsed);

            }
            catch (System.ServiceModel.FaultException<DpuWCFServiceProxy.DpuServiceDpuFaultContainer> e)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                // A DPU fault from the list call is converted with the listing method's name.
                throw DpuExceptionFactory.Convert(e, _sActor, sMethodName);
            }
            catch (System.ServiceModel.CommunicationObjectFaultedException ce)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ce.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (System.ServiceModel.FaultException f)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            f.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ce.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (Exception ge)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ge.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            finally
            {
                oProxy.Abort();
                // The client is aborted after the listing, whatever the outcome.
                oProxy.Close();
            }

        }
        #endregion

        #region Licence

        /// <summary>
        /// Set License on DPU Emu instance.
        /// </summary>
        /// <param name="sMachine">Machine name e.g. #C01S01</param>
        /// <param name="sUser">NT user name</param>
        /// <param name="sLicenseKeys">License keys (uppercase, tab seperated, tab seperated answer)</param>
        /// <param name="Result">Result after importing the license keys</param>
        public void SetLicense(string sMachine, string sUser, string[] sLicenseKeys, out string[] Result)
        {
            // Result starts empty, so the caller gets an empty array when neither technology case
            // applies.
            Result = new string[0];
            switch (this.m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    SetLicenseWSE(sMachine, sUser, sLicenseKeys, out Result);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    SetLicenseWCF(sMachine, sUser, sLicenseKeys, out Result);
                    break;
            }
        }
        /// <summary>
        /// Imports licence keys through the WSE client and returns the import result.
        /// </summary>
        private void SetLicenseWSE(string sMachine, string sUser, string[] sLicenseKeys, out string[] Result)
        {
            // The empty default is replaced by the legacy client's out value on success.
            Result = new string[0];
            string sMethodName = this.GetType().Name + ".SetLicenseWSE()";
            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient oProxy = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                oProxy.InitConnection(m_sHost, this.m_nPort, BaseProtocol.HTTP, false, -1, true, m_sModule);
                // The whole key array goes in one call, and the per-import answer comes back
                // through Result.
                oProxy.SetLicense(sMachine, sUser, sLicenseKeys, out Result);
            }
            catch (Exception ex)
            {
                // The legacy client's exception is rethrown unchanged.
                throw ex;
            }
        }
        /// <summary>
        /// Imports licence keys over WCF. The service's answer array becomes Result.
        /// </summary>
        private void SetLicenseWCF(string sMachine, string sUser, string[] sLicenseKeys, out string[] Result)
        {
            // Result is set before the client is created, so the out parameter is assigned on
            // every path.
            Result = new string[0];
            DpuWCFServiceProxy.DpuServiceClient oProxy = this.CreateServiceClientWCF();
            Stopwatch oStopwatch = new Stopwatch();
            string sMethodName = this.GetType().Name + ".SetLicenseWCF()";
            try
            {
                oStopwatch.Start();

                string sCompression = String.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The key array is forwarded exactly as received. This layer does no upper-casing
                // or splitting on tab characters.
                Result = oProxy.SetLicense((int)this.m_SecureTransmissionMethod, sMachine, sUser, sLicenseKeys, ref sCompression);
                oStopwatch.Stop();
                SetAccessSuccess(sMethodName, oStopwatch.Elapsed);

            }
            catch (System.ServiceModel.FaultException<DpuWCFServiceProxy.DpuServiceDpuFaultContainer> e)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                // A DPU fault raised during the licence import is converted with this method's
                // name.
                throw DpuExceptionFactory.Convert(e, _sActor, sMethodName);
            }
            catch (System.ServiceModel.CommunicationObjectFaultedException ce)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ce.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (System.ServiceModel.FaultException f)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            f.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ce.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (Exception ge)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ge.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            finally
            {
                oProxy.Abort();
                // The client is aborted after the import attempt on every path.
                oProxy.Close();
            }

        }

        /// <summary>
        /// Get information about the Emu instance in plaintext.
        /// </summary>
        /// <param name="sMachine">Machine name e.g. #C01S01</param>
        /// <param name="sUser">NT user name</param>
        /// <param name="Result">Emu information</param>
        public void GetEmuInformation(string sMachine, string sUser, out string[] Result)
        {
            // As in the other dispatchers, an unmatched technology type leaves Result as an empty
            // array.
            Result = new string[0];
            switch (this.m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    GetEmuInformationWSE(sMachine, sUser, out Result);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    GetEmuInformationWCF(sMachine, sUser, out Result);
                    break;
            }
        }
        /// <summary>
        /// Reads the Emu information through the WSE client.
        /// </summary>
        private void GetEmuInformationWSE(string sMachine, string sUser, out string[] Result)
        {
            Result = new string[0];
            string sMethodName = this.GetType().Name + ".GetEmuInformationWSE()";
            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient oProxy = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                oProxy.InitConnection(m_sHost, this.m_nPort, BaseProtocol.HTTP, false, -1, true, m_sModule);
                // The information lines arrive through the out parameter and replace the empty
                // default.
                oProxy.GetEmuInformation(sMachine, sUser, out Result);
            }
            catch (Exception ex)
            {
                // Errors from the legacy call reach the caller with their original type.
                throw ex;
            }
        }
        /// <summary>
        /// Reads the Emu information over WCF. The returned array is passed through without
        /// parsing.
        /// </summary>
        private void GetEmuInformationWCF(string sMachine, string sUser, out string[] Result)
        {
            Result = new string[0];
            DpuWCFServiceProxy.DpuServiceClient oProxy = this.CreateServiceClientWCF();
            Stopwatch oStopwatch = new Stopwatch();
            string sMethodName = this.GetType().Name + ".GetEmuInformationWCF()";

            try
            {
                oStopwatch.Start();

                string sCompression = String.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // Only the transmission method, machine, user and compression are sent; the
                // information array is the return value.
                Result = oProxy.GetEmuInformation((int)this.m_SecureTransmissionMethod, sMachine, sUser, ref sCompression);
                oStopwatch.Stop();
                SetAccessSuccess(sMethodName, oStopwatch.Elapsed);

            }
            catch (System.ServiceModel.FaultException<DpuWCFServiceProxy.DpuServiceDpuFaultContainer> e)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                // A DPU fault while reading the information is converted with this method's name.
                throw DpuExceptionFactory.Convert(e, _sActor, sMethodName);
            }
            catch (System.ServiceModel.CommunicationObjectFaultedException ce)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ce.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (System.ServiceModel.FaultException f)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            f.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ce.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (Exception ge)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ge.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            finally
            {
                oProxy.Abort();
                // The client is aborted after the read, as in every WCF variant.
                oProxy.Close();
            }

        }
        /// <summary>
        /// Get a overview of all the Emu licenses recognized in the system.(valid and invalid)
        /// </summary>
        /// <param name="sMachine">Machine name e.g. #C01S01</param>
        /// <param name="sUser">NT user name</param>
        /// <param name="Result">License information from the Emu instance</param>
        public void GetLicenseOverView(string sMachine, string sUser, out string[] Result)
        {
            // Result defaults to empty for the case where neither WSE nor WCF is configured.
            Result = new string[0];
            switch (this.m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    GetLicenseOverViewWSE(sMachine, sUser, out Result);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    GetLicenseOverViewWCF(sMachine, sUser, out Result);
                    break;
            }
        }
        /// <summary>
        /// Fetches the licence overview through the WSE client.
        /// </summary>
        private void GetLicenseOverViewWSE(string sMachine, string sUser, out string[] Result)
        {
            Result = new string[0];
            string sMethodName = this.GetType().Name + ".GetLicenseOverViewWSE()";
            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient oProxy = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                oProxy.InitConnection(m_sHost, this.m_nPort, BaseProtocol.HTTP, false, -1, true, m_sModule);
                // The overview arrives as an array of strings through the out parameter.
                oProxy.GetLicenseOverView(sMachine, sUser, out Result);
            }
            catch (Exception ex)
            {
                // Exceptions from the legacy overview call are rethrown as caught.
                throw ex;
            }
        }
        /// <summary>
        /// Fetches the licence overview over WCF and returns the service's array unchanged.
        /// </summary>
        private void GetLicenseOverViewWCF(string sMachine, string sUser, out string[] Result)
        {
            Result = new string[0];
            DpuWCFServiceProxy.DpuServiceClient oProxy = this.CreateServiceClientWCF();
            Stopwatch oStopwatch = new Stopwatch();
            string sMethodName = this.GetType().Name + ".GetLicenseOverViewWCF()";

            try
            {
                oStopwatch.Start();

                string sCompression = String.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The overview array is the operation's return value; no filtering of valid or
                // invalid entries happens here.
                Result = oProxy.GetLicenseOverView((int)this.m_SecureTransmissionMethod, sMachine, sUser, ref sCompression);
                oStopwatch.Stop();
                SetAccessSuccess(sMethodName, oStopwatch.Elapsed);

            }
            catch (System.ServiceModel.FaultException<DpuWCFServiceProxy.DpuServiceDpuFaultContainer> e)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                // A DPU fault from the overview request is converted with this method's name.
                throw DpuExceptionFactory.Convert(e, _sActor, sMethodName);
            }
            catch (System.ServiceModel.CommunicationObjectFaultedException ce)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ce.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (System.ServiceModel.FaultException f)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            f.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ce.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            catch (Exception ge)
            {
                oStopwatch.Stop();
                SetAccessFault(sMethodName, oStopwatch.Elapsed);
                throw new DpuException(_sActor,
                            sMethodName,
                            ge.Message,
                            ErrorCode.GENERAL_COMMUNICATION);
            }
            finally
            {
                oProxy.Abort();
                // The client is aborted once the overview call has finished or failed.
                oProxy.Close();
            }

        }


        /// <summary>
        /// Claim a license on the Emu instance to measure license consumption.
        /// </summary>
        /// <param name="sMachine">Machine name e.g. #C01S01</param>
        /// <param name="sUser">NT user name</param>
        /// <param name="Manufacturer">Manufacturer names</param>
        /// <param name="Module">e.g."SPOMS", STACSS","FileReader"</param>
        /// <param name="Version">e.g."7.4"</param>
        /// <param name="License">e.g."CoatingMetrology"</param>
        /// <param name="SubLicense">e.g."BASIC"</param>
        /// <param name="Result">Task Guids</param>
        /// <param name="keys">Emu-Token keys</param>
        public void ClaimLicense(string sMachine, string sUser, string[] Manufacturer, string[] Module, string[] Version, string[] License, string[] SubLicense, out Guid[] Result, out string[] keys)
        {
            // Both out arrays start empty, so a technology type matching neither case yields no
            // GUIDs and no keys. The five request arrays are forwarded unchanged to the chosen
            // variant.
            Result = new Guid[0];
            keys = new string[0];
            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    ClaimLicenseWSE(sMachine, sUser, Manufacturer, Module, Version, License, SubLicense, out Result, out keys);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    ClaimLicenseWCF(sMachine, sUser, Manufacturer, Module, Version, License, SubLicense, out Result, out keys);
                    break;
            }
        }
        /// <summary>
        /// Claims licences through the WSE client: it connects over HTTP with the instance's host,
        /// port and module, then forwards all request arrays.
        /// </summary>
        private void ClaimLicenseWSE(string sMachine, string sUser, string[] Manufacturer, string[] Module, string[] Version, string[] License, string[] SubLicense, out Guid[] Result, out string[] keys)
        {
            // The empty defaults meet the out rules; on success the legacy call replaces both.
            Result = new Guid[0];
            keys = new string[0];
            string sMethodName = this.GetType().Name + ".ClaimLicenseWSE()";
            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient oProxy = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                oProxy.InitConnection(m_sHost, this.m_nPort, BaseProtocol.HTTP, false, -1, true, m_sModule);
                // All five request arrays go out in one call. The GUIDs and keys come back through
                // the two out parameters.
                oProxy.ClaimLicense(sMachine, sUser, Manufacturer, Module, Version, License, SubLicense, out Result, out keys);
            }
            catch (Exception ex)
            {
                // Any failure from the legacy claim is rethrown as the same exception object.
                throw ex;
            }
        }

        #endregion


        #endregion

    }
}
