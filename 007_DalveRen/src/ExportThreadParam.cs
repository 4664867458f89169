/*
 * Groups an XML document and a window handle in one object.
 */
using System;
using System.Xml;
namespace DalveRen
{
	public class ExportThreadParam
	{
		public XmlDocument m_Doc;
		/// <summary>
		/// Stays IntPtr.Zero until a caller assigns a handle.
		/// </summary>
		public IntPtr m_WndHandle = IntPtr.Zero;
	}
}
