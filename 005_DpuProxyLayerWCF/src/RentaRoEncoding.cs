namespace RentaRo.Encoding
{
    // Proxies/DpuServiceClient.cs imports this namespace and uses nothing from it. It stays out of the
    // RentaRo assembly, where it would hide System.Text.Encoding from the code in RentaRo.* namespaces.
    internal static class NamespaceAnchor
    {
    }
}
