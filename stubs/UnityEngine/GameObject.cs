// Stand-in for the Unity engine, only what the game's scripts use: the scene object that holds
// components, its activity, component lookups, SendMessage and the scene-wide finds.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.scene.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            Engine.ChangeActivity(this, () => active = value);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T t)
                    return t;
            }
            return null;
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// This object's components first, then its children's, depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Subtree())
            {
                foreach (Component c in go.components)
                {
                    if (c is T t)
                        found.Add(t);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInParent<T>() where T : Component
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c)
                    return c;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && c is MonoBehaviour b)
                Engine.Wake(b);
            return c;
        }

        /// <summary>
        /// Calls methodName on every script of an active object, as the physics engine and
        /// SendMessage do.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy)
                return;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour b && !b.destroyed)
                    Engine.Send(b, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.scene.Find(go => go.activeInHierarchy && go.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.scene.Find(go => go.activeInHierarchy && go.tag == tag);
        }

        internal List<GameObject> Subtree()
        {
            List<GameObject> all = new List<GameObject> { this };
            foreach (Transform child in transform.children)
                all.AddRange(child.gameObject.Subtree());
            return all;
        }

        /// <summary>
        /// A copy of this object and its children under parent, its components' fields copied.
        /// </summary>
        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            // The copy comes alive once whole, when Instantiate turns it on.
            copy.active = parent != null && active;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            copy.transform.Attach(parent);
            foreach (Component c in components)
            {
                if (c != transform)
                {
                    Component cc = c.Copy();
                    cc.gameObject = copy;
                    copy.components.Add(cc);
                }
            }
            foreach (Transform child in transform.children)
                child.gameObject.Clone(copy.transform);
            return copy;
        }
    }
}
