/*
 * Wraps a W320H180 ad slot by forwarding each call, keyed by objId, to static methods on java; the
 * constructor registers it with a width before Add or Remove.
 */
using UnityEngine;

public class FiveAdW320H180 : FiveAdBase
{
    public FiveAdW320H180(string slotId, int width) : base(slotId)
    {
        java.CallStatic("putW320H180", objId, slotId, width);
    }
    public void Add(int x, int y)
    {
        java.CallStatic("addW320H180", objId, x, y);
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
        java.CallStatic("removeW320H180", objId);
    }
}
