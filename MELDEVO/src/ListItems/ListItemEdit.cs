using MELDEVO.Controls.Tree;


namespace MELDEVO.ListItems
{
    /// <summary>
    /// Tree item whose value is typed in column 1; floats and integers are checked before sending.
    /// </summary>
    public class ListItemEdit : ListItemBase
    {
        #region Constructor

        public ListItemEdit(string nodeName, string unit, HelpTopic helpTopic, Identifier identifier, eType type, bool save, TcpIpMessage msg = null)
            : base(nodeName, unit, helpTopic, identifier, type, save, msg)
        {
            _inputTypeCol1 = inputType.TextBox;
        }

        #endregion
    }
}
