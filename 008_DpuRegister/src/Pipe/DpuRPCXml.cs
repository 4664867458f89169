/*
 * Helpers that add typed values to the shared pipe RPC request and read them back from the reply.
 */
using System;
using System.Globalization;

namespace DpuRegister.Pipe
{
    public class DpuRPCXmlRequest : RentaRo.DpuRPC.DpuRPCXmlRequest
    {
        public void AddParamValue(string sMethod, string sName, int nValue)
        {
            // Invariant culture keeps the text the same on every machine, for example -5 is always
            // "-5".
            AddParamValue(sMethod, sName, nValue.ToString(CultureInfo.InvariantCulture));
        }
    }

    public class DpuRPCXmlReply : RentaRo.DpuRPC.DpuRPCXmlReply
    {
        public bool GetParamValueBool(string sMethod, string sName)
        {
            string s = GetParamValue(sMethod, sName);
            // Only "1" or "true" in any case gives true; null, empty or any other text gives
            // false.
            return s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
