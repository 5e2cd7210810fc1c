/*
 * A step button that holds two flags fixed by its constructor. A click shows the item's help
 * through the base class, sends no message, and passes both flags to EventButtonPressed for the
 * subscriber.
 */
namespace MELDEVO.ListItems
{
    /// <summary>
    /// Step button of the actual or the physical gain; FormMain does the step.
    /// </summary>
    public class ListItemButtonStep : ListItemButton
    {
        #region Events

        public delegate void ButtonPressedEventHandler(bool actual, bool up);
        public event ButtonPressedEventHandler EventButtonPressed;

        #endregion

        /// <summary>
        /// Sent as the event's first argument: true for the actual gain, else the physical gain.
        /// </summary>
        private bool _actual;
        private bool _up;

        #region Constructor

        public ListItemButtonStep(string nodeName, HelpTopic helpTopic, Identifier identifier, bool actual, bool up)
            : base(nodeName, helpTopic, identifier, null)
        {
            _actual = actual;
            _up = up;
        }

        #endregion

        public override void OnButtonClick(int col)
        {
            base.OnButtonClick(col);
            if (EventButtonPressed != null)
            {
                EventButtonPressed(_actual, _up);
            }
        }
    }
}
