/*
 * Keeps application settings between runs as an XML document of elements directly under a
 * configuration root, stored in the user's isolated storage for the assembly. Init builds the
 * single instance once, loading the file or starting empty, and Instance hands it out. String,
 * integer, boolean, list and form-geometry accessors all go through Read and Write, which look
 * elements up by XPath and create them on demand. Persist saves only if the document differs from
 * the snapshot taken at load or last save, then clears the instance so Instance returns null until
 * Init runs again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows.Forms;
using System.Xml;

namespace MELDEVO.Persistence
{

    /// <summary>
    ///  Holds various persistant attributes over runs
    /// </summary>
    public sealed class Storage
    {
        /// <summary>
        /// Each key becomes an element name under the configuration root and an XPath step, so it
        /// must be a valid XML name with no slashes or spaces; an invalid key makes Write do
        /// nothing and Read return the default.
        /// </summary>
        public const string ACTIVE_LANGUAGE                     = "ActiveLanguage";
        public const string LINERECORDER_DIRECTORYLASTOPENEDFILE = "LineRecorder_DirectoryLastOpenedFile";
        public const string LINERECORDER_DIRECTORYRECORDING     = "LineRecorder_DirectoryRecording";
        public const string MEASUREMENT_PATH                    = "MeasurementPath";
        public const string NIC_MACADDRESS                      = "Nic_MacAddress";
        public const string NODE_EXPANDEDCONNECTED              = "Node_ExpandedConnected_";
        public const string NODE_EXPANDEDFILE                   = "Node_ExpandedFile_";

        public const string AUTOCONFIGMODE                      = "AutoConfigMode";
        public const string AUTOCONFIGMODE_DHCP                 = "DHCP";
        public const string AUTOCONFIGMODE_STATIC               = "Static";

        public const string COLUMNWIDTH_OVERLAP_VARIABLE        = "ColumnWidthOverlapVariable";
        public const string COLUMNWIDTH_OVERLAP_FIXED           = "ColumnWidthOverlapFixed";
        public const string COLUMNWIDTH_NAME                    = "ColumnWidthName_";
        
        public const string NUMBEROFDIGITS                      = "NumberOfDigits";
        public const string DISPLAYMODE                         = "DisplayMode";

        public const string ACUTAL_STEPSIZE			            = "ActualStepsize";
        public const string PHYSICAL_STEPSIZE			        = "PhysicalStepsize";

        /// <summary>
        /// Null before Init and again after Persist.
        /// </summary>
        private static Storage _singleton;
        private System.Xml.XmlDocument _xml;
        /// <summary>
        /// Snapshot of the last loaded or saved document; comparing its OuterXml with _xml's tells
        /// WriteBackConfiguration whether anything changed.
        /// </summary>
        private System.Xml.XmlDocument _xmlOriginal;
        private string _fileName;
        IsolatedStorageFile _isoStore;

        public static void Init(string applicationName, bool reset)
        {
            // Later calls are ignored while an instance exists, so their applicationName and reset
            // have no effect.
            if(_singleton == null)
                _singleton = new Storage(applicationName, reset);
        }

        public static Storage Instance
        {
            get { return _singleton; }
        }

        Storage(string applicationName, bool reset)
        {
            InitializeConfiguration(applicationName, reset);
        }

        /// <summary>
        /// Read the value of 'section' from storage
        /// </summary>
        public string Read(string section)
        {
            return Read(section, string.Empty);
        }

        /// <summary>
        /// Read the value of 'section' from storage, if 
        /// not found returns 'defaultValue'
        /// </summary>
        public string Read(string section, string defaultValue)
        {
            try
            {
                // Is the section in the settings?
                if (_xml == null)
                    return string.Empty;

                var node = _xml.SelectSingleNode("/configuration/" + section);
                if (node == null)
                    return defaultValue;

                // An element with empty text has no child node, so this throws and the catch
                // returns defaultValue; writing an empty string therefore reads back as the
                // default.
                return node.FirstChild.Value;
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Reads integer value from storage
        /// </summary>
        public int ReadInteger(string section)
        {
            return ReadInteger(section, 0);
        }

        public int ReadInteger(string section, int defaultValue)
        {
            // A missing key reads as an empty string here, so it falls through to defaultValue, as
            // does text such as "abc" that Convert.ToInt32 rejects.
            string val = Read(section);
            if (val.Length > 0)
            {
                try 
                { 
                    return System.Convert.ToInt32(val); 
                }
                catch 
                { 
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Reads boolean value from storage
        /// </summary>
        public bool ReadBoolean(string section)
        {
            return ReadBoolean(section, false);
        }


        public bool ReadBoolean(string section, bool defaultValue)
        {
            string val = Read(section);
            if (val.Length > 0)
            {
                try
                {
                    // bool.Parse accepts "True" or "false" in any case, so anything else gives
                    // defaultValue.
                    return bool.Parse(val);                 
                }
                catch 
                { 
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Reads a list from the configuration
        /// </summary>
        /// <param name="sectionName">The list section of the configuration file</param>
        public List<string> GetList(string sectionName)
        {
            var res = new List<string>();
            // Entries are stored under numbered keys: for sectionName "Recent" with RecentCount 3,
            // the keys are RecentVal1, RecentVal2 and RecentVal3.
            int count = ReadInteger(sectionName + "Count", 0);       // get the amount of entries in the node
            for (int i = 0; i < count; i++)
            {
                string key = sectionName + "Val" + (i+1);
                string val = Read(key, string.Empty);                // read the entry
                // An empty or missing entry ends the list early, so if RecentVal2 is empty only
                // RecentVal1 is returned even when the count is 3.
                if (string.IsNullOrEmpty(val))                      // stop reading entries if the entry is empty
                    break;
                res.Add(val);
            }
            return res;
        }

        /// <summary>
        /// Sets the contents in a list of strings to the storage
        /// </summary>
        /// <param name="sectionName">The section name in the storage</param>
        /// <param name="list">The litst to store</param>
        public void SetList(string sectionName, List<string> list)
        {
            // The count limits what GetList reads, so entries past it from a longer earlier list
            // stay in the file but are not returned.
            Write(sectionName + "Count", list.Count.ToString());
            for (int i = 0; i < list.Count; i++)
            {
                var key = sectionName + "Val" + (i + 1);
                Write(key, list[i]);
            }
        }

        /// <summary>
        /// Writes a value to the named storage section, adds the section if necessary
        /// </summary>
        public void Write(string section, string value)
        {
            try
            {
                // If _xml is null or the section is not a valid element name, the exception is
                // swallowed and the value is not stored.
                var node = _xml.SelectSingleNode("/configuration/" + section);
                if (node == null)
                {
                    node = _xml.CreateElement(section);
                    var root = _xml.SelectSingleNode("/configuration");
                    root.AppendChild(node);
                }

                // Setting InnerText replaces any existing content of the element.
                node.InnerText = value;
            }
            catch
            {
            }
        }

        public void ReadFormSettings(Form form)
        {
            string strstate = Read(form.Name+"WindowState");
            var state = FormWindowState.Normal;
            if (strstate.Length > 0)
            {
                // The state is stored as the enum's integer; a non-numeric value throws here,
                // since this method catches nothing.
                state = (FormWindowState) System.Convert.ToInt32(strstate);
            }
            if (state == FormWindowState.Maximized)
            {
                form.WindowState = state;
            }
            else
            {
                // Bounds are stored as "Top,Left,Width,Height", e.g. "10,20,800,600"; a width or
                // height of zero or less keeps the form's current size.
                string val = Read(form.Name);
                if (val.Length > 0)
                {
                    var values = val.Split(System.Convert.ToChar(","));
                    form.Top = System.Convert.ToInt16(values[0]);
                    form.Left = System.Convert.ToInt16(values[1]);
                    int w = System.Convert.ToInt16(values[2]);
                    if (w > 0)
                    {
                        form.Width = w;
                    }
                    int h = System.Convert.ToInt16(values[3]);
                    if (h > 0)
                    {
                        form.Height = h;
                    }
                }
            }
        }

        public void WriteFormSettings(Form form)
        {
            // Minimized is saved as well, but ReadFormSettings applies only Maximized, so a form
            // closed minimized reopens at its last normal bounds.
            Write(form.Name+"WindowState", ((int)form.WindowState).ToString());
            // Bounds are written only in the normal state, so a maximized form keeps the size it
            // had before being maximized.
            if (form.WindowState == FormWindowState.Normal)
            {
                string val = form.Top + "," + form.Left + "," +
                             form.Width + "," + form.Height;
                Write(form.Name, val);
            }
        }
        
        public void Persist()
        {
            try
            {
                // Save errors are swallowed, so settings may be lost silently.
                WriteBackConfiguration();
            }
            catch{}
            finally
            {
                // Runs even when the save fails; any later use must call Init again.
                _singleton = null;
            }
        }


        Stream GetStream(FileMode mode)
        {
            try
            {
                // A null result means the file could not be opened or created;
                // InitializeConfiguration treats it as a missing file.
                return new IsolatedStorageFileStream(_fileName, mode, _isoStore);
            }
            catch (Exception)
            {
                return null;
            }
        }

        void InitializeConfiguration(string applicationName, bool reset)
        {
            _fileName = applicationName + ".config";
            _isoStore = IsolatedStorageFile.GetStore(
                IsolatedStorageScope.Assembly | IsolatedStorageScope.User, null, null);

            try
            {
                _xml = new XmlDocument();
                // A null resolver stops loading from resolving external resources such as DTDs.
                _xml.XmlResolver = null;
                _xmlOriginal = new XmlDocument();
                _xmlOriginal.XmlResolver = null;
                if (reset)
                {
                    _xml.AppendChild(_xml.CreateElement("configuration"));
                    // The snapshot is still empty, so its OuterXml differs from the new root and
                    // the empty configuration is written, replacing the old file.
                    WriteBackConfiguration();
                }
                else
                {
                    Stream stream = GetStream(FileMode.Open);
                    if (stream != null)
                    {
                        using (var reader = new StreamReader(stream))
                            _xml.Load(reader);
                    }
                    else
                    {
                        _xml.AppendChild(_xml.CreateElement("configuration"));
                    }
                    // Taken after loading so that a Persist without changes does not rewrite the
                    // file.
                    _xmlOriginal.LoadXml(_xml.OuterXml);
                }
            }
            catch
            {
                // A damaged file: start from an empty root element, which the next save writes.
                _xml.RemoveAll();
                _xml.AppendChild(_xml.CreateElement("configuration"));
            }
        }

        void WriteBackConfiguration()
        {
            if (_xml == null)
                return;

            if (_xmlOriginal == null)
                return;

            // Unchanged content skips the write, which also keeps a failed load from being treated
            // as saved.
            if (_xml.OuterXml == _xmlOriginal.OuterXml)
                return;

            StreamWriter writer = null;
            try
            {
                // FileMode.Create truncates an existing file; if GetStream returned null the
                // constructor throws, the catch swallows it and nothing is written.
                writer = new StreamWriter(GetStream(FileMode.Create));
                _xml.Save(writer);
                // Refreshed only after a successful save, so a failed save is tried again on the
                // next Persist.
                _xmlOriginal.LoadXml(_xml.OuterXml);
            }
            catch{}
            finally
            {
                if (writer != null)
                {
                    writer.Flush();
                    writer.Close();
                }
            }
        }
    }
}
