using System;
using System.Collections;
using System.Collections.Generic;
using ObjectPickerHelper2Lib;

namespace RentaRo.GUI.ComputerBrowser
{
	public class ComputerBrowser
	{
		// Picks users of this computer; uiDownLevelFlags are the picker's down-level filter flags.
		// The picker is a COM object this machine lacks; its stand-in is used.
		public string[] BrowseForUsers(IntPtr hWnd, uint uiDownLevelFlags)
		{
			IADObjectPicker picker = new ADObjectPicker();
			picker.ScopeTypeFlags = 0x1;            // target computer
			picker.UplevelFilterFlags_Both = 0x2;   // users
			picker.DownLevelFilterFlags = uiDownLevelFlags;
			picker.InitInfo_OptionFlags = 0x1;      // multiselect
			picker.InvokeDialog(hWnd.ToInt32());

			List<string> users = new List<string>();
			foreach (object o in (IEnumerable) picker.ADObjectsColl)
				users.Add(o.ToString());
			return users.ToArray();
		}
	}
}
