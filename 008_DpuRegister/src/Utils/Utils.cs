using System.Windows.Forms;
using Shared = RentaRo.ErrorCodes.ErrorCode;

namespace DpuRegister.Utils
{
	// The licence service's result codes: the same numbers as the shared codes.
	public enum ErrorCode
	{
		DPUIF_ERROR_NONE = (int)Shared.DPUIF_ERROR_NONE,
		DPUIF_ERROR_ERROR = (int)Shared.DPUIF_ERROR_ERROR,
		DPUIF_ERROR_NO_PIPE = (int)Shared.DPUIF_ERROR_NO_PIPE,
		DPUIF_ERROR_UNKNOWN = (int)Shared.DPUIF_ERROR_UNKNOWN,
		DPUIF_ERROR_BAD_KEY = (int)Shared.DPUIF_ERROR_BAD_KEY,
		DPUIF_ERROR_WRONG_KEY = (int)Shared.DPUIF_ERROR_WRONG_KEY,
		DPUIF_ERROR_TYPE_MISMATCH = (int)Shared.DPUIF_ERROR_TYPE_MISMATCH,
		DPUIF_ERROR_WRONG_HARDWARELOCK = (int)Shared.DPUIF_ERROR_WRONG_HARDWARELOCK,
		DPUIF_ERROR_KEY_ALREADY_EXISTS = (int)Shared.DPUIF_ERROR_KEY_ALREADY_EXISTS,
		DPUIF_ERROR_KEYTYPE_ALREADY_EXISTS = (int)Shared.DPUIF_ERROR_KEYTYPE_ALREADY_EXISTS,
		DPUIF_ERROR_VERSION_MISMATCH = (int)Shared.DPUIF_ERROR_VERSION_MISMATCH,
		DPUIF_ERROR_PRODKEY_ACTKEY_MISMATCH = (int)Shared.DPUIF_ERROR_PRODKEY_ACTKEY_MISMATCH,
		DPUIF_WARNING_BAD_KEY = (int)Shared.DPUIF_WARNING_BAD_KEY,
		DPUIF_WARNING_TYPE_MISMATCH = (int)Shared.DPUIF_WARNING_TYPE_MISMATCH,
		DPUIF_WARNING_WRONG_HARDWARELOCK = (int)Shared.DPUIF_WARNING_WRONG_HARDWARELOCK
	}

	public class DpuException : RentaRo.Exceptions.DpuException
	{
		public DpuException(string sActor, string sFunction, string sMessage, ErrorCode errorCode) : base(sActor, sFunction, sMessage, (Shared)errorCode)
		{
		}
	}

	public class StringArray : RentaRo.HelpClasses.StringArray
	{
	}

	public class Translator : RentaRo.GUI.Translator.Translator
	{
		public void TranslateSingleControl(Control control)
		{
			TranslateControl(control);
		}
	}
}

namespace DpuRegister.LicenseManager
{
	// 007 imports this namespace (C_VariableRemote.cs:14); the register tool keeps nothing in it.
	internal static class Namespace
	{
	}
}
