/*
 * Implements IGimmicObj with a TapEvent that only writes a fixed message to the Unity console.
 */
using UnityEngine;

public class TestGimmic : MonoBehaviour,IGimmicObj
{
    public void TapEvent()
    {
        Debug.Log("Chhhhhhhhhhhhhhhhhhhhhhhhhhhh");
    }
}
