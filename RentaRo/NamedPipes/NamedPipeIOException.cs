/*
 * An IOException subtype that keeps the given message and inner exception.
 */
using System;
using System.IO;

namespace RentaRo.NamedPipes
{
	public class NamedPipeIOException : IOException
	{
		public NamedPipeIOException(string sMessage, Exception inner) : base(sMessage, inner)
		{
		}
	}
}
