/*
 * Exposes division, division-station, alias and C variable operations of a remote service. Most
 * public methods choose a transport from m_WSTechnologyType. The WSE2 path builds and connects a
 * legacy client over HTTP on every call and passes its results and exceptions straight through.
 * The WCF path creates a fresh service client per call, stamps m_dtLastAccessAttempt, times the
 * call, records success or fault with SetAccessSuccess or SetAccessFault, and turns failures into
 * exceptions from DpuExceptionFactory or new DpuException objects. It then aborts and closes the
 * client in a finally block. State shared between calls is read from host, port, module and
 * transmission method, plus the attempt time that each WCF call writes.
 */
using System;
using System.ServiceModel;
using System.Diagnostics;
using System.Security.Principal;
using RentaRo;
using RentaRo.Common;
using RentaRo.Common.Enums;
using RentaRo.ErrorCodes;
using RentaRo.Statistics;
using RentaRo.ExtensionMethods;
using RentaRo.Exceptions;

namespace DpuProxyLayerWCF.Proxies
{
    /// <summary>
    /// Service access informations.
    /// </summary>
    public partial class DpuServiceClient
    {        
        #region C VARIABLE METHODS
        /// <summary>
        /// Reads the C variable names and their values in one service call. Names and Values are
        /// parallel arrays, both empty until the call succeeds.
        /// </summary>
        private void GetCVariableListWCF(string sMachine,
                                                                                            string sUser,
                                                                                            ref int nCount,
                                                                                            out string[] Names,
                                                                                            out uint[] Values)
        {
            // The outputs start as empty arrays, not null, so a caller never sees null when the
            // call fails.
            Values = new uint[0];
            Names = new string[0];

            // The client is created outside the try, so a failure while creating it is not timed,
            // is not recorded as a fault and is not wrapped in a DpuException; it reaches the
            // caller as it was thrown.
            DpuWCFServiceProxy.DpuServiceClient c = CreateServiceClientWCF();
            // Created stopped. Start runs as the first step inside the try, so time spent in
            // CreateServiceClientWCF above is never counted.
            Stopwatch sw = new Stopwatch();
            // GetType() gives the runtime type. Through a LanlerelServiceClient instance this
            // reads "LanlerelServiceClient.GetCVariableListWCF()", and through the base class it
            // reads "DpuServiceClient.GetCVariableListWCF()". The same text goes to the statistics
            // calls and to every exception this method throws.
            string sLogLocation = GetType().Name + ".GetCVariableListWCF()";

            // The catch clauses run from most to least specific. FaultException<T> derives from
            // FaultException, and FaultException and CommunicationObjectFaultedException both
            // derive from CommunicationException, so C# rejects any order that places a base type
            // before a derived one.
            try
            {
                sw.Start();

                // The token is passed by reference for the server to fill in, but it is a local
                // and is dropped when the method ends. Every call here starts with an empty token.
                string sToken = string.Empty;
                // The attempt time is stored before the call, so it is updated even when the call
                // then fails.
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // nCount goes to the server by reference and may come back changed. Names and
                // Values are replaced only when the call returns, so after a failure the caller
                // still holds the empty arrays set above.
                Names = c.GetCVariableList(
                    (int)m_SecureTransmissionMethod,
                    sMachine, 
                    sUser,
                    ref nCount,
                    ref sToken,
                    out Values);

                // The stopwatch is stopped on every path before the elapsed time is recorded, so
                // success and fault entries measure only the service call.
                sw.Stop();
                // Runs only when GetCVariableList returned normally, so Names and Values already
                // hold the server's arrays when the success is recorded.
                SetAccessSuccess(sLogLocation, sw.Elapsed);
            }
            catch (FaultException<DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer> ex)
            {
                sw.Stop();
                // The fault is recorded before the exception is thrown, so the statistics count
                // the failure even if the caller catches and ignores the exception.
                SetAccessFault(sLogLocation, sw.Elapsed);
                // A typed fault carries the server's own error detail, so it is converted by the
                // factory instead of being turned into SYSTEM_NODE_DOWN like the other failures.
                throw DpuExceptionFactory.Convert(ex, _sActor, sLogLocation); ;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                // A channel that has moved into the Faulted state raises this type. It is checked
                // before CommunicationException, its base, but ends with the same SYSTEM_NODE_DOWN
                // code, so the two cases differ only in their message.
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (FaultException ex)
            {
                // Reached by a SOAP fault whose detail is not a DpuServiceDpuFaultContainer. Even
                // though the server did answer, the caller sees SYSTEM_NODE_DOWN, the same code as
                // for an unreachable host.
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (CommunicationException ex)
            {
                // Transport errors land here. For example, EndpointNotFoundException, raised when
                // nothing listens at the host and port, derives from CommunicationException and is
                // caught by this clause.
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (Exception ex)
            {
                // A TimeoutException from a call that runs past the binding's timeout is not a
                // CommunicationException, so it reaches this clause and also becomes
                // SYSTEM_NODE_DOWN.
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                // Any other exception is also reported as SYSTEM_NODE_DOWN. Only the message of
                // the original exception is kept in the new DpuException.
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            finally
            {
                //Close service
                c.Abort();
                // The finally block runs on success and after each catch clause has thrown. Every
                // client that was created is therefore aborted and closed before the method
                // returns or its exception reaches the caller. Abort ends the channel at once
                // instead of waiting for a graceful close.
                c.Close();
            }
        }  
        #endregion
   
        #region DIVISIONSTATION METHODS
        /// <summary>
        /// This method gets the divisions list.
        /// </summary>
        public void GetDivisionList(string sMachine,
                                                    string sUser,
                                                    out string[] Divisions,
                                                    out string[] Descriptions)

        {                   
            // If m_WSTechnologyType matches neither case, nothing is called and the caller gets
            // two empty arrays with no error.
            Divisions = new string[0];
            // C# needs each out parameter assigned before a normal return. With no default case, a
            // technology type that matches nothing would otherwise leave Divisions and
            // Descriptions unassigned, and the method would not compile.
            Descriptions = new string[0];

            // Picks the transport for the call. WSE2 goes through the legacy web-service client
            // and WCF through the service client. Each path handles its own connection and errors.
            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE2:
                    // Divisions and Descriptions are handed on as out arguments, so the called
                    // method writes straight into the caller's variables and replaces the empty
                    // arrays set above.
                    GetDivisionListWSE(sMachine, sUser,
                                                                out Divisions,
                                                                out Descriptions);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    // Out parameters alias the caller's variables. If GetDivisionListWCF throws
                    // after its first two assignments, the caller is left holding the empty arrays
                    // that method assigned.
                    GetDivisionListWCF(sMachine, sUser,
                                                                out Divisions,
                                                                out Descriptions);
                    break;
            }
        }
        /// <summary>
        /// This method gets the divisions list. (WSE)
        /// </summary>
        private void GetDivisionListWSE(string sMachine,
                                                                 string sUser,
                                                                 out string[] Divisions,
                                                                 out string[] Descriptions)

        {
            Divisions = new string[0];
            Descriptions = new string[0];

            string sLogLocation = GetType().Name + ".GetDivisionListWSE()";

            try
            {
                // A new legacy client is built and connected for every call, over HTTP, using the
                // host, port and module held by this instance.
                DpuProxyLayer.Proxies.DpuServiceClient c = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                // InitConnection runs inside the try, so a failure to connect to m_sHost and
                // m_nPort is caught by the clause below, together with failures of the call
                // itself.
                c.InitConnection(
                    m_sHost,
                    m_nPort, 
                    BaseProtocol.HTTP, 
                    false, 
                    -1, 
                    true, 
                    m_sModule);
                // The legacy call returns its lists through the same out parameters, which reach
                // back to the public caller's variables. No statistics or access time are recorded
                // on this path.
                c.GetDivisionList(
                    sMachine,
                    sUser,
                    out Divisions,
                    out Descriptions);
            }
            catch (Exception ex)
            {
                // The exception from the legacy client is rethrown unchanged. It is not converted
                // into a DpuException, so callers of the public method see different exception
                // types depending on the transport.
                throw ex;
            }          
        }
        /// <summary>
        /// This method gets the divisions list. (WCF)
        /// </summary>
        private void GetDivisionListWCF(string sMachine,
                                                                 string sUser,
                                                                 out string[] Divisions,
                                                                 out string[] Descriptions)

        {
            // These empty arrays are what the caller keeps if the call below throws, because out
            // parameters write straight through to the caller's variables.
            Divisions = new string[0];
            Descriptions = new string[0];

            // A fresh service client is created for each call and closed in the finally block, so
            // no channel is shared between calls.
            DpuWCFServiceProxy.DpuServiceClient c = CreateServiceClientWCF();
            Stopwatch sw = new Stopwatch();
            // This text is the location passed to SetAccessSuccess, SetAccessFault and every
            // exception thrown below. With a LanlerelServiceClient instance it begins with that
            // class name instead of DpuServiceClient.
            string sLogLocation = GetType().Name + ".GetDivisionListWCF()";

            try
            {
                // Timing starts only now, after the client exists. The recorded elapsed time is
                // the call to the server plus the few statements just before it.
                sw.Start();

                string sToken = string.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The transmission method is sent to the server as an int, so the numeric values
                // of the enum must match what the server expects.
                Divisions = c.GetDivisionList(
                                                        (int)m_SecureTransmissionMethod,
                                                        sMachine, 
                                                        sUser,
                                                        ref sToken,
                                                        out Descriptions);

                sw.Stop();
                // The WSE methods never call SetAccessSuccess or SetAccessFault, so only calls
                // made over WCF appear in these access records.
                SetAccessSuccess(sLogLocation, sw.Elapsed);
            }
            catch (FaultException<DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer> ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                // Convert returns an exception instead of raising one. The throw keyword here
                // raises it, with the actor and this method's location attached.
                throw DpuExceptionFactory.Convert(ex, _sActor, sLogLocation); ;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                // The channel is faulted here, but the finally block below still aborts it, so no
                // faulted client outlives this call.
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (FaultException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                // An undeclared SOAP fault arrives here. The caller cannot tell it from a network
                // failure, because both carry SYSTEM_NODE_DOWN.
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (CommunicationException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (Exception ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                // For example, a TimeoutException ends here. It is logged as a fault with its
                // elapsed time and surfaces as SYSTEM_NODE_DOWN carrying the timeout's message.
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            finally
            {
                //Close service
                c.Abort();
                // Closing happens after a catch clause has built its exception, so the
                // DpuException is complete before the client is torn down.
                c.Close();
            }
        }
      
        /// <summary>
        /// This method adds the divisions.
        /// </summary>
        public void AddDivisions(string sMachine,
                                               string sUser,
                                               string[] Divisions,
                                               string[] Descriptions)
        {
            // This has no default case. With any other technology type the divisions are not added
            // and no error is raised.
            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE2:
                    // Divisions and Descriptions go on as given. Nothing in this class checks them
                    // for null or for matching lengths before the call, so any such rule is left
                    // to the service or the legacy client.
                    AddDivisionsWSE(sMachine, sUser,
                                                        Divisions,
                                                        Descriptions);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    // On the WCF path any failure raises an exception. A normal return from
                    // AddDivisions therefore means the service call finished without a fault or
                    // communication error.
                    AddDivisionsWCF(sMachine, sUser,
                                                        Divisions,
                                                        Descriptions);
                    break;
            }
        }
        /// <summary>
        /// This method adds the divisions. (WSE)
        /// </summary>
        private void AddDivisionsWSE(string sMachine,
                                                      string sUser,
                                                      string[] Divisions,
                                                      string[] Descriptions)
        {            
            string sLogLocation = GetType().Name + ".AddDivisionsWSE()";

            try
            {
                // Unlike the WCF clients, this legacy client is created inside the try, so an
                // error while creating it is also caught below.
                DpuProxyLayer.Proxies.DpuServiceClient c = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                c.InitConnection(
                    m_sHost,
                    m_nPort,
                    BaseProtocol.HTTP,
                    false,
                    -1,
                    true,
                    m_sModule);
                // Nothing is read back from this call and no success is recorded. The outcome
                // shows only as a normal return or an exception.
                c.AddDivisions(
                    sMachine, 
                    sUser,
                    Divisions,
                    Descriptions);
            }
            catch (Exception ex)
            {
                // Every exception type, including a connection error from InitConnection, leaves
                // this method through this one clause without being converted.
                throw ex;
            }            
        }
        /// <summary>
        /// This method adds the divisions. (WCF)
        /// </summary>
        private void AddDivisionsWCF(string sMachine,
                                                      string sUser,
                                                      string[] Divisions,
                                                      string[] Descriptions)
        {
            // If CreateServiceClientWCF throws, the try below never starts. No fault is recorded
            // and no finally block runs for this call.
            DpuWCFServiceProxy.DpuServiceClient c = CreateServiceClientWCF();
            Stopwatch sw = new Stopwatch();
            string sLogLocation = GetType().Name + ".AddDivisionsWCF()";

            try
            {
                sw.Start();

                string sToken = string.Empty;
                // Every WCF method writes this one field. After several calls it holds the UTC
                // start time of the latest attempt, whichever method made it and whether or not it
                // succeeded.
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The token comes back by reference after the arrays and is dropped, the same as
                // in the other calls.
                c.AddDivisions(
                                        (int)m_SecureTransmissionMethod,
                                        sMachine, 
                                        sUser,
                                        Divisions,
                                        Descriptions,
                                       ref sToken);

                sw.Stop();
                // Reached only if AddDivisions returned. A write that fails on the server arrives
                // as an exception and is counted as a fault instead.
                SetAccessSuccess(sLogLocation, sw.Elapsed);
            }
            catch (FaultException<DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer> ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                // The typed fault is checked first so that the server's own error detail reaches
                // DpuExceptionFactory. An untyped FaultException clause placed before it would
                // hide it, and C# would reject that order.
                throw DpuExceptionFactory.Convert(ex, _sActor, sLogLocation); ;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (FaultException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (CommunicationException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (Exception ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            finally
            {
                //Close service
                c.Abort();
                c.Close();
            }
        }

        /// <summary>
        /// This method add stations to a division.
        /// </summary>
        public void AddStationsToDivision(string sMachine,
                                                                 string sUser,
                                                                 string sDivision,
                                                                 string[] Stations)
        {
            // With a technology type other than WSE2 or WCF, no station is added and nothing is
            // reported.
            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE2:
                    // Both paths take the division name and the station list in the same order.
                    // The WCF method also passes the transmission method and the token.
                    AddStationsToDivisionWSE(sMachine, sUser,
                                                                          sDivision,
                                                                          Stations);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    AddStationsToDivisionWCF(sMachine, sUser,
                                                                          sDivision,
                                                                          Stations);
                    break;
            }
        }
        /// <summary>
        /// This method add stations to a division. (WSE)
        /// </summary>
        private void AddStationsToDivisionWSE(string sMachine,
                                                                    string sUser,
                                                                    string sDivision,
                                                                    string[] Stations)
        {            
            string sLogLocation = GetType().Name + ".AddStationsToDivisionWSE()";

            try
            {
                // A new legacy client is built for this single call and is not kept. The next call
                // builds another one.
                DpuProxyLayer.Proxies.DpuServiceClient c = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                c.InitConnection(
                    m_sHost,
                    m_nPort,
                    BaseProtocol.HTTP,
                    false,
                    -1,
                    true,
                    m_sModule);
                // The division is named by sDivision and the stations by Stations. Neither is
                // checked here before it reaches the legacy client.
                c.AddStationsToDivision(
                    sMachine,
                    sUser,
                    sDivision,
                    Stations);
            }
            catch (Exception ex)
            {
                // Rethrows whatever the legacy client or InitConnection raised, so callers of the
                // WSE2 path must handle that client's own exception types.
                throw ex;
            }            
        }
        /// <summary>
        /// This method add stations to a division. (WCF)
        /// </summary>
        private void AddStationsToDivisionWCF(string sMachine,
                                                                    string sUser,
                                                                    string sDivision,
                                                                    string[] Stations)
        {
            // With a separate client per call, two calls from different threads do not share a
            // channel, though both still write m_dtLastAccessAttempt.
            DpuWCFServiceProxy.DpuServiceClient c = CreateServiceClientWCF();
            Stopwatch sw = new Stopwatch();
            string sLogLocation = GetType().Name + ".AddStationsToDivisionWCF()";

            try
            {
                sw.Start();
               
                string sToken = string.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The transmission method is the first argument and the token the last, passed by
                // reference after the Stations array.
                c.AddStationsToDivision(
                                                          (int)m_SecureTransmissionMethod,
                                                          sMachine, 
                                                          sUser,
                                                          sDivision,
                                                          Stations,
                                                         ref sToken);               
                sw.Stop();
                SetAccessSuccess(sLogLocation, sw.Elapsed);
            }
            catch (FaultException<DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer> ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw DpuExceptionFactory.Convert(ex, _sActor, sLogLocation); ;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (FaultException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (CommunicationException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (Exception ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            finally
            {
                //Close service
                c.Abort();
                // Abort runs even after a successful call, so the channel is always torn down at
                // once rather than being closed gracefully first.
                c.Close();
            }
        }

        /// <summary>
        /// This method gets the division stations list.
        /// </summary>
        public void GetDivisionStationList(string sMachine,
                                                                string sUser,
                                                                out string[] Divisions,
                                                                out string[] Stations,
                                                                out string[] Aliases)
        {
            // The outputs start empty so that a type with no branch, which falls through to the
            // empty default case, still returns non-null arrays.
            Divisions = new string[0];
            Aliases = new string[0];
            Stations = new string[0];

            // This is the only dispatcher in the file with an explicit empty default. It acts the
            // same as leaving the default out: the empty arrays set above are returned.
            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE2:
                    // The three arrays are passed on in the order divisions, stations, aliases.
                    // The WCF service call later takes the token before stations and aliases, so
                    // the two signatures differ in order.
                    GetDivisionStationListWSE(sMachine, sUser,
                                                                out Divisions,
                                                                out Stations,
                                                                out Aliases);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    GetDivisionStationListWCF(sMachine, sUser,
                                                                out Divisions,
                                                                out Stations,
                                                                out Aliases);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// This method gets the division stations list. (WSE)
        /// </summary>
        private void GetDivisionStationListWSE(string sMachine,
                                                                string sUser,
                                                                out string[] Divisions,
                                                                out string[] Stations,
                                                                out string[] Aliases)                                                
        {
            Divisions = new string[0];
            Aliases = new string[0];
            Stations = new string[0];

            string sLogLocation = GetType().Name + ".GetDivisionStationListWSE()";

            try
            {
                // Built and connected the same way as every other WSE path in this class, with the
                // instance's host, port and module.
                DpuProxyLayer.Proxies.DpuServiceClient c = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                c.InitConnection(
                    m_sHost,
                    m_nPort,
                    BaseProtocol.HTTP,
                    false,
                    -1,
                    true,
                    m_sModule);
                // The legacy method returns divisions, stations and aliases through out parameters
                // in the same order as this method's own.
                c.GetDivisionStationList(
                    sMachine, 
                    sUser,
                    out Divisions,
                    out Stations,
                    out Aliases);
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }
        /// <summary>
        /// This method gets the division stations list. (WCF)
        /// </summary>
        public void GetDivisionStationListWCF(string sMachine,
                                                                 string sUser,
                                                                 out string[] Divisions,
                                                                 out string[] Stations,
                                                                 out string[] Aliases)
        {
            // This method is public, so code can reach the WCF path directly and skip the
            // m_WSTechnologyType check that GetDivisionStationList makes.
            Divisions = new string[0];
            Aliases = new string[0];
            Stations = new string[0];

            DpuWCFServiceProxy.DpuServiceClient c = CreateServiceClientWCF();
            Stopwatch sw = new Stopwatch();
            string sLogLocation = GetType().Name + ".GetDivisionStationListWCF()";

            try
            {
                sw.Start();

                string sToken = string.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // Returns three parallel arrays: for each index, a division, a station in it and
                // that station's alias.
                Divisions = c.GetDivisionStationList(
                                (int)m_SecureTransmissionMethod,
                                sMachine, 
                                sUser,
                                ref sToken,                     
                                out Stations,
                                out Aliases);

                sw.Stop();
                SetAccessSuccess(sLogLocation, sw.Elapsed);
            }
            catch (FaultException<DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer> ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                // When the call throws, the assignment to Divisions never completes, so the
                // caller's Divisions keeps the empty array set at the top.
                throw DpuExceptionFactory.Convert(ex, _sActor, sLogLocation); ;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (FaultException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (CommunicationException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (Exception ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            finally
            {
                //Close service
                c.Abort();
                c.Close();
            }
        }

        /// <summary>
        /// This method removes the divisions.
        /// </summary>
        public void RemoveDivisions(string sMachine,
                                                  string sUser,
                                                  string[] Divisions)
        {
            // With any other technology type the divisions are not removed, and the call returns
            // normally.
            switch (m_WSTechnologyType)
            {
                // Only the division names are passed. Unlike AddDivisions, no descriptions go with
                // them.
                case WS_TECHNOLOGY_TYPE.WSE2:
                    RemoveDivisionsWSE(sMachine, sUser,
                                                            Divisions);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    RemoveDivisionsWCF(sMachine, sUser,
                                                            Divisions);
                    break;
            }
        }
        /// <summary>
        /// This method removes the divisions. (WSE)
        /// </summary>
        private void RemoveDivisionsWSE(string sMachine,
                                                      string sUser,
                                                      string[] Divisions)
        {           
            string sLogLocation = GetType().Name + ".RemoveDivisionsWSE()";

            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient c = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                c.InitConnection(
                    m_sHost,
                    m_nPort,
                    BaseProtocol.HTTP,
                    false,
                    -1,
                    true,
                    m_sModule);
                // Forwards the names unchanged to the legacy client. An empty array is passed on
                // as it is, with no check here.
                c.RemoveDivisions(
                    sMachine, 
                    sUser,
                    Divisions);
            }
            catch (Exception ex)
            {
                throw ex;
            }          
        }
        /// <summary>
        /// This method removes the divisions. (WCF)
        /// </summary>
        private void RemoveDivisionsWCF(string sMachine,
                                                      string sUser,
                                                      string[] Divisions)
        {
            DpuWCFServiceProxy.DpuServiceClient c = CreateServiceClientWCF();
            Stopwatch sw = new Stopwatch();
            string sLogLocation = GetType().Name + ".RemoveDivisionsWCF()";

            try
            {
                sw.Start();

                string sToken = string.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The token again goes last, after the Divisions array, and its returned value is
                // not read.
                c.RemoveDivisions(
                                            (int)m_SecureTransmissionMethod,
                                            sMachine, 
                                            sUser,
                                            Divisions,
                                            ref sToken);
                sw.Stop();
                SetAccessSuccess(sLogLocation, sw.Elapsed);
            }
            catch (FaultException<DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer> ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw DpuExceptionFactory.Convert(ex, _sActor, sLogLocation); ;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (FaultException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (CommunicationException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (Exception ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                // For example, if the service does not answer within the timeout, the
                // TimeoutException is caught here and not by the CommunicationException clause,
                // because it does not derive from that type.
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            finally
            {
                //Close service
                c.Abort();
                c.Close();
            }
            
        }

        /// <summary>
        /// This method changes a division.
        /// </summary>
        public void ChangeDivisions(string sMachine,
                                                   string sUser,
                                                   string sDivisionOld,
                                                   string sDivisionNew,
                                                   string sDescription)
        {
            // With no default case, any other technology type skips the change and returns
            // normally.
            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE2:
                    // The old name, the new name and the description keep the same order through
                    // both paths.
                    ChangeDivisionsWSE(sMachine, sUser, sDivisionOld, sDivisionNew, sDescription);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    ChangeDivisionsWCF(sMachine, sUser, sDivisionOld, sDivisionNew, sDescription);
                    break;
            }
        }
        /// <summary>
        /// This method changes a division. (WSE)
        /// </summary>
        private void ChangeDivisionsWSE(string sMachine,
                                                          string sUser,
                                                          string sDivisionOld,
                                                          string sDivisionNew,
                                                          string sDescription)
        {         
            string sLogLocation = GetType().Name + ".ChangeDivisionsWSE()";

            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient c = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                c.InitConnection(
                    m_sHost,
                    m_nPort,
                    BaseProtocol.HTTP,
                    false,
                    -1,
                    true,
                    m_sModule);
                // The legacy client receives the same three division values, after machine and
                // user, in the same order as the public method.
                c.ChangeDivisions(
                    sMachine, 
                    sUser,
                    sDivisionOld,
                    sDivisionNew,
                    sDescription);
            }
            catch (Exception ex)
            {
                throw ex;
            }           
        }
        /// <summary>
        /// This method changes a division. (WCF)
        /// </summary>
        private void ChangeDivisionsWCF(string sMachine,
                                                          string sUser,
                                                          string sDivisionOld,
                                                          string sDivisionNew,
                                                          string sDescription)
        {
            DpuWCFServiceProxy.DpuServiceClient c = CreateServiceClientWCF();
            Stopwatch sw = new Stopwatch();
            string sLogLocation = GetType().Name + ".ChangeDivisionsWCF()";

            try
            {
                sw.Start();

                string sToken = string.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The old name, the new name and the description are sent in that order, and the
                // server signature depends on that order.
                c.ChangeDivisions(
                                            (int)m_SecureTransmissionMethod,
                                            sMachine, sUser,
                                            sDivisionOld,
                                            sDivisionNew,
                                            sDescription,
                                            ref sToken);

                // Success is recorded only once the change call has returned. Any earlier failure
                // is counted by one of the fault clauses below.
                sw.Stop();
                SetAccessSuccess(sLogLocation, sw.Elapsed);
            }
            catch (FaultException<DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer> ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw DpuExceptionFactory.Convert(ex, _sActor, sLogLocation); ;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (FaultException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (CommunicationException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (Exception ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            finally
            {
                //Close service
                c.Abort();
                c.Close();
            }
            
        }
        
        /// <summary>
        /// This method remove stations from a division.
        /// </summary>
        public void RemoveStationsFromDivision(string sMachine,
                                                                      string sUser,
                                                                      string sDivision,
                                                                      string[] Stations)
        {
            // A type that matches no case removes nothing and raises no error.
            switch (m_WSTechnologyType)
            {
                // Mirrors AddStationsToDivision: the same arguments go to either path, and an
                // unmatched type does nothing.
                case WS_TECHNOLOGY_TYPE.WSE2:
                    RemoveStationsFromDivisionWSE(sMachine, sUser,
                                                                               sDivision,
                                                                               Stations);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    RemoveStationsFromDivisionWCF(sMachine, sUser,
                                                                               sDivision,
                                                                               Stations);
                    break;
            }
        }
        /// <summary>
        /// This method remove stations from a division. (WSE)
        /// </summary>
        private void RemoveStationsFromDivisionWSE(string sMachine,
                                                                        string sUser,
                                                                        string sDivision,
                                                                        string[] Stations)
        {
            string sLogLocation = GetType().Name + ".RemoveStationsFromDivisionWSE()";

            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient c = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                c.InitConnection(
                    m_sHost,
                    m_nPort,
                    BaseProtocol.HTTP,
                    false,
                    -1,
                    true,
                    m_sModule);
                // The Stations array goes on unchanged, together with the division named in
                // sDivision.
                c.RemoveStationsFromDivision(
                    sMachine,
                    sUser,
                    sDivision,
                    Stations);
            }
            catch (Exception ex)
            {
                throw ex;
            }           
        }
        /// <summary>
        /// This method remove stations from a division. (WCF)
        /// </summary>
        private void RemoveStationsFromDivisionWCF(string sMachine,
                                                                        string sUser,
                                                                        string sDivision,
                                                                        string[] Stations)
        {
            DpuWCFServiceProxy.DpuServiceClient c = CreateServiceClientWCF();
            Stopwatch sw = new Stopwatch();
            string sLogLocation = GetType().Name + ".RemoveStationsFromDivisionWCF()";

            try
            {
                sw.Start();

                string sToken = string.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The call has the same shape as AddStationsToDivision: method, machine, user,
                // division, stations, then the token by reference.
                c.RemoveStationsFromDivision(
                                                            (int)m_SecureTransmissionMethod,
                                                            sMachine, 
                                                            sUser,
                                                            sDivision,
                                                            Stations,
                                                           ref sToken);

                sw.Stop();
                SetAccessSuccess(sLogLocation, sw.Elapsed);
            }
            catch (FaultException<DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer> ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw DpuExceptionFactory.Convert(ex, _sActor, sLogLocation); ;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (FaultException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (CommunicationException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (Exception ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            finally
            {
                //Close service
                c.Abort();
                c.Close();
            }
        }
        
        /// <summary>
        /// This method checks if the system supports division station.
        /// </summary>
        public bool SupportDivisionStation(string sMachine,
                                                       string sUser)
        {
            // Stays false when m_WSTechnologyType matches neither case.
            bool b = false;

            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE2:
                   b = SupportDivisionStationWSE(sMachine, sUser);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    b = SupportDivisionStationWCF(sMachine, sUser);
                    break;
            }

            // A false result can mean either that the service answered false or that no transport
            // matched. The caller cannot tell these apart from the value alone.
            return b;
        }
        /// <summary>
        /// This method checks if the system supports division station. (WSE)
        /// </summary>
        private bool SupportDivisionStationWSE(string sMachine,
                                                                          string sUser)
        {          
            bool b = false;
            string sLogLocation = GetType().Name + ".SupportDivisionStationWSE()";

            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient c = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                c.InitConnection(
                    m_sHost,
                    m_nPort,
                    BaseProtocol.HTTP,
                    false,
                    -1,
                    true,
                    m_sModule);
                // The legacy client's answer is returned as it is. On failure the exception
                // replaces any result.
                b = c.SupportDivisionStation(
                    sMachine,
                    sUser);
            }
            catch (Exception ex)
            {
                throw ex;
            }
 
            return b;
        }
        /// <summary>
        /// This method checks if the system supports division station. (WCF)
        /// </summary>
        private bool SupportDivisionStationWCF(string sMachine,
                                                                          string sUser)
        {          
            // This initial false is never returned on a failure path, because every catch clause
            // throws. It is only the value held before the call assigns b.
            bool b = false;
            DpuWCFServiceProxy.DpuServiceClient c = CreateServiceClientWCF();
            Stopwatch sw = new Stopwatch();
            string sLogLocation = GetType().Name + ".SupportDivisionStationWCF()";

            try
            {
                sw.Start();

                string sToken = string.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The server's answer is the only source of the result. If the call fails, an
                // exception is thrown and no false is returned.
                b = c.SupportDivisionStation(
                                            (int)m_SecureTransmissionMethod,
                                            sMachine,
                                            sUser,
                                           ref sToken);

                sw.Stop();
                SetAccessSuccess(sLogLocation, sw.Elapsed);
            }
            catch (FaultException<DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer> ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw DpuExceptionFactory.Convert(ex, _sActor, sLogLocation); ;
            }
            catch (CommunicationObjectFaultedException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (FaultException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (CommunicationException ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            catch (Exception ex)
            {
                sw.Stop();
                SetAccessFault(sLogLocation, sw.Elapsed);
                throw new DpuException(_sActor, sLogLocation, ex.Message, ErrorCode.SYSTEM_NODE_DOWN);
            }
            finally
            {
                //Close service
                c.Abort();
                c.Close();
            }
            
            // Returned after the finally block has aborted and closed the client, so the result
            // outlives the channel it came from.
            return b;
        }

        /// <summary>
        /// This method gets the aliases list.
        /// </summary>
        public bool GetAliasesList(string sMachine,
                                                   string sUser,
                                                   out string[] Stations,
                                                   out string[] Aliases)
        {
            // Stays false when m_WSTechnologyType matches neither case.
            bool b = false;
            // As in the other dispatchers, these make an unmatched technology type return empty
            // arrays, here together with false.
            Aliases = new string[0];
            Stations = new string[0];

            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE2:
                    // GetAliasesListWSE returns true whenever its call completes, so on the WSE2
                    // path true only means that no exception was raised.
                    b = GetAliasesListWSE(sMachine, sUser,
                                                               out Stations,
                                                               out Aliases);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    // Stations and Aliases are passed through as out arguments, so the WCF result
                    // reaches the caller's variables directly, and the returned bool becomes b.
                    b = GetAliasesListWCF(sMachine, sUser,
                                                               out Stations,
                                                               out Aliases);
                    break;
            }


            return b;
        }
        /// <summary>
        /// This method gets the aliases list. (WSE)
        /// </summary>
        private bool GetAliasesListWSE(string sMachine,
                                                              string sUser,
                                                              out string[] Stations,
                                                              out string[] Aliases)
        {
            // Starts false and becomes true only after the call returns. This method never returns
            // false: it either returns true or throws.
            bool b = false;
            Aliases = new string[0];
            Stations = new string[0];

            string sLogLocation = GetType().Name + ".GetAliasesListWSE()";

            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient c = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                c.InitConnection(
                    m_sHost,
                    m_nPort,
                    BaseProtocol.HTTP,
                    false,
                    -1,
                    true,
                    m_sModule);
                // Stations and Aliases are filled directly by the legacy client through their out
                // parameters.
                c.GetAliasesList(
                    sMachine,
                    sUser,
                    out Stations,
                    out Aliases);
                // Set only after GetAliasesList returned, so the flag records that the call
                // completed and says nothing about how many stations came back. Empty arrays still
                // give true.
                b = true;
            }
            catch (Exception ex)
            {
                // This rethrows the legacy client's exception as it is, without recording timing
                // or statistics.
                throw ex;
            }
      
            return b;
        }
        #endregion
    }
}
