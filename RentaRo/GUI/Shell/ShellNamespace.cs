namespace RentaRo.GUI.Shell
{
	// Placeholder: files import this namespace but use none of its types.
	internal static class ShellNamespace
	{
	}
}
