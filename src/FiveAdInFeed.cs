using UnityEngine;

public class FiveAdInFeed : FiveAdBase
{
    public FiveAdInFeed(string slotId, int width) : base(slotId)
    {
        // The Java side keys this ad by objId; every later call passes only objId.
        java.CallStatic("putInFeed", objId, slotId, width);
    }
    public void Add(int x, int y)
    {
        java.CallStatic("addInFeed", objId, x, y);
    }
    public int GetWidth()
    {
        // Size is read back from the Java side.
        var width = java.CallStatic<int>("getWidth", objId);
        return width;
    }
    public int GetHeight()
    {
        var height = java.CallStatic<int>("getHeight", objId);
        return height;
    }
    public void Remove()
    {
        java.CallStatic("removeInFeed", objId);
    }
}
