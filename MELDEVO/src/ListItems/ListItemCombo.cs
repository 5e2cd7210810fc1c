/*
 * A drop-down tree item that maps the device's integer index to the translated entry text and
 * back. The untranslated entries are set through DropdownItems, which translates them at once, and
 * UpdateLanguage translates them again, so both arrays keep the same length and order.
 * DeviceToText and TextToDevice both index into the translated array. Subclasses can pass another
 * eType through the protected constructor.
 */
using System;
using MELDEVO.Controls.Tree;
using MELDEVO.Language;


namespace MELDEVO.ListItems
{
    /// <summary>
    /// Tree item chosen from a drop-down list; the device value is the index of the entry.
    /// </summary>
    public class ListItemCombo : ListItemBase
    {
        #region Variables

        /// <summary>
        /// These start empty rather than null, so lookups made before the entries are set find
        /// nothing instead of throwing.
        /// </summary>
        protected string[] _dropdownItems = new string[0];
        protected string[] _dropdownItemsTranslated = new string[0];

        #endregion

        #region Constructor

        public ListItemCombo(string nodeName, string unit, HelpTopic helpTopic, Identifier identifier, bool save, TcpIpMessage msg = null)
            : this(nodeName, unit, helpTopic, identifier, eType.intVal, save, msg)
        {
        }

        protected ListItemCombo(string nodeName, string unit, HelpTopic helpTopic, Identifier identifier, eType type, bool save, TcpIpMessage msg)
            : base(nodeName, unit, helpTopic, identifier, type, save, msg)
        {
            _inputTypeCol1 = inputType.DropDown;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The entries of the list, untranslated.
        /// </summary>
        public string[] DropdownItems
        {
            set
            {
                _dropdownItems = value;
                // Setting new entries retranslates at once, so the displayed list matches them.
                TranslateDropdownItems();
            }
        }

        #endregion

        private void TranslateDropdownItems()
        {
            string[] translated = new string[_dropdownItems.Length];
            for (int i = 0; i < _dropdownItems.Length; i++)
            {
                translated[i] = LangMan.TranslateText(_dropdownItems[i], "Text");
            }
            _dropdownItemsTranslated = translated;
        }

        public override void UpdateLanguage()
        {
            base.UpdateLanguage();
            TranslateDropdownItems();
        }

        public override string[] GetDropDownItems(int col)
        {
            return _dropdownItemsTranslated;
        }

        /// <summary>
        /// The entry at the index; an index outside the list shows as it is.
        /// </summary>
        protected override string DeviceToText(string deviceValue)
        {
            int index;
            if (Transmute.ToInt(deviceValue, out index) && index >= 0 && index < _dropdownItemsTranslated.Length)
            {
                return _dropdownItemsTranslated[index];
            }
            // Example: with three entries, "5" or "abc" comes back unchanged.
            return deviceValue;
        }

        protected override bool TextToDevice(string text, out string deviceValue)
        {
            // Example: text matching the second translated entry gives "1" and true; text that
            // matches nothing gives "-1" and false.
            int index = Array.IndexOf(_dropdownItemsTranslated, text);
            deviceValue = index.ToString();
            return (index >= 0);
        }
    }
}
