using System;
using System.Text;
using RentaRo.ErrorCodes;

namespace RentaRo.Exceptions
{
	public class LanlerelException : Exception
	{
		protected ErrorCode m_ErrorCode;

		public LanlerelException(string sMessage, ErrorCode errorCode, Exception inner) : base(sMessage, inner)
		{
			m_ErrorCode = errorCode;
		}

		public ErrorCode ErrorCode
		{
			get { return m_ErrorCode; }
		}

		// The message of this exception followed by those of its inner exceptions, one a line.
		public string MessageStack
		{
			get
			{
				StringBuilder sb = new StringBuilder(Message);
				for (Exception e = InnerException; e != null; e = e.InnerException)
					sb.Append(Environment.NewLine).Append(e.Message);
				return sb.ToString();
			}
		}
	}
}
