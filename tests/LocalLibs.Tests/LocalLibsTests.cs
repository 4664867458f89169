/*
 * Tests two local-server helpers in memory: ProcessDataMgr maps a process ID to a profile name and
 * version, and LanlerelScanApplicationMutex detects and hands over a named mutex. The mutex test
 * expects that nothing else holds the mutex when it starts.
 */
using System.Diagnostics;
using DpuLocalServerLayer;
using RentaRo.License;
using Xunit;

public class ProcessDataMgrTests
{
	[Fact]
	public void RegisteredProcessGivesItsProfileBack()
	{
		var mgr = new ProcessDataMgr();
		int pid = Process.GetCurrentProcess().Id;
		mgr.SetProfileName(pid, "Orders", "3");
		string name = null, version = null;
		Assert.True(mgr.GetProfileName(pid, ref name, ref version));
		Assert.Equal("Orders", name);
		Assert.Equal("3", version);
		Assert.Single(mgr.Values);

		mgr.Remove(pid);
		// After Remove the lookup fails and resets the refs to '' and '0', instead of leaving them
		// unchanged.
		Assert.False(mgr.GetProfileName(pid, ref name, ref version));
		Assert.Equal("", name);
		Assert.Equal("0", version);
	}
}

public class LanlerelScanApplicationMutexTests
{
	[Fact]
	public void CreateDetectAndRelease()
	{
		Assert.False(LanlerelScanApplicationMutex.CheckExisting());
		using (var owner = new LanlerelScanApplicationMutex(this, "test", true))
		{
			Assert.True(owner.IsCreated);
			Assert.True(LanlerelScanApplicationMutex.CheckExisting());
			owner.Release();
			// After one Release the mutex is free: another thread takes it at once.
			bool taken = false;
			var t = new System.Threading.Thread(() =>
			{
				using (var other = new LanlerelScanApplicationMutex())
				{
					// WaitOne(0) tries without waiting; it succeeds only because the owner has
					// already released the mutex.
					taken = other.WaitOne(0);
					if (taken) other.Release();
				}
			});
			t.Start();
			t.Join();
			Assert.True(taken);
		}
	}
}
