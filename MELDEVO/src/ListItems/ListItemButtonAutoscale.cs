/*
 * A click first runs the base handler, which shows the item's help topic and sends nothing, since
 * the constructor passes null as the message. It then raises EventButtonPressed for its
 * subscriber.
 */
namespace MELDEVO.ListItems
{
    /// <summary>
    /// Button that opens the autoscale dialog (FormMain).
    /// </summary>
    public class ListItemButtonAutoscale : ListItemButton
    {
        #region Events

        public delegate void ButtonPressedEventHandler();
        public event ButtonPressedEventHandler EventButtonPressed;

        #endregion

        #region Constructor

        public ListItemButtonAutoscale(string nodeName, HelpTopic helpTopic, Identifier identifier)
            : base(nodeName, helpTopic, identifier, null)
        {
        }

        #endregion

        public override void OnButtonClick(int col)
        {
            base.OnButtonClick(col);
            // Skips the raise when nothing has subscribed.
            if (EventButtonPressed != null)
            {
                EventButtonPressed();
            }
        }
    }
}
