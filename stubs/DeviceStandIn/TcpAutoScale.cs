// Stand-in for the module's autoscale (not the real firmware), part of TcpModule: "ch_autoscale <n>" with
// n = 0 abort, 1 start, 2 small, 3 middle, 4 high range, 5 end; "ch_autoscale=?" reads the state.
// Each step is accepted only after the one before it, and the state then follows the step sent. From Start on
// the module samples the charge at the sensor; End sets the gain (full scale) to the largest charge seen plus
// the overload reserve. A charge that no range holds ends at once with the widest gain (state 5). Without a
// step for 25 s the autoscale stops by itself (state 0), before the program polls at 29 s.
using System;
using System.Globalization;
using System.Threading;

namespace DeviceStandIn
{
	static class TcpAutoScale
	{
		private const double MaxFullScalePc = 1e6;   // ch_gain 1E+7 on the wire
		private const double MinFullScalePc = 1;     // ch_gain 1E+13 on the wire

		private static int _state;
		private static double _peakPc;
		private static DateTime _lastStep;
		private static volatile Thread _sampler;
		private static readonly object _peakLock = new object();

		/// <summary>The reply to one ch_autoscale request (the caller holds the Settings lock).</summary>
		public static string Answer(string value, string ok, string notok)
		{
			if (_state > 0 && _state < 5 && (DateTime.Now - _lastStep).TotalSeconds > 25)
				Stop(0);
			if (value == null)
				return ok + _state;
			int step;
			if (!int.TryParse(value, out step) || step < 0 || step > 5)
				return notok;
			if (step == 0)
			{
				Stop(0);
				return ok + _state;
			}
			if (TcpModule.Settings["autoscale_allow"] != "1" || (step > 1 && step != _state + 1))
				return notok;
			_lastStep = DateTime.Now;
			if (step == 1)
			{
				lock (_peakLock)
					_peakPc = 0;
				_state = 1;
				_sampler = new Thread(Sample);
				_sampler.IsBackground = true;
				_sampler.Start();
				return ok + _state;
			}
			double fullScale;
			lock (_peakLock)
				fullScale = _peakPc * (1 + double.Parse(TcpModule.Settings["ch_overload_reserve"], CultureInfo.InvariantCulture) / 100);
			if (fullScale > MaxFullScalePc)
			{
				SetFullScale(MaxFullScalePc);
				Stop(5);
			}
			else if (step == 5)
			{
				SetFullScale(Math.Max(fullScale, MinFullScalePc));
				Stop(5);
			}
			else
				_state = step;
			return ok + _state;
		}

		private static void SetFullScale(double fullScalePc)
		{
			TcpModule.Settings["ch_gain"] = (10 / (fullScalePc * 1e-12)).ToString("G6", CultureInfo.InvariantCulture);
		}

		private static void Stop(int state)
		{
			_state = state;
			_sampler = null;
		}

		/// <summary>Keeps the largest charge magnitude while the autoscale that started it runs.</summary>
		private static void Sample()
		{
			Thread self = Thread.CurrentThread;
			while (_sampler == self)
			{
				double charge = Math.Abs(TcpModule.ChargeNow());
				lock (_peakLock)
					_peakPc = Math.Max(_peakPc, charge);
				Thread.Sleep(10);
			}
		}
	}
}
