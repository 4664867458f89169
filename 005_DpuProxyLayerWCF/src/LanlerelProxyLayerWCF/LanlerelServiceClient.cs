using RentaRo.Common.Enums;

namespace LanlerelProxyLayerWCF.Proxies
{
    /// <summary>
    /// The Lanlerel name of the service client; the Enterprise Manager uses both names for one client.
    /// </summary>
    public class LanlerelServiceClient : DpuProxyLayerWCF.Proxies.DpuServiceClient
    {
        public LanlerelServiceClient(WS_TECHNOLOGY_TYPE WSTechnologyType, string sHost, int nPort, string sModule)
            : base(WSTechnologyType, sHost, nPort, sModule)
        {
        }
    }
}
