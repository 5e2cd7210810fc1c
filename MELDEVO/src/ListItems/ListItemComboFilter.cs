using System;
using MELDEVO.Controls.Tree;


namespace MELDEVO.ListItems
{
    /// <summary>
    /// Filter frequency chosen from the list or typed; the device value is the frequency in Hz, and
    /// an entry that is no number ("Off") stands for 0.
    /// </summary>
    public class ListItemComboFilter : ListItemCombo
    {
        #region Constructor

        public ListItemComboFilter(string nodeName, string unit, HelpTopic helpTopic, Identifier identifier, bool save, TcpIpMessage msg)
            : base(nodeName, unit, helpTopic, identifier, eType.floatVal, save, msg)
        {
            _inputTypeCol1 = inputType.DropDownEdit;
        }

        #endregion

        private static float EntryValue(string entry)
        {
            float f;
            return Transmute.StringToFloat(entry, out f, false) ? f : 0;
        }

        /// <summary>
        /// The entry with the device's frequency, else the frequency itself.
        /// </summary>
        protected override string DeviceToText(string deviceValue)
        {
            float f;
            if (Transmute.StringToFloat(deviceValue, out f, false))
            {
                for (int i = 0; i < _dropdownItems.Length; i++)
                {
                    if (EntryValue(_dropdownItems[i]) == f)
                    {
                        return _dropdownItemsTranslated[i];
                    }
                }
            }
            return DeviceToLocal(deviceValue);
        }

        protected override bool TextToDevice(string text, out string deviceValue)
        {
            int index = Array.IndexOf(_dropdownItemsTranslated, text);
            if (index >= 0)
            {
                deviceValue = Transmute.FloatToString(EntryValue(_dropdownItems[index]), false);
                return true;
            }
            return LocalToDevice(text, out deviceValue);
        }
    }
}
