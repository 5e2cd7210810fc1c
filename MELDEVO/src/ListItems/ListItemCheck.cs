using MELDEVO.Controls.Tree;


namespace MELDEVO.ListItems
{
    /// <summary>
    /// Tree item shown as a check box; the device value is "1" or "0".
    /// </summary>
    public class ListItemCheck : ListItemBase
    {
        #region Constructor

        public ListItemCheck(string nodeName, HelpTopic helpTopic, Identifier identifier, bool save, TcpIpMessage msg = null)
            : base(nodeName, "", helpTopic, identifier, eType.boolVal, save, msg)
        {
            _inputTypeCol1 = inputType.checkbox;
        }

        #endregion

        /// <summary>
        /// The tree's check box text: "true" or "false".
        /// </summary>
        protected override string DeviceToText(string deviceValue)
        {
            return (deviceValue == "1") ? "true" : "false";
        }

        protected override bool TextToDevice(string text, out string deviceValue)
        {
            deviceValue = (text == "true") ? "1" : "0";
            return true;
        }
    }
}
