/*
 * A tree button that sends no device message, because the base constructor gets null. A click only
 * shows the item's help topic, then EventButtonPressed hands the work to the subscriber.
 */
namespace MELDEVO.ListItems
{
    /// <summary>
    /// Button that opens the measuring chain calibration (FormMain).
    /// </summary>
    public class ListItemButtonMeasuringChain : ListItemButton
    {
        #region Events

        public delegate void ButtonPressedEventHandler();
        public event ButtonPressedEventHandler EventButtonPressed;

        #endregion

        #region Constructor

        public ListItemButtonMeasuringChain(string nodeName, HelpTopic helpTopic, Identifier identifier)
            : base(nodeName, helpTopic, identifier, null)
        {
        }

        #endregion

        public override void OnButtonClick(int col)
        {
            base.OnButtonClick(col);
            // Invoking the event with no subscriber would throw.
            if (EventButtonPressed != null)
            {
                EventButtonPressed();
            }
        }
    }
}
