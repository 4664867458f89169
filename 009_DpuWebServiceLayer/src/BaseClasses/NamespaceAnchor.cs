// DpuService.SubProfiles.asmx.cs names this namespace only in a using directive: a placeholder so the using compiles.
namespace DpuWebServiceLayer.BaseClasses
{
	internal static class NamespaceAnchor
	{
	}
}
