namespace RentaRo.GUI.Shell
{
	// Placeholder: files import this namespace but use none of its types.
	public static class ShellNamespace
	{
	}
}
