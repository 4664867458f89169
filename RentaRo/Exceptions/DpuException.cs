/*
 * Extends LanlerelException with the actor and function where an error arose. It can be built from
 * explicit values, from a wrapped exception, or from a SOAP fault. The SOAP path finds message,
 * function and code in any descendant of the fault detail by local name, so namespaces are
 * ignored. It keeps ErrorCode.General when the code is missing or not a valid ErrorCode.
 */
using System;
using System.Text;
using System.Web.Services.Protocols;
using System.Xml;
using RentaRo.ErrorCodes;

namespace RentaRo.Exceptions
{
	public class DpuException : LanlerelException
	{
		private string m_sActor;
		private string m_sFunction;

		public DpuException(string sActor, string sFunction, string sMessage, ErrorCode errorCode) : base(sMessage, errorCode, null)
		{
			m_sActor = sActor;
			m_sFunction = sFunction;
		}

		public DpuException(Exception inner, string sActor, string sFunction, ErrorCode errorCode) : base(inner.Message, errorCode, inner)
		{
			m_sActor = sActor;
			m_sFunction = sFunction;
		}

		// Rebuilds the exception from a SOAP fault whose detail holds <error><message/><code/><function/></error>.
		public DpuException(SoapException se) : base(DetailText(se, "message") ?? se.Message, ErrorCode.General, se)
		{
			m_sActor = se.Actor;
			m_sFunction = DetailText(se, "function");
			string sCode = DetailText(se, "code");
			ErrorCode code;
			// Enum.TryParse accepts either an enum name or a numeric string.
			if (sCode != null && Enum.TryParse(sCode, out code))
				m_ErrorCode = code;
		}

		private static string DetailText(SoapException se, string sName)
		{
			XmlNode node = se.Detail == null ? null : se.Detail.SelectSingleNode("//*[local-name()='" + sName + "']");
			return node == null ? null : node.InnerText;
		}

		public string Actor
		{
			get { return m_sActor; }
		}

		public string Function
		{
			get { return m_sFunction; }
		}

		public string Subject
		{
			// A null actor or function gives an empty side, for example "Svc.".
			get { return m_sActor + "." + m_sFunction; }
		}

		// The stack traces of the inner exceptions, innermost last.
		public string InnerStack
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				// Exceptions that were never thrown have no StackTrace and are skipped.
				for (Exception e = InnerException; e != null; e = e.InnerException)
					if (e.StackTrace != null)
						sb.AppendLine(e.StackTrace);
				return sb.ToString();
			}
		}
	}
}
