/*
 * Routes sub-profile, diagnostic-report and database-dump requests to a remote service, choosing
 * for each call between a WSE path and a WCF path based on m_WSTechnologyType. Each public method
 * is a switch that forwards to a private ...WSE or ...WCF worker; the report and dump methods do
 * nothing on WS and return an empty array. Every WCF worker creates its own generated client,
 * times the call with a Stopwatch, stamps the attempt time, and reports the outcome to
 * SetAccessSuccess or SetAccessFault. Those two update shared availability flags, success and
 * fault counters, and the optional StatisticContainer. WCF errors reach the caller as
 * DpuException, and the client is torn down in finally whatever the outcome; CalcVersionID turns a
 * dotted version string into a number, and WriteEventLog throttles repeated identical error
 * messages.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.ServiceModel;
using DpuProxyLayer.Proxies;
using RentaRo;
using RentaRo.Logging;
using RentaRo.Helpers;
using RentaRo.Constants;
using RentaRo.Exceptions;
using RentaRo.ErrorCodes;
using RentaRo.Statistics;
using RentaRo.Common.Enums;
using DpuProxyLayerWCF.DpuWCFServiceProxy;

namespace DpuProxyLayerWCF.Proxies
{
    /// <summary>
    /// Klasse zur Abstraktion des ServiceClient-Objektes
    /// </summary>
    public partial class DpuServiceClient
    {                
        /// <summary>
        /// Plain get/set over m_sRightNowNoConnectionErrorMsg with no validation, so null or empty
        /// text is stored as given.
        /// </summary>
        public string RightNowNoConnectionErrorMsg
        {
            get { return m_sRightNowNoConnectionErrorMsg; }
            set { m_sRightNowNoConnectionErrorMsg = value; }
        }
        
        /// <summary>
        /// Has no body. The WCF workers below create and tear down their own client on every call,
        /// so this method releases nothing.
        /// </summary>
        public void Close()
        {
        }
        
        #region Properties

        /// <summary>
        /// Read-only; the WSE workers pass this value to InitConnection, and WriteFormattedEventLog
        /// puts it into each event-log line.
        /// </summary>
        public string Host
        {
            get{ return m_sHost; }
        }
        public string HostOrg
        {
            get{ return m_sHostOrg; }
        }
        /// <summary>
        /// Read-only port number, passed to InitConnection on the WSE path together with m_sHost.
        /// </summary>
        public int Port
        {
            get { return m_nPort; }
        }
        /// <summary>
        /// Decimal text of m_nPort for display, e.g. a port of 8080 yields "8080".
        /// </summary>
        public string PortUI
        {
            get { return m_nPort.ToString(); }
        }
        /// <summary>
        /// Always reports "TCP", whatever m_WSTechnologyType says; the WSE workers also connect
        /// with BaseProtocol.TCP.
        /// </summary>
        public string BaseProtocolUI
        {
            get { return "TCP"; }
        }
        /// <summary>
        /// Count of failed calls, raised by one in SetAccessFault for every WCF call that throws,
        /// not just for pings; WSE calls never change it.
        /// </summary>
        public int PingFaults
        {
            get { return m_nPingFaults; }
        }
        /// <summary>
        /// Count of successful WCF calls, raised by one in SetAccessSuccess; WSE calls never change
        /// it.
        /// </summary>
        public int PingSuccess
        {
            get { return m_nPingSuccess; }
        }
        /// <summary>
        /// Outcome of the most recent WCF call: true after SetAccessSuccess, false after
        /// SetAccessFault. WSE calls leave it as it was.
        /// </summary>
        public bool ServerCurrentAvail
        {
            get { return m_fServerCurrentAvail; }
        }
        /// <summary>
        /// UTC time written by SetAccessSuccess after the call returned. A fault does not touch it,
        /// so a value older than LastAccessAttempt means the latest WCF attempt failed or is still
        /// running.
        /// </summary>
        public DateTime LastAccessSuccess
        {
            get { return m_dtLastAccessSuccess; }
        }
        /// <summary>
        /// UTC time each WCF worker writes just before sending its request, so it is set on failing
        /// calls too.
        /// </summary>
        public DateTime LastAccessAttempt
        {
            get { return m_dtLastAccessAttempt; }
        }
        /// <summary>
        /// Enthält die Statistikdaten.
        /// </summary>
        public StatisticContainer StatisticsContainer
        {
            // May be null; SetAccessSuccess and SetAccessFault then skip statistics and only
            // update the counters and flags.
            get { return m_StatisticsContainer; }
            set { m_StatisticsContainer = value; }
        }
        
        #endregion

        /// <summary>
        /// Berechnet die ID einer Version von einem String im Format.
        /// 
        ///  "x.x.x.x --> xxxx"
        /// 
        /// z.B.: DPU-Version: "2.2.1730.27" --> 22173027
        /// </summary>
        /// <param name="ServiceClient">SrvMonitorServiceClient mit dem die Information abgefragt wird. Wenn der Parameter = Nothing ist, dann wird ggf. keine Abfrage gemacht.</param>
        /// <param name="sVersion">String dessen Ziffern herauszufiltern sind.</param>
        public static uint CalcVersionID(DpuServiceClient ServiceClient, string sVersion)
        {
            // Stays 0 whenever parsing fails, so 0 is the result for any string that cannot be
            // read.
            uint uiRetval = 0;

            // A null sVersion (Replace throws), any non-digit character, a leading minus or a
            // number above 4294967295 raises an exception. The empty catch swallows it, so 0 is
            // returned and VersionID is left untouched.
            try {
                // Removes every dot and parses the rest, e.g. "3.0.12" becomes "3012" and then
                // 3012. Since component widths are lost, "1.23.4" and "12.3.4" both give 1234.
                uiRetval = Convert.ToUInt32(sVersion.Replace(".", ""));

                // VersionID is only written when the parse succeeded and an instance was passed;
                // with null the method just computes the number.
                if (ServiceClient != null) {
                    ServiceClient.VersionID = uiRetval;
                }
            }
            catch {
            }

            // Returns the parsed number or the fallback 0; the caller cannot tell a failed parse
            // from an input of "0".
            return uiRetval;
        }

        /// <summary>
        /// 5 Stellige ID Version der Dienste (z.B. 21393 für die Version 2.1.1393)
        /// </summary>
        public uint VersionID
        {
            // CalcVersionID writes here when it is given this instance and the string parses.
            get { return m_uiVersionID; }
            set { m_uiVersionID = value; }
        }

        /// <summary>
        /// Read-only; every public dispatcher in this class switches on it to pick the WSE or WCF
        /// worker.
        /// </summary>
        public WS_TECHNOLOGY_TYPE WSTechnologyType
        {
            get { return m_WSTechnologyType; }
        }
        
        /// <summary>
        /// Allgemeine Zugriffsmethode auf die Methode ChangeSubProfile()
        /// </summary>
        /// <param name="sMachine">Rechnername</param>
        /// <param name="sUser">Benutzername</param>
        /// <param name="sSubProfileName">Name des SSubProfiles</param>
        /// <param name="sSubProfileType">Typ des SSubProfiles (siehe MdrClient::PROFILETYPE_...)</param>
        /// <param name="nSubProfileVersion">Verionsnummer mit der die Anfrage gemacht wird.</param>
        /// <param name="dtLastChange">Version des SSubProfiles</param>
        /// <param name="sConfiguration">Konfiguration des SSubProfiles</param>
        /// <param name="uiAdjustInfo">Anpassungsinformation</param>
        /// <param name="sMetaInfo">Metainformationen zu den SSubProfiles</param>
        public void ChangeSubProfile(string sMachine, string sUser, string sSubProfileName, string sSubProfileType, int nSubProfileVersion,
                                     DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo)
        {
            // Values other than WS and WCF match no case, so the request is silently not sent and
            // no error is raised.
            switch (m_WSTechnologyType) {
                case WS_TECHNOLOGY_TYPE.WS:
                    // The WSE worker opens a legacy client of its own and does not update
                    // counters, flags or statistics.
                    ChangeSubProfileWSE(sMachine, sUser, sSubProfileName, sSubProfileType, nSubProfileVersion,
                                        dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo);
                    break;
                // The WCF worker records timing, availability and statistics, and wraps errors in
                // DpuException.
                case WS_TECHNOLOGY_TYPE.WCF: ChangeSubProfileWCF(sMachine, sUser, sSubProfileName, sSubProfileType,
                                                                 nSubProfileVersion, dtLastChange, sConfiguration,
                                                                 uiAdjustInfo, sMetaInfo);
                    break;
            }
        }
       
        
        /// <summary>
        /// Allgemeine Zugriffsmethode auf die Methode GetSubProfile()
        /// </summary>
        /// <param name="sMachine">Rechnername</param>
        /// <param name="sUser">Benutzername</param>
        /// <param name="sSubProfileName">Name des SSubProfiles</param>
        /// <param name="sSubProfileType">Typ des SSubProfiles (siehe MdrClient::PROFILETYPE_...)</param>
        /// <param name="nSubProfileVersion">Verionsnummer mit der die Anfrage gemacht wird.</param>
        /// <param name="sConfiguration">Konfiguration des SSubProfiles</param>
        /// <param name="uiAdjustInfo">Anpassungsinformation</param>
        /// <param name="sMetaInfo">Metainformationen zu den SSubProfiles</param>
        /// <param name="dtLastCange">Version des SSubProfiles</param>
        public void GetSubProfile(string sMachine, string sUser, string sSubProfileName, string sSubProfileType, 
                                  int nSubProfileVersion, ref string sConfiguration, ref uint uiAdjustInfo, ref string sMetaInfo, ref DateTime dtLastCange)
        {
            // For an unmatched technology type nothing is called, and the ref arguments come back
            // exactly as the caller passed them.
            switch (m_WSTechnologyType) {
                case WS_TECHNOLOGY_TYPE.WS:
                    // The ref arguments go straight through, so the worker writes the results into
                    // the caller's variables.
                    GetSubProfileWSE(sMachine, sUser, sSubProfileName, sSubProfileType, nSubProfileVersion, 
                                     ref sConfiguration, ref uiAdjustInfo, ref sMetaInfo, ref dtLastCange);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    GetSubProfileWCF(sMachine, sUser, sSubProfileName, sSubProfileType, nSubProfileVersion,
                                     ref sConfiguration, ref uiAdjustInfo, ref sMetaInfo, ref dtLastCange);
                    break;
            };
        }
       
        /// <summary>
        /// Zugriff über WSE Technology.
        /// </summary>
        /// <param name="sMachine">Rechnername</param>
        /// <param name="sUser">Benutzername</param>
        /// <param name="sSubProfileName">Name des SSubProfiles</param>
        /// <param name="sSubProfileType">Typ des SSubProfiles (siehe MdrClient::PROFILETYPE_...)</param>
        /// <param name="nSubProfileVersion">Verionsnummer mit der die Anfrage gemacht wird.</param>
        /// <param name="sConfiguration">Konfiguration des SSubProfiles</param>
        /// <param name="uiAdjustInfo">Anpassungsinformation</param>
        /// <param name="sMetaInfo">Metainformationen zu den SSubProfiles</param>
        /// <param name="dtLastCange">Version des SSubProfiles</param>
        private void GetSubProfileWSE(string sMachine, string sUser, string sSubProfileName, string sSubProfileType, int nSubProfileVersion,
                                      ref string sConfiguration, ref uint uiAdjustInfo, ref string sMetaInfo, ref DateTime dtLastCange)
        {
            string sMethodName = this.GetType().Name + ".()";

            try
            {
                // A fresh legacy client is built for every call and is not kept in any field of
                // this object.
                DpuProxyLayer.Proxies.DpuServiceClient ServiceClient = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);

                // The connection is set up first with this object's host, port and module over
                // TCP, and only then is the request issued on it.
                ServiceClient.InitConnection(m_sHost, m_nPort, BaseProtocol.TCP, false, -1, true, m_sModule);
                // Configuration, adjust info, meta info and last-change time come back through the
                // ref arguments.
                ServiceClient.GetSubProfile(sMachine, sUser, sSubProfileName, sSubProfileType, nSubProfileVersion, 
                                            ref sConfiguration, ref uiAdjustInfo, ref sMetaInfo, ref dtLastCange);
            }
            catch (Exception ex)
            {
                // Any exception from the legacy client is rethrown as the same object, so the
                // caller sees it unwrapped rather than as a DpuException.
                throw ex;
            }

        }

        
        /// <summary>
        /// Zugriff über WCF Technology.
        /// </summary>
        /// <param name="sMachine">Rechnername</param>
        /// <param name="sUser">Benutzername</param>
        /// <param name="sSubProfileName">Name des SSubProfiles</param>
        /// <param name="sSubProfileType">Typ des SSubProfiles (siehe MdrClient::PROFILETYPE_...)</param>
        /// <param name="nSubProfileVersion">Verionsnummer mit der die Anfrage gemacht wird.</param>
        /// <param name="sConfiguration">Konfiguration des SSubProfiles</param>
        /// <param name="uiAdjustInfo">Anpassungsinformation</param>
        /// <param name="sMetaInfo">Metainformationen zu den SSubProfiles</param>
        /// <param name="dtLastCange">Version des SSubProfiles</param>
        private void GetSubProfileWCF(string sMachine, string sUser, string sSubProfileName, string sSubProfileType, int nSubProfileVersion,
                                      ref string sConfiguration, ref uint uiAdjustInfo, ref string sMetaInfo, ref DateTime dtLastCange)
        {
            // Created before the try block, so an exception while creating the client is neither
            // counted by SetAccessFault nor handled by the finally below.
            DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceClient srvClient = CreateServiceClientWCF();
            Stopwatch swAccess = new Stopwatch();
            // Used as the statistics key and as the method name in every DpuException. GetType()
            // gives the runtime type, so a derived class produces its own prefix.
            string sMethodName = this.GetType().Name + ".GetSubProfileWCF()";

            try {
                swAccess.Start();

                // Receives log text from the service by ref; the worker does not read it after the
                // call.
                string sLog = "";

                // Stamped in UTC before the request, so it is updated even when the call then
                // throws.
                m_dtLastAccessAttempt = System.DateTime.UtcNow;
                // The secure transmission method is sent as its integer value in the first
                // argument; results come back through the ref parameters.
                srvClient.GetSubProfile((int)m_SecureTransmissionMethod, sMachine, sUser, sSubProfileName, sSubProfileType, nSubProfileVersion,
                                        ref sConfiguration, ref uiAdjustInfo, ref sMetaInfo, ref dtLastCange, ref sLog);

                // The watch is stopped before SetAccessSuccess, so the bookkeeping time is not
                // counted in the recorded duration.
                swAccess.Stop();
                SetAccessSuccess(sMethodName, swAccess.Elapsed);
                
            }
            catch (FaultException<DpuServiceDpuFaultContainer> ex)
            {
                // Every failure branch stops the watch and records the fault before throwing, so
                // counters and statistics show the failure even though the caller only gets an
                // exception.
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);

                // Typed service faults go through DpuExceptionFactory. This catch must stay before
                // the plain FaultException catch, because FaultException<T> derives from
                // FaultException and the compiler rejects a derived catch placed after its base.
                throw DpuExceptionFactory.Convert(ex, _sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                // A faulted channel maps to DPUSERVICE_INTERNAL_2. This catch must precede the
                // CommunicationException catch, since CommunicationObjectFaultedException derives
                // from it.
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (FaultException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                // An untyped SOAP fault keeps only its message text and gets the same
                // DPUSERVICE_INTERNAL_2 code.
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (CommunicationException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                // Remaining communication errors, such as a lost connection, are wrapped the same
                // way.
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (Exception ex)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                // Anything else, for example a TimeoutException, which is not a
                // CommunicationException, also becomes DPUSERVICE_INTERNAL_2 with the original
                // message.
                throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            finally
            {
                // Runs after success and failure alike. Abort drops the channel at once in any
                // state, including Faulted, where Close alone would throw; the following Close
                // then finds it already closed.
                srvClient.Abort();
                srvClient.Close();
            }

        }
        
        /// <summary>
        /// Allgemeine Zugriffsmethode auf die Methode DeleteSubProfile()
        /// </summary>
        /// <param name="sMachine">Rechnername</param>
        /// <param name="sUser">Benutzername</param>
        /// <param name="sSubProfileName">Name des SSubProfiles</param>
        /// <param name="sSubProfileType">Typ des SSubProfiles (siehe MdrClient::PROFILETYPE_...)</param>
        /// <param name="nSubProfileVersion">Verionsnummer mit der die Anfrage gemacht wird.</param>
        private void DeleteSubProfileWCF(string sMachine, string sUser, string sSubProfileName, string sSubProfileType, int nSubProfileVersion)
        {
            // Like GetSubProfileWCF, the client is created outside the try, so a failure to create
            // it escapes without fault bookkeeping.
            DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceClient srvClient = CreateServiceClientWCF();
            Stopwatch swAccess = new Stopwatch();
            string sMethodName = this.GetType().Name + ".DeleteSubProfileWCF()";

            try {
                swAccess.Start();
                string sLog = "";

                // The attempt time is stamped before the delete request so a failing delete still
                // updates LastAccessAttempt.
                m_dtLastAccessAttempt = System.DateTime.UtcNow;
                // The service returns nothing but log text, so success here only means the call
                // came back without an exception.
                srvClient.DeleteSubProfile((int)this.m_SecureTransmissionMethod, sMachine, sUser, sSubProfileName, sSubProfileType, nSubProfileVersion, ref sLog);

                swAccess.Stop();
                // The successful delete counts towards PingSuccess and the statistics under
                // "…DeleteSubProfileWCF()".
                SetAccessSuccess(sMethodName, swAccess.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> ex)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);

                // A typed service fault from the delete is handed to DpuExceptionFactory; all
                // other exceptions below become DPUSERVICE_INTERNAL_2.
                throw DpuExceptionFactory.Convert(ex, _sActor, sMethodName);

            }
            catch (CommunicationObjectFaultedException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (FaultException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (CommunicationException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (Exception ex)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            finally
            {
                // The channel is closed whether the delete succeeded or not, so no connection
                // outlives the call.
                srvClient.Abort();
                srvClient.Close();
            }
        }
     
        /// <summary>
        /// Zugriff über die Methode ChangeSubProfile() mit WSE-Technology.
        /// </summary>
        /// <param name="sMachine">Rechnername</param>
        /// <param name="sUser">Benutzername</param>
        /// <param name="sSubProfileName">Name des SSubProfiles</param>
        /// <param name="sSubProfileType">Typ des SSubProfiles (siehe MdrClient::PROFILETYPE_...)</param>
        /// <param name="nSubProfileVersion">Verionsnummer mit der die Anfrage gemacht wird.</param>
        /// <param name="dtLastChange">Version des SSubProfiles</param>
        /// <param name="sConfiguration">Konfiguration des SSubProfiles</param>
        /// <param name="uiAdjustInfo">Anpassungsinformation</param>
        /// <param name="sMetaInfo">Metainformationen zu den SSubProfiles</param>
        private void ChangeSubProfileWSE(string sMachine, string sUser, string sSubProfileName, string sSubProfileType, int nSubProfileVersion,
                                         DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo)
        {
            string sMethodName = this.GetType().Name + ".()";

            try
            {
                // Same pattern as GetSubProfileWSE: a new legacy client per call, with its
                // constructor arguments passed unchanged.
                DpuProxyLayer.Proxies.DpuServiceClient ServiceClient = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);

                // The connection is set up with this object's host, port and module before the
                // change is sent.
                ServiceClient.InitConnection(m_sHost, m_nPort, BaseProtocol.TCP, false, -1, true, m_sModule);
                // All values go to the legacy client by value; nothing comes back, and no counters
                // or statistics are touched on this path.
                ServiceClient.ChangeSubProfile(sMachine, sUser, sSubProfileName, sSubProfileType, nSubProfileVersion, 
                                               dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo);
            }
            catch (Exception ex)
            {
                // The legacy client's exception reaches the caller as the same object, unwrapped.
                throw ex;
            }

        }
        
        /// <summary>
        /// Zugriff über die Methode ChangeSubProfile() mit WCF-Technology.
        /// </summary>
        /// <param name="sMachine">Rechnername</param>
        /// <param name="sUser">Benutzername</param>
        /// <param name="sSubProfileName">Name des SSubProfiles</param>
        /// <param name="sSubProfileType">Typ des SSubProfiles (siehe MdrClient::PROFILETYPE_...)</param>
        /// <param name="nSubProfileVersion">Verionsnummer mit der die Anfrage gemacht wird.</param>
        /// <param name="dtLastChange">Version des SSubProfiles</param>
        /// <param name="sConfiguration">Konfiguration des SSubProfiles</param>
        /// <param name="uiAdjustInfo">Anpassungsinformation</param>
        /// <param name="sMetaInfo">Metainformationen zu den SSubProfiles</param>
        private void ChangeSubProfileWCF(string sMachine, string sUser, string sSubProfileName, string sSubProfileType, int nSubProfileVersion,
                                         DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo)
        {
            // A new generated WCF client is created per change request and discarded in finally.
            DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceClient srvClient = CreateServiceClientWCF();
            Stopwatch swAccess = new Stopwatch();
            string sMethodName = this.GetType().Name + ".ChangeSubProfileWCF()";

            try {
                swAccess.Start();
                string sLog = "";

                m_dtLastAccessAttempt = System.DateTime.UtcNow;
                // The new configuration, adjust info, meta info and dtLastChange are sent as
                // given; only log text comes back by ref.
                srvClient.ChangeSubProfile((int)this.m_SecureTransmissionMethod, sMachine, sUser, sSubProfileName, sSubProfileType, nSubProfileVersion,
                                           dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo, ref sLog);

                swAccess.Stop();
                // Records the duration under "…ChangeSubProfileWCF()" and marks the server
                // available.
                SetAccessSuccess(sMethodName, swAccess.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> ex)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);

                // Typed faults are converted by DpuExceptionFactory; the later catches map other
                // failures to DPUSERVICE_INTERNAL_2.
                throw DpuExceptionFactory.Convert(ex, _sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (FaultException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (CommunicationException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (Exception ex)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            finally
            {
                // Tears the channel down after both success and failure.
                srvClient.Abort();
                srvClient.Close();
            }
        }          

 
        /// <summary>
        /// Shared success bookkeeping for every WCF worker: it marks the server available, stamps
        /// the success time, counts the success and feeds the duration to the statistics.
        /// </summary>
        private void SetAccessSuccess(string sName, TimeSpan tsDuration)
        {
            m_fServerCurrentAvail = true;
            // Stamped in UTC after the call returned, so it is always later than the
            // LastAccessAttempt of the same call.
            m_dtLastAccessSuccess = System.DateTime.UtcNow;

            // Incremented outside the lock below; only the statistics update is synchronized.
            m_nPingSuccess++;


            // A null container skips statistics entirely; the flags and counters above are still
            // updated.
            if (m_StatisticsContainer != null)
            {
                // Locks on the container object itself, so any other code locking the same
                // instance is serialized with these updates.
                lock (m_StatisticsContainer)
                {
                    try
                    {
                        // The third argument marks the sample as a success. An exception from Set
                        // is swallowed, so statistics errors never change the outcome of the
                        // service call.
                        m_StatisticsContainer.Set(sName, tsDuration, true);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Fault counterpart of SetAccessSuccess, called from every WCF catch block before the
        /// exception is thrown on.
        /// </summary>
        private void SetAccessFault(string sName, TimeSpan tsDuration)
        {
            // The server counts as unavailable until the next successful WCF call;
            // LastAccessSuccess keeps its older value.
            m_fServerCurrentAvail = false;
            m_nPingFaults++;

            if (m_StatisticsContainer != null)
            {
                lock (m_StatisticsContainer)
                {
                    try
                    {
                        // Recorded with false under the same name as successes, so one key holds
                        // both outcomes of a method; an exception from Set is ignored.
                        m_StatisticsContainer.Set(sName, tsDuration, false);
                    }
                    catch
                    {
                    }
                }
            }
        }






        /// <summary>
        /// Throttles event-log output: a new message is written at once, while a repeat of the last
        /// message is only counted and written again after a quiet period.
        /// </summary>
        private void WriteEventLog(string sError,
                                   RentaRo.Logging.DpuEventLog.EventType EventType,
                                   RentaRo.Logging.DpuEventLog.EventID EventID)
        {
            // A new message first flushes the previous one, so its repeat count reaches the log,
            // and then writes the new one.
            if (sError != m_sLastError)
            {
                // Uses m_nErrorCounter before the reset below, e.g. after four silent repeats the
                // previous message appears with "4x". If m_sLastError is empty,
                // WriteFormattedEventLog writes nothing for it.
                WriteFormattedEventLog(m_sLastError, EventType, EventID);
                WriteFormattedEventLog(sError, EventType, EventID);

                // Tracking switches to the new message and the repeat count starts again at 0.
                m_sLastError = sError;
                m_nErrorCounter = 0;
            }
            else
            {
                // A repeat is counted but not written by default.
                m_nErrorCounter++;

                // Writes again only when more than 10 minutes have passed since m_dtLastError.
                // That time is reset by each WriteFormattedEventLog call, so a steady stream of
                // repeats is written roughly once every 10 minutes.
                if (System.DateTime.UtcNow - m_dtLastError > new TimeSpan(0, 10, 0))
                {
                    WriteFormattedEventLog(sError, EventType, EventID);
                }
            }

        }

        /// <summary>
        /// Builds the log line with the repeat count and host, sends it to DpuEventLog at the given
        /// severity, and stamps m_dtLastError.
        /// </summary>
        private void WriteFormattedEventLog(string sMsg,
                                            RentaRo.Logging.DpuEventLog.EventType EventType,
                                            RentaRo.Logging.DpuEventLog.EventID EventID)
        {
            string sFormattedMsg = "";

            // Counts 0 and 1 print no count; from 2 on the count is shown, e.g. a count of 3 gives
            // "msg" 3x [host="h"].
            switch (m_nErrorCounter)
            {
                case 0:
                case 1:
                    sFormattedMsg = string.Format("SProxyObject::SetConnection():\"{0}\" [host=\"{1}\"]", sMsg, m_sHost);
                    break;
                default:
                    sFormattedMsg = string.Format("SProxyObject::SetConnection():\"{0}\" {1}x [host=\"{2}\"]", sMsg, m_nErrorCounter, m_sHost);
                    break;
            }

            // An empty message is not written, but m_dtLastError below is still updated, which
            // restarts the 10-minute window.
            if (sMsg != "")
            {

                // Event types other than Information, Error and Warning match no case, so nothing
                // is written for them while m_sLastError is still updated.
                switch (EventType)
                {
                    case DpuEventLog.EventType.Information:
                        DpuEventLog.WriteInfo(GetCallingModule(), sFormattedMsg, EventID);
                        break;
                    case DpuEventLog.EventType.Error:
                        DpuEventLog.WriteError(GetCallingModule(), sFormattedMsg, EventID);
                        break;
                    case DpuEventLog.EventType.Warning:
                        DpuEventLog.WriteWarn(GetCallingModule(), sFormattedMsg, EventID);
                        break;
                }
                // Keeps m_sLastError in step with the last non-empty message written.
                m_sLastError = sMsg;
            }

            // Updated on every call, including calls that wrote nothing.
            m_dtLastError = System.DateTime.UtcNow;
        }

        /// <summary>
        /// Returns a fixed source name for every event-log entry written from this class.
        /// </summary>
        private string GetCallingModule()
        {
            return "DpuLocalServer";
        }


        /// <summary>
        /// Erzuegt einen DPU-DiagnosticReport auf einer Namensseite des Dpf-Accounting
        /// </summary>
        /// <param name="sGuid">Guid des Reports.</param>
        /// <param name="sParams">Parameter für die anstehende Reporterstellung im Format: param1=value1;param2=value2;...;param_n=value_n</param>
        /// <returns>Strings[] mit den HTML-Fragmenten der Seite</returns>
        public string[] CreateDpuStatReport(ref string sGuid, string sParams)
        {
            // Empty array returned for WS or an unknown technology type, since only the WCF path
            // can build the report.
            string[] fragments = new string[] { };

            // On WS the request is not sent at all, so callers cannot tell "not supported" from
            // "no fragments".
            switch (m_WSTechnologyType) {
                case WS_TECHNOLOGY_TYPE.WS:
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    // sGuid goes by ref, so the worker can hand back a value assigned by the
                    // service.
                    fragments = CreateDpuStatReportWCF(ref sGuid, sParams);
                    break;
            }
    
            return fragments;
        }

        public string[] CreateDBDump()
        {
            // Empty array for WS or an unknown technology type; only WCF can create a dump.
            string[] res = new string[]{};

            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WS:
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    res = CreateDBDumpWCF();
                    break;
            }

            return res;

        } // public string[] CreateDBDump()

        /// <summary>
        /// sTableName is passed to the WCF worker unchanged; WS yields an empty array.
        /// </summary>
        public string[] GetDbDump(string sTableName)
        {
            string[] res = new string[]{};

            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WS:
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    res = GetDbDumpWCF(sTableName);
                    break;
            }

            return res;

        } // public string[] GetDbDump()

        /// <summary>
        /// On WS or an unknown technology type the lines are dropped without any error.
        /// </summary>
        public void SetDbDump(string sTableName, string[] Lines)
        {
            switch(m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WS:
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    SetDbDumpWCF(sTableName, Lines);
                    break;
            }
        }



        #region Methodencalls in Abhängigkeit von der verwendeten Technology

        /// <summary>
        /// Erzeugt einen DPU-DiagnosticReport auf einer Namensseite des Dpf-Accounting.
        /// </summary>
        /// <param name="sGuid">Guid des Reports.</param>
        /// <param name="sParams">Parameter für die anstehende Reporterstellung im Format: param1=value1;param2=value2;...;param_n=value_n</param>
        /// <returns>String[] mit den HTML-Fragmenten der Seite</returns>
        private string[] CreateDpuStatReportWCF(ref string sGuid, string sParams)
        {
            // Every failure path throws, so the caller gets either the array returned by the
            // service or an exception, never this empty one.
            string[] fragments = new string[]{};

            string sMethodName = this.GetType().Name + ".CreateDpuStatReportWCF()";
            // Created outside the try like in the other workers; a creation failure is not
            // recorded as a fault.
            DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceClient srvClient = CreateServiceClientWCF();
            Stopwatch swAccess = new Stopwatch();

            try 
            {
                swAccess.Start();

                m_dtLastAccessAttempt = System.DateTime.UtcNow;
                // Identifies the caller by the local machine name and the current Windows user
                // name rather than by parameters.
                fragments = srvClient.CreateDpuStatReport(System.Environment.MachineName, 
                                                          System.Environment.UserName,
                                                          ref sGuid, sParams);

                swAccess.Stop();
                SetAccessSuccess(sMethodName, swAccess.Elapsed);
            } 
            catch (FaultException<DpuServiceDpuFaultContainer> ex)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);

                // Typed service faults keep their detail through DpuExceptionFactory; the other
                // catches below collapse to DPUSERVICE_INTERNAL_2.
                throw DpuExceptionFactory.Convert(ex, _sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (FaultException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (CommunicationException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (Exception ex)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            finally
            {
                srvClient.Abort();
                srvClient.Close();
            }

            // Returns the service's array as received.
            return fragments;

        }

        private string[] CreateDBDumpWCF()
        {

            // Replaced by the service result on success; on failure the method throws instead of
            // returning it.
            string[] fragments = new string[] { };
            string sMethodName = this.GetType().Name + ".CreateDBDumpWCF()";
            DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceClient srvClient = CreateServiceClientWCF();
            Stopwatch swAccess = new Stopwatch();

            try
            {
                swAccess.Start();

                m_dtLastAccessAttempt = System.DateTime.UtcNow;
                // Asks the service to create a dump, identified by local machine and user name;
                // returns whatever string array the service sends.
                fragments = srvClient.CreateDbDump(System.Environment.MachineName,
                                                          System.Environment.UserName);

                swAccess.Stop();
                // Counted under "…CreateDBDumpWCF()" in the statistics and in PingSuccess.
                SetAccessSuccess(sMethodName, swAccess.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> ex)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);

                throw DpuExceptionFactory.Convert(ex, _sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (FaultException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (CommunicationException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (Exception ex)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            finally
            {
                srvClient.Abort();
                srvClient.Close();
            }

            // Returns the fragments the service sent.
            return fragments;


        } // private string[] CreateDBDumpWCF()



        private string[] GetDbDumpWCF(string sTableName)
        {
            string[] fragments = new string[] { };
            string sMethodName = this.GetType().Name + ".GetDbDumpWCF()";
            // A fresh client per dump request, closed again in finally.
            DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceClient srvClient = CreateServiceClientWCF();
            Stopwatch swAccess = new Stopwatch();

            try
            {
                swAccess.Start();

                m_dtLastAccessAttempt = System.DateTime.UtcNow;
                // The table name goes to the service together with the local machine and user
                // name; the result is returned unchanged.
                fragments = srvClient.GetDbDump(System.Environment.MachineName,
                                                System.Environment.UserName,
                                                sTableName);

                swAccess.Stop();
                // Success is recorded only after the array has arrived.
                SetAccessSuccess(sMethodName, swAccess.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> ex)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);

                throw DpuExceptionFactory.Convert(ex, _sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (FaultException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (CommunicationException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (Exception ex)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            finally
            {
                srvClient.Abort();
                srvClient.Close();
            }

            // Returns the service's lines for the requested table.
            return fragments;


        } // private string[] GetDbDumpWCF()

        private void SetDbDumpWCF(string sTableName, string[] Lines)
        {
            string sMethodName = this.GetType().Name + ".SetDbDumpWCF()";
            // A fresh client for the upload, closed again in finally.
            DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceClient srvClient = CreateServiceClientWCF();
            Stopwatch swAccess = new Stopwatch();

            try
            {
                swAccess.Start();

                m_dtLastAccessAttempt = System.DateTime.UtcNow;
                // Sends all lines in a single call; nothing comes back, so success only means no
                // exception was raised.
                srvClient.SetDbDump(System.Environment.MachineName,
                                    System.Environment.UserName,
                                    sTableName,
                                    Lines);

                swAccess.Stop();
                // Records the upload duration under "…SetDbDumpWCF()" and marks the server
                // available.
                SetAccessSuccess(sMethodName, swAccess.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> ex)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);

                // A typed fault from the upload is converted by DpuExceptionFactory; other
                // failures become DPUSERVICE_INTERNAL_2.
                throw DpuExceptionFactory.Convert(ex, _sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (FaultException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (CommunicationException exc)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, exc.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            catch (Exception ex)
            {
                swAccess.Stop();
                SetAccessFault(sMethodName, swAccess.Elapsed);
                throw new DpuException(_sActor, sMethodName, ex.Message, ErrorCode.DPUSERVICE_INTERNAL_2);
            }
            finally
            {
                // The channel is torn down whether the upload succeeded or failed.
                srvClient.Abort();
                srvClient.Close();
            }

        } // private void SetDbDumpWCF(string sTableName, string[] Lines)


        #endregion Methodencalls in Abhängigkeit von der verwendeten Technology

    } // public partial class DpuServiceClient

} // namespace DpuProxyLayerWCF.Proxies
