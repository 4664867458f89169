using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using DpuProxyLayerWCF.DpuWCFServiceProxy;
using DpuProxyLayerWCF.Proxies;
using DpuServiceClient = DpuProxyLayerWCF.Proxies.DpuServiceClient;
using RentaRo.Common.Enums;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;
using RentaRo.HelpClasses;
using Xunit;

namespace DpuProxyLayerWCF.Tests
{
    public class DpuProxyLayerWCFTests
    {
        [Fact]
        public void TypedFaultBecomesDpuExceptionWithServerCode()
        {
            DpuServiceDpuFaultContainer detail = new DpuServiceDpuFaultContainer { Actor = "srv", Function = "F()", Message = "no licence", ErrorCode = ErrorCode.e_NoLicense };
            DpuException ex = DpuExceptionFactory.Convert(new FaultException<DpuServiceDpuFaultContainer>(detail, "reason"), "client", "C()");
            Assert.Equal(ErrorCode.e_NoLicense, ex.ErrorCode);
            Assert.Equal("srv", ex.Actor);
            Assert.Equal("F()", ex.Function);
            Assert.Equal("no licence", ex.Message);

            ex = DpuExceptionFactory.Convert(new FaultException<DpuServiceDpuFaultContainer>(null, "reason"), null, "C()");
            Assert.Equal(ErrorCode.ErrorUnknownDpuException, ex.ErrorCode);
            Assert.Equal("unknown actor", ex.Actor);
            Assert.Equal("reason", ex.Message);
        }

        [Fact]
        public void TechnologyChoosesThePath()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int nPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // WCF and WCF_HTTP: the generated client; its failure is counted and becomes a DpuException.
            foreach (WS_TECHNOLOGY_TYPE tech in new[] { WS_TECHNOLOGY_TYPE.WCF, WS_TECHNOLOGY_TYPE.WCF_HTTP })
            {
                DpuServiceClient wcf = new DpuServiceClient(tech, "127.0.0.1", nPort, "DEM");
                Assert.Throws<DpuException>(() => wcf.ServerStatus("m", "u"));
                Assert.Equal(1, wcf.PingFaults);
            }

            // ASMX and WSE: the old SOAP client, whose failure comes through unchanged and uncounted,
            // also in the files whose dispatch names the path WSE30 or WSE2.
            DpuServiceClient asmx = new DpuServiceClient(WS_TECHNOLOGY_TYPE.ASMX, "127.0.0.1", nPort, "DEM");
            Assert.Throws<WebException>(() => asmx.ServerStatus("m", "u"));
            Assert.Throws<WebException>(() => asmx.ClearLogContent("m", "u"));
            Assert.Throws<WebException>(() => new DpuServiceClient(WS_TECHNOLOGY_TYPE.WSE, "127.0.0.1", nPort, "DEM").SupportDivisionStation("m", "u"));
            Assert.Equal(0, asmx.PingFaults);
        }

        // A station query sends the station asked for, not the caller's machine; the request is
        // read off the socket and left unanswered.
        [Fact]
        public void StationQueriesSendTheStationAskedFor()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            DpuServiceClient wcf = new DpuServiceClient(WS_TECHNOLOGY_TYPE.WCF, "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, "DEM");
            try
            {
                foreach (Action call in new Action[] {
                    () => { StringArray profiles = new StringArray(); wcf.GetStationProfiles("PC1", "u", "PC7", ref profiles); },
                    () => { string[] groups, stations; wcf.GetStationGroup("PC1", "u", "PC7", out groups, out stations); } })
                {
                    Task<string> request = Task.Run(() =>
                    {
                        using (TcpClient peer = listener.AcceptTcpClient())
                        {
                            peer.ReceiveTimeout = 5000;
                            StringBuilder sb = new StringBuilder();
                            byte[] buffer = new byte[4096];
                            int n;
                            while (!sb.ToString().Contains("Envelope>") && (n = peer.GetStream().Read(buffer, 0, buffer.Length)) > 0)
                                sb.Append(Encoding.UTF8.GetString(buffer, 0, n));
                            return sb.ToString();
                        }
                    });
                    Assert.Throws<DpuException>(call);
                    Assert.Contains(">PC7</sStation>", request.Result);
                }
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
