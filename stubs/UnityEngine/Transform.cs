// Stand-in for the Unity engine: Transform and RectTransform. Plain: a position is the parent's
// position plus the local one.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component
    {
        Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value); }
        }

        public Transform root { get { return parentValue == null ? this : parentValue.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            // World position ignores the parent's rotation and scale here, unlike Unity, which
            // applies both when turning localPosition into position.
            get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
            set { localPosition = parentValue == null ? value : value - parentValue.position; }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Conjugate(parentValue.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        static Quaternion Conjugate(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
            if (relativeTo == Space.Self)
                localRotation = localRotation * turn;
            else
                rotation = turn * rotation;
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            bool was = go.activeInHierarchy;
            Vector3 p = position;
            Quaternion r = rotation;
            if (newParent == null && parentValue != null)
                go.sceneValue = root.go.sceneValue;
            if (parentValue != null)
                parentValue.children.Remove(this);
            parentValue = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
            }
            Engine.ActivationChanged(go, was);
        }

        /// <summary>Puts a Transform of another kind (a RectTransform) in the place of the object's own.</summary>
        internal static Transform Replace(GameObject owner, Transform next)
        {
            Transform old = owner.transform;
            next.go = owner;
            next.parentValue = old.parentValue;
            next.localPosition = old.localPosition;
            next.localRotation = old.localRotation;
            next.localScale = old.localScale;
            foreach (Transform child in old.children)
            {
                child.parentValue = next;
                next.children.Add(child);
            }
            if (old.parentValue != null)
                old.parentValue.children[old.parentValue.children.IndexOf(old)] = next;
            owner.components[owner.components.IndexOf(old)] = next;
            owner.transform = next;
            old.destroyed = true;
            return next;
        }
    }

    public class RectTransform : Transform { }
}
