/*
 * Queued work item: false from Perform stops the worker, from Performed raises
 * EventMessagePerformed.
 */
namespace MELDEVO.ThreadedQueue
{
	public abstract class ThreadObject
	{
		public virtual bool Perform(ThreadQueue threadedQueue)
		{
			return true;
		}

		public virtual bool Performed(ThreadQueue threadedQueue)
		{
			return false;
		}
	}
}
