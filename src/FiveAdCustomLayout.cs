/*
 * Wraps a custom-layout ad slot by forwarding each call, keyed by objId, to static methods on
 * java; the constructor registers it before Add places or Remove removes it.
 */
using UnityEngine;

public class FiveAdCustomLayout : FiveAdBase
{
    public FiveAdCustomLayout(string slotId, int width) : base(slotId)
    {
        java.CallStatic("putCustomLayout", objId, slotId, width);
    }
    public void Add(int x, int y)
    {
        java.CallStatic("addCustomLayout", objId, x, y);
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
        java.CallStatic("removeCustomLayout", objId);
    }
}
