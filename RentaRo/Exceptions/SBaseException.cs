/*
 * A plain exception type carrying only a message, with no error code.
 */
using System;

namespace RentaRo.Exceptions
{
	public class SBaseException : Exception
	{
		public SBaseException(string sMessage) : base(sMessage)
		{
		}
	}
}
