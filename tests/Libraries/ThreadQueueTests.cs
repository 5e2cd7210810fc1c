/*
 * Checks the worker-thread queue. An enqueued item runs on the worker thread and is reported back,
 * and the idle event fires about every IdleFreq milliseconds. An item whose Perform returns false
 * ends the thread without a performed report.
 */
using System.Threading;
using MELDEVO.ThreadedQueue;
using Xunit;

namespace MELDEVO.Tests.Libraries
{
	public class ThreadQueueTests
	{
		class Queue : ThreadQueue { }

		class Item : ThreadObject
		{
			public bool Result = true;
			public int PerformedOnThread;
			public override bool Perform(ThreadQueue threadedQueue)
			{
				PerformedOnThread = Thread.CurrentThread.ManagedThreadId;
				return Result;
			}
		}

		[Fact]
		public void EnqueuedItemIsPerformedOnTheWorkerAndReported()
		{
			var queue = new Queue();
			var performed = new ManualResetEvent(false);
			ThreadObject reported = null;
			queue.EventMessagePerformed += data => { reported = data; performed.Set(); };
			queue.StartThread("test");
			var item = new Item();
			queue.EnqueueThreadObject(item);
			Assert.True(performed.WaitOne(2000));
			Assert.Same(item, reported);
			Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, item.PerformedOnThread);
			queue.EndThread();
		}

		[Fact]
		public void IdleEventFiresAtIdleFreq()
		{
			var queue = new Queue();
			int idle = 0;
			queue.EventThreadIdle += () => Interlocked.Increment(ref idle);
			queue.IdleFreq = 50;
			queue.StartThread("idle");
			Thread.Sleep(600);
			queue.EndThread();
			// 600 ms at a 50 ms interval gives about 12 idle calls; the wide range allows for
			// start-up delay and timer jitter.
			Assert.InRange(idle, 5, 13);
		}

		[Fact]
		public void FalseFromPerformEndsTheThread()
		{
			var queue = new Queue();
			var dead = new ManualResetEvent(false);
			bool reported = false;
			queue.EventThreadDead += () => dead.Set();
			queue.EventMessagePerformed += data => reported = true;
			queue.StartThread("dies");
			queue.EnqueueThreadObject(new Item { Result = false });
			Assert.True(dead.WaitOne(2000));
			// The flag is read after the dead event, so the false result ended the thread with no
			// report raised.
			Assert.False(reported);
		}
	}
}
