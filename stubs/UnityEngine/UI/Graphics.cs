// Stand-in for the Unity engine (UnityEngine.UI: Graphic, Image, Text, BaseVertexEffect, UIVertex): state only, draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        public void SetNativeSize()
        {
            if (sprite != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public abstract class BaseVertexEffect : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
        public abstract void ModifyVertices(List<UIVertex> verts);
    }
}
