// Stand-in for Unity's UnityEngine (Unity is not rebuilt): the scene objects that the scripts
// use, with Unity's fake null for destroyed objects. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object other)
		{
			return other is Object o && this == o;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>Destroys a GameObject with its children, or removes a component.</summary>
		public static void Destroy(Object obj)
		{
			// Unity finishes a Destroy after the current frame's update; this stub marks the
			// object destroyed and takes it out of the scene at once.
			if (obj is GameObject go)
			{
				go.DestroyTree();
			}
			else if (obj is Component component && component)
			{
				component.gameObject.components.Remove(component);
			}
			if ((object)obj != null)
			{
				obj.destroyed = true;
			}
		}

		/// <summary>Copies a GameObject (its name and layer: the prefabs here hold no components).</summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.layer = source.layer;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();

		private bool active = true;

		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		/// <summary>An asset (prefab, bundle content) is not part of the scene.</summary>
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			if (!asset)
			{
				scene.Add(this);
			}
		}

		public Transform transform { get; }

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
			Engine.coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>The components of this object and its active children, depth first.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			IEnumerable<T> below = transform.children.Select(t => t.gameObject).Where(g => g.activeSelf).SelectMany(g => g.GetComponentsInChildren<T>());
			return components.OfType<T>().Concat(below).ToArray();
		}

		/// <summary>Calls the method on every component that has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method that no component has is skipped silently; Unity logs an error then, unless
			// the message needs no receiver.
			foreach (Component component in components.ToList())
			{
				Engine.Call(component, methodName, value);
			}
		}

		/// <summary>An active object by name, or by a path of names such as "AutoUpdate/Camera/Anchor".</summary>
		public static GameObject Find(string path)
		{
			string[] names = path.Trim('/').Split('/');
			return scene.FirstOrDefault(go => go.activeInHierarchy && go.IsAt(names, names.Length - 1));
		}

		private bool IsAt(string[] names, int index)
		{
			if (name != names[index])
			{
				return false;
			}
			return index == 0 || (transform.parent != null && transform.parent.gameObject.IsAt(names, index - 1));
		}

		internal void DestroyTree()
		{
			destroyed = true;
			scene.Remove(this);
			components.ForEach(c => c.destroyed = true);
			transform.children.ToList().ForEach(t => t.gameObject.DestroyTree());
			transform.parent = null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>().FirstOrDefault();
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		private Transform parentTransform;

		public Vector3 localPosition;

		public Vector3 localScale = Vector3.one;

		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Unity keeps the world position when the parent changes; this stub leaves
				// localPosition as it was.
				parentTransform?.children.Remove(this);
				parentTransform = value;
				parentTransform?.children.Add(this);
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutine(routine, null);
		}

		/// <summary>Starts the routine that the method of that name returns; StopCoroutine with the name stops it.</summary>
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			return StartCoroutine((IEnumerator)Engine.Call(this, methodName, value), methodName);
		}

		/// <summary>Runs the routine now up to its first yield, then once a frame (or when its WWW is done).</summary>
		private Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			Coroutine coroutine = new Coroutine { owner = this, routine = routine, methodName = methodName };
			Engine.coroutines.Add(coroutine);
			if (!coroutine.Step())
			{
				Engine.coroutines.Remove(coroutine);
			}
			return coroutine;
		}

		/// <summary>As in Unity, stops only the coroutines started by that method name.</summary>
		public void StopCoroutine(string methodName)
		{
			Engine.coroutines.RemoveAll(c => c.owner == this && c.methodName == methodName);
		}

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, 0f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invocations.Add(new Invocation { owner = this, methodName = methodName, time = Time.time + time, repeatRate = repeatRate });
		}

		public void CancelInvoke()
		{
			Engine.invocations.RemoveAll(i => i.owner == this);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invocations.RemoveAll(i => i.owner == this && i.methodName == methodName);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;

		internal IEnumerator routine;

		internal string methodName;

		/// <summary>Advances the routine unless it waits for a WWW; false once it has ended.</summary>
		internal bool Step()
		{
			if (routine.Current is WWW www && !www.isDone)
			{
				return true;
			}
			try
			{
				return routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return false;
			}
		}
	}

	internal sealed class Invocation
	{
		internal MonoBehaviour owner;

		internal string methodName;

		internal float time;

		internal float repeatRate;
	}
}
