using System;
using System.Xml;
using MELDEVO.Controls.Tree;
using MELDEVO.Language;
using MELDEVO.Persistence;


namespace MELDEVO.ListItems
{
    /// <summary>
    /// Row of the settings tree: column 0 the name, column 1 the value, column 2 the unit. The
    /// value is kept in device format. A value set with FormatHint.Device is only shown; a value
    /// set with FormatHint.Local, or edited by the user, is sent to the device, through the
    /// item's own message or, without one, through the root's group messages.
    /// </summary>
    public class ListItemBase : TreeItem
    {
        #region Variables

        private static string _deviceUnit = "";

        protected string _unit = "";
        protected HelpTopic _helpTopic;
        protected Identifier _identifier = Identifier.Unknown;
        protected eType _type = eType.unknown;
        protected bool _save = false;
        protected TcpIpMessage _msg = null;
        protected inputType _inputTypeCol1 = inputType.readOnly;
        protected bool _enabled = true;

        /// <summary>
        /// The value in device format.
        /// </summary>
        protected string _value = "";

        protected string _nameTranslated;
        protected string _unitTranslated;

        /// <summary>
        /// The expanded state last written to the settings.
        /// </summary>
        private bool _expandedStored = false;

        #endregion

        #region Constructors

        /// <summary>
        /// A group node without a value.
        /// </summary>
        public ListItemBase(string nodeName, HelpTopic helpTopic)
            : base(nodeName)
        {
            _helpTopic = helpTopic;
            _nameTranslated = nodeName;
            _unitTranslated = "";
        }

