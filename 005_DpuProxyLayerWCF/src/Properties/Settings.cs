using System.Configuration;

namespace DpuProxyLayerWCF.Properties
{
    // The client keeps no settings of its own; the wrapper's DpuServiceClient.cs imports this namespace.
    internal sealed class Settings : ApplicationSettingsBase
    {
    }
}
