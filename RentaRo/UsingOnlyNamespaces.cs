// Namespaces that the parts name only in a using directive: each holds a placeholder so the using compiles.
namespace RentaRo.Common.Constants
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.Common.Data
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.Common.Definitions
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.Common.Derivatives
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.Common.Licensing
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.CommonValues
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.Config
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.ConfigurationClasses
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.Constants
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.Converter
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.DpuSingleton
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.EncodingUtilities
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.Events
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.Extension.base64
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.ExtensionMethods
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.FileCollector
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.Files
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.HelpStreams
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.Helpers
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.MessageHandling
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.MsXml
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.Naming
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.PEModule
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.Proxies
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.RegistryDriver
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.Rights
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.SQL
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.Security.Cryptography
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.Serialization
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.SuspectSharing
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.SystemInformation
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.UI
{
	internal static class NamespaceAnchor
	{
	}
}
namespace RentaRo.XmlInputOutput
{
	internal static class NamespaceAnchor
	{
	}
}
