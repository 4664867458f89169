// Stands in for DpuStat32.exe, the statistics report program: writes the report as HTML fragment lines, here a table of the /name=value switches it was given, to the /F= file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace DpuStat
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string sFile = null;
            List<string> Lines = new List<string> { "<table class=\"dpustat\">" };
            foreach (string sArg in args)
            {
                int nEqual = sArg.IndexOf('=');
                if (sArg.StartsWith("/F=", StringComparison.OrdinalIgnoreCase))
                    sFile = sArg.Substring(3);
                else if (sArg.StartsWith("/") && nEqual > 1)
                    Lines.Add(string.Format("<tr><td>{0}</td><td>{1}</td></tr>", WebUtility.HtmlEncode(sArg.Substring(1, nEqual - 1)), WebUtility.HtmlEncode(sArg.Substring(nEqual + 1))));
            }
            if (sFile == null)
                return 1;
            Lines.Add("</table>");
            File.WriteAllLines(sFile, Lines);
            return 0;
        }
    }
}
