// Stand-in for the Unity engine (UnityEngine.Component, UnityEngine.Behaviour): plain, draws nothing.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;

        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (go == null || destroyed || !go.activeInHierarchy) return;
                if (value) EngineHost.Enable(this); else EngineHost.Disable(this, false);
            }
        }
        public bool isActiveAndEnabled { get { return enabledField && go.activeInHierarchy; } }
    }
}
