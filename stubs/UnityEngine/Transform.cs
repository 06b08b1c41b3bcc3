// Stand-in for the Unity engine, only what the game's scripts use: position, rotation and scale
// in a parent chain, local moves and turns.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>
        /// Setting it keeps the world position and rotation.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            // World position and rotation are restored, but localScale is left as it was, so the
            // world scale changes with the new parent's scale, unlike Unity's parent setter, which
            // keeps the world scale too.
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                Engine.ChangeActivity(gameObject, () => Attach(value));
                position = p;
                rotation = r;
            }
        }

        internal void Attach(Transform value)
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null)
                value.children.Add(this);
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        /// <summary>
        /// The scale of the whole parent chain, axis by axis.
        /// </summary>
        internal Vector3 lossyScale
        {
            get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void Translate(float x, float y, float z)
        {
            position = position + TransformDirection(x, y, z);
        }

        public Vector3 TransformDirection(float x, float y, float z)
        {
            return rotation * new Vector3(x, y, z);
        }

        internal Vector3 TransformPoint(Vector3 v)
        {
            return position + rotation * Vector3.Scale(lossyScale, v);
        }

        internal Vector3 InverseTransformPoint(Vector3 v)
        {
            Vector3 s = lossyScale;
            Vector3 local = Quaternion.Inverse(rotation) * (v - position);
            return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
        }
    }
}
