/*
 * LanlerelNodeControl is the base of every page FormMain shows. Its virtual members are the
 * commands FormMain calls; the defaults do nothing and answer false, so a page only overrides what
 * it supports. It also gives pages shared services: resource strings from a lazily built
 * translator, embedded images, posting work to the UI thread, action events for the status line,
 * date formatting and a service client for the node's host.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RentaRo.Common.Enums;
using RentaRo.ErrorCodes;
using RentaRo.GUI.EnterpriseManager;
using RentaRo.LocalStorage;
using LanlerelProxyLayerWCF.Proxies;

namespace DalveRen
{
	/// <summary>
	/// Each property starts with its default; instances are created fresh by PrinterSettings.
	/// </summary>
	public class PrintSettings
	{
		public bool Bitonal { get; set; }
		public bool TableHeader { get; set; } = true;
		public bool Gridlines { get; set; } = true;
		public int MarginLeft { get; set; } = 50;
		public int MarginRight { get; set; } = 50;
		public int MarginTop { get; set; } = 50;
		public int MarginBottom { get; set; } = 50;
	}

	/// <summary>
	/// Every derived page needs the five-argument constructor, because FormMain creates pages by
	/// reflection with exactly those arguments.
	/// </summary>
	public class LanlerelNodeControl : RentaRo.GUI.DpuControl.DpuControl
	{
		private static RentaRo.GUI.Translator.Translator s_Translator;

		protected FormMain m_FormMain;
		protected NodeDescriptor m_NodeDescriptor;
		protected ProgramStyle m_Style = new ProgramStyle();
		protected ThreadControlSet m_cs = new ThreadControlSet();
		protected STORAGEMODE m_StorageMode;
		/// <summary>
		/// Holds the last BUSY or IDLE state raised through FireAction; HINT does not change it.
		/// </summary>
		protected ActionEventArgs.ActionState m_State = ActionEventArgs.ActionState.IDLE;
		protected Hashtable m_Text = new Hashtable();
		protected DragDropEffects m_DropEffect = DragDropEffects.None;
		protected bool m_fDragOver;
		protected ClientState _ClientState = new ClientState();
		private DateTime m_dtTickStart;

		public event ActionEventHandler ActionEvent;

		public LanlerelNodeControl(FormMain formMain)
		{
			m_FormMain = formMain;
		}

		public LanlerelNodeControl(FormMain formMain, NodeDescriptor nd, ProgramStyle style, ClientState state, string sModule)
		{
			m_FormMain = formMain;
			m_NodeDescriptor = nd;
			// A null style or client state leaves the defaults created by the field initializers.
			m_Style = style ?? m_Style;
			_ClientState = state ?? _ClientState;
		}

		/// <summary>
		/// Takes the descriptor from the node's Tag; a Tag of another type gives a null descriptor.
		/// </summary>
		public LanlerelNodeControl(FormMain formMain, TreeNode tn, ProgramStyle style, ClientState state, string sModule)
			: this(formMain, tn.Tag as NodeDescriptor, style, state, sModule)
		{
		}

		public Control WndHdl { get; set; }
		public bool UseLocalTime { get; set; }
		public bool InitState { get; set; }
		public bool IsClosing { get; set; }

		public virtual void Init(bool fUseLocalTime, STORAGEMODE StorageMode) { }
		public virtual void Refresh(bool fFillList, bool fUpdateButtons) { }
		public virtual void DeInit() { }
		public virtual void Close() { }
		public virtual bool CanUpdate() { return false; }
		public virtual void UpDate() { }
		public virtual bool CanCopy() { return false; }
		public virtual void Copy() { }
		public virtual bool CanPrint() { return false; }
		public virtual void Print() { }
		public virtual void HandleKey(Keys key, bool fControl) { }
		public virtual void SelectAll() { }
		public virtual bool HasSettingsDlg() { return false; }
		public virtual void SettingsDlg() { }
		protected virtual void Ready() { }
		protected virtual void Progress(IntPtr wParam, IntPtr lParam) { }

		/// <summary>
		/// Pages are translated when their control is first created, not in the constructor, so
		/// child controls added in derived constructors are already present.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			Translator.TranslateControl(this);
		}

		/// <summary>
		/// Built once on first use and shared by every page and by FormMain through ResourceString.
		/// </summary>
		internal static RentaRo.GUI.Translator.Translator Translator
		{
			get
			{
				if (s_Translator == null)
				{
					s_Translator = new RentaRo.GUI.Translator.Translator();
					s_Translator.Init(typeof(LanlerelNodeControl).Assembly);
				}
				return s_Translator;
			}
		}

		public string GetResourceString(string sKey)
		{
			return ResourceString(sKey);
		}

		internal static string ResourceString(string sKey)
		{
			return Translator.GetResourceString(sKey);
		}

		public string GetResourceErrorString(ErrorCode code, string sMessageStack)
		{
			return String.Format("{0} ({1})", sMessageStack, code);
		}

		private static Image GetImage(string sName)
		{
			// Images come from the embedded resource DalveRen.Images.<name>; a missing resource
			// gives null. The image is copied into a new Bitmap because an Image read from a
			// stream needs that stream kept open, and this one is disposed on return.
			using (Stream s = typeof(LanlerelNodeControl).Assembly.GetManifestResourceStream("DalveRen.Images." + sName))
				return s == null ? null : new Bitmap(Image.FromStream(s));
		}

		public Image GetImage16(string sName)
		{
			return GetImage(sName);
		}

		/// <summary>
		/// Returns the same image as GetImage16; no resizing is done.
		/// </summary>
		public Image GetImage48(string sName)
		{
			return GetImage(sName);
		}

		public void SetImageToButton(Button bt, string sImage, bool fImageOnly, TextImageRelation relation)
		{
			bt.Image = GetImage16(sImage);
			bt.ImageAlign = ContentAlignment.MiddleLeft;
			bt.TextImageRelation = relation;
			if (fImageOnly)
				bt.Text = String.Empty;
		}

		public void SetHeader(PageHeader header, string sText, Image image, Color color)
		{
			header.Image = image;
			SetHeader(header, sText, color);
		}

		public void SetHeader(PageHeader header, string sText, Color color)
		{
			// An empty text keeps the header's current text, while the colour is always set.
			if (!String.IsNullOrEmpty(sText))
				header.Text = sText;
			header.ForeColor = color;
		}

		public void SetHeader(Label label, string sText, Color color)
		{
			label.Text = sText;
			label.ForeColor = color;
		}

		/// <summary>
		/// Target falls back to WndHdl and then to this control. The delegate is queued with
		/// BeginInvoke only when the target has a live handle, otherwise it is dropped;
		/// InvalidOperationException is swallowed because the handle can be destroyed between the
		/// check and the call.
		/// </summary>
		private void Post(Control target, MethodInvoker mi)
		{
			target = target ?? WndHdl ?? this;
			try
			{
				if (target.IsHandleCreated && !target.IsDisposed)
					target.BeginInvoke(mi);
			}
			catch (InvalidOperationException)
			{
			}
		}

		public void PostToParent(int nMsg, IntPtr wParam, IntPtr lParam)
		{
			if (m_FormMain != null)
				Post(m_FormMain, delegate { m_FormMain.HandleMessage(nMsg, wParam, lParam); });
		}

		public void PostReadyMessage(object target)
		{
			Post(target as Control, Ready);
		}

		public void PostProgressMessage(object target, IntPtr wParam, IntPtr lParam)
		{
			Post(target as Control, delegate { Progress(wParam, lParam); });
		}

		public void StartTickCount()
		{
			m_dtTickStart = DateTime.Now;
		}

		public void StopTickCount()
		{
			// Reports the time since StartTickCount as a hint, for example 1.2345 seconds shows as
			// "1.235 s".
			FireAction(ActionEventArgs.ActionState.HINT, String.Format("{0:0.000} s", (DateTime.Now - m_dtTickStart).TotalSeconds));
		}

		public void FireAction(ActionEventArgs.ActionState state)
		{
			FireAction(state, String.Empty);
		}

		/// <summary>
		/// Raised synchronously on the calling thread, so FormMain only handles it safely when
		/// called from the UI thread.
		/// </summary>
		public void FireAction(ActionEventArgs.ActionState state, string sHint)
		{
			if (state != ActionEventArgs.ActionState.HINT)
				m_State = state;
			if (ActionEvent != null)
				ActionEvent(this, new ActionEventArgs(state, sHint));
		}

		public void EnableApplicationsCopyButton(bool fCopy, bool fPrint)
		{
			if (m_FormMain != null)
				m_FormMain.EnableCopyButton(fCopy, fPrint);
		}

		public string FormatDateTime(bool fLocalTime, DateTime dt)
		{
			// Local time goes through ToLocalTime; otherwise the value is printed unchanged and
			// marked "(UT)".
			return fLocalTime ? dt.ToLocalTime().ToString() : dt.ToString() + " (UT)";
		}

		/// <summary>
		/// First tries the text as an invariant-culture date taken as UTC, then as a tick count
		/// within DateTime's range, and if both fail returns the text unchanged.
		/// </summary>
		public string GetStoredDate(bool fLocalTime, string sDate)
		{
			DateTime dt;
			long nTicks;
			if (DateTime.TryParse(sDate, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal, out dt))
				return FormatDateTime(fLocalTime, DateTime.SpecifyKind(dt, DateTimeKind.Utc));
			if (Int64.TryParse(sDate, out nTicks) && nTicks >= 0 && nTicks <= DateTime.MaxValue.Ticks)
				return FormatDateTime(fLocalTime, new DateTime(nTicks, DateTimeKind.Utc));
			return sDate;
		}

		public void AddText(ref Hashtable texts, string sKey)
		{
			texts[sKey] = GetResourceString(sKey);
		}

		public LanlerelServiceClient CreateServiceClient()
		{
			// Builds the client from the descriptor's technology, host and port, with module name
			// "DEM"; Port must convert to an int.
			return new LanlerelServiceClient(m_NodeDescriptor.WS_Technology, m_NodeDescriptor.Host, Convert.ToInt32(m_NodeDescriptor.Port), "DEM");
		}

		public LanlerelServiceClient CreateServiceClient(bool fSecure, int nTimeOut)
		{
			return CreateServiceClient();
		}

		public Color DpuGridColor { get { return m_Style.GridColor; } }
		public Color DpuBackColor { get { return m_Style.BackColor; } }
		public Color DpuForeColor { get { return m_Style.ForeColor; } }
		public Color LanlerelGridColor { get { return m_Style.GridColor; } }
		public Color LanlerelBackColor { get { return m_Style.BackColor; } }
		public Color[] DpuBackColors { get { return new Color[] { SystemColors.Window, Color.FromArgb(240, 240, 248) }; } }
		public Color[] DpuForeColors { get { return new Color[] { m_Style.ForeColor }; } }
		public Color[] LanlerelBackColors { get { return DpuBackColors; } }
		public Color[] LanlerelForeColors { get { return DpuForeColors; } }

		public TextDataFormat ClipboardFormat { get { return TextDataFormat.UnicodeText; } }
		public char ClipboardFormatDelimiterChar { get { return '\t'; } }
		public char ClipboardFormatFillChar { get { return '\0'; } }
		/// <summary>
		/// Every read returns a new object with the default values, so changes to it are not kept.
		/// </summary>
		public PrintSettings PrinterSettings { get { return new PrintSettings(); } }
	}
}
