/*
 * A tree item whose column 1 value is edited in a text box. Both constructors pass their arguments
 * to the base, and the first one fixes the value type to eType.stringVal.
 */
using MELDEVO.Controls.Tree;


namespace MELDEVO.ListItems
{
    public class ListItemText : ListItemBase
    {
        #region Constructor

        public ListItemText(string nodeName, string unit, HelpTopic helpTopic, Identifier identifier, bool save, TcpIpMessage msg = null)
            : base(nodeName, unit, helpTopic, identifier,eType.stringVal, save, msg)
        {
            _inputTypeCol1 = inputType.TextBox;
        }

        public ListItemText(string nodeName, string unit, HelpTopic helpTopic, Identifier identifier, eType type, bool save, TcpIpMessage msg = null)
            : base(nodeName, unit, helpTopic, identifier, type, save, msg)
        {
            _inputTypeCol1 = inputType.TextBox;
        }

        #endregion
    }
}
