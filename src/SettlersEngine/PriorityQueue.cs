using System;
using System.Collections.Generic;

namespace SettlersEngine
{
    /// <summary>
    /// A queue structure in heap (binary tree) form where the next object to 
    /// dequeue is always the smallest item based on the comparator provided.
    /// </summary>
    /// <typeparam name="T">Type of item to hold. Type must implement IIndexedObject</typeparam>
    class PriorityQueue<T> where T : IIndexedObject
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PriorityQueue()
        {
            // Replaces the list the field initializer already created.
            InnerList = new List<T>();
            mComparer = Comparer<T>.Default;
        }
        
        /// <summary>
        /// Secondary constructor to specify a custom comparator.
        /// </summary>
        public PriorityQueue(IComparer<T> comparer)
        {
            // Only the comparer is set; InnerList comes from the field initializer.
            mComparer = comparer;
        }

		public PriorityQueue(IComparer<T> comparer, int capacity)
		{
			mComparer = comparer;
			// Works because the field initializer runs before this body.
			InnerList.Capacity = capacity;
		}


        public int Count
        {
            get { return InnerList.Count; }
        }

        protected IComparer<T> mComparer;
        protected List<T> InnerList = new List<T>();

        protected void SwitchElements(int i, int j)
        {
            T tmp = InnerList[i];
            InnerList[i] = InnerList[j];
            InnerList[j] = tmp;

            // Each item's Index must equal its list position, because Update and the sift loops
            // read it.
            InnerList[i].Index = i;
            InnerList[j].Index = j;
        }

        /// <summary>
        /// Protected method to handle comparing two items in the queue using 
        /// the comparer provided.
        /// </summary>
        protected virtual int OnCompare(int i, int j)
        {
            return mComparer.Compare(InnerList[i], InnerList[j]);
        }

        /// <summary>
        /// Pushes an item onto the end of the queue.
        /// </summary>
        /// <returns>An integer. The index in the queue the item was inserted.</returns>
        public int Push(T item)
        {
            int p = InnerList.Count, p2;
            item.Index = InnerList.Count;
            InnerList.Add(item);

            do
            {
                if (p == 0) break;
                // Parent of slot p: slots 5 and 6 both have parent 2.
                p2 = (p - 1) / 2;
                if (OnCompare(p, p2) < 0)
                {
                    SwitchElements(p, p2);
                    p = p2;
                }
                else
                    break;
            } while (true);

            // Returns the final slot after sifting up, not the slot the item was appended at.
            return p;
        }

        /// <summary>
        /// Pop the next item out of the queue.
        /// </summary>
        public T Pop()
        {
            // Throws on an empty queue, so check Count first.
            T result = InnerList[0];
            int p = 0, p1, p2, pn;
            // The last item moves to the root and sifts down. With one item it replaces itself and
            // is then removed.
            InnerList[0] = InnerList[InnerList.Count - 1];
            InnerList[0].Index = 0;
            InnerList.RemoveAt(InnerList.Count - 1);
            // -1 marks an item no longer in the queue.
            result.Index = -1;

            do
            {
                pn = p;
                p1 = 2 * p + 1;
                p2 = 2 * p + 2;
                // The second test compares against the possibly updated p, so p ends at the
                // smallest of the parent and both children.
                if (InnerList.Count > p1 && OnCompare(p, p1) > 0) p = p1;
                if (InnerList.Count > p2 && OnCompare(p, p2) > 0) p = p2;

                if (p == pn) break;
                SwitchElements(p, pn);
            } while (true);

            return result;
        }

        /// <summary>
        /// Notify the queue that the object at the given index in the heap has been updated. 
        /// The queue will resort the object in the heap.
        /// </summary>
        public void Update(T item)
        {
            // The item must be in this queue, since its Index is used as a list position.
            int max = InnerList.Count, p, pn;

            // Up past a larger parent, then down past the smaller of its children, as Push and Pop do.
            while (item.Index > 0 && OnCompare((item.Index - 1) / 2, item.Index) > 0)
            {
                SwitchElements((item.Index - 1) / 2, item.Index);
            }

            do
            {
                pn = p = item.Index;
                if (max > 2 * pn + 1 && OnCompare(p, 2 * pn + 1) > 0) p = 2 * pn + 1;
                if (max > 2 * pn + 2 && OnCompare(p, 2 * pn + 2) > 0) p = 2 * pn + 2;

                if (p == pn) break;
                SwitchElements(p, pn);
            } while (true);
        }

        /// <summary>
        /// Get the next object in the queue without removing it.
        /// </summary>
        /// <returns>The object at the head of the queue.</returns>
        public T Peek()
        {
            // An empty queue returns default(T), which is null for reference types.
            if (InnerList.Count > 0)
                return InnerList[0];

            return default(T);
        }

        /// <summary>
        /// Removes all objects from the queue.
        /// </summary>
        public void Clear()
        {
            InnerList.Clear();
        }
    }
}
