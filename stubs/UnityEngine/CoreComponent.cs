// Stand-in for Unity 4's Component, Behaviour, MonoBehaviour and the coroutine types (engine not
// available here): components hang on a GameObject; scripts get their messages by name.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal int bornFrame;
		internal bool awoken, started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }

		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }
		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }

		internal virtual void CopyFrom(Component source, Func<Object, Object> remap) { Host.CopyFields(this, source, remap); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			// Turning the behaviour off calls no OnDisable here, whereas Unity calls it. Only
			// switching on calls a message, OnEnable.
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				MonoBehaviour m = this as MonoBehaviour;
				if (value && awoken && !destroyed && (object)m != null) Host.Call(m, "OnEnable", null, false);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return Host.StartRoutine(this, methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return Host.StartRoutine(this, methodName, value, true); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
		public static void print(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
		internal bool done;
		internal int resumeFrame;
		internal float waitUntil;
		internal Coroutine waitFor;
		internal Coroutine() { }
	}

	public class AsyncOperation : YieldInstruction
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The required type is ignored, so nothing is added along with the component. Unity adds
		/// the required component together with the script.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}
}
