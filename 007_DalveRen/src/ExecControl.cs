/*
 * Holds the state of one operation as plain data: a command, its mode and local or remote type,
 * two string parameters, a flag, three XML documents, several string lists, a numeric list and a
 * string matrix. Every member except ErrorListString is a field behind a get/set property that
 * returns the stored reference itself, so a caller that edits a returned list or document changes
 * what this object holds. The lists and arrays start out as empty objects rather than null, while
 * the documents stay null until assigned. No call order is enforced: callers set the fields they
 * need and read the rest back.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using System.Runtime.Serialization.Formatters.Binary;
using System.Timers;
using System.Management;

using Microsoft.Win32;

using RentaRo.HelpClasses;

namespace DalveRen
{
	public class ExecControl
	{
      #region Fields
      /// <summary>
      /// UNKNOWN is the first member of COMMAND and MODE, so a fresh instance reports
      /// COMMAND.UNKNOWN and MODE.UNKNOWN until a caller sets them.
      /// </summary>
      public enum COMMAND   { UNKNOWN,
         FILL, REMOVE, NEW, UPDATE, PUBLISH, ADJUST, COPY, RESET, CREATE  };
      public enum MODE      { UNKNOWN, GROUPS, STATIONS, PROFILES, 
         STATIONS_N_PROFILES };
      /// <summary>
      /// LOCAL is listed first, so Type is LOCAL unless a caller changes it.
      /// </summary>
      public enum TYPE      { LOCAL, REMOTE };

      /// <summary>
      /// Neither constructor assigns these, so Document1, Document2 and Document3 return null until
      /// set.
      /// </summary>
      private XmlDocument  m_Doc1 , m_Doc2, m_Doc3;
      private bool         m_Flag;
      private COMMAND      m_cmd;
      private MODE         m_Mode;
      private TYPE         m_Type;
      
      private UniqueStringArray  m_UList1 = new UniqueStringArray();
      private UniqueStringArray  m_UList2 = new UniqueStringArray();
      
      private StringArray  m_List1 = new StringArray();
      private StringArray  m_List2 = new StringArray();
      private StringArray  m_List3 = new StringArray();
      private StringArray  m_List4 = new StringArray();
      private StringArray  m_List5 = new StringArray();
      private StringArray  m_List6 = new StringArray();
      private StringArray  m_List7 = new StringArray();

      private StringArray  m_Errors    = new StringArray();
      /// <summary>
      /// Zero-length arrays let readers take Length or loop over them without a null check before
      /// anything is assigned.
      /// </summary>
      private uint[]       m_uiList    = new uint   [0];
      private string[,]    m_2DimList1 = new string [0,0];
      
      /// <summary>
      /// Only stored here; nothing in this class reads it, so honouring a cancel request is up to
      /// the code that runs the operation.
      /// </summary>
      private bool         m_fCancelOperation = false;
      
      private string       m_sParam1 = "";
      private string       m_sParam2 = "";
      
      private IntPtr       m_hWnd = IntPtr.Zero;      // Для подключения к WCF-интерфейсу
      #endregion

      /// <summary>
      /// Leaves Command at UNKNOWN along with every other default.
      /// </summary>
      public ExecControl()
      {
      }
      /// <summary>
      /// Sets only Command; all other fields keep their initial values.
      /// </summary>
      public ExecControl(COMMAND cmd)
      {
         Command = cmd;
      }
      ///////////////////////////////////////////////////////////////////////////////
      #region Properties
      
      public bool Flag 
      {
         get { return m_Flag; }    
         set { m_Flag = value; }    
      }
      public string Param1 
      { 
         get { return m_sParam1; }  
         set { m_sParam1 = value; } 
      }
      public string Param2 
      { 
         get { return m_sParam2; }  
         set { m_sParam2 = value; } 
      }
      public MODE Mode 
      { 
         get { return m_Mode; }  
         set { m_Mode = value; } 
      }
      public COMMAND Command
      { 
         get { return m_cmd; }   
         set { m_cmd = value; } 
      }
      // Кроме отделения formatter'ов от типов параметров, нужно отделять некоторые
      // типы параметров друг о друга. Для этого делаются различные списки, 
      // записываемые в XmlDocument
      public XmlDocument Document1
      {
         get { return m_Doc1; }  
         set { m_Doc1 = value; } 
      }
      public XmlDocument Document2
      {
         get { return m_Doc2; }  
         set { m_Doc2 = value; } 
      }
      public XmlDocument Document3
      {
         get { return m_Doc3; }  
         set { m_Doc3 = value; } 
      }
      
      // Группы уникальных строк - получаются в одной из процедур инициализации 
      // формы с описанием, из XmlDocument. К примеру, это может быть: 
      // 1 список Механизмов, 2 список uiGIDs и т.д.
      public UniqueStringArray  UList1 
      { 
         get { return m_UList1; }  
         set { m_UList1 = value; } 
      }
      public UniqueStringArray  UList2 
      { 
         get { return m_UList2; }  
         set { m_UList2 = value; } 
      }
      
      public bool CancelOperation 
      { 
         get { return m_fCancelOperation; }  
         set { m_fCancelOperation = value; } 
      }
      
      // Тоже самое что и выше, но для не уникальных строк (как правило, параметры станций)
      public StringArray List1
      {
         get { return m_List1; }
         set { m_List1 = value; }
      }
      public StringArray List2
      {
         get { return m_List2; }
         set { m_List2 = value; }
      }
      public StringArray List3
      {
         get { return m_List3; }
         set { m_List3 = value; }
      }
      public StringArray List4
      {
         get { return m_List4; }
         set { m_List4 = value; }
      }
      public StringArray List5
      {
         get { return m_List5; }
         set { m_List5 = value; }
      }
      public StringArray List6
      {
         get { return m_List6; }
         set { m_List6 = value; }
      }
      public StringArray List7
      {
         get { return m_List7; }
         set { m_List7 = value; }
      }

      // Для Matrix N by M (по детектируемым параметрам для станций)
      public string[,]  _2DimList1
      {
         get { return m_2DimList1; }  
         set { m_2DimList1 = value; } 
      }
      
      // Список uint со списком по другим параметрам
      public uint[] uiList
      {
         get { return m_uiList; }  
         set { m_uiList = value; } 
      }
      
      // Список ошибок
      public StringArray ErrorList 
      { 
         get { return m_Errors; }      
         set { m_Errors = value; } 
      }
      
      /// <summary>
      /// Builds the text on every read by copying ErrorList into a UniqueStringArray and joining
      /// each entry's ToString with a newline; for entries "a" and "b" the result is "a\nb", and an
      /// empty list yields String.Empty.
      /// </summary>
      public string ErrorListString 
      { 
         get 
         {  
            string sRes = String.Empty;     
            UniqueStringArray arrErrList = new UniqueStringArray(ErrorList);
            for(int i = 0; i < arrErrList.Count; i++)
            {
               string sErr = arrErrList[i].ToString();
               sRes += sErr;
               // Adds the separator only between entries, so the result never ends with a newline.
               if(i < arrErrList.Count - 1)
                  sRes += "\n";
            }
            return sRes;  
         } 
      }
      
      public TYPE Type 
      { 
         get { return m_Type; }      
         set { m_Type = value; } 
      }
      
      public IntPtr hWnd 
      { 
         get { return m_hWnd; }      
         set { m_hWnd = value; } 
      }
      #endregion
      
	}
	///////////////////////////////////////////////////////////////////////////////
}
