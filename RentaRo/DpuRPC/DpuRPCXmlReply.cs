/*
 * Wraps the shared method-list data under a reply root and adds typed accessors. Integers and
 * booleans are stored as text with type tags. When a value is absent, the getters return empty
 * strings, zero or empty arrays. Fault lookups go through FindFault.
 */
using System;
using System.Globalization;
using RentaRo.ErrorCodes;

namespace RentaRo.DpuRPC
{
	public class DpuRPCXmlReply
	{
		private DpuRPCXmlData m_Data = new DpuRPCXmlData("reply");

		public string MethodName
		{
			// The first method added or parsed names the reply; the name is empty when there is
			// none.
			get { return m_Data.m_Methods.Count > 0 ? m_Data.m_Methods[0].Name : string.Empty; }
		}

		public void SetMethodName(string sMethod)
		{
			// Creates an empty method entry so the method appears in the output even without
			// values.
			m_Data.Get(sMethod);
		}

		public void SetFault(string sMethod, ErrorCode code, string sText)
		{
			m_Data.SetFault(sMethod, code, sText);
		}

		public bool GetFault(string sMethod, ref ErrorCode code, ref string sText)
		{
			DpuRPCXmlData.Method m = m_Data.FindFault(sMethod);
			if (m == null)
				return false;
			// Codes that ErrorCode does not define still convert, to an unnamed enum value.
			code = (ErrorCode)Enum.ToObject(typeof(ErrorCode), m.FaultCode);
			sText = m.FaultText;
			return true;
		}

		public bool HasFault(string sMethod)
		{
			return m_Data.FindFault(sMethod) != null;
		}

		public void AddParamValue(string sMethod, string sName, int nValue)
		{
			m_Data.Add(sMethod, sName, nValue);
		}

		public void AddParamValue(string sMethod, string sName, uint uiValue)
		{
			m_Data.Add(sMethod, sName, uiValue);
		}

		public void AddParamValue(string sMethod, string sName, bool fValue)
		{
			m_Data.Add(sMethod, sName, fValue);
		}

		public void AddParamValue(string sMethod, string sName, string sValue)
		{
			m_Data.Add(sMethod, sName, "string", sValue);
		}

		public int GetParamValueCount(string sMethod, string sName)
		{
			return m_Data.Values(sMethod, sName).Length;
		}

		public string GetParamValue(string sMethod, string sName)
		{
			return GetParamValue(sMethod, sName, 0);
		}

		public string GetParamValue(string sMethod, string sName, int nIndex)
		{
			string[] a = m_Data.Values(sMethod, sName);
			return nIndex < a.Length ? a[nIndex] : string.Empty;
		}

		public string[] GetParamValues(string sMethod, string sName)
		{
			return m_Data.Values(sMethod, sName);
		}

		public int GetParamValueInt32(string sMethod, string sName)
		{
			string s = GetParamValue(sMethod, sName);
			// Parses as long and then truncates unchecked, so "4294967295" becomes -1 instead of
			// throwing.
			return s.Length > 0 ? unchecked((int)long.Parse(s, CultureInfo.InvariantCulture)) : 0;
		}

		public uint[] GetParamValuesUInt32(string sMethod, string sName)
		{
			// Each value is truncated the same way, so "-1" becomes 4294967295.
			return Array.ConvertAll(m_Data.Values(sMethod, sName), s => unchecked((uint)long.Parse(s, CultureInfo.InvariantCulture)));
		}

		public string Serialize()
		{
			return m_Data.Serialize();
		}

		public void DeSerialize(string sXml)
		{
			m_Data.DeSerialize(sXml);
		}
	}
}
