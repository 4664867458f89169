using System.ServiceModel;
using System.Xml;

namespace DpuProxyLayerWCF.Proxies.Helper
{
    /// <summary>
    /// Binding and address of the service's WCF endpoint: plain SOAP over HTTP, large enough for DB dumps and profile sets.
    /// </summary>
    public static class WcfBinding
    {
        public static BasicHttpBinding Create()
        {
            BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.None);
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.ReaderQuotas = XmlDictionaryReaderQuotas.Max;
            return binding;
        }

        public static EndpointAddress Address(string sHost, int nPort, string sModule)
        {
            return new EndpointAddress(string.Format("http://{0}:{1}/{2}/DpuService", sHost, nPort, sModule));
        }
    }
}
