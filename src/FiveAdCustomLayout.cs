using UnityEngine;

public class FiveAdCustomLayout : FiveAdBase
{
    public FiveAdCustomLayout(string slotId, int width) : base(slotId)
    {
        // The Java side keys this ad by objId; every later call passes only objId.
        java.CallStatic("putCustomLayout", objId, slotId, width);
    }
    public void Add(int x, int y)
    {
        java.CallStatic("addCustomLayout", objId, x, y);
    }
    public int GetWidth()
    {
        // getWidth and getHeight are shared with other layouts; objId picks this ad.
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
        java.CallStatic("removeCustomLayout", objId);
    }
}
