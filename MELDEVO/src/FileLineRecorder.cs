/*
 * Reads and writes line recordings as semicolon-separated text: a header line "Header;title;x
 * label;y label" followed by one "x;y" line per point. Numbers are formatted and parsed with a
 * fixed en-US culture, so writer and reader agree on separators on any machine. One static file
 * state is shared by the reading and writing subclasses. While a recording is being written no
 * file can be opened, and while a loaded file is not closed no recording can start.
 * FileOpenLineRecorder loads through OpenFile, its getters hand out the data, and Close releases
 * the state; FileWriteLineRecorder buffers lines between StartRecording and Close and writes them
 * in batches.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using ZedGraph;
using MELDEVO.ThreadedQueue;
using MELDEVO.Language;
using MELDEVO.Persistence;

namespace MELDEVO
{
    public class FileLineRecorder : FileUser
    {
        protected enum FileStateLineRecorder { NothingTouched, OpenedToLoadData, Recording };

        /// <summary>
        /// Static, so every instance of both subclasses sees one value; each user must call Close
        /// afterwards or the other operations stay blocked.
        /// </summary>
        protected static FileStateLineRecorder _fileState = FileStateLineRecorder.NothingTouched;

        /// <summary>
        /// Created with user overrides off and used for both parsing and formatting, so files read
        /// back with the same decimal separator regardless of the machine's locale.
        /// </summary>
        protected System.IFormatProvider _culture;

        public FileLineRecorder()
        {
            _culture = new System.Globalization.CultureInfo("en-US", false);
        }

        /// <summary>
        /// The base does nothing; each subclass resets the shared state only when it is in that
        /// subclass's own mode.
        /// </summary>
        public virtual void Close() {}
    }

    public class FileOpenLineRecorder: FileLineRecorder
    {
        /// <summary>
        /// Bounds start inverted (min at Double.MaxValue, max at Double.MinValue) so the first
        /// parsed point replaces them; see ResetData.
        /// </summary>
        private double _minX;
        private double _maxX;
        private double _minY;
        private double _maxY;
        private PointPairList _pointsInFile;
        private string _windowTitle = "";
        private string _textX = "";
        private string _textY = "";

        public FileOpenLineRecorder()
        {
            _pointsInFile = new PointPairList();
            ResetData();
        }

        private void ResetData()
        {
            _windowTitle = "";
            _textX = "";
            _textY = "";
            _minX = Double.MaxValue;
            _maxX = Double.MinValue;
            _minY = Double.MaxValue;
            _maxY = Double.MinValue;
            _pointsInFile.Clear();
        }

        /// <summary>
        /// Rejects a load whose bounds are still at their start values, meaning no data line was
        /// read, or whose X or Y span is zero. Example: a file with the single point 1.5;3 gives
        /// minX == maxX == 1.5 and is rejected.
        /// </summary>
        private bool ValuesOutOfRange()
        {
            if (_minX >= Double.MaxValue ||
                _maxX <= Double.MinValue ||
                _minY >= Double.MaxValue ||
                _maxY <= Double.MinValue ||
                _minX == _maxX ||
                _minY == _maxY) return true;
            return false;
        }

        public bool OpenFile()
        {
            // Refuses while a recording is running or an earlier load has not been closed.
            if (_fileState != FileStateLineRecorder.NothingTouched) return false;

            string directoryString = Storage.Instance.Read("LineRecorder_DirectoryLastOpenedFile");
            if (!Directory.Exists(directoryString))
            {
                directoryString = Directory.GetCurrentDirectory();
            }

            OpenFileDialog dlg = new OpenFileDialog();
            string filter = LangMan.TranslateText("SELDAVIK Linescriber file", "Text");
            filter += "|*.txt";
            dlg.Filter = filter;
            dlg.InitialDirectory = directoryString;
	        if (DialogResult.OK != dlg.ShowDialog()) return false;
            Storage.Instance.Write("LineRecorder_DirectoryLastOpenedFile", Path.GetDirectoryName(dlg.FileName));


            // Clears any previous load before parsing, so old points never mix with new ones.
            ResetData();

            StreamReader sr = new StreamReader(dlg.FileName);
            string[] split;
			string[] splitLine;
            double valueX;
            double valueY;

			try
			{
                // An empty file is handled like a malformed one and ends in the catch block.
                if (sr.Peek() == -1) throw new ApplicationException();

                string line = sr.ReadLine();
                split = line.Split(';');
                // The header must have exactly four fields, starting with the literal Header; a
                // title containing a semicolon breaks this count.
                if (split.Length != 4) throw new ApplicationException();
                if (split[0] != "Header") throw new ApplicationException();
			    _windowTitle = split[1];
			    _textX = split[2];
			    _textY = split[3];

			    while (sr.Peek() != -1)
                {
                    line = sr.ReadLine();
                    splitLine = line.Split(';');
                    // Reading stops at the first line that does not split into exactly two fields,
                    // such as an empty line; later lines are ignored.
                    if (splitLine.Length != 2) break;

                    // A value that fails to parse throws and aborts the whole load instead of
                    // skipping the line.
                    valueX = Double.Parse(splitLine[0], _culture);
                    valueY = Double.Parse(splitLine[1], _culture);
                    _minX = Math.Min(valueX, _minX);
                    _maxX = Math.Max(valueX, _maxX);
                    _minY = Math.Min(valueY, _minY);
                    _maxY = Math.Max(valueY, _maxY);
                    _pointsInFile.Add(valueX, valueY);
                }
                if (ValuesOutOfRange())
                {
                    ResetData();
                    throw new ApplicationException();
                }

			}
			catch (Exception)
			{
                // Every failure lands here; the state stays NothingTouched, so GetDescription and
                // GetValues keep returning false.
                sr.Close();
				MsgBox.Show("Could not interprete the specified file!");
                return false;
			}

            sr.Close();
            // Only a fully validated load unlocks the getters; Close must follow to release the
            // shared state.
            _fileState = FileStateLineRecorder.OpenedToLoadData;
            return true;
        }

        public bool GetDescription(ref string p_windowTitle, ref string p_textX, ref string p_textY)
        {
            if (_fileState != FileStateLineRecorder.OpenedToLoadData) return false;

            p_windowTitle = _windowTitle;
            p_textX = _textX;
            p_textY = _textY;

            return true;
        }
        
        /// <summary>
        /// Clears the caller's list before filling it, so its earlier contents are lost; the bounds
        /// are returned through the ref parameters.
        /// </summary>
        public bool GetValues(PointPairList p_PointsInFile, ref double p_minX, ref double p_maxX, ref double p_minY, ref double p_maxY)
        {
            if (_fileState != FileStateLineRecorder.OpenedToLoadData) return false;

            p_minX = _minX;
            p_maxX = _maxX;
            p_minY = _minY;
            p_maxY = _maxY;

            p_PointsInFile.Clear();
            foreach (PointPair pp in _pointsInFile)
            {
                p_PointsInFile.Add(pp);
            }

            return true;
        }

        /// <summary>
        /// Only leaves OpenedToLoadData, so calling Close here during a recording does not end the
        /// writer's state.
        /// </summary>
        public override void Close()
        {
            if (_fileState == FileStateLineRecorder.OpenedToLoadData)
            {
                _fileState = FileStateLineRecorder.NothingTouched;
            }
        }
    }

    public class FileWriteLineRecorder : FileLineRecorder
    {
        /// <summary>
        /// Seconds between batched writes.
        /// </summary>
        private const double _flushInterval = 2;
        private StreamWriter _streamWriter;
        private List<string> _dataToSave;
        private DateTime _timeNextFlush;


        public FileWriteLineRecorder()
            : base()
        {
            _dataToSave = new List<string>();
        }

        public void StartRecording(string p_ModuleName, string p_XAxis, string p_YAxis)
        {
            // Ignored if a recording is already running or a loaded file is still open.
            if (_fileState != FileStateLineRecorder.NothingTouched) return;

            // Open the file to save
            string directoryString = Storage.Instance.Read("LineRecorder_DirectoryRecording");
            // The name joins the module name with a timestamp down to tenths of a second, inside
            // the stored recording directory; the window title uses the same clock without the
            // tenths.
            string filename = p_ModuleName + " - " + DateTime.Now.ToString("yyyyMMdd-HHmmssf") + ".txt";
            filename = Path.Combine(directoryString, filename);
            _streamWriter = new StreamWriter(filename);
            string end = DateTime.Now.ToString("yyyyMMdd-HHmmss");
            string windowTitle = p_ModuleName + " " + end;

            _dataToSave.Clear();
            // The header is only queued; it reaches the file with the first flush, in the format
            // OpenFile expects.
            _dataToSave.Add("Header;" + windowTitle + ";" + p_XAxis + ";" + p_YAxis);
            // Setting the flush time to now makes the first NewData call flush at once.
            _timeNextFlush = DateTime.Now;

            _fileState = FileStateLineRecorder.Recording;
        }


        public void NewData(PacketData p_packetData)
        {
            if (_fileState != FileStateLineRecorder.Recording) return;

            foreach (Measurement measurement in p_packetData._ListOfMeasurements)
            {
                // One line per measurement, time then charge, formatted with the fixed culture so
                // OpenFile can parse it back.
                _dataToSave.Add(measurement.TimeInSeconds.ToString(_culture) + ";" + measurement.Charge.ToString(_culture));
            }

            // Flushing is driven only by incoming packets; with no new data, buffered lines wait
            // for the next packet or for Close.
            if (_timeNextFlush < DateTime.Now)
            {
                _timeNextFlush = DateTime.Now.AddSeconds(_flushInterval);
                Flush();
            }
        }

        private void Flush()
        {
            // We buffer the data and write it every N seconds. This prevents a slow recording due to hard drive access.
            try
            {
                foreach (string dataString in _dataToSave)
                {
                    _streamWriter.WriteLine(dataString);
                }
            }
            catch (Exception)
            {
            }
            // Cleared even when writing threw, so lines that failed to write are dropped, not
            // retried.
            _dataToSave.Clear();
        }

        public override void Close()
        {
            if (_fileState == FileStateLineRecorder.Recording)
            {
                // Flushes before closing so the last partial batch is written.
                Flush();
                _streamWriter.Close();
                _fileState = FileStateLineRecorder.NothingTouched;
            }
        }
    }
}
