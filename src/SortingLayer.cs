/*
 * Applies a serialized sorting layer name and order to every Renderer on the same GameObject. This
 * happens at Awake and whenever the values are edited in the Inspector, and ExecuteInEditMode
 * makes it work in the editor as well. Code can also set either property, which stores the value
 * and then applies it.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Renderer))]
public class SortingLayer : MonoBehaviour
{
    [SerializeField]
    private int orderInLayer;
    [SerializeField]
    [SortingLayer]
    private string layerName = "Default";

    private Renderer _renderer;

    void Awake()
    {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

    void OnValidate()
    {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

    public string LayerName
    {
        get { return layerName; }
        set
        {
            layerName = value;
            foreach (var rend in GetComponents<Renderer>())
            {
                rend.sortingLayerName = layerName;
            }
        }
    }

    public int OrderInLayer
    {
        get { return orderInLayer; }
        set
        {
            orderInLayer = value;
            foreach (var rend in GetComponents<Renderer>())
            {
                rend.sortingOrder = orderInLayer;
            }
        }
    }
}

class SortingLayerAttribute : PropertyAttribute
{
}
