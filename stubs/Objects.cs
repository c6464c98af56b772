// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour, with the members that src/ uses. The frame loop behind them is in Player.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";
		public virtual string name { get { return objName; } set { objName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		// Deferred to the end of the frame, as in the engine.
		public static void Destroy(Object obj) { if (obj) StandIn.Player.doomed.Add(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component[] GetComponents(Type type) { return go.GetComponents(type); }
		internal virtual bool isEnabled { get { return true; } }
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled { get { return on; } set { on = value; } }
		internal override bool isEnabled { get { return on; } }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, keep, awoken;
		internal int layer;
		string objTag = "Untagged";

		internal GameObject(string name)
		{
			this.name = name;
			AddComponent(new Transform());
			StandIn.Player.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public string tag { get { return objTag; } set { objTag = value; } }

		// The legacy flag: setting it activates or deactivates the object.
		public bool active
		{
			get { return activeInHierarchy; }
			set
			{
				if (activeSelf == value) return;
				activeSelf = value;
				StandIn.Player.Trace("[active] " + name + (value ? " on" : " off"));
				StandIn.Player.ActiveChanged(this);
			}
		}
		internal bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.activeSelf) return false;
				return !destroyed;
			}
		}

		internal Component AddComponent(Component c)
		{
			c.go = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (!c.destroyed && t.Name == type) return c;
			return null;
		}
		public Component[] GetComponents(Type type)
		{
			return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		}

		public static GameObject Find(string name)
		{
			return StandIn.Player.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return StandIn.Player.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parent;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos, localScl = new Vector3(1, 1, 1);
		Quaternion localRot = Quaternion.identity;

		internal void SetParent(Transform p)
		{
			if (parent != null) parent.children.Remove(this);
			parent = p;
			if (p != null) p.children.Add(this);
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 position
		{
			get { return parent == null ? localPos : parent.TransformPoint(localPos); }
			set { localPos = parent == null ? value : parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parent == null ? localRot : parent.rotation * localRot; }
			set { localRot = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}
		internal Vector3 lossyScale
		{
			get { return parent == null ? localScl : Vector3.Scale(parent.lossyScale, localScl); }
		}
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
		public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }
		public Transform root { get { return parent == null ? this : parent.root; } }
		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x != 0 ? l.x / s.x : 0, s.y != 0 ? l.y / s.y : 0, s.z != 0 ? l.z / s.z : 0);
		}
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
		// Rotates about the object's own axes, by Euler angles in degrees.
		public void Rotate(Vector3 eulers) { localRotation = localRot * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public sealed class Coroutine
	{
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return StandIn.Player.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			var m = StandIn.Player.FindMethod(GetType(), methodName, 0);
			if (m == null)
			{
				StandIn.Player.Trace("[log] Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			// As the engine: a method that is no coroutine is just called.
			if (!(StandIn.Player.Call(this, m, null) is IEnumerator e)) return null;
			return StandIn.Player.StartCoroutine(this, e, methodName);
		}
		public void StopCoroutine(string methodName) { StandIn.Player.StopCoroutines(this, methodName); }
		public void StopAllCoroutines() { StandIn.Player.StopCoroutines(this, null); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			StandIn.Player.invokes.Add(new StandIn.Player.Invocation
			{
				owner = this, method = methodName, at = Time.time + time, rate = repeatRate
			});
		}
		public void CancelInvoke(string methodName) { StandIn.Player.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
		public static void print(object message) { Debug.Log(message); }
	}
}
