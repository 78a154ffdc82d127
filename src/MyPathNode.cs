using System;
using SettlersEngine;

public class MyPathNode : IPathNode<System.Object>
{
    public int X
    {
        get;
        set;
    }
    public int Y
    {
        get;
        set;
    }

    public bool IsWall { get; set; } //The idea is that this value will be set to true for unwalkable nodes before passing this graph to the PathFinder

    public bool IsCheckWall { get; set; }

    public bool IsSpringUp { get; set; }

    public bool IsSpikeUp { get; set; }

    public bool IsSpikeDown { get; set; }

    public bool IsTrain { get; set; }

    public bool IsElevator { get; set; }

    public bool IsElevatorEnd { get; set; }

    public bool IsTrap { get; set; }

    public bool IsBomb { get; set; }

    public bool IsTnt{ get; set; }

    public bool IsStone { get; set; }

    public bool IsPortal1 { get; set; }

    public bool IsPortal2 { get; set; }

    public bool IsPortal3 { get; set; }

    public bool IsPortal4 { get; set; }

    public bool IsPortal5 { get; set; }

    public bool IsPortal6 { get; set; }

    public bool IsPortal7 { get; set; }

    public bool IsPortal8 { get; set; }

    public bool IsPortal9 { get; set; }

    public bool IsPortal10 { get; set; }

    /// <summary>
    /// Should return true if the node is walkable. The context parameter can be null,
    /// it's just an optional variable you can pass to the IsWalkable function of every node
    /// in the path finding process. You can use it to pass context infomation about the pathfinder
    /// request, but it is entirely optionial.
    /// </summary>
    /// <param name="unused"></param>
    /// <returns></returns>
    public bool IsWalkable(System.Object unused)
    {
        // Only IsWall decides walkability; the spring, spike, portal and other flags never block a
        // path through this node by themselves.
        return !IsWall;
    }
}
