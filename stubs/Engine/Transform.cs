// Stand-in for the Unity engine's Transform and RectTransform: the parent/child hierarchy with local
// position, rotation (Quaternion) and scale, the world values derived from them, and the UI rectangle
// data of a RectTransform (anchors, pivot, size; anchoredPosition is taken as localPosition x, y).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only local position, rotation and scale are stored, and every world value is recomputed on
    /// each read by recursing through parentTransform up to the root, so moving a parent moves all
    /// its descendants at once. SetParent unlinks the transform from the old parent's children and
    /// adds it to the new parent's; when world values are to stay, it writes the local values back
    /// from the saved world ones, and it tells Runtime when the object's live state flips.
    /// RectTransform adds anchor, pivot and sizeDelta arithmetic, measuring rect against the parent
    /// RectTransform or else the screen.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; } = Vector3.zero;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        // World scale, ignoring the skew a rotated parent would add.
        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value, true);
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTransform) return;
            for (Transform t = p; t != null; t = t.parentTransform)
                if (t == this) { Debug.LogError("Cannot make a transform a child of itself"); return; }
            GameObject go = gameObject;
            bool wasLive = !go.IsAsset && go.activeInHierarchy;
            Vector3 worldPos = position, worldScale = lossyScale;
            Quaternion worldRot = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            }
            // Moving into or out of a prefab counts like deactivation / activation.
            bool nowLive = !go.IsAsset && go.activeInHierarchy;
            if (wasLive != nowLive) Runtime.ActivationChanged(go, nowLive);
        }

        static float Div(float a, float b) => b == 0f ? a : a / b;

        // A child by name; "a/b" walks down the path.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0) continue;
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        // Local point -> world point (scale, then rotation, then position, up the parents).
        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        public void Translate(Vector3 translation) => position += TransformDirection(translation);

        // Moves this transform's place in the hierarchy and its values to a replacement (when a
        // RectTransform is added to an object that has a plain Transform).
        internal void ReplaceWith(Transform other)
        {
            GameObject go = gameObject;
            other.Attach(go);
            other.CopyLocalFrom(this);
            other.parentTransform = parentTransform;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = other;
            other.children = children;
            foreach (Transform child in children) child.parentTransform = other;
            children = new List<Transform>();
            parentTransform = null;
            go.components[go.components.IndexOf(this)] = other;
            go.transformComponent = other;
            destroyed = true;
        }

        internal void CopyLocalFrom(Transform source)
        {
            localPosition = source.localPosition;
            localRotation = source.localRotation;
            localScale = source.localScale;
            if (source is RectTransform from && this is RectTransform to)
            {
                to.anchorMin = from.anchorMin;
                to.anchorMax = from.anchorMax;
                to.pivot = from.pivot;
                to.sizeDelta = from.sizeDelta;
            }
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Edge { Left = 0, Right = 1, Top = 2, Bottom = 3 }
        /// <summary>
        /// Unity's Axis also has Horizontal = 0, which this enum lacks. SetSizeWithCurrentAnchors
        /// uses the value as a vector index, so a value cast from 0 would still address x.
        /// </summary>
        public enum Axis { Vertical = 1 }

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        Vector2 ParentSize => parent is RectTransform p ? p.rect.size : new Vector2(Screen.width, Screen.height);

        // The rectangle in local space: sizeDelta plus the stretch between the anchors, pivot at the origin.
        public Rect rect
        {
            get
            {
                Vector2 s = sizeDelta + Vector2.Scale(ParentSize, anchorMax - anchorMin);
                return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            Vector2 d = sizeDelta;
            d[i] = size - ParentSize[i] * (anchorMax[i] - anchorMin[i]);
            sizeDelta = d;
        }

        // Anchors the rectangle to one edge of the parent, inset from it, with the given size.
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int axis = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
            bool fromEnd = edge == Edge.Top || edge == Edge.Right;
            Vector2 min = anchorMin, max = anchorMax, d = sizeDelta, pos = anchoredPosition;
            min[axis] = max[axis] = fromEnd ? 1f : 0f;
            d[axis] = size;
            pos[axis] = fromEnd ? -inset - size * (1f - pivot[axis]) : inset + size * pivot[axis];
            anchorMin = min;
            anchorMax = max;
            sizeDelta = d;
            anchoredPosition = pos;
        }
    }
}
