// Stand-in for UnityEngine.Transform: the hierarchy, paths and local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		/// <summary>
		/// Internal in this stub, where Unity makes lossyScale public and read-only.
		/// </summary>
		internal Vector3 lossyScale
		{
			get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); }
		}
		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		/// <summary>
		/// TransformPoint and InverseTransformPoint are private in this stub, while Unity makes
		/// both public.
		/// </summary>
		Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 q = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : q.x / s.x, s.y == 0 ? 0 : q.y / s.y, s.z == 0 ? 0 : q.z / s.z);
		}

		// Setting the parent keeps the world position, rotation and scale, as in Unity.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				if (parentT == value) return;
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scl = lossyScale;
				Runtime.ChangeActive(go, () => Reparent(value));
				position = pos;
				rotation = rot;
				Vector3 ps = parentT == null ? Vector3.one : parentT.lossyScale;
				localScl = new Vector3(ps.x == 0 ? 0 : scl.x / ps.x, ps.y == 0 ? 0 : scl.y / ps.y, ps.z == 0 ? 0 : scl.z / ps.z);
			}
		}

		internal void Reparent(Transform p)
		{
			if (parentT != null) parentT.children.Remove(this);
			else Runtime.roots.Remove(go);
			parentT = p;
			if (p != null) p.children.Add(this);
			else if (!go.isAsset) Runtime.roots.Add(go);
		}

		public Transform root { get { return parentT == null ? this : parentT.root; } }

		// Finds a child by name or "a/b" path, inactive children included. Below a scene object a
		// missing child is made then, standing in for the scene's contents.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (!c.destroyed && c.go.name == part) { next = c; break; }
				if (next == null)
				{
					if (!t.go.autoFill) return null;
					GameObject made = new GameObject(part, true, true);
					made.transform.Reparent(t);
					made.isAsset = t.go.isAsset;
					next = made.transform;
				}
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
		public void Rotate(Vector3 eulerAngles) { localRot = localRot * Quaternion.Euler(eulerAngles); }
		// Along the object's own axes.
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		/// <summary>
		/// This walks a copy of the child list taken when enumeration starts, so children added or
		/// removed inside the loop are not seen; Unity's enumerator reads the live children by
		/// index.
		/// </summary>
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}
}
