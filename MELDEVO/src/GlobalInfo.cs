/*
 * Holds process-wide static settings: whether context help is tracked, the current operating mode
 * with a change notification, and the address of the connected device. ShowHelp opens a topic from
 * a help file located in the executable's folder.
 */
using System;
using MELDEVO.Language;
using System.Windows.Forms;
using System.IO;
using MELDEVO.Persistence;


namespace MELDEVO
{
    public class GlobalInfo
    {
        private static bool _trackHelp = false;

        private static eMode _Mode = eMode.Nothing;

        /// <summary>
        /// Stores the ip address of the connected device
        /// </summary>
        private static string _connectedIPAddress = "";
        public static string ConnectedIPAddress { get { return _connectedIPAddress; } set { _connectedIPAddress = value; } }

        public delegate void ModeChangedEventHandler(eMode oldMode, eMode newMode);
        public static event ModeChangedEventHandler EventModeChanged; 

        static public bool TrackHelp { get { return _trackHelp; } set { _trackHelp = value; } }

        static public eMode Mode 
        { 
            set  
            {
                // Assigning the mode it already has raises nothing; otherwise subscribers get the
                // old and new values.
                if (_Mode != value)
                {
                    eMode oldMode = _Mode;
                    _Mode = value;
                    if (EventModeChanged != null)
                    {
                        EventModeChanged(oldMode, _Mode);
                    }

                }
            } 
            get 
            { 
                return _Mode; 
            } 
        } 

        static public void ShowHelp(string helpTopic, bool showAllways)
        {
            // Runs when help tracking is on or the caller forces it.
            if (_trackHelp || showAllways == true)
            {
                // Schauen, ob Helpfile vorhanden
                try
                {
                    // Any exception from building the path or opening help is swallowed by the
                    // empty catch below.
                    string helpFile = Application.StartupPath;
                    if (!helpFile.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        helpFile = helpFile + Path.DirectorySeparatorChar;
                    }
                    // The file name is looked up through LangMan.TranslateText, as is the topic
                    // further down.
                    helpFile = helpFile + LangMan.TranslateText("MELDEVO600Helpfile", "HelpTopics");
                    if (!File.Exists(helpFile))
                    {
                        MessageBox.Show("Helpfile not found:\n\r" + helpFile);
                        // A missing file turns tracking off, so later tracked calls do nothing
                        // until TrackHelp is set again.
                        _trackHelp = false;
                    }
                    else
                    {
                        // An empty topic only checks that the file exists.
                        if (helpTopic != "")
                        {
                            helpTopic = LangMan.TranslateText(helpTopic, "HelpTopics");
                            Help.ShowHelp(null, helpFile, helpTopic);
                        }
                    }
                }
                catch(Exception)
                {
                }
            }
        }
    }
}
