using System;

namespace SettlersEngine
{
    /// <summary>
    /// An item that knows its slot in a PriorityQueue. The queue keeps Index equal to the item's
    /// list position and sets it to -1 once the item is popped.
    /// </summary>
    public interface IIndexedObject
    {
        int Index { get; set; }
    }
}
