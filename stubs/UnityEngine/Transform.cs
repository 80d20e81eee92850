// Stand-in for the Unity engine's Transform: parent and children, position, scale and rotation.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		private Vector3 _euler;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null)
					_parent.children.Remove(this);
				_parent = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Vector3 position
		{
			// Adds only the parent's position; Unity also applies the parent's rotation and scale,
			// so under a rotated or scaled parent the two disagree.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Vector3 eulerAngles
		{
			get { return _euler; }
			set { _euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		public Quaternion localRotation
		{
			get { return Quaternion.Euler(_euler.x, _euler.y, _euler.z); }
			set { eulerAngles = value.eulerAngles; }
		}

		public void Rotate(Vector3 axis, float angle)
		{
			eulerAngles = _euler + axis * angle;
		}

		public void Translate(float x, float y, float z)
		{
			localPosition = localPosition + new Vector3(x, y, z);
		}

		/// <summary>The direct child with this name, or null.</summary>
		public Transform FindChild(string name)
		{
			foreach (Transform t in children)
				if (t.name == name && !t.destroyed)
					return t;
			return null;
		}

		private static float Wrap(float a)
		{
			a %= 360f;
			return a < 0f ? a + 360f : a;
		}
	}
}
