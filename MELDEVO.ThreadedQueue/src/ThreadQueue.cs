/*
 * Runs ThreadObject items one at a time on a single background thread, in the order they were
 * enqueued. Enqueuing adds an item under the queue's SyncRoot lock and signals an AutoResetEvent.
 * The worker then wakes, drains the queue and waits again, raising EventThreadIdle each time a
 * wait of IdleFreq milliseconds times out. EndThread only acts after StartThread: it sets the stop
 * flag, wakes the worker, waits up to one second for its exit signal and clears any remaining
 * items. All three events are raised on the worker thread, and EventThreadDead fires as it exits.
 */
using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;

namespace MELDEVO.ThreadedQueue {
	public abstract class ThreadQueue {
		private Queue<ThreadObject> _queueEvents;
		private Thread _workerThread;
		private AutoResetEvent _autoEvent;
		private AutoResetEvent _autoEventExit;

		private bool _shouldStop;
		private bool _threadRunning;
		private int _threadId;
		private string _threadName;
		private int _idleFreq;
		private bool _performing;

		#region Events

		public delegate void MessagePerformedEventHandler( ThreadObject data );
		public event MessagePerformedEventHandler EventMessagePerformed;

		public delegate void ThreadIdleEventHandler();
		public event ThreadIdleEventHandler EventThreadIdle;

		public delegate void ThreadDeadEventHandler();
		public event ThreadDeadEventHandler EventThreadDead;
		#endregion

		public ThreadQueue() {
			_queueEvents = new Queue<ThreadObject>();
			_shouldStop = false;
			_threadRunning = false;
			_autoEvent = new AutoResetEvent( false );
			_autoEventExit = new AutoResetEvent(false);
			_threadId = 0;
			// -1 makes WaitOne wait forever, so EventThreadIdle never fires until IdleFreq is set.
			_idleFreq = -1;
			_threadName = "";
		}

		public int IdleFreq { set { _idleFreq = value; } }

		public bool StartThread(string threadName) {
			if (_threadRunning) return false;

			_threadName = threadName;
			_queueEvents.Clear();
			_shouldStop = false;
			_workerThread = new Thread(DoWork);
			_workerThread.Name = threadName;
			_workerThread.IsBackground = true;
			_threadRunning = true;
			_workerThread.Start();

			return true;
		}

		public bool EndThread() {
			if (!_threadRunning) return false;

			_shouldStop = true;
			_autoEvent.Set();
			// Waits at most one second for DoWork to signal its exit, and returns true even if
			// that wait times out.
			_autoEventExit.WaitOne(1000, true);

			lock( ((ICollection)_queueEvents).SyncRoot ) {
				_queueEvents.Clear();
			}

			return true;
		}

		public bool QueueIsEmpty() { return (_queueEvents.Count == 0 && _performing == false); }

		public bool EnqueueThreadObject( ThreadObject data ) {
			// Without a running worker, waits a moment; the item is queued either way.
			if (!_threadRunning) {
				Thread.Sleep(50);
			}

			lock( ((ICollection)_queueEvents).SyncRoot ) {
				_queueEvents.Enqueue(data);
			}
			_autoEvent.Set();
			return true;
		}

		private void DoWork() {
			_performing = false;
			_threadRunning = true;
			_threadId = Thread.CurrentThread.ManagedThreadId;		// find out Thread ID

			while (true) {
				_threadRunning = true;
				if (_shouldStop) break;

				if (_autoEvent.WaitOne(_idleFreq)) {

					while( true ) {
						try {
							ThreadObject data = null;

							lock (((ICollection)_queueEvents).SyncRoot) {
								if (_queueEvents.Count > 0) {
									data = _queueEvents.Dequeue();
									_performing = true;
								}
							}

							// A stop request abandons any item just dequeued, and a null item
							// means the queue is drained, so the worker goes back to waiting.
							if (_shouldStop || data == null) {
								_performing = false;
								break;
							}

							bool bOk = data.Perform(this);

							// A false result from Perform stops the worker after this item.
							if (!bOk) {
								_performing = false;
								_shouldStop = true;
								break;
							}

							_performing = false;

							// Two ways for notification
							// If data.Performed return false, then call event handler.
							if (!data.Performed(this) && EventMessagePerformed != null) {
								EventMessagePerformed(data);
							}
						}
						catch(Exception) {
						}
					}
				}
				else if (EventThreadIdle != null) {
					EventThreadIdle();	// raise event	
				}
			} // end while

			// Cleared before the exit signal is set, so StartThread can run again once that signal
			// arrives.
			_threadRunning = false;

			_autoEventExit.Set();

			if (EventThreadDead != null) {
				EventThreadDead();	// raise dead event
			}

			_threadId = 0;
		}	// end DoWork

		void AssertRunsInThread() {
		}

	} // end class


} // end namespace
