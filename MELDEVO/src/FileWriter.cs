using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using MELDEVO.Persistence;

namespace MELDEVO
{
	/// <summary>
	/// StartRecord must succeed before Log or StopRecord is called, because both use the stream
	/// without checking it.
	/// </summary>
	public class FileWriter
	{
		private DateTime _startTime;
		private DateTime _recordDataLastLog = DateTime.Now;  // last time data are writeen to file
		private long _samplePos;
		private int _sampleCount;
		private double _recordDataInterval;	// time in seconds till two datasets are written to file
		
		private FileStream _fStream;
		
		public FileWriter()
		{
		}
		
		// Start recoding operation
		public bool StartRecord(string deviceName, string deviceUnit, string serialNo, string comment, double recordDataInterval)
		{
			// success indicator; on error set to false
			bool result = true;

			_fStream = null;
			try
			{
				_recordDataInterval = recordDataInterval;

				deviceName = deviceName.Replace(" ", "_");
                // Assuming that filenames also could be french, it's better to specify format to prevent user setting change.
                CultureInfo culture = new CultureInfo("en-US", true);
				// Names are only unique to the second; a second recording started in the same
				// second is refused by the Exists check.
				string filename = Storage.Instance.Read("MeasurementPath") + "\\SELDAVIK_MELDEVO_" + deviceName + DateTime.Now.ToString("_yyyyMMdd_HHmmss", culture) + ".rec";
				if (File.Exists(filename))
					return false;

				_sampleCount = 0;
				_fStream = File.OpenWrite(filename);
				_recordDataLastLog = DateTime.Now; // first data collection is directly after device start

				// write header
				WriteHeader(deviceName, deviceUnit, serialNo, comment);
			}
			catch(Exception)
			{ 
				_fStream = null;
				result = false;
			}
			
			return result;
		}
		
		public void StopRecord()
		{
			_fStream.Close();
			_fStream = null;
		}
		
		public bool IsOpen()
		{
			return (_fStream != null);
		}
		
		private Byte[] StrToByteArray(string str)
		{
		   // Characters outside ASCII are written as '?'.
		   ASCIIEncoding encoding = new ASCIIEncoding();
		   return encoding.GetBytes(str);
		}

		public void Log(string message)
		{
			// has the recording interval been passed?
			if (DateTime.Now > _recordDataLastLog.AddSeconds(_recordDataInterval))
			{
				// write line at defined position...
				_sampleCount++;
				// The count is written over the reserved field at its recorded offset. Since
				// digits only grow, a shorter earlier value never leaves stale digits behind.
				_fStream.Seek(_samplePos, SeekOrigin.Begin);
				Write(_sampleCount.ToString());
				
				// ...and go back to end
				_fStream.Seek(0, SeekOrigin.End);

                // Elapsed time is counted from the header's start time, not from the first sample.
                // For example, 1234 ms gives "1.234".
                TimeSpan elapsedTime = new TimeSpan(DateTime.Now.Ticks - _startTime.Ticks);
                double timeDifference = elapsedTime.TotalMilliseconds;
                timeDifference /= 1000;

                // Write timestamp with . and not the current decimal separator to prevent reading error dur to comma default (/dot in french/...)
                CultureInfo culture = new CultureInfo("en-US", true);
                // F3 writes no group separator, for example "1234.500".
                string line = timeDifference.ToString("F3", culture) + " " + message;

                WriteLine(line);

				// increase _recordDataLastLog by defined recording time in seconds
				_recordDataLastLog = _recordDataLastLog.AddSeconds(_recordDataInterval);
			}
		}
		// write string to file
		private void Write(string line)
		{
			if (line.Length > 0)
			{
				Byte[] bytes = StrToByteArray(line);
				_fStream.Write(bytes, 0, bytes.Length);
			}
		}
		// same as Write but adds LF
		private void WriteLine(string line)
		{
			Write(line);				// write data to file
			Byte[] bytes = StrToByteArray("\n");
			_fStream.Write(bytes, 0, bytes.Length);
		}
		// same as WriteLine, but names and values
		private void WriteEntrance(string name, string value)
		{
			Write(name);
			Write(" = ");
			WriteLine(value);
		}
		/// <summary>
		/// Write header inside the record.
		/// </summary>
		/// <param name="deviceName">The name of the device</param>
		/// <param name="comment">The comment written to the header</param>
		private void WriteHeader(string deviceName, string deviceUnit, string serialNo, string comment)
		{
			_startTime = DateTime.Now;

			WriteLine("SELDAVIK_DATAFILE");
			WriteLine("");
			
			WriteLine("[FILEDESCRIPTION]");
			WriteEntrance("FILEVERSION", "100");	// file format version
			WriteEntrance("DEVICETYPE", "SELDAVIK MELDEVO");
			WriteLine("");
			
			WriteLine("[HEADER]");
			WriteEntrance("StartingTime", _startTime.ToString("yyyy.MM.dd_HH:mm:ss"));
            WriteEntrance("Comment", comment);
            // Reserve space for the sample count, which is updated while logging
			Write("Samples = ");
			// This is the byte offset of the reserved count field. It is valid because every
			// character written so far is single-byte ASCII.
			_samplePos = _fStream.Position;
			// Ten spaces are reserved so the rewritten sample count can grow to ten digits without
			// overwriting the next header line. A longer count would overwrite the line break and
			// the start of the next line.
			WriteLine("          ");
			
			WriteEntrance("DeviceName", deviceName);
            WriteEntrance("SerialNumber", serialNo);
            WriteEntrance("MeasRate", _recordDataInterval.ToString(CultureInfo.InvariantCulture) + " sec");
			WriteEntrance("Channels", "2");				// 2 channel file
			WriteLine("");
			
			WriteLine("[Channel0]");
			WriteEntrance("Digits", "3");				// number of digits
			WriteEntrance("Unit", "s");
			WriteEntrance("Name", "Time");
			WriteLine("");
			
			WriteLine("[Channel1]");
			WriteEntrance("Digits", "4");				// number of digits
			WriteEntrance("Unit", deviceUnit);
			WriteEntrance("Name", deviceName);
			WriteLine("");
			
			WriteLine("[DATA]");
		}
	}
}
