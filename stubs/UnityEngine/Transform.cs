// Stand-in for the Unity 3 engine (UnityEngine): the transform hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Each transform stores its pose relative to its parent. Every read of world position,
	/// rotation or scale walks up the parent chain. Setting parent moves the transform between its
	/// parent's child list and the host's root list.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();

		/// Setting the parent keeps the world pose.
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 p = position, scale = lossyScale;
				Quaternion r = rotation;
				if (m_Parent)
					m_Parent.m_Children.Remove(this);
				else
					EngineHost.s_Roots.Remove(gameObject);
				m_Parent = value;
				if (value)
					value.m_Children.Add(this);
				else if (!gameObject.m_Asset)
					EngineHost.s_Roots.Add(gameObject);
				position = p;
				rotation = r;
				localScale = value ? Vector3.Scale(scale, Vector3.Inverse(value.lossyScale)) : scale;
			}
		}

		public Vector3 position
		{
			get { return m_Parent ? m_Parent.TransformPoint(localPosition) : localPosition; }
			set { localPosition = m_Parent ? m_Parent.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return m_Parent ? m_Parent.rotation * localRotation : localRotation; }
			set { localRotation = m_Parent ? Quaternion.Inverse(m_Parent.rotation) * value : value; }
		}

		public Vector3 eulerAngles
		{
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 lossyScale
		{
			get { return m_Parent ? Vector3.Scale(m_Parent.lossyScale, localScale) : localScale; }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
			return m_Parent ? m_Parent.TransformPoint(p) : p;
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			if (m_Parent)
				point = m_Parent.InverseTransformPoint(point);
			return Vector3.Scale(Vector3.Inverse(localScale), Quaternion.Inverse(localRotation) * (point - localPosition));
		}

		public Transform GetChild(int index)
		{
			return m_Children[index];
		}

		/// Moves along the local axes; scale does not stretch the move.
		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		/// Turns about the local axes.
		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position);
		}
	}
}