        /// <summary>
        /// An item with a value; save: written to a configuration file; msg: the message that reads
        /// and writes the value, null when the root sends it.
        /// </summary>
        public ListItemBase(string nodeName, string unit, HelpTopic helpTopic, Identifier identifier, eType type, bool save, TcpIpMessage msg)
            : base(nodeName)
        {
            _unit = unit;
            _helpTopic = helpTopic;
            _identifier = identifier;
            _type = type;
            _save = save;
            _msg = msg;
            _nameTranslated = nodeName;
            _unitTranslated = unit;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The device's engineering unit; fills "{0}" in the units.
        /// </summary>
        public static string DeviceUnit
        {
            get { return _deviceUnit; }
            set { _deviceUnit = value; }
        }

        public inputType InputTypeCol1
        {
            set { _inputTypeCol1 = value; }
        }

        public bool Enable
        {
            set { _enabled = value; }
        }

        #endregion

        #region Tree

        /// <summary>
        /// Adds a child and returns it; a child added twice stays one row.
        /// </summary>
        public ListItemBase AddChild(ListItemBase child)
        {
            Nodes.Add(child);
            return child;
        }

        /// <summary>
        /// Walks the tree below this item depth-first, this item first: null gives this item, the
        /// last item gives null.
        /// </summary>
        public ListItemBase GetNextItem(ref ListItemBase item)
        {
            if (item == null)
            {
                item = this;
                return item;
            }
            if (item.Nodes.Count > 0)
            {
                item = item.Nodes[0] as ListItemBase;
                return item;
            }
            TreeItem node = item;
            item = null;
            while (node != this && node.Parent != null)
            {
                NodeCollection siblings = node.Parent.Nodes;
                int index = siblings.IndexOf(node);
                if (index + 1 < siblings.Count)
                {
                    item = siblings[index + 1] as ListItemBase;
                    break;
                }
                node = node.Parent;
            }
            return item;
        }

        /// <summary>
        /// The first item below (or being) this one with the identifier; null if none.
        /// </summary>
        public ListItemBase FindItem(Identifier identifier)
        {
            ListItemBase item = null;
            while (GetNextItem(ref item) != null)
            {
                if (item._identifier == identifier)
                {
                    return item;
                }
            }
            return null;
        }

        #endregion

        #region Values

        /// <summary>
        /// Column 0 the name, 1 the value (device or local format), 2 the unit.
        /// </summary>
        public string GetColValue(int col, FormatHint hint)
        {
            switch (col)
            {
                case 0: return _nameTranslated;
                case 1: return (hint == FormatHint.Device) ? _value : DeviceToLocal(_value);
                case 2: return _unitTranslated.Replace("{0}", _deviceUnit);
                default: return "";
            }
        }

        /// <summary>
        /// Device: a value read from the device or a file, only shown. Local: a change made in the
        /// program, sent to the device.
        /// </summary>
        public void SetColValue(int col, string value, FormatHint hint)
        {
            if (col != 1) { return; }
            if (hint == FormatHint.Device)
            {
                _value = value;
                return;
            }
            string deviceValue;
            if (LocalToDevice(value, out deviceValue))
            {
                ChangeValue(deviceValue);
            }
        }

        /// <summary>
        /// Floats in the user's format; other values as the device has them.
        /// </summary>
        protected virtual string DeviceToLocal(string deviceValue)
        {
            float f;
            if (_type == eType.floatVal && Transmute.StringToFloat(deviceValue, out f, false))
            {
                return Transmute.FloatToString(f, true);
            }
            return deviceValue;
        }

        /// <summary>
        /// False if the text is no value of the item's type.
        /// </summary>
        protected virtual bool LocalToDevice(string localValue, out string deviceValue)
        {
            deviceValue = localValue;
            switch (_type)
            {
                case eType.floatVal:
                    float f;
                    if (!Transmute.StringToFloat(localValue, out f, true)) { return false; }
                    deviceValue = Transmute.FloatToString(f, false);
                    break;
                case eType.intVal:
                    int i;
                    return Transmute.ToInt(localValue, out i);
            }
            return true;
        }

        /// <summary>
        /// The text the tree shows in column 1.
        /// </summary>
        protected virtual string DeviceToText(string deviceValue)
        {
            return DeviceToLocal(deviceValue);
        }

        /// <summary>
        /// The value of what the user entered in column 1.
        /// </summary>
        protected virtual bool TextToDevice(string text, out string deviceValue)
        {
            return LocalToDevice(text, out deviceValue);
        }

        /// <summary>
        /// Sends the new value. A connected module's reply sets the value, so a value that was
        /// refused or not sent is not kept; without a module (file tree) the value is kept.
        /// </summary>
        protected virtual void ChangeValue(string deviceValue)
        {
            SendValue(deviceValue);
            if (GlobalInfo.Mode != eMode.Connected)
            {
                _value = deviceValue;
            }
        }

        protected virtual void SendValue(string deviceValue)
        {
            if (_msg == null)
            {
                SendTcpIpMessageForChild(_identifier, deviceValue);
            }
            else if (_msg.SetMessage(deviceValue, _identifier))
            {
                TcpIp.EnqueueMessage(_msg);
            }
        }

        #endregion

        #region Device

        /// <summary>
        /// Queues the item's message as a getter; messages that can't be queried are left.
        /// </summary>
        public virtual void QueryValueFromDevice()
        {
            if (_msg != null && _msg.CanQuery)
            {
                TcpIp.EnqueueMessage(_msg);
            }
        }

        /// <summary>
        /// Writes the item's value (from a file) with its own message; the root writes the groups.
        /// </summary>
        public virtual void SetValueInDevice(string ipAddress)
        {
            if (_msg != null && _value != "" && _msg.SetMessage(_value, _identifier))
            {
                TcpIp.EnqueueMessage(_msg);
            }
        }

        /// <summary>
        /// Items without a message of their own send through their parents up to the root.
        /// </summary>
        public virtual void SendTcpIpMessageForChild(Identifier identifier, string newVal)
        {
            ListItemBase parent = Parent as ListItemBase;
            if (parent != null)
            {
                parent.SendTcpIpMessageForChild(identifier, newVal);
            }
        }

        #endregion

        #region File and language

        /// <summary>
        /// A saved item writes an element named by its identifier with the device-format value.
        /// </summary>
        public void WriteToXML(XmlDocument doc, XmlElement parent)
        {
            if (!_save || _identifier == Identifier.Unknown) { return; }
            XmlElement element = doc.CreateElement(_identifier.ToString());
            element.InnerText = _value;
            parent.AppendChild(element);
        }

        /// <summary>
        /// Translates name and unit, and restores a group's expanded state.
        /// </summary>
        public virtual void UpdateLanguage()
        {
            _nameTranslated = LangMan.TranslateText(_nodeName, "Text");
            _unitTranslated = LangMan.TranslateText(_unit, "Text");
            if (Nodes.Count > 0)
            {
                _expandedStored = Storage.Instance.ReadBoolean(ExpandedKey, Parent == null);
                Expanded = _expandedStored;
            }
        }

        /// <summary>
        /// The settings key of a group's expanded state; only the connected tree has the device
        /// name.
        /// </summary>
        private string ExpandedKey
        {
            get
            {
                TreeItem root = this;
                while (root.Parent != null) { root = root.Parent; }
                bool connected = ((ListItemBase)root).FindItem(Identifier.DeviceName) != null;
                return (connected ? Storage.NODE_EXPANDEDCONNECTED : Storage.NODE_EXPANDEDFILE) + _nodeName;
            }
        }

        #endregion

        #region TreeItem

        public override string GetColValue(int col)
        {
            // The tree asks for column 0 after a group is opened or closed.
            if (col == 0 && Nodes.Count > 0 && Expanded != _expandedStored)
            {
                _expandedStored = Expanded;
                Storage.Instance.Write(ExpandedKey, _expandedStored.ToString());
            }
            return (col == 1) ? DeviceToText(_value) : GetColValue(col, FormatHint.Local);
        }

        /// <summary>
        /// An edit by the user, sent like a local change.
        /// </summary>
        public override void SetColValue(int col, string value)
        {
            string deviceValue;
            if (col == 1 && TextToDevice(value, out deviceValue))
            {
                GlobalInfo.ShowHelp(_helpTopic.ToString(), false);
                ChangeValue(deviceValue);
            }
        }

        public override inputType GetInputType(int col)
        {
            return (col == 1) ? _inputTypeCol1 : inputType.readOnly;
        }

        public override bool IsEnabled(int col)
        {
            return _enabled;
        }

        #endregion
    }
}
