/*
 * Wraps an in-feed ad slot by forwarding each call, keyed by objId, to static methods on java; the
 * constructor registers it before Add or Remove.
 */
using UnityEngine;

public class FiveAdInFeed : FiveAdBase
{
    public FiveAdInFeed(string slotId, int width) : base(slotId)
    {
        java.CallStatic("putInFeed", objId, slotId, width);
    }
    public void Add(int x, int y)
    {
        java.CallStatic("addInFeed", objId, x, y);
    }
    public int GetWidth()
    {
        return java.CallStatic<int>("getWidth", objId);
    }
    public int GetHeight()
    {
        return java.CallStatic<int>("getHeight", objId);
    }
    public void Remove()
    {
        java.CallStatic("removeInFeed", objId);
    }
}
