/*
 * Runs a small named-pipe server. Each worker thread creates a new server instance per connection,
 * handles exactly one framed request on it, writes one framed reply and loops. m_Status and
 * m_fStop are volatile because callers and worker threads share them. Stop cannot interrupt a
 * blocking WaitForConnection, so it wakes each thread by connecting to the pipe itself. The
 * default Switcher relays raw requests to the server pipe and turns failures into fault replies.
 */
using System;
using System.IO.Pipes;
using System.Threading;
using System.Xml;
using RentaRo.DpuRPC;
using RentaRo.ErrorCodes;
using RentaRo.Logging;
using RentaRo.NamedPipes;

namespace RentaRo.DpuPipe
{
	// Serves a named pipe with INSTANCES threads; each request goes to Switcher. Status is INITIALIZING until Start and SHUTTINGDOWN from Stop.
	public class DpuRequestManager
	{
		/// <summary>
		/// Each upper-case member has a mixed-case alias with the same value, so either spelling
		/// compares equal.
		/// </summary>
		public enum Status
		{
			READY, Idle = READY,
			BUSY, Busy = BUSY,
			INITIALIZING, Initializing = INITIALIZING,
			ADJUSTING, Adjusting = ADJUSTING,
			SHUTTINGDOWN, ShuttingDown = SHUTTINGDOWN
		}

		/// <summary>
		/// Also passed as the maximum number of server instances, so at most this many clients are
		/// served at once.
		/// </summary>
		private const int INSTANCES = 4;
		protected string m_sModuleName = "DpuPipe";
		protected bool m_fConsoleOutput;
		private DpuLogManager m_LogMgr;
		private volatile Status m_Status = Status.INITIALIZING;
		private volatile bool m_fStop;
		private string m_sPipeName;
		private Thread[] m_Threads;

		public DpuRequestManager(DpuLogManager LogMgr, bool fConsoleOutput)
		{
			m_LogMgr = LogMgr;
			m_fConsoleOutput = fConsoleOutput;
		}

		public virtual void SetServiceHost(object host)
		{
		}

		public Status GetStatus()
		{
			return m_Status;
		}

		public void SetStatus(Status state)
		{
			m_Status = state;
		}

		public void Start(string sPipeName)
		{
			m_sPipeName = sPipeName;
			m_fStop = false;
			m_Threads = new Thread[INSTANCES];
			for (uint i = 0; i < INSTANCES; i++)
			{
				// The for-loop variable is shared across iterations, so it is copied to give each
				// lambda its own pipe number.
				uint uiPipeNo = i;
				m_Threads[i] = new Thread(() => Serve(uiPipeNo));
				m_Threads[i].IsBackground = true;
				m_Threads[i].Start();
			}
			SetStatus(Status.READY);
		}

		public void Stop()
		{
			SetStatus(Status.SHUTTINGDOWN);
			m_fStop = true;
			// A waiting instance only wakes on a connection.
			foreach (Thread t in m_Threads)
			{
				try
				{
					// Each throwaway connection wakes one waiting thread, which then sees m_fStop
					// and leaves. Failures, for example when no instance is waiting, are ignored.
					using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", m_sPipeName, PipeDirection.InOut))
						pipe.Connect(200);
				}
				catch (Exception)
				{
				}
			}
			// Each thread gets up to two seconds. A thread that is still busy keeps running as a
			// background thread.
			foreach (Thread t in m_Threads)
				t.Join(2000);
		}

		private void Serve(uint uiPipeNo)
		{
			while (!m_fStop)
			{
				try
				{
					using (NamedPipeServerStream pipe = new NamedPipeServerStream(m_sPipeName, PipeDirection.InOut, INSTANCES, PipeTransmissionMode.Byte))
					{
						pipe.WaitForConnection();
						// This is the wake-up connection from Stop, so no frame is read from it.
						if (m_fStop)
							break;
						string sReply = string.Empty;
						Switcher(DpuPipeConnection.Read(pipe), ref sReply, false, uiPipeNo);
						DpuPipeConnection.Write(pipe, sReply);
					}
				}
				catch (Exception ex)
				{
					Log(string.Format("pipe {0}: {1}", uiPipeNo, ex.Message));
					if (m_fConsoleOutput)
						Console.WriteLine("{0} pipe {1}: {2}", m_sModuleName, uiPipeNo, ex.Message);
					// The short pause stops a persistent error, such as pipe creation failing,
					// from spinning the loop.
					Thread.Sleep(100);
				}
			}
		}

		// The first manager forwards what it does not answer to the server's pipe; with f2nd it is the last one and refuses.
		public virtual ErrorCode Switcher(string sRequest, ref string sReply, bool f2nd, uint uiPipeNo)
		{
			ErrorCode ret = ErrorCode.NO_ERROR;
			DpuRPCXmlReply reply = new DpuRPCXmlReply();
			try
			{
				DpuRPCXmlRequest request = new DpuRPCXmlRequest();
				request.DeSerialize(sRequest);
				// Only the first method's name is used to label a fault.
				string sMethod = request.GetMethodCount() > 0 ? request.GetMethodName(0) : "undef";
				if (!f2nd)
				{
					try
					{
						// The raw request text is relayed unchanged, and the server's reply is
						// returned as is, without console echo.
						sReply = DpuPipeConnection.Send(DpuPipeConnection.ServerPipeName, sRequest);
						return ret;
					}
					catch (NamedPipeIOException ex)
					{
						ret = ErrorCode.DPU_ERROR_FAILED_TO_CONNECT;
						reply.SetFault(sMethod, ret, FormatError(ex.Message));
					}
				}
				else
				{
					ret = ErrorCode.SYSTEM_ERROR;
					reply.SetFault(sMethod, ret, FormatError("unknown method " + sMethod));
				}
			}
			catch (XmlException ex)
			{
				// Parse errors, including a wrong root element, become a fault on the placeholder
				// method undef.
				ret = ErrorCode.HTTP_BAD_REQUEST;
				reply.SetFault("undef", ret, FormatError(ex.Message));
			}
			ReplyToConsole(ref reply, m_fConsoleOutput, uiPipeNo);
			sReply = reply.Serialize();
			return ret;
		}

		private void Log(string sMessage)
		{
			// Entries are pipe-separated: timestamp, machine, user, module and message.
			if (m_LogMgr != null && m_LogMgr.IsLogEnabled())
				m_LogMgr.WriteNativeEqueued(string.Join("|", m_LogMgr.GetTimeStamp(), Environment.MachineName, Environment.UserName, m_sModuleName, sMessage));
		}

		public void RequestToConsole(DpuRPCXmlRequest request, bool fConsoleOutput, uint uiPipeNo)
		{
			Log(string.Format("pipe {0} request {1}", uiPipeNo, request.GetMethodCount() > 0 ? request.GetMethodName(0) : "undef"));
			if (fConsoleOutput)
				Console.WriteLine("{0:HH:mm:ss} {1} pipe {2} <- {3}", DateTime.Now, m_sModuleName, uiPipeNo, request.Serialize());
		}

		public void ReplyToConsole(ref DpuRPCXmlReply reply, bool fConsoleOutput, uint uiPipeNo)
		{
			if (fConsoleOutput)
				Console.WriteLine("{0:HH:mm:ss} {1} pipe {2} -> {3}", DateTime.Now, m_sModuleName, uiPipeNo, reply.Serialize());
		}

		public string FormatError(string sMessage)
		{
			// For example, "DpuPipe (PC1): unknown method x".
			return string.Format("{0} ({1}): {2}", m_sModuleName, Environment.MachineName, sMessage);
		}
	}
}
