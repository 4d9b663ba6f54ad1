// A plain stand-in for Unity's engine (UnityEngine), not the engine: Transform and RectTransform (local TRS, world values through the parents).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Vector3 lp, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;
        Transform p;
        internal readonly List<Transform> children = new List<Transform>();

        protected Transform() { }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Matrix4x4 localToWorldMatrix => p is null ? Matrix4x4.TRS(lp, lr, ls) : p.localToWorldMatrix * Matrix4x4.TRS(lp, lr, ls);
        public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;
        public Vector3 position
        {
            get => p is null ? lp : p.localToWorldMatrix.MultiplyPoint3x4(lp);
            set => lp = p is null ? value : p.worldToLocalMatrix.MultiplyPoint3x4(value);
        }
        public Quaternion rotation
        {
            get => p is null ? lr : p.rotation * lr;
            set => lr = p is null ? value : Quaternion.Inverse(p.rotation) * value;
        }
        public Vector3 lossyScale => p is null ? ls : Vector3.Scale(p.lossyScale, ls);
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

        public Transform parent { get => p; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Enumerates a copy of the child list, so the loop does not follow changes made during it;
        /// Unity's Transform enumerator reads the children by index as it goes.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform parent) => SetParent(parent, true);
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            p?.children.Remove(this);
            p = parent;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                localScale = p is null ? ws : new Vector3(ws.x / p.lossyScale.x, ws.y / p.lossyScale.y, ws.z / p.lossyScale.z);
            }
            go.Refresh();
        }

        public void SetSiblingIndex(int index)
        {
            // A transform with no parent is left where it is in this stub; Unity reorders root
            // objects in the scene instead.
            if (p is null) return;
            p.children.Remove(this);
            p.children.Insert(Math.Clamp(index, 0, p.children.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) =>
            position += relativeTo == Space.World ? translation : TransformDirection(translation);
        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            if (relativeTo == Space.Self) lr = lr * Quaternion.Euler(eulers);
            else rotation = Quaternion.Euler(eulers) * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        internal void CopyLocal(Transform s) { lp = s.lp; lr = s.lr; ls = s.ls; }

        // A required RectTransform takes the Transform's place, state and children.
        internal void Replace(Transform n)
        {
            n.go = go;
            n.CopyLocal(this);
            n.p = p;
            if (!(p is null)) p.children[p.children.IndexOf(this)] = n;
            n.children.AddRange(children);
            foreach (var c in children) c.p = n;
            go.comps[0] = n;
            components[components.IndexOf(this)] = n;
            destroyed = true;
        }
    }

    public sealed class RectTransform : Transform
    {
        RectTransform() { }
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
    }
}
