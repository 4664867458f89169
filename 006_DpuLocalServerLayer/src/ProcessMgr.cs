/*
 * Keeps a record of profile name and version for each client process, keyed by process id, and
 * captures the process's file version and command line the first time an id is seen.
 * SetProfileName creates or updates an entry, GetProfileName reads it back, Remove drops it, and
 * Values takes a snapshot of all entries. The string overloads convert the version to and from an
 * int and then call the int versions. Process id 0 is ignored by both set and get.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;

namespace DpuLocalServerLayer
{
  public class ProcessData
  {
    public string Arguments
    {
      get { return _sArguments; }
      set { _sArguments = value; }
    }
    public string FileVersion
    {
      get { return _sFileVersion; }
      set { _sFileVersion = value; }
    }
    public int ProcessID
    {
      get { return _nProcessID; }
      set { _nProcessID = value; }
    }
    public string ProfileName
    {
      get { return _sProfileName; }
      set { _sProfileName = value; }
    }
    public int ProfileVersion
    {
      get { return _nProfileVersion; }
      set { _nProfileVersion = value; }
    }
    private int _nProfileVersion;
    private int _nProcessID;
    private string _sProfileName = string.Empty;
    private string _sFileVersion = string.Empty;
    private string _sArguments = string.Empty;
  }


  public class ProcessDataMgr
  {
    public ProcessData[] Values
    {
      // ToArray builds a new array, so later adds or removes don't change it, though it holds the
      // same ProcessData objects.
      get { return m_ProcessData.Values.ToArray(); }

    }
    public void Remove(int nProcessID)
    {
      if (m_ProcessData.ContainsKey(nProcessID))
      {
        m_ProcessData.Remove(nProcessID);
      }
    }
    /// <summary>
    /// Returns false and leaves the ref arguments untouched when the id is 0 or not stored.
    /// </summary>
    public bool GetProfileName(int nProcessID, ref string sProfileName, ref int nProfileVersion)
    {
      bool b = false;
      if (nProcessID != 0)
      {
        if (m_ProcessData.ContainsKey(nProcessID))
        {
          ProcessData oData = m_ProcessData[nProcessID];
          if (oData != null)
          {
            sProfileName = oData.ProfileName;
            nProfileVersion = oData.ProfileVersion;
            b = true;
          }
        }
      }
      return b;
    }
    /// <summary>
    /// Retreive the profilename and profile version from a client using its process id.
    /// </summary>
    public bool GetProfileName(int nProcessID, ref string sProfileName, ref string sProfileVersion)
    {
      // Cleared first so a failed lookup gives an empty name and "0" instead of the caller's old
      // values.
      sProfileName = string.Empty;
      int nProfileVersion = 0;
      bool b = GetProfileName(nProcessID, ref sProfileName, ref nProfileVersion);
      sProfileVersion = nProfileVersion.ToString();
      return b;
    }
    public void SetProfileName(int nProcessID, string sProfileName, int nProfileVersion)
    {
      if (nProcessID != 0)
      {
        ProcessData oData = null;
        if (m_ProcessData.ContainsKey(nProcessID))
        {
          oData = m_ProcessData[nProcessID];
        }
        else
        {
          // The entry is stored before probing the process, so it stays even if the process has
          // exited or a query fails; FileVersion and Arguments then stay empty.
          oData = new ProcessData();
          m_ProcessData[nProcessID] = oData;
          oData.ProcessID = nProcessID;
          try
          {
            Process p = Process.GetProcessById(oData.ProcessID);
            try
            {
              // Caught separately so a failure here still lets the command-line query run.
              oData.FileVersion = p.MainModule.FileVersionInfo.FileVersion;
            }
            catch { }
            try
            {
              ManagementObjectSearcher searcher = new ManagementObjectSearcher(string.Format("select CommandLine from Win32_Process where ProcessId='{0}'", oData.ProcessID));
              foreach (ManagementObject mo in searcher.Get())
              {
                // If several rows come back, the last one wins.
                oData.Arguments = mo["CommandLine"].ToString();
              }
            }
            catch { }
          }
          catch { }
        }
        // Existing entries keep the FileVersion and Arguments captured when they were first
        // created.
        oData.ProfileName = sProfileName;
        oData.ProfileVersion = nProfileVersion;
      }
    }
    public void SetProfileName(int nProcessID, string sProfileName, string sProfileVersion)
    {
      int nProfileVersion = 0;
      // An unparseable or null version becomes 0, e.g. "abc" stores 0.
      int.TryParse(sProfileVersion, out nProfileVersion);
      SetProfileName(nProcessID, sProfileName, nProfileVersion);
    }

    private Dictionary<int, ProcessData> m_ProcessData = new Dictionary<int, ProcessData>();
  }
}
