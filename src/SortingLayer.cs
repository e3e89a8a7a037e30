/*
 * Keeps the sorting layer and order of every Renderer on the object matched to two serialized
 * fields, applying them on load and on each inspector edit, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Renderer))]

public class SortingLayer : MonoBehaviour
{
    [SerializeField]
    [SortingLayerAttribute]
    private string layerName = "Default";

    [SerializeField]
    private int orderInLayer;

    private Renderer _renderer;

    private void Awake()
    {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

    private void OnValidate()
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
            // The setter stores the value first and then pushes it to every Renderer, so the field
            // and the renderers stay matched.
            foreach (var renderer in GetComponents<Renderer>())
            {
                renderer.sortingLayerName = layerName;
            }
        }
    }

    public int OrderInLayer
    {
        get { return orderInLayer; }
        set
        {
            orderInLayer = value;
            foreach (var renderer in GetComponents<Renderer>())
            {
                renderer.sortingOrder = orderInLayer;
            }
        }
    }
}

/// <summary>
/// Marker attribute only; it carries no members.
/// </summary>
class SortingLayerAttribute : PropertyAttribute
{
}
