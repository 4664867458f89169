using System;
using System.ServiceProcess;
using System.Windows.Forms;

namespace RentaRo.Service
{
	public class DpuServiceEventArgs : EventArgs
	{
		private DpuService.State m_StateCurrent;

		public DpuServiceEventArgs(DpuService.State stateCurrent)
		{
			m_StateCurrent = stateCurrent;
		}

		public DpuService.State StateCurrent
		{
			get { return m_StateCurrent; }
		}
	}

	public delegate void DpuServiceHandlerEvent(DpuServiceEventArgs e);

	// A Windows service seen through the service control manager; where there is none (Mono on
	// Linux throws NotImplementedException) every service reads as not installed.
	public class DpuService
	{
		public enum State { UNKNOWN, NOT_INSTALLED, STOPPED, START_PENDING, STOP_PENDING, RUNNING, CONTINUE_PENDING, PAUSED }

		private string m_sName;
		private Timer m_timerWatch;
		private DpuServiceHandlerEvent m_Handler;
		private State m_StateLast;

		public DpuService(string sName)
		{
			m_sName = sName;
		}

		public bool Exists()
		{
			State state = GetState(false);
			return (state != State.NOT_INSTALLED) && (state != State.UNKNOWN);
		}

		// fThrow passes control manager failures on instead of reporting them as a state.
		public State GetState(bool fThrow)
		{
			try
			{
				using (ServiceController sc = new ServiceController(m_sName))
				{
					switch (sc.Status)
					{
						case ServiceControllerStatus.Stopped: return State.STOPPED;
						case ServiceControllerStatus.StartPending: return State.START_PENDING;
						case ServiceControllerStatus.StopPending: return State.STOP_PENDING;
						case ServiceControllerStatus.Running: return State.RUNNING;
						case ServiceControllerStatus.ContinuePending: return State.CONTINUE_PENDING;
						case ServiceControllerStatus.Paused: return State.PAUSED;
						case ServiceControllerStatus.PausePending: return State.PAUSED;
					}
				}
			}
			catch (InvalidOperationException)
			{
				// The control manager knows no service of this name.
				return State.NOT_INSTALLED;
			}
			catch (NotImplementedException)
			{
				return State.NOT_INSTALLED;
			}
			catch (Exception)
			{
				if (fThrow)
					throw;
			}
			return State.UNKNOWN;
		}

		public void Start()
		{
			using (ServiceController sc = new ServiceController(m_sName))
			{
				sc.Start();
			}
		}

		public void Stop()
		{
			using (ServiceController sc = new ServiceController(m_sName))
			{
				sc.Stop();
			}
		}

		// Polls the state on the caller's (UI) thread every nInterval ms; the handler gets the first
		// state at once and then every change. A second call only replaces interval and handler.
		public void StartWatch(int nInterval, DpuServiceHandlerEvent handler)
		{
			if (m_timerWatch == null)
			{
				m_timerWatch = new Timer();
				m_timerWatch.Tick += new EventHandler(timerWatch_Tick);
			}
			m_timerWatch.Stop();
			m_Handler = handler;
			m_StateLast = (State) (-1);
			m_timerWatch.Interval = nInterval;
			m_timerWatch.Start();
		}

		public void StopWatch()
		{
			if (m_timerWatch != null)
				m_timerWatch.Stop();
		}

		private void timerWatch_Tick(object sender, EventArgs e)
		{
			State state = GetState(false);
			if (state != m_StateLast)
			{
				m_StateLast = state;
				if (m_Handler != null)
					m_Handler(new DpuServiceEventArgs(state));
			}
		}
	}
}
