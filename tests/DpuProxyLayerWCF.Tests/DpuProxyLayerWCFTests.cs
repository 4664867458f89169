using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using DpuProxyLayerWCF.DpuWCFServiceProxy;
using DpuProxyLayerWCF.Proxies;
using DpuServiceClient = DpuProxyLayerWCF.Proxies.DpuServiceClient;
using RentaRo.Common.Enums;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;
using Xunit;

namespace DpuProxyLayerWCF.Tests
{
    public class DpuProxyLayerWCFTests
    {
        [Fact]
        public void TypedFaultBecomesDpuExceptionWithServerCode()
        {
            // With a typed detail, code, actor, function and message all come from the server, and
            // the client actor "client" is ignored.
            DpuServiceDpuFaultContainer detail = new DpuServiceDpuFaultContainer { Actor = "srv", Function = "F()", Message = "no licence", ErrorCode = ErrorCode.e_NoLicense };
            DpuException ex = DpuExceptionFactory.Convert(new FaultException<DpuServiceDpuFaultContainer>(detail, "reason"), "client", "C()");
            Assert.Equal(ErrorCode.e_NoLicense, ex.ErrorCode);
            Assert.Equal("srv", ex.Actor);
            Assert.Equal("F()", ex.Function);
            Assert.Equal("no licence", ex.Message);

            // Without a detail, the code is ErrorUnknownDpuException, the actor is "unknown
            // actor", and the message is the fault reason.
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
            // The port is free and nothing listens on it, so every call below fails to connect.
            listener.Stop();

            // WCF and WCF_HTTP: the generated client; its failure is counted and becomes a DpuException.
            foreach (WS_TECHNOLOGY_TYPE tech in new[] { WS_TECHNOLOGY_TYPE.WCF, WS_TECHNOLOGY_TYPE.WCF_HTTP })
            {
                DpuServiceClient wcf = new DpuServiceClient(tech, "127.0.0.1", nPort, "DEM");
                Assert.Throws<DpuException>(() => wcf.ServerStatus("m", "u"));
                // Each failed call on the WCF paths adds one to PingFaults.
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
    }
}
