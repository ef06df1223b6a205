// Stand-in for Unity's Transform and RectTransform: local position, rotation and scale under a
// parent; the world position and rotation follow the parent's (scale is kept, not applied).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        internal void SetParent(Transform value)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            gameObject.ChangeHierarchy(() => Reparent(value));
            position = p;
            rotation = r;
        }

        internal void Reparent(Transform value)
        {
            if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
            parentTransform = value;
            if (!ReferenceEquals(value, null)) value.children.Add(this);
        }

        /// <summary>Takes the place of the transform that an object had so far.</summary>
        internal void TakeOver(Transform old)
        {
            localPosition = old.localPosition;
            localRotation = old.localRotation;
            localScale = old.localScale;
            Transform p = old.parentTransform;
            old.Reparent(null);
            Reparent(p);
            foreach (Transform child in old.children.ToArray()) child.Reparent(this);
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        /// <summary>Degrees, read back from the rotation in 0..360.</summary>
        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 right { get { return rotation * new Vector3(1f, 0f, 0f); } }
        public Vector3 forward { get { return rotation * new Vector3(0f, 0f, 1f); } }

        public void LookAt(Transform target)
        {
            Vector3 direction = target.position - position;
            if (direction != Vector3.zero) rotation = Quaternion.LookRotation(direction);
        }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        public void DetachChildren()
        {
            foreach (Transform child in children.ToArray()) child.parent = null;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// A plain field not tied to localPosition: setting anchoredPosition here leaves the
        /// transform where it is, while in Unity it moves the rect relative to its anchors.
        /// </summary>
        public Vector3 anchoredPosition3D;

        public Vector2 anchoredPosition
        {
            get { return new Vector2(anchoredPosition3D.x, anchoredPosition3D.y); }
            set { anchoredPosition3D = new Vector3(value.x, value.y, anchoredPosition3D.z); }
        }
    }
}
