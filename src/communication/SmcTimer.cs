using System;
using System.Collections.Generic;
using System.Diagnostics;
using statemap;

namespace dalbelix.communication {
	/// <summary>
	/// Named timers for a state machine, run from the main thread's frame loop. A timeout without its
	/// own callback calls the timer's default, which turns it into the machine's timeout event.
	/// Setting a name again replaces its timer. notify runs a callback in the next tick rather than
	/// inside the current call. Nothing fires while the machine is between two states.
	/// </summary>
	public class SmcTimer {
		private class Timer {
			public long due;
			public int interval;
			public Action<string> once;
			public Action repeat;
		}

		private readonly FSMContext _context;
		private readonly Action<string> _onTimeout;
		private readonly Stopwatch _sw = Stopwatch.StartNew();
		private readonly Dictionary<string, Timer> _timers = new Dictionary<string, Timer>();
		private List<KeyValuePair<Action<string>, string>> _notices = new List<KeyValuePair<Action<string>, string>>();

		public SmcTimer(FSMContext context, Action<string> onTimeout) {
			_context = context;
			_onTimeout = onTimeout;
		}

		public void setTimeout(int timeout, string name, Action<string> callback) {
			_timers[name] = new Timer { due = _sw.ElapsedMilliseconds + timeout, interval = -1, once = callback ?? _onTimeout };
		}

		public void setInterval(Action callback, int interval, string name) {
			_timers[name] = new Timer { due = _sw.ElapsedMilliseconds + interval, interval = interval, repeat = callback };
		}

		public void stopTimer(string name) {
			_timers.Remove(name);
		}

		public void notify(Action<string> callback, string name) {
			_notices.Add(new KeyValuePair<Action<string>, string>(callback, name));
		}

		/// <summary>
		/// Runs the pending notices, then every timer that is due.
		/// </summary>
		public void Tick() {
			if (_context != null && _context.InTransition)
				return;
			List<KeyValuePair<Action<string>, string>> notices = _notices;
			_notices = new List<KeyValuePair<Action<string>, string>>();
			foreach (KeyValuePair<Action<string>, string> notice in notices)
				run(delegate { notice.Key(notice.Value); });

			long now = _sw.ElapsedMilliseconds;
			foreach (KeyValuePair<string, Timer> entry in new List<KeyValuePair<string, Timer>>(_timers)) {
				Timer timer;
				// A callback that ran before may have stopped or replaced this one.
				if (!_timers.TryGetValue(entry.Key, out timer) || timer != entry.Value || timer.due > now)
					continue;
				if (timer.interval < 0) {
					_timers.Remove(entry.Key);
					run(delegate { timer.once(entry.Key); });
				}
				else {
					timer.due = now + timer.interval;
					run(timer.repeat);
				}
			}
		}

		private static void run(Action action) {
			try {
				action();
			}
			catch (Exception e) {
				UnityEngine.Debug.LogError(string.Format("SmcTimer: {0}", e));
			}
		}
	}

	public static class TimerHelper {
		/// <summary>
		/// A timer set ticking by the frame loop.
		/// </summary>
		public static SmcTimer GetTimer(FSMContext context, Action<string> onTimeout) {
			SmcTimer timer = new SmcTimer(context, onTimeout);
			NetLoop.AddTicker(timer.Tick);
			return timer;
		}
	}
}
