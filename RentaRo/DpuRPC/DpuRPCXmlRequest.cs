/*
 * Wraps the shared method-list data under a request root. Callers add string parameters, and the
 * server side reads method names by index and values by method and parameter name.
 */
using System;

namespace RentaRo.DpuRPC
{
	public class DpuRPCXmlRequest
	{
		private DpuRPCXmlData m_Data = new DpuRPCXmlData("request");

		public void AddParamValue(string sMethod, string sName, string sValue)
		{
			m_Data.Add(sMethod, sName, "string", sValue);
		}

		public void AddParamValue(string sMethod, string sName, string[] aValues)
		{
			// The method is registered first, so an empty array still produces a method entry.
			m_Data.Get(sMethod);
			foreach (string s in aValues)
				m_Data.Add(sMethod, sName, "string", s);
		}

		public int GetMethodCount()
		{
			return m_Data.m_Methods.Count;
		}

		public string GetMethodName(int nIndex)
		{
			// An index outside the method list throws ArgumentOutOfRangeException.
			return m_Data.m_Methods[nIndex].Name;
		}

		public string GetMethodName(uint uiIndex)
		{
			return GetMethodName((int)uiIndex);
		}

		public string GetParamValue(string sMethod, string sName)
		{
			string[] a = m_Data.Values(sMethod, sName);
			return a.Length > 0 ? a[0] : string.Empty;
		}

		public string[] GetParamValues(string sMethod, string sName)
		{
			return m_Data.Values(sMethod, sName);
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
