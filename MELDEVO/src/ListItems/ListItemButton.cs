using MELDEVO.Controls.Tree;


namespace MELDEVO.ListItems
{
    /// <summary>
    /// Tree item with a button in column 1; a click sends the item's message as it was made.
    /// </summary>
    public class ListItemButton : ListItemBase
    {
        #region Constructor

        public ListItemButton(string nodeName, HelpTopic helpTopic, Identifier identifier, TcpIpMessage msg)
            : base(nodeName, "", helpTopic, identifier, eType.unknown, false, msg)
        {
            _inputTypeCol1 = inputType.Button;
        }

        #endregion

        /// <summary>
        /// The button shows the item's name.
        /// </summary>
        protected override string DeviceToText(string deviceValue)
        {
            return _nameTranslated;
        }

        public override void OnButtonClick(int col)
        {
            GlobalInfo.ShowHelp(_helpTopic.ToString(), false);
            if (_msg != null)
            {
                TcpIp.EnqueueMessage(_msg);
            }
        }
    }
}
