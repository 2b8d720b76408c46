// Stand-in for Unity 4's Object and GameObject (engine not available here): named objects that count
// as null once destroyed; a GameObject holds its Transform first, then its components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool da = Dead(a), db = Dead(b);
			return da || db ? da && db : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }
		public static void Destroy(Object obj) { Host.ScheduleDestroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Host.ScheduleDestroy(obj, t); }

		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).gameObject : null;
			if ((object)source == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.destroyed = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<Component>();
			GameObject root = CloneTree(source, null, map, pairs);
			root.name = source.name + "(Clone)";
			Transform st = source.transform, rt = root.transform;
			rt.lp = place ? position : st.position;
			rt.lr = place ? rotation : st.rotation;
			rt.ls = st.ls;
			Func<Object, Object> remap = o => { Object m; return (object)o != null && map.TryGetValue(o, out m) ? m : o; };
			for (int i = 0; i < pairs.Count; i += 2) pairs[i].CopyFrom(pairs[i + 1], remap);
			for (int i = 0; i < pairs.Count; i += 2) Host.Awaken(pairs[i]);
			Object result;
			return map.TryGetValue(original, out result) ? result : root;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> pairs)
		{
			GameObject g = new GameObject(source.name);
			g.tag = source.tag;
			map[source] = g;
			Transform st = source.transform, t = g.transform;
			map[st] = t;
			t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
			if ((object)parent != null) { t.parentT = parent; parent.children.Add(t); }
			for (int i = 1; i < source.components.Count; i++)
			{
				Component sc = source.components[i];
				if (sc.destroyed) continue;
				Component c = (Component)Activator.CreateInstance(sc.GetType(), true);
				g.Attach(c);
				map[sc] = c;
				pairs.Add(c);
				pairs.Add(sc);
			}
			foreach (Transform child in st.children.ToArray()) CloneTree(child.gameObject, t, map, pairs);
			return g;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		string tagName = "Untagged";
		internal bool asset;

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Host.AddObject(this);
		}

		/// <summary>
		/// Any string is accepted as a tag here. Unity throws for a tag that is not defined.
		/// </summary>
		public string tag { get { return tagName; } set { tagName = value; } }
		public Transform transform { get { return (Transform)components[0]; } }

		internal void Attach(Component c)
		{
			c.go = this;
			c.bornFrame = Host.BornStamp;
			components.Add(c);
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			Host.Awaken(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
					if (t.Name == type) return c;
			return null;
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		internal void SendMessageInternal(string method, object arg)
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if ((object)m != null && !m.destroyed && m.enabled) Host.Call(m, method, arg, arg != null);
			}
		}
	}
}
