using System;
using System.Diagnostics;
using System.IO;

namespace MELDEVO.Tests
{
	/// <summary>
	/// Starts the device stand-in (stubs/DeviceStandIn) for one test and ends it on Dispose.
	/// inDevice: inside the "device" namespace of stubs/netns.sh (the tests then run in "pc");
	/// otherwise in the test's own namespace (loopback addresses such as 127.0.0.2).
	/// </summary>
	sealed class StandIn : IDisposable
	{
		private readonly Process _process;

		// The one running now: a test whose constructor failed after starting it never disposes it.
		private static StandIn _running;
		private bool _disposed;

		public StandIn(bool inDevice, params string[] args)
		{
			if (_running != null)
				_running.Dispose();
			_running = this;
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceStandIn.exe");
			string arguments = string.Join(" ", args);
			var info = inDevice
				? new ProcessStartInfo("ip", "netns exec device mono \"" + exe + "\" " + arguments)
				: new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments);
			info.UseShellExecute = false;
			info.RedirectStandardInput = true;
			info.RedirectStandardOutput = true;
			_process = Process.Start(info);
			string line;
			while ((line = _process.StandardOutput.ReadLine()) != "ready")
			{
				if (line == null)
					throw new InvalidOperationException("device stand-in did not start: " + arguments);
			}
			// Anything the stand-in prints later is kept for Output.
			var reader = new System.Threading.Thread(() =>
			{
				string more;
				while ((more = _process.StandardOutput.ReadLine()) != null)
					lock (_output) _output.WriteLine(more);
			});
			reader.IsBackground = true;
			reader.Start();
		}

		private readonly StringWriter _output = new StringWriter();

		/// <summary>What the stand-in printed after "ready" (its log of what it received).</summary>
		public string Output { get { lock (_output) return _output.ToString(); } }

		public void Dispose()
		{
			if (_disposed)
				return;
			_disposed = true;
			if (_running == this)
				_running = null;
			try { _process.StandardInput.Close(); } catch (IOException) { }
			if (!_process.WaitForExit(3000))
				_process.Kill();
			_process.Dispose();
		}
	}
}
