// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		internal bool destroyPending;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Deferred to the end of the frame, as Unity does.</summary>
		public static void Destroy(Object obj)
		{
			if (obj == null || obj.destroyPending) return;
			obj.destroyPending = true;
			StandIn.pendingDestroy.Add(obj);
		}
		public static void Destroy(Object obj, float t) { Destroy(obj); }
		public static void DestroyImmediate(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go) go.DestroyNow();
			else if (obj is Component c) c.gameObject.RemoveComponent(c);
			obj.destroyed = true;
		}
		public static void DontDestroyOnLoad(Object target) { }

		/// <summary>The components of active objects, enabled ones only where they can be disabled, as the Find calls see them.</summary>
		static IEnumerable<Component> Findable()
		{
			return StandIn.objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
				.Where(c => !(c is Behaviour b) || b.enabled);
		}
		public static Object FindObjectOfType(Type type) { return Findable().FirstOrDefault(type.IsInstanceOfType); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Findable().OfType<T>().ToArray(); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			T clone = Instantiate(original);
			GameObject go = clone is Component c ? c.gameObject : clone as GameObject;
			go.transform.SetParent(parent);
			return clone;
		}
		/// <summary>Clones the object, its children and components; references into the cloned tree point at the clones.</summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.CloneTree(null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			if (copy.activeSelf) copy.Activate();
			return map[original];
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
		}
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object clone)) return clone;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform { get; private set; }
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] componentTypes)
		{
			this.name = name;
			transform = componentTypes.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			StandIn.objects.Add(this);
			foreach (Type t in componentTypes)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == active) return;
			bool before = activeInHierarchy;
			active = value;
			if (before == activeInHierarchy) return;
			if (value) Activate(); else Deactivate();
		}

		internal void Activate()
		{
			foreach (Component c in components.ToList())
				if (c is Behaviour b) b.Wake();
			foreach (Transform child in transform.children.ToList())
				if (child.gameObject.activeSelf) child.gameObject.Activate();
		}
		internal void Deactivate()
		{
			foreach (Component c in components.ToList())
				if (c is Behaviour b && b.enabled && b.awoken) b.Disable();
			foreach (Transform child in transform.children.ToList())
				if (child.gameObject.activeSelf) child.gameObject.Deactivate();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour b && activeInHierarchy) b.Wake();
			return c;
		}
		internal void RemoveComponent(Component c)
		{
			if (c is Behaviour b && b.awoken)
			{
				if (b.enabled && activeInHierarchy) b.Disable();
				StandIn.Call(b, "OnDestroy");
			}
			components.Remove(c);
			c.destroyed = true;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform.children)
				if ((found = child.gameObject.GetComponentInChildren<T>()) != null) return found;
			return default(T);
		}
		public T[] GetComponentsInChildren<T>()
		{
			var list = components.OfType<T>().ToList();
			foreach (Transform child in transform.children) list.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return list.ToArray();
		}

		public bool CompareTag(string t) { return tag == t; }
		public static GameObject FindWithTag(string tag)
		{
			return StandIn.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
		public static GameObject Find(string name)
		{
			return StandIn.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>Without messages, the object just ends, as it does when the player is closed.</summary>
		internal void DestroyNow(bool messages = true)
		{
			if (destroyed) return;
			if (activeInHierarchy && messages) Deactivate();
			foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyNow(messages);
			foreach (Component c in components.ToList())
			{
				if (c is Behaviour b && b.awoken && messages) StandIn.Call(b, "OnDestroy");
				c.destroyed = true;
			}
			if (transform.parent != null) transform.parent.children.Remove(transform);
			StandIn.objects.Remove(this);
			destroyed = true;
		}

		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			copy.active = active;
			copy.tag = tag;
			map[this] = copy;
			transform.CopyTo(copy.transform);
			map[transform] = copy.transform;
			if (parent != null) { copy.transform.parentTransform = parent; parent.children.Add(copy.transform); }
			foreach (Component c in components)
				if (!(c is Transform))
				{
					Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
					cc.gameObject = copy;
					copy.components.Add(cc);
					map[c] = cc;
				}
			foreach (Transform child in transform.children) child.gameObject.CloneTree(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started, onEnableCalled;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (value == isEnabled) return;
				isEnabled = value;
				if (!gameObject.activeInHierarchy) return;
				if (value) Wake(); else if (onEnableCalled) Disable();
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }

		internal void Wake()
		{
			if (!awoken) { awoken = true; StandIn.Call(this, "Awake"); }
			if (isEnabled && !onEnableCalled && gameObject.activeInHierarchy)
			{
				onEnableCalled = true;
				StandIn.Call(this, "OnEnable");
			}
		}
		internal void Disable()
		{
			if (!onEnableCalled) return;
			onEnableCalled = false;
			StandIn.StopRoutines(this);
			StandIn.Call(this, "OnDisable");
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return StandIn.StartRoutine(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)StandIn.Find(GetType(), methodName).Invoke(this, null));
		}
		public void StopCoroutine(Coroutine routine) { StandIn.routines.Remove(routine); }
		public void StopCoroutine(IEnumerator routine) { StandIn.routines.RemoveAll(r => r.stack.Contains(routine)); }
		public void StopAllCoroutines() { StandIn.StopRoutines(this); }

		/// <summary>Calls the named method after time seconds of game time.</summary>
		public void Invoke(string methodName, float time) { StandIn.invokes.Add(new StandIn.Invocation(this, methodName, Time.time + time)); }
		public void CancelInvoke() { StandIn.invokes.RemoveAll(i => i.target == this); }
		public void CancelInvoke(string methodName) { StandIn.invokes.RemoveAll(i => i.target == this && i.method == methodName); }
		public bool IsInvoking(string methodName) { return StandIn.invokes.Any(i => i.target == this && i.method == methodName); }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal Behaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float resumeAt;
		internal bool done;
	}
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
}
