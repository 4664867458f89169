using System.Collections;
using System.Drawing;

namespace RentaRo.GUI.RibbonControls
{
	public class ButtonDescription
	{
		public enum BEHAVIOR
		{
			PUSH = 0, IMMEDIATE_ACTION = 0, ACTION = 0, BUTTON = 0, SINGLE = 0, EXECUTE = 0, NORMAL = 0,
			CHECK = 1, CHECK_ACTION = 1, REPEAT = 1, SWITCH = 1, MULTIPLE_AND_ALLOW_SINGLE_CLICK = 1, TOGGLE = 1,
			LOCK = 2, LOCAL_FUNCTION = 2,
			SERVER_FUNCTION = 3,
			CANCEL_BUTTON = 4
		}

		public ButtonDescription(int nID, string sText, BEHAVIOR behavior, Image image, bool fEnabled)
		{
			ID = nID;
			Text = sText;
			Behavior = behavior;
			Image = image;
			Enabled = fEnabled;
		}

		public int ID { get; private set; }
		public string Text { get; private set; }
		public BEHAVIOR Behavior { get; private set; }
		public Image Image { get; private set; }
		public bool Enabled { get; private set; }
	}

	public class ButtonDescriptionCollection : CollectionBase
	{
		public void Add(ButtonDescription bd)
		{
			List.Add(bd);
		}
	}

	public class ButtonEventArgs : System.EventArgs
	{
		public enum BUTTONTYPE
		{
			PRESSED = 0, LEFT_BUTTON = 0, LeftButtonClick = 0, COMMAND = 0, MULTIBUTTON = 0, BUTTON = 0, SERVERFUNCTION = 0,
			UNPRESSED = 1, RIGHT_BUTTON = 1, DoubleClick = 1, DOUBLECLICK = 1, SINGLEBUTTON = 1, CHECKBOX = 1, LOCALFUNCTION = 1
		}

		public ButtonEventArgs(BUTTONTYPE type, int nButtonID)
		{
			Type = type;
			ButtonID = nButtonID;
		}

		public BUTTONTYPE Type { get; private set; }
		public int ButtonID { get; private set; }
	}
}
