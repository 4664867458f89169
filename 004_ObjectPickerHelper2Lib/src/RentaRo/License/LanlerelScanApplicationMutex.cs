/*
 * Wraps a machine-wide named Windows mutex so separate processes can tell whether the scan
 * application's lock exists, and can take it and give it up. Each instance opens or creates the
 * same global mutex in its constructor and records whether it was the creator. Callers can then
 * wait for the mutex and release it, and disposing the instance releases and closes the handle.
 * The static CheckExisting probes the mutex without keeping it, and its answer also depends on the
 * shared static Counter.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.IO;
using System.Drawing.Design;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Threading;
#endregion

namespace RentaRo.License
{
	#region class LanlerelScanApplicationMutex
	///<summary>
	/// class LanlerelScanApplicationMutex
	///</summary>
	public class LanlerelScanApplicationMutex : IDisposable
	{
		private static int m_nCounter = 0;
		private static bool m_fIsExisting = false;
		/// <summary>
		/// The Global\ prefix puts the kernel object in the namespace shared by all sessions, so
		/// every process using this name reaches the same mutex.
		/// </summary>
		private static string m_MtxName = @"Global\LanlerelScanApplicationMutex";


		private Mutex m_mtxDS4 = null;
		/// <summary>
		/// True only when this instance's constructor brought the named mutex into being; false
		/// means another handle already held it open.
		/// </summary>
		private bool m_fIsCreated = false;
		private bool m_fIsDisposed = false;
		private string m_sCallingFunction = "";
		private object m_CallingObject = null;

		#region LanlerelScanApplicationMutex()
    public LanlerelScanApplicationMutex()
    {
			ToConsole("LanlerelScanApplicationMutex()","try creating LanlerelScanApplicationMutex");
       // Opens or creates the mutex without taking ownership, so the caller must call WaitOne
       // before Release.
       m_mtxDS4 = new Mutex(false,m_MtxName, out m_fIsCreated);
		 if (!m_fIsCreated)
		 {
			 ToConsole("LanlerelScanApplicationMutex()","LanlerelScanApplicationMutex is in use");
		 }

		}//public LanlerelScanApplicationMutex()

		public LanlerelScanApplicationMutex(object CallingObject, string sCallingFunction)
		{
			m_CallingObject = CallingObject;
			m_sCallingFunction = sCallingFunction;
			ToConsole("LanlerelScanApplicationMutex()","try creating LanlerelScanApplicationMutex");
			m_mtxDS4 = new Mutex(false,m_MtxName, out m_fIsCreated); 
			if (!m_fIsCreated)
			{
				ToConsole("LanlerelScanApplicationMutex()","LanlerelScanApplicationMutex is in use");
			}
		}//public LanlerelScanApplicationMutex()

		public LanlerelScanApplicationMutex(object CallingObject, string sCallingFunction, bool fGetOwnerShip)
		{
			m_CallingObject = CallingObject;
			m_sCallingFunction = sCallingFunction;
			ToConsole("LanlerelScanApplicationMutex()","try creating LanlerelScanApplicationMutex");
			// Ownership is granted at once only when the mutex is newly created; if it already
			// existed, the handle is not owned, which is why the wait below follows.
			m_mtxDS4 = new Mutex(fGetOwnerShip,m_MtxName, out m_fIsCreated); 

			if (fGetOwnerShip && !m_fIsCreated)
			{
				lock(m_mtxDS4) 
				{
					// Only a mutex that already existed is waited for; against a foreign owner,
					// this waits at most 5000 ms and the result is ignored.
					m_mtxDS4.WaitOne(5000);	
				}
			}
		}//public LanlerelScanApplicationMutex()

		~LanlerelScanApplicationMutex()
		{
			ToConsole("~LanlerelScanApplicationMutex()","~LanlerelScanApplicationMutex called");
			Dispose(false);
		}
		#endregion

		#region SStatic members
		///<summary>
		///check if a other application has created LanlerelScanApplicationMutex
		///</summary>
		public static bool CheckExisting()
		{
			bool fExisting = false;
			Mutex mtxDS4 = null;
			bool fCreated = false;
			try
			{
				// Asking for initial ownership lets a fresh creation be released straight away;
				// any exception leaves fExisting false.
				mtxDS4 = new Mutex(true ,m_MtxName, out fCreated); 
				if (fCreated)
				{
					fExisting = false;
					mtxDS4.ReleaseMutex();
				}
				else 
				{
					// The mutex already exists, and it counts as existing only while the shared
					// Counter is 0: Counter 0 gives true, Counter 2 gives false.
					fExisting = (m_nCounter == 0)? true:false;
				}
			}//try
			catch(IOException ex) {}
			catch(System.Threading.WaitHandleCannotBeOpenedException ex) {}
			catch(UnauthorizedAccessException ex) {}
			catch(ArgumentNullException ex) {}
			catch(ArgumentException ex) {}
			catch(Exception ex) {}
			finally
			{
				if (mtxDS4 != null)
				{
					mtxDS4.Close();
				}
				mtxDS4 = null;
			}

			return fExisting;
		}//CheckExisting()
		#endregion

		#region public void Dispose()
		public void Dispose()
		{
			ToConsole("Dispose()", "Dispose() called");
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool fDisposing)
		{
			ToConsole("Dispose()","Dispose(bool) called");
			// The flag makes a second Dispose, or the finalizer after an explicit one, do nothing.
			if (!m_fIsDisposed)
			{
				lock(m_mtxDS4) 
				{
					try 
					{
						// Throws when the current thread does not own the mutex; the exception is
						// swallowed so Close still runs.
						m_mtxDS4.ReleaseMutex();
					}
					catch {}
					m_mtxDS4.Close();
				}
				ToConsole("GetStatus()","LanlerelScanApplicationMutex closed");
				m_fIsDisposed = true;
			}
		}
		#endregion
		#region public properties
		public bool IsCreated
		{
			get{return m_fIsCreated;}
		}

		public bool IsInUse
		{
			get{return (!m_fIsCreated);}
		}

		public static int Counter
		{
			// Shared by all instances; CheckExisting reads it.
			get{return m_nCounter;}
			set{m_nCounter = value;}
		}
		#endregion

		#region public methodes
		///<summary>
		///wait for LanlerelScanservice released the LanlerelScanApplicationMutex
		///</summary>
		///<return value = false: timeout occurred </return>
		public bool WaitOne(int nTimeOut)
		{
			bool fResult = false;
			lock(m_mtxDS4) 
			{
				// Returns false once nTimeOut milliseconds pass without ownership, and the lock
				// makes other threads using this same object wait until the call ends.
				fResult = m_mtxDS4.WaitOne(nTimeOut);
				if (fResult)
				{
					ToConsole("WaitOne(int)","got LanlerelScanApplicationMutex");
				}
				else
				{
					ToConsole("WaitOne(int)","timeout occurred getting LanlerelScanApplicationMutex ");
				}
			}
			return fResult;
		}//WaitOne(int nTimeOut)
		///<summary>
		///wait for LanlerelScanservice released the LanlerelScanApplicationMutex
		///</summary>
		///<return value = false: timeout occurred </return>
		public bool WaitOne()
		{
			bool fResult = false;
			lock(m_mtxDS4) 
			{
				// Blocks with no time limit until this thread owns the mutex.
				fResult = m_mtxDS4.WaitOne();
				if (fResult)
				{
					ToConsole("WaitOne()","got LanlerelScanApplicationMutex");
				}
				else
				{
					ToConsole("WaitOne()","timeout occurred getting LanlerelScanApplicationMutex ");
				}
			}
			return fResult;
 		}//WaitOne()

		///<summary>
		///release LanlerelScanApplicationMutex
		///</summary>
		public void Release()
		{
			lock(m_mtxDS4) 
			{
				try
				{
					// Only the owning thread can release; otherwise the exception is ignored and
					// the log call below still runs.
					m_mtxDS4.ReleaseMutex();
				}
				catch(Exception ex) {}
			}
			ToConsole("Release()","LanlerelScanApplicationMutex released");
		}//Release()
		#endregion
		#region private methodes
		private void ToConsole(string sFunction, string sText)
		{
		}
		public static bool IsExisting
		{
			get{return m_fIsExisting;}
			set{m_fIsExisting = value;}
		}
		#endregion
	}//public class LanlerelScanApplicationMutex
	#endregion//class LanlerelScanApplicationMutex
}//namespace RentaRo.License
