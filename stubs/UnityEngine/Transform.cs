// Stand-in for the engine (UnityEngine): a transform's place, turn and children. The turn is kept as a
// quaternion (x, y, z, w in a Vector4); eulerAngles follow the engine's order, z then x then y.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Vector4 rotation = new Vector4(0, 0, 0, 1);
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

		public Vector3 forward { get { return Rotate(rotation, new Vector3(0, 0, 1)); } }

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = forward, right = Rotate(rotation, new Vector3(1, 0, 0)), up = Rotate(rotation, Vector3.up);
				return new Vector3(Degrees(Math.Atan2(-f.y, Math.Sqrt(f.x * f.x + f.z * f.z))), Degrees(Math.Atan2(f.x, f.z)), Degrees(Math.Atan2(right.y, up.y)));
			}
			set { rotation = Multiply(Multiply(Turn(Vector3.up, value.y), Turn(new Vector3(1, 0, 0), value.x)), Turn(new Vector3(0, 0, 1), value.z)); }
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			eulerAngles = new Vector3(Degrees(Math.Atan2(-d.y, Math.Sqrt(d.x * d.x + d.z * d.z))), Degrees(Math.Atan2(d.x, d.z)), 0);
		}

		public void Translate(float x, float y, float z) { position += Rotate(rotation, new Vector3(x, y, z)); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Vector4 turn = Turn(axis, angle);
			position = point + Rotate(turn, position - point);
			rotation = Multiply(turn, rotation);
		}

		internal Vector3 InverseTransformDirection(Vector3 direction)
		{
			return Rotate(new Vector4(-rotation.x, -rotation.y, -rotation.z, rotation.w), direction);
		}

		static float Degrees(double radians) { return (float)((radians * 180 / Math.PI + 360) % 360); }

		static Vector4 Turn(Vector3 axis, float degrees)
		{
			Vector3 a = axis.normalized;
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Vector4(a.x * s, a.y * s, a.z * s, (float)Math.Cos(half));
		}

		static Vector4 Multiply(Vector4 a, Vector4 b)
		{
			return new Vector4(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		static Vector3 Rotate(Vector4 q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}
}
