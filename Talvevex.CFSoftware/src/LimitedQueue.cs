using System.Collections.Generic;

namespace Talvevex.CFSoftware
{
	/// <summary>
	/// A queue that keeps only the newest items, up to its capacity.
	/// </summary>
	public class LimitedQueue<T> : Queue<T>
	{
		private readonly int m_Capacity;

		public LimitedQueue(int capacity) : base(capacity)
		{
			m_Capacity = capacity;
		}

		public new void Enqueue(T item)
		{
			base.Enqueue(item);
			while (Count > m_Capacity) Dequeue();
		}
	}
}
