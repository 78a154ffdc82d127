using System;

namespace SettlersEngine
{
    /// <summary>
    /// A cell of the grid given to SpatialAStar. The search never enters a cell that is not
    /// walkable; the context is whatever the caller passed to Search.
    /// </summary>
    public interface IPathNode<TUserContext>
    {
        bool IsWalkable(TUserContext inContext);
    }
}
