/*
 * Shows WinForms message boxes through LangMan's message store. In write mode each call records
 * the text, and any caption, as a message entry keyed by the text and shows it untranslated. In
 * read mode it looks up the text as the reference and shows the stored translation, falling back
 * to the given text and caption when no entry matches. Entries go into the document LangMan
 * currently holds, so SaveLanguageFile is needed to keep them.
 */
using System.Windows.Forms;

namespace MELDEVO.Language
{
    /// <summary>
    /// Message box class to use the language manager translation function.
    /// </summary>
    public class MsgBox
    {
        /// <summary>
        /// A simple message box to show a message.
        /// </summary>
        public static DialogResult Show( string text )
        {
            if( LangMan.WriteMode )
            {
                // Empty text is not recorded as a message, but it is still shown.
                if( text != "" )
                {
                    // The text becomes both reference and translation, so a repeat call only
                    // resets the translation to the text.
                    LangMan.WriteMessageText( text );
                }
                return MessageBox.Show( text );
            }
            else
            {
                // GetMessageText returns the text itself when no entry matches, and an empty
                // string for empty text.
                string txt      = LangMan.GetMessageText( text );
                if( txt != "___NOT FOUND___" )
                {
                    return MessageBox.Show( txt );
                }
                else
                {
                    return MessageBox.Show( text );
                }
            }
        }

        /// <summary>
        /// A message box to show a message with a caption.
        /// </summary>
        public static DialogResult Show( string text, string caption )
        {
            if( LangMan.WriteMode )
            {
                LangMan.WriteMessageText( text, caption );
                return MessageBox.Show( text, caption );
            }
            else
            {
                string txt          = "";
                string capt         = "";
                // res is true only when an entry whose reference equals text exists.
                bool res            = LangMan.GetMessageValues( text, out txt, out capt );
                if( res == true )
                {
                    // capt is empty when the matched entry was recorded without a caption, e.g. by
                    // the one-argument Show.
                    return MessageBox.Show( txt, capt );
                }
                else
                {
                    return MessageBox.Show( text, caption );
                }
            }
        }

        /// <summary>
        /// A message box to show a message with caption, buttons, icon and default button.
        /// </summary>
        public static DialogResult Show( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton )
        {
            if( LangMan.WriteMode )
            {
                // Unlike the one-argument overload, empty text is recorded too.
                LangMan.WriteMessageText( text, caption );
                return MessageBox.Show( text, caption, buttons, icon, defaultButton );
            }
            else
            {
                string txt          = "";
                string capt         = "";
                bool res            = LangMan.GetMessageValues( text, out txt, out capt );
                if( res == true )
                {
                    return MessageBox.Show( txt, capt, buttons, icon, defaultButton );
                }
                else
                {
                    return MessageBox.Show( text, caption, buttons, icon, defaultButton );
                }
            }
        }
    }
}
