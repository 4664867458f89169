using System;

namespace RentaRo.LocalStorage
{
	public enum CLIENTSTATE { TERMINATED, STARTED, BUSY, IDLE, CONFIG }

	// State of a client of the local server; a new one is idle.
	public class ClientState
	{
		private CLIENTSTATE m_State = CLIENTSTATE.IDLE;

		public ClientState()
		{
		}

		// Takes the state as the local server sends it, by number or by name; anything else reads
		// as terminated.
		public ClientState(string sState)
		{
			CLIENTSTATE state;
			if (!Enum.TryParse(sState, true, out state) || !Enum.IsDefined(typeof(CLIENTSTATE), state))
				state = CLIENTSTATE.TERMINATED;
			m_State = state;
		}

		public CLIENTSTATE State
		{
			get { return m_State; }
			set { m_State = value; }
		}
	}
}
