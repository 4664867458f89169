/*
 * Holds the shared state for one worker thread: its culture name, error text, completion event,
 * thread, execution parameters, start time, timeout and busy flag. There is no logic here; callers
 * read and set the properties. New instances start with an empty error, a 60-second timeout,
 * culture "en" and an unsignalled event.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using RentaRo.HelpClasses;
using RentaRo.Common.Enums;

namespace DalveRen
{
	public class ThreadControlSet
	{
		public String ThreadCulture
		{
			get { return m_sThreadCulture; }
			set { m_sThreadCulture = value; }
		}
		
		public String Error
		{
			get { return m_sError; }
			set { m_sError = value; }
		}
		
		public AutoResetEvent Event
		{
			get { return m_Event; }
			set { m_Event = value; }
		}
		
		public Thread Thread
		{
			get { return m_Thread; }
			set { m_Thread = value; }
		}

		public ExecControl ExecControlParam
		{
			get { return m_ec; }
			set { m_ec = value; }
		}

		public DateTime DateTimeThreadStart
		{
			get { return m_dtThreadStart; }
			set { m_dtThreadStart = value; }
		}

		public TimeSpan TimeSpanThreadTimeOut
		{
			get { return m_tsThreadTimeOut; }
			set { m_tsThreadTimeOut = value; }
		}
		
		public bool Busy
		{
			get { return m_fBusy; }
			set { m_fBusy = value; }
		}

		private String m_sError					= String.Empty;
		private AutoResetEvent m_Event			= new AutoResetEvent(false);
		private bool m_fBusy;
		private Thread m_Thread;
		private ExecControl m_ec;
		private DateTime m_dtThreadStart;
		/// <summary>
		/// The 60-second default applies until a caller sets TimeSpanThreadTimeOut.
		/// </summary>
		private TimeSpan m_tsThreadTimeOut		= new TimeSpan(0, 0, 60);
		private String m_sThreadCulture			= "en";

		public ThreadControlSet()
		{
		}
	}
}
