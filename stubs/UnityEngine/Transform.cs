// Stand-in for UnityEngine.Transform and RectTransform: hierarchy, local and world position, scale, angles.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public void SetParent(Transform newParent) { SetParent(newParent, true); }
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == parentTransform) return;
			bool before = gameObject.activeInHierarchy;
			Vector3 world = position;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			// Only the world position is kept; Unity also keeps the world rotation and scale when
			// worldPositionStays is true.
			if (worldPositionStays) position = world;
			bool after = gameObject.activeInHierarchy;
			if (before && !after) gameObject.Deactivate();
			if (!before && after) gameObject.Activate();
		}

		public int childCount { get { return children.Count; } }
		/// <summary>Throws when out of range, as Unity does.</summary>
		public Transform GetChild(int index)
		{
			if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
			return children[index];
		}
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
		/// <summary>
		/// Only direct children whose name matches whole; Unity's Find also takes a slash-separated
		/// path.
		/// </summary>
		public Transform Find(string n) { return children.Find(c => c.name == n); }

		public Vector3 position
		{
			// Parent rotation is ignored here, unlike Unity, whose world position is also turned
			// by each parent's rotation.
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set
			{
				if (parentTransform == null) { localPosition = value; return; }
				Vector3 s = parentTransform.lossyScale, d = value - parentTransform.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}
		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Gives the local rotation, where Unity gives the world rotation including every parent's.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }
		/// <summary>
		/// Moves along world axes; Unity's Translate without a Space argument moves along the
		/// transform's own axes.
		/// </summary>
		public void Translate(Vector3 translation) { position = position + translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 eulers) { localEulerAngles = localEulerAngles + eulers; }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		internal virtual void CopyTo(Transform other)
		{
			other.localPosition = localPosition;
			other.localScale = localScale;
			other.localRotation = localRotation;
		}
	}

	/// <summary>Anchored position is the local x and y (anchors at the parent's centre); rect is sizeDelta about the pivot.</summary>
	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
		/// <summary>Lower-left corner relative to the anchor; setting it moves that corner only.</summary>
		public Vector2 offsetMin
		{
			get { return anchoredPosition - new Vector2(sizeDelta.x * pivot.x, sizeDelta.y * pivot.y); }
			set { Vector2 max = offsetMax; SetCorners(value, max); }
		}
		/// <summary>Upper-right corner relative to the anchor; setting it moves that corner only.</summary>
		public Vector2 offsetMax
		{
			get { return anchoredPosition + new Vector2(sizeDelta.x * (1 - pivot.x), sizeDelta.y * (1 - pivot.y)); }
			set { Vector2 min = offsetMin; SetCorners(min, value); }
		}
		void SetCorners(Vector2 min, Vector2 max)
		{
			sizeDelta = max - min;
			anchoredPosition = min + new Vector2(sizeDelta.x * pivot.x, sizeDelta.y * pivot.y);
		}
		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
		internal override void CopyTo(Transform other)
		{
			base.CopyTo(other);
			((RectTransform)other).sizeDelta = sizeDelta;
			((RectTransform)other).pivot = pivot;
		}
	}
}
