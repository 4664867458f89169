/*
 * Drives the licence registration form against pipe servers running in the test process. The class
 * fixture is shared by all tests of RegisterLicenseTests. It sets unique pipe names, starts a
 * local request manager over a LocalStore in a temp folder and a server request manager hosting a
 * DpuService, and on dispose stops both and removes the folder. Each test builds the form on its
 * own STA thread through WithForm, which rethrows any exception on the test thread and gives up
 * after 30 seconds. Private parts, CheckKey and the message box text, are reached by reflection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DpuLocalServer;
using DpuRegister;
using DpuWebServiceLayer;
using DpuWebServiceLayer.DpuServerLayer;
using RentaRo.DpuPipe;
using RentaRo.Logging;
using Xunit;

// RegisterLicense against the local server replacement on its own pipe and the server's pipe, served
// by 009's DpuServerRequestManager over a server without dongle. WinForms under Mono needs a display:
// without one, an Xvfb is started.
public class RegisterFixture : IDisposable
{
	private string m_sFolder = Path.Combine(Path.GetTempPath(), "DpuRegisterTests" + Guid.NewGuid().ToString("N"));
	private LocalRequestManager m_Local;
	private DpuServerRequestManager m_Server;
	private Process m_Xvfb;
	private string m_sDisplay;

	public RegisterFixture()
	{
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
		{
			// With -displayfd 1, Xvfb writes the display number it picked to standard output, so
			// reading one line also waits until the server is ready.
			m_Xvfb = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -nolisten tcp") { UseShellExecute = false, RedirectStandardOutput = true });
			m_sDisplay = m_Xvfb.StandardOutput.ReadLine();
			// Set for the whole process, so the forms created later connect to ':N'.
			Environment.SetEnvironmentVariable("DISPLAY", ":" + m_sDisplay);
		}
		Directory.CreateDirectory(m_sFolder);
		string sId = Guid.NewGuid().ToString("N");
		// Both names share one GUID; these static names must be set before Start and before the
		// form posts anything.
		DpuPipeConnection.PipeName = "DpuRegisterTestsLocal" + sId;
		DpuPipeConnection.ServerPipeName = "DpuRegisterTestsServer" + sId;
		m_Local = new LocalRequestManager(null, false, new LocalStore(m_sFolder));
		m_Local.Start(DpuPipeConnection.PipeName);
		// uint.MaxValue as the mask sets every bit.
		DpuLogManager log = new DpuLogManager(Path.Combine(m_sFolder, "server.log"), uint.MaxValue, true);
		m_Server = new DpuServerRequestManager(log, false);
		m_Server.SetServiceHost(new DpuService(false, log, 0));
		m_Server.Start(DpuPipeConnection.ServerPipeName);
	}

	public void Dispose()
	{
		// The managers are stopped before the folder is deleted, because the local store lives in
		// it.
		m_Local.Stop();
		m_Server.Stop();
		Directory.Delete(m_sFolder, true);
		if (m_Xvfb != null)
		{
			// Process.Kill gives Xvfb no chance to clean up, so its socket and lock file for this
			// display number are removed here.
			m_Xvfb.Kill();
			m_Xvfb.WaitForExit();
			File.Delete("/tmp/.X11-unix/X" + m_sDisplay);
			File.Delete("/tmp/.X" + m_sDisplay + "-lock");
		}
	}
}

public class RegisterLicenseTests : IClassFixture<RegisterFixture>
{
	// Runs on a UI thread of its own: the form is shown (Load reads the state over the pipes), then checked.
	private static void WithForm(Action<RegisterLicense> check)
	{
		// An exception escaping a thread would end the process rather than fail the test, so it is
		// caught and kept here.
		Exception error = null;
		Thread t = new Thread(() =>
		{
			try
			{
				using (RegisterLicense form = new RegisterLicense(IntPtr.Zero, "DpuScan 12", 0, "PC1", "bob"))
				{
					form.Show();
					check(form);
				}
			}
			catch (Exception ex)
			{
				error = ex;
			}
		});
		// WinForms needs an STA thread.
		t.SetApartmentState(ApartmentState.STA);
		t.Start();
		// A modal dialog left open would block the UI thread for ever, so the join has a 30 s
		// timeout.
		Assert.True(t.Join(30000), "UI thread hangs");
		if (error != null)
			throw new Exception(error.ToString());
	}

	private static Control Find(Form form, string sName)
	{
		// Searches child controls recursively by name; index 0 throws if no control has that name.
		return form.Controls.Find(sName, true)[0];
	}

	[Fact]
	public void CheckKeyWantsEightSegmentsOfFour()
	{
		WithForm(form =>
		{
			MethodInfo check = typeof(RegisterLicense).GetMethod("CheckKey", BindingFlags.Instance | BindingFlags.NonPublic);
			Func<string, bool> checkKey = s => (bool)check.Invoke(form, new object[] { s });
			// CheckKey accepts exactly eight '-'-separated parts of four characters each, whatever
			// the characters are: lower case, punctuation and spaces all pass.
			Assert.True(checkKey("ABCD-EFGH-1234-5678-abcd-efgh-!!!!-    "));
			// Refused: null, empty, seven or nine parts, a trailing CR/LF that makes the last part
			// six characters long, and parts of three and five characters.
			Assert.False(checkKey(null));
			Assert.False(checkKey(""));
			Assert.False(checkKey("ABCD-EFGH-1234-5678-ABCD-EFGH-1234"));
			Assert.False(checkKey("ABCD-EFGH-1234-5678-ABCD-EFGH-1234-5678-ABCD"));
			Assert.False(checkKey("ABCD-EFGH-1234-5678-ABCD-EFGH-1234-5678\r\n"));
			Assert.False(checkKey("ABCD-EFGH-1234-5678-ABCD-EFGH-123-45678"));
		});
	}

	// Without dongle and register data only the product key can be entered.
	[Fact]
	public void StateComesFromRegisterDataAndHardlock()
	{
		WithForm(form =>
		{
			Assert.StartsWith("No licence is registered", Find(form, "edHelp").Text);
			Assert.True(Find(form, "c_ProKey1").Enabled);
			// Apply stays disabled while the key boxes are empty; filling all eight enables it, as
			// the next test shows.
			Assert.False(Find(form, "c_ProdKeyApply").Enabled);
			Assert.False(Find(form, "c_ActKey1").Enabled);
			Assert.False(Find(form, "btActGetActivation").Enabled);
		});
	}

	[Fact]
	public void RefusedKeyShowsItsErrorText()
	{
		string sShown = null;
		WithForm(form =>
		{
			string[] segs = "ABCD-EFGH-IJKL-MNOP-QRST-UVWX-YZ12-3456".Split('-');
			// Fills the boxes c_ProKey1 to c_ProKey8 from the key split at '-'.
			for (int i = 0; i < 8; i++)
				Find(form, "c_ProKey" + (i + 1)).Text = segs[i];
			Button apply = (Button)Find(form, "c_ProdKeyApply");
			Assert.True(apply.Enabled);
			// The message box runs its own loop; this timer reads its text and closes it.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
			// Application.OpenForms includes the message box, which is recognised by a private
			// field named msgbox_text and read by reflection.
			timer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms)
				{
					FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
					if (text != null && f.Visible)
					{
						sShown = (string)text.GetValue(f);
						// Closing the box ends its loop, so PerformClick returns.
						f.Close();
						return;
					}
				}
			};
			timer.Start();
			apply.PerformClick();
			timer.Stop();
			// After the refusal the first key box is cleared and enabled again.
			Assert.True(Find(form, "c_ProKey1").Enabled);
			Assert.Equal("", Find(form, "c_ProKey1").Text);
		});
		// Checked after the UI thread has ended: the text shown is the entered key followed by the
		// error text.
		Assert.Equal("ABCD-EFGH-IJKL-MNOP-QRST-UVWX-YZ12-3456 The key is not valid.", sShown);
	}
}
