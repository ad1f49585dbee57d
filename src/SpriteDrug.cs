/*
 * Scrolls the shared material's main texture vertically while dragging, starting from the offset
 * read at press time; dragging down raises the offset, which Mathf.Repeat wraps into [0, 1).
 */
using UnityEngine;

public class SpriteDrug : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;

    Vector3 test;
    Vector2 test2;

    private void OnMouseDown()
    {
        test = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        test2 = GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");

        Debug.Log(test2);
    }

    private void OnMouseDrag()
    {
        var mp = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

        // Example: start offset 0.9 and a 200 px downward drag give 0.9 + 0.14 = 1.04, which wraps
        // to 0.04.
        float a = Mathf.Repeat(test2.y + (test.y - mp.y) * 0.0007f, 1);
        Vector2 offset = new Vector2(0, a);
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);
    }
}
