using MELDEVO.Controls.Tree;
using MELDEVO.Persistence;


namespace MELDEVO.ListItems
{
    /// <summary>
    /// Step size of the gain step buttons; kept in the settings, never sent to the device.
    /// </summary>
    public class ListItemComboStepsize : ListItemCombo
    {
        private string _storageKey;

        #region Constructor

        /// <summary>
        /// actual: the step of the actual gain, else of the physical gain.
        /// </summary>
        public ListItemComboStepsize(string nodeName, string unit, HelpTopic helpTopic, Identifier identifier, bool save, TcpIpMessage msg, bool actual)
            : base(nodeName, unit, helpTopic, identifier, eType.floatVal, save, msg)
        {
            _inputTypeCol1 = inputType.DropDownEdit;
            _storageKey = actual ? Storage.ACUTAL_STEPSIZE : Storage.PHYSICAL_STEPSIZE;
            _value = Storage.Instance.Read(_storageKey);
        }

        #endregion

        protected override string DeviceToText(string deviceValue)
        {
            return DeviceToLocal(deviceValue);
        }

        protected override bool TextToDevice(string text, out string deviceValue)
        {
            return LocalToDevice(text, out deviceValue);
        }

        protected override void ChangeValue(string deviceValue)
        {
            Storage.Instance.Write(_storageKey, deviceValue);
            _value = deviceValue;
        }
    }
}
