/*
 * Serves database dumps over WCF and runs the statistics tool in the background. Export writes one
 * file per table into a per-machine, per-user folder under common application data, and the client
 * then pulls the files line by line. Import works in the other direction: SetDbDump appends the
 * uploaded lines to files, keeps their paths in _ImportList and _sTempPath across calls, and loads
 * them with a final "$$$IMPORT$$$" call. Every built or supplied path is checked by
 * EnsureInsideFolder. The file also defines the fault and profile data contracts.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

using DBLayer;
using DBLayer.DBCategorie;
using DBLayer.DBClient;
using DBLayer.DBCluster;
using DBLayer.DBDocument;
using DBLayer.DBDocumentType;
using DBLayer.DBException;
using DBLayer.DBFilter;
using DBLayer.DBForm;
using DBLayer.DBHealth;
using DBLayer.DBJob;
using DBLayer.DBLog;
using DBLayer.DBPage;
using DBLayer.DBParser;
using DBLayer.DBPool;
using DBLayer.DBType;
using DBLayer.DBVerifier;

namespace DpuWebServiceLayerWCF
{
	public partial class DpuService
	{
		#region enums
		private enum DecorationType
		{
			None = 0,
			DateTime_AsString,
			DateTime_AsLong
		}
		#endregion

		#region stat report
		/// <summary>
		/// BackgroundWorker step: runs DpuStat32.exe from the assembly folder with the stored
		/// arguments and waits for it to exit. On failure it records the error under EXCEPTION. The
		/// key is passed on as the result so the completion handler can find the same entry in
		/// m_StatReport.
		/// </summary>
		private void DpuStatReport_DoWork(object sender, DoWorkEventArgs e)
		{
			string sKey = (string)e.Argument;
			string sArgs = string.Empty;
			// GetTempFileName creates an empty file, and the tool writes its output to that file
			// through the /F= argument.
			string sFile = Path.GetTempFileName();
			lock (m_StatReport)
			{
				// get local parameters
				Dictionary<string, string[]> Params = m_StatReport[sKey];
				sArgs = Params[PARAMS][0];
				// for each executable provide a unique filename
				CreateParam(ref Params, FILENAME, sFile);
			}
			try
			{
				ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "DpuStat32.exe"));
				sArgs += string.Format(" /NOA /NOW /F=\"{0}\"", sFile);
				startInfo.Arguments = sArgs;
				startInfo.WindowStyle = ProcessWindowStyle.Hidden;
				Process.Start(startInfo).WaitForExit();
			}
			catch (Exception ex)
			{
				lock (m_StatReport)
				{
					// get local parameters
					Dictionary<string, string[]> Params = m_StatReport[sKey];
					string xMessage = string.Format("exception occurred while starting DpuStat32.exe, maybe program does'nt exist, exception message '{0}'", ex.Message);
					if (ex.InnerException != null)
						xMessage += string.Format(", innerexception-message '{0}'", ex.InnerException.Message);
					CreateParam(ref Params, EXCEPTION, xMessage);
				}
			}
			e.Result = sKey;
		}

		private void DpuStatReport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			string sKey = (string)e.Result;
			lock (m_StatReport)
			{
				// get local parameters
				Dictionary<string, string[]> Params = m_StatReport[sKey];
				// A recorded exception becomes the RESULT, and the temp file is not read.
				if (Params.ContainsKey(EXCEPTION) && (Params[EXCEPTION].Length > 0))
				{
					CreateParam(ref Params, RESULT, Params[EXCEPTION][0]);
					return;
				}
				RentaRo.HelpClasses.StringArray m_lOut = new RentaRo.HelpClasses.StringArray();
				using (StreamReader reader = new StreamReader(Params[FILENAME][0]))
				{
					while (!reader.EndOfStream)
					{
						m_lOut.Add(reader.ReadLine());
					}
				}
				// An empty output file still yields one line, so RESULT is never an empty list.
				if (m_lOut.Count == 0)
					m_lOut.Add("no content from DpuStat32.exe");
				CreateParam(ref Params, RESULT, m_lOut);
			}
		}
		#endregion stat report

		#region dumps
		/// <summary>
		/// With fRoot set, the result is the Dump root and sType is ignored. Otherwise it is
		/// Dump\&lt;type&gt;\&lt;machine&gt;_&lt;user&gt;\; for example, "EXPORT", "PC1" and "bob"
		/// give ...\Dump\EXPORT\PC1_bob\. Machine or user names that resolve outside the type
		/// folder raise UnauthorizedAccessException.
		/// </summary>
		private string CreateTempPath(string sMachineName, string sUserName, string sType, bool fRoot)
		{
			string sPath = string.Empty;
			if (fRoot)
				sPath = "dalrolor\\DpuServer\\Dump\\";
			else
				sPath = string.Format("dalrolor\\DpuServer\\Dump\\{0}\\{1}_{2}\\", sType, sMachineName, sUserName);
			string sResult = RentaRo.HelpClasses.PathFormatter.GetPath("%commonapplicationdata%", sPath);
			if (!fRoot)
			{
				string sTypePath = RentaRo.HelpClasses.PathFormatter.GetPath("%commonapplicationdata%", string.Format("dalrolor\\DpuServer\\Dump\\{0}\\", sType));
				EnsureInsideFolder(sTypePath, sResult);
			}
			return sResult;
		}
		/// <summary>
		/// Both paths are made absolute, and the base gets a trailing separator. For example, with
		/// base ...\Dump\EXPORT, the path ...\Dump\EXPORT\..\x resolves to ...\Dump\x and fails the
		/// prefix test. The path ...\Dump\EXPORT2\f fails because the separator is part of the
		/// prefix. A path equal to the base fails the length test.
		/// </summary>
		private static void EnsureInsideFolder(string sBase, string sPath)
		{
			string sFullBase = Path.GetFullPath(sBase);
			if (!sFullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
				sFullBase += Path.DirectorySeparatorChar;
			string sFullPath = Path.GetFullPath(sPath);
			if (!sFullPath.StartsWith(sFullBase, StringComparison.OrdinalIgnoreCase) || sFullPath.Length <= sFullBase.Length)
				throw new UnauthorizedAccessException(string.Format("path '{0}' is outside of '{1}'", sPath, sBase));
		}
		/// <summary>
		/// Deletes each table's file from the per-user folder and ignores any failure, such as a
		/// file that was never written.
		/// </summary>
		private void CleanUpDumpFiles(bool fRemoveDirectory, string sMachineName, string sUserName, string sType)
		{
			DBDump db = new DBDump();
			string sFilePath = CreateTempPath(sMachineName, sUserName, sType, false);
			foreach (string TableName in Tables)
			{
				string sFileName = sFilePath + TableName + db.FileExtention;
				try
				{
					File.Delete(sFileName);
				}
				catch
				{
				}
			}
			if (fRemoveDirectory)
			{
				try
				{
					// The directory removed is the whole Dump root, with every type and every
					// machine/user folder below it, not just the per-user folder.
					sFilePath = CreateTempPath(sMachineName, sUserName, sType, true);
					Directory.Delete(sFilePath, true);
				}
				catch
				{
				}
			}
		}

		[OperationContract]
		[FaultContract(typeof(DpuFaultContainer))]
		public string[] CreateDbDump(string sStation, string sUser)
		{
			string[] Files = new string[0];

			DBDump db = new DBDump();
			// The OLE DB "Provider=...;" part is removed case-insensitively. For example,
			// "Provider=X;Data Source=db;" becomes "Data Source=db;".
			db.ConnectionString = Regex.Replace(m_sDBConnectionString, "Provider=[^;]*?;", "", RegexOptions.IgnoreCase);
			string sFilePath = CreateTempPath(sStation, sUser, "EXPORT", false);
			Directory.CreateDirectory(sFilePath);
			CleanUpDumpFiles(false, sStation, sUser, "EXPORT");

			List<string> m_exceptions = null;
			// On success the result holds bare file names (table name plus extension), which the
			// client passes back to GetDbDump. On failure it stays an empty array, and the
			// exceptions list is not returned.
			if (db.DataBaseToFiles(Tables, sFilePath, out m_exceptions))
			{
				Files = new string[Tables.Length];
				for (int iTable = 0; iTable < Tables.Length; iTable++)
				{
					Files[iTable] = Tables[iTable] + db.FileExtention;
				}
			}

			return Files;
		}

		[OperationContract]
		[FaultContract(typeof(DpuFaultContainer))]
		public string[] GetDbDump(string sStation, string sUser, string sTableName)
		{
			RentaRo.HelpClasses.StringArray m_Lines = new RentaRo.HelpClasses.StringArray();
			// This sentinel name deletes the dump files and the Dump root and returns an empty
			// array.
			if (sTableName == "$$$CLEANUP$$$")
			{
				CleanUpDumpFiles(true, sStation, sUser, "EXPORT");
			}
			else
			{
				string sDumpPath = CreateTempPath(sStation, sUser, "EXPORT", false);
				// sTableName is a file name relative to the export folder and is rejected if it
				// resolves outside that folder.
				string sFile = sDumpPath + sTableName;
				EnsureInsideFolder(sDumpPath, sFile);
				using (System.IO.StreamReader reader = new System.IO.StreamReader(sFile))
				{
					string sLine = string.Empty;
          while ((sLine = reader.ReadLine()) != null)
					{
            m_Lines.Add(sLine);
					}
				}
			}
      return m_Lines.ToStringArray();
		}

		[OperationContract]
		[FaultContract(typeof(DpuFaultContainer))]
		public void SetDbDump(string sStation, string sUser, string sTableName, string[] Lines)
		{
      switch(sTableName)
      {
        // With fRoot true, the check is against the Dump root itself. Every path is checked before
        // any is added, so one rejected path leaves _ImportList unchanged.
        case "$$$LOCALDUMPS$$$":
				{
          // Adds file paths the caller supplies directly; each must lie below the dump root.
          string sDumpRoot = CreateTempPath(sStation, sUser, "IMPORT", true);
          foreach (string sLocalFile in Lines)
            EnsureInsideFolder(sDumpRoot, sLocalFile);
          _ImportList.AddRange(Lines);
					break;
				}
        case "$$$CLEANUP$$$":
				{
					_ImportList.Clear();
					if (_sTempPath != null)
						Directory.Delete(_sTempPath, true);
					_sTempPath = null;
					break;
				}
        case "$$$IMPORT$$$":
	        {
  	        DBDump db = new DBDump();
            db.ConnectionString = Regex.Replace(m_sDBConnectionString, "Provider=[^;]*?;", "", RegexOptions.IgnoreCase);
    	      // Loads every listed file, both uploaded and local, and leaves the list as it is;
    	      // only "$$$CLEANUP$$$" empties it.
    	      db.FilesToDataBase(_ImportList);
          break;
        }
        default:
        {
          // The first upload creates the per-user IMPORT folder, and later calls reuse it until
          // cleanup sets _sTempPath back to null.
          if (_sTempPath == null)
          {
            _sTempPath = CreateTempPath(sStation, sUser, "IMPORT", false);
            Directory.CreateDirectory(_sTempPath);
          }
          string sFile = string.Format("{0}{1}.dump", _sTempPath, sTableName);
          EnsureInsideFolder(_sTempPath, sFile);
    	    // The writer appends, so repeated calls for the same table accumulate chunks in one
    	    // <table>.dump file. The Contains check registers that file only once.
    	    using (System.IO.StreamWriter writer = new System.IO.StreamWriter(sFile, true))
          {
            foreach (string sLine in Lines)
  	        {
      	      writer.WriteLine(sLine);
            }
          }
          if (!_ImportList.Contains(sFile))
            _ImportList.Add(sFile);
          break;
        }
    	}
		}
		#endregion dumps

		#region DataContracts
		/// <summary>
		/// WCF fault detail built from an exception. A plain Exception always gets
		/// ErrorCode.DpuWebService, while a DpuException keeps its own code plus its actor,
		/// function, subject and stacks. Empty source strings leave the matching properties null.
		/// </summary>
		[DataContract(Namespace = "http://dpuservice.example")]
		public class DpuFaultContainer
		{
			public DpuFaultContainer()
			{
				ErrorCode = RentaRo.ErrorCodes.ErrorCode.DpuWebService;
			}
			public DpuFaultContainer(Exception ex)
			{
				Message = ex.Message;
				ErrorCode = RentaRo.ErrorCodes.ErrorCode.DpuWebService;
				if (ex.InnerException != null)
				{
					InnerException = ex.InnerException.Message;
				}
				if (!string.IsNullOrEmpty(ex.Source))
				{
					Source = ex.Source;
				}
			}
			public DpuFaultContainer(RentaRo.Exceptions.DpuException ex)
			{
				Message = ex.Message;
				ErrorCode = ex.ErrorCode;
				if (ex.InnerException != null)
				{
					InnerException = ex.InnerException.Message;
				}
				if (!string.IsNullOrEmpty(ex.Source))
				{
					Source = ex.Source;
				}
				if (!string.IsNullOrEmpty(ex.Actor))
				{
					Actor = ex.Actor;
				}
				if (!string.IsNullOrEmpty(ex.Function))
				{
					Function = ex.Function;
				}
				if (!string.IsNullOrEmpty(ex.Subject))
				{
					Subject = ex.Subject;
				}
				if (!string.IsNullOrEmpty(ex.InnerStack))
				{
					InnerStack = ex.InnerStack;
				}
				if (!string.IsNullOrEmpty(ex.MessageStack))
				{
					MessageStack = ex.MessageStack;
				}
			}
			/// <summary>
			/// Rebuilds a DpuException from only Actor, Function, Message and ErrorCode; Source,
			/// Subject, InnerException and the stacks are not carried over.
			/// </summary>
			public RentaRo.Exceptions.DpuException _DpuException
			{
				get
				{
					return new RentaRo.Exceptions.DpuException(Actor, Function, Message, ErrorCode);
				}
			}
			[DataMember]
			public string Message { get; set; }
			[DataMember]
			public RentaRo.ErrorCodes.ErrorCode ErrorCode { get; set; }
			[DataMember]
			public string Actor { get; set; }
			[DataMember]
			public string Source { get; set; }
			[DataMember]
			public string Function { get; set; }
			[DataMember]
			public string Subject { get; set; }
			[DataMember]
			public string InnerStack { get; set; }
			[DataMember]
			public string MessageStack { get; set; }
			[DataMember]
			public string InnerException { get; set; }
		}

		[DataContract]
		public class TransSubProfile
		{
			[DataMember]
			public string sName;
			[DataMember]
			public string sType;
			[DataMember]
			public int nVersion;
			[DataMember]
			public string sConfiguration;
			[DataMember]
			public uint uiAdjustInfo;
			[DataMember]
			public string sMetaInfo;
			[DataMember]
			public DateTime dtLastChange;
		}

		/// <summary>
		/// Serializable profile with its nested sub-profiles, which carry the same fields plus a
		/// type name.
		/// </summary>
		[DataContract]
		public class TransProfile
		{
			[DataMember]
			public string sName;
			[DataMember]
			public int nVersion;
			[DataMember]
			public string sConfiguration;
			[DataMember]
			public uint uiAdjustInfo;
			[DataMember]
			public string sMetaInfo;
			[DataMember]
			public DateTime dtLastChange;
			[DataMember]
			public TransSubProfile[] SubProfiles;
		}
		#endregion

	}
}
