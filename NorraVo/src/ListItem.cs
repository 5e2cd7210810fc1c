using System;
using System.Windows.Forms;
using MELDEVO.Controls.Tree;

namespace NorraVo
{
	/// <summary>
	/// Represents a item in a list, that features 3 columns: 
	/// H = connected, I = authenticated, J = selected.
	/// A device is allways connected, only if it is J it must be authenticated.
	/// If it is connected and J, it must be I also, for all other combinations
	/// of H,I,J are allowed.
	/// </summary>
	public class ListItem : TreeItem
	{
		// Properties
		/// <summary>
		/// Property: Yes / No (bool) element of a list item.
		/// </summary>
		public bool Checked
		{
			// Column 2 holds the text "true", "false" or "intermediate"; only "true" counts as
			// checked.
			get { return (_valueCol2 == "true"); }
		}
		/// <summary>
		/// Property: Discrete components of a list item. This is the first
		/// one discribing the MAC of the device:
		/// </summary>
		public string MAC
		{
			get { return _valueCol1;	}
		}

		// Attributes
		protected string				_valueCol1 = "";
		protected string				_valueCol2 = "";
		protected bool					_enabled   = true;

		protected inputType				_inputTypeCol2;
		protected inputType				_inputTypeCol3;

		protected eType					_typeCol2;
		
		// Constructor
		/// <summary>
		/// Creates a readonly list item.
		/// </summary>
		public ListItem(string nodeName, bool oneItem) : base(nodeName)
		{
			_valueCol2		= "true";

			_typeCol2		= eType.boolVal;
			_inputTypeCol2	= inputType.readOnly;
			_inputTypeCol3	= oneItem ? inputType.readOnly : inputType.checkbox3state;
		}
		/// <summary>
		/// Creates a checkbox item.
		/// </summary>
		public ListItem(string nodeName, string macAddress) : base(nodeName)
		{
			_valueCol1		= macAddress;
			_valueCol2		= "true";

			_typeCol2		= eType.boolVal;
			_inputTypeCol2	= inputType.textbox;
			_inputTypeCol3	= inputType.checkbox;
		}

		// Methods
		/// <summary>
		/// Flags, what is enabled / disabled in col.
		/// </summary>
		public override bool IsEnabled(int col)
		{
			// The column argument is ignored, so every column has the same enabled state.
			return _enabled;
		}
		/// <summary>
		/// Specifies, how the col should be edited.
		/// </summary>
		public override inputType GetInputType(int col)
		{
			switch (col)
			{
				case 0:	return inputType.textbox;
				case 1:	return _inputTypeCol2;
				case 2:	return _inputTypeCol3;
				default:return inputType.textbox;
			}
		}
		/// <summary>
		/// Reads a column of the list.
		/// </summary>
		public override string GetColValue(int col)
		{
			switch (col)
			{
				default: return "";
				case 0:	return _nodeName;
				case 1:	return _valueCol1;
				case 2:	return _valueCol2;
			}
		}
		/// <summary>
		/// Writes a read only column of the list.
		/// </summary>
		public void SetColValueDirect(int col, string value)
		{
			if (col == 2) _valueCol2 = value;
		}
		/// <summary>
		/// Writes a column of the list and does the connection of 
		/// father and childs.
		/// </summary>
		public override void SetColValue(int col, string value)
		{
			if (col == 2)
			{
				// no children --> value determines the value of the father:
				if (Nodes.Count == 0)
				{
					_valueCol2 = value;
					ListItem fItem = Parent as ListItem;
					bool valuesAreIdentical = true;
					foreach (ListItem child in fItem.Nodes)
					{
						if (child.GetColValue(2) != value)
						{
							valuesAreIdentical = false;
							break;
						}
					}
					if (valuesAreIdentical)
					{
						fItem.SetColValueDirect(2, value);
					}
					else
					{
						fItem.SetColValueDirect(2, "intermediate");
					}
				}
				else
				// children --> children are set to the value if no intermediate:
				{
					string newValue;
					// Both "true" and "false" give "true", and any other value gives "false", so
					// clicking a parent changes it from true or false to true, and from
					// intermediate to false.
					if ((value == "true") || (value == "false"))	newValue = "true";
					else											newValue = "false";

					foreach (ListItem child in Nodes)
					{
						child.SetColValueDirect(2, newValue);
					}
					_valueCol2 = newValue;
				}
			}
		}
	}
}
