using System;
using System.Globalization;
using DpuRegister.Utils;

namespace DpuRegister.Pipe
{
	public class DpuRPCXmlRequest : RentaRo.DpuRPC.DpuRPCXmlRequest
	{
		public void AddParamValue(string sMethod, string sName, int nValue)
		{
			AddParamValue(sMethod, sName, nValue.ToString(CultureInfo.InvariantCulture));
		}
	}

	public class DpuRPCXmlReply : RentaRo.DpuRPC.DpuRPCXmlReply
	{
		public bool GetFault(string sMethod, ref ErrorCode code, ref string sText)
		{
			RentaRo.ErrorCodes.ErrorCode shared = RentaRo.ErrorCodes.ErrorCode.NO_ERROR;
			if (!GetFault(sMethod, ref shared, ref sText))
				return false;
			code = (ErrorCode)shared;
			return true;
		}

		public bool GetParamValueBool(string sMethod, string sName)
		{
			string s = GetParamValue(sMethod, sName);
			return s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
		}
	}
}
