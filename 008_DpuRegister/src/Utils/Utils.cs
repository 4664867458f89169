/*
 * Local subclasses of shared RentaRo types, so code in this tool can use them under its own
 * namespace. Shared is an alias for the shared error code enum.
 */
using System.Windows.Forms;
using Shared = RentaRo.ErrorCodes.ErrorCode;

namespace DpuRegister.Utils
{
    public class DpuException : RentaRo.Exceptions.DpuException
    {
        public DpuException(string sActor, string sFunction, string sMessage, Shared errorCode) : base(sActor, sFunction, sMessage, errorCode)
        {
        }
    }

    public class StringArray : RentaRo.HelpClasses.StringArray
    {
    }

    public class Translator : RentaRo.GUI.Translator.Translator
    {
        /// <summary>
        /// Exposes TranslateControl under a public name for a single form; FormDpuRegister calls it
        /// once all controls are in place.
        /// </summary>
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
