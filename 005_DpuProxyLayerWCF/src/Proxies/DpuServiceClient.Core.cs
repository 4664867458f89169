/*
 * Wraps the DPU service behind one client object that speaks either WSE or WCF, which is chosen
 * once in the constructor. The constructor only stores host, port and module. Each call builds its
 * own transport client from these values, so no connection is kept between calls. ServerStatus
 * dispatches on the stored technology. WCF calls go through ServerStatusWCF, which times the call,
 * records success or fault with the elapsed time, turns errors into DpuException and tears the
 * client down on every exit.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using DpuProxyLayerWCF.DpuWCFServiceProxy;
using DpuProxyLayerWCF.Proxies.Helper;
using RentaRo.Common.Enums;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;
using RentaRo.Statistics;

namespace DpuProxyLayerWCF.Proxies
{
    public partial class DpuServiceClient
    {
        private WS_TECHNOLOGY_TYPE m_WSTechnologyType;
        private string m_sHost;
        private string m_sHostOrg;
        private int m_nPort;
        private string m_sModule;
        // The wrapper encrypts nothing, so it always tells the service "no crypto".
        private RentaRo.Crypto.Cryptography.Method m_SecureTransmissionMethod = RentaRo.Crypto.Cryptography.Method.none;
        private string _sActor = "DpuProxyLayerWCF";
        private DateTime m_dtLastAccessAttempt;
        private DateTime m_dtLastAccessSuccess;
        private DateTime m_dtLastError;
        private bool m_fServerCurrentAvail;
        private int m_nPingFaults;
        private int m_nPingSuccess;
        private int m_nErrorCounter;
        private string m_sLastError = "";
        private string m_sRightNowNoConnectionErrorMsg;
        private uint m_uiVersionID;
        private StatisticContainer m_StatisticsContainer;

        /// <param name="sModule">first path segment of the service address on the host</param>
        public DpuServiceClient(WS_TECHNOLOGY_TYPE WSTechnologyType, string sHost, int nPort, string sModule)
        {
            // WCF over HTTP is the only WCF transport here, so WCF_HTTP takes the WCF path.
            m_WSTechnologyType = WSTechnologyType == WS_TECHNOLOGY_TYPE.WCF_HTTP ? WS_TECHNOLOGY_TYPE.WCF : WSTechnologyType;
            m_sHost = sHost;
            m_sHostOrg = sHost;
            m_nPort = nPort;
            m_sModule = sModule;
        }

        /// <summary>
        /// A new generated client per call on http://host:port/module/DpuService, where the server's start program listens.
        /// </summary>
        private DpuWCFServiceProxy.DpuServiceClient CreateServiceClientWCF()
        {
            // Each call gets a new channel, so a faulted channel from an earlier call is never
            // reused.
            return new DpuWCFServiceProxy.DpuServiceClient(WcfBinding.Create(), WcfBinding.Address(m_sHost, m_nPort, m_sModule));
        }

        /// <summary>
        /// The server's status as "key¶value" entries.
        /// </summary>
        public string[] ServerStatus(string sMachine, string sUser)
        {
            // For any technology other than WSE or WCF, the switch matches no case and this empty
            // array is returned.
            string[] Values = new string[0];

            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    // The WSE path builds and initializes a new legacy client on every call, using
                    // the same host, port and module over HTTP.
                    DpuProxyLayer.Proxies.DpuServiceClient client = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                    client.InitConnection(m_sHost, m_nPort, BaseProtocol.HTTP, false, -1, true, m_sModule);
                    Values = client.ServerStatus(sMachine, sUser);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    Values = ServerStatusWCF(sMachine, sUser);
                    break;
            }
            return Values;
        }

        private string[] ServerStatusWCF(string sMachine, string sUser)
        {
            DpuWCFServiceProxy.DpuServiceClient clientWCF = CreateServiceClientWCF();
            Stopwatch watch = new Stopwatch();
            string sMethod = GetType().Name + ".ServerStatusWCF()";

            try
            {
                string sMessage = string.Empty;
                // The attempt time is recorded in UTC before the call, so it is set even when the
                // call fails.
                m_dtLastAccessAttempt = DateTime.UtcNow;
                watch.Start();
                // The service may fill sMessage by ref, but its value is not returned to the
                // caller.
                string[] Values = clientWCF.ServerStatus((int)m_SecureTransmissionMethod, sMachine, sUser, ref sMessage);
                watch.Stop();
                SetAccessSuccess(sMethod, watch.Elapsed);
                return Values;
            }
            catch (FaultException<DpuServiceDpuFaultContainer> ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                throw DpuExceptionFactory.Convert(ex, _sActor, sMethod);
            }
            catch (Exception ex)
            {
                watch.Stop();
                SetAccessFault(sMethod, watch.Elapsed);
                // Any other failure, such as a timeout or a transport error, is reported as
                // rpcFault and keeps only the message text.
                throw new DpuException(_sActor, sMethod, ex.Message, ErrorCode.rpcFault);
            }
            finally
            {
                // The finally block runs after a return and after a throw, so the per-call client
                // is shut down either way.
                clientWCF.Abort();
                clientWCF.Close();
            }
        }
    }
}
