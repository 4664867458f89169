using System;
using System.Windows.Forms;

namespace DpuRegister
{
    static class Program
    {
        // Arguments as the constructor takes them: [module ["name version"]] [LCID] [station] [user] [parent hWnd].
        [STAThread]
        static void Main(string[] a)
        {
            Application.EnableVisualStyles();
            new RegisterLicense(new IntPtr(a.Length > 4 ? long.Parse(a[4]) : 0), a.Length > 0 ? a[0] : "DpuRegister",
                a.Length > 1 ? int.Parse(a[1]) : 0, a.Length > 2 ? a[2] : Environment.MachineName, a.Length > 3 ? a[3] : Environment.UserName).ShowDialog();
        }
    }
}
