namespace DpuProxyLayerWCF.Entity
{
    // 007 Events.cs imports this namespace; no entity type of it is used in this build.
    internal static class EntityNamespace
    {
    }
}
