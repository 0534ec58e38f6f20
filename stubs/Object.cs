// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform):
// objects live in one world, driven frame by frame by the Host. Only the members the game calls. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int sNextId = 1;
		int mId = sNextId++;
		internal bool mDestroyed;

		public string name { get; set; }

		public int GetInstanceID() { return mId; }

		// A destroyed object compares equal to null and converts to false, as in Unity.
		public static implicit operator bool(Object _object) { return !ReferenceEquals(_object, null) && !_object.mDestroyed; }
		public static bool operator ==(Object _a, Object _b)
		{
			bool aNull = !(bool)_a;
			bool bNull = !(bool)_b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(_a, _b);
		}
		public static bool operator !=(Object _a, Object _b) { return !(_a == _b); }
		public override bool Equals(object _other) { return ReferenceEquals(this, _other); }
		public override int GetHashCode() { return mId; }

		public static Object Instantiate(Object _original) { return World.instantiate((GameObject)_original, null); }
		/// <summary>
		/// This stub ignores the rotation and casts the original to GameObject, so passing a
		/// component throws. Unity applies the rotation and can also clone a component.
		/// </summary>
		public static Object Instantiate(Object _original, Vector3 _position, Quaternion _rotation) { return World.instantiate((GameObject)_original, _position); }
		public static void Destroy(Object _object) { if (_object) World.sDestroy.Add(_object); }
		public static void DontDestroyOnLoad(Object _object)
		{
			GameObject gameObject = (_object is Component) ? ((Component)_object).gameObject : (GameObject)_object;
			gameObject.mKept = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal List<GameObject> mChildren = new List<GameObject>();
		internal GameObject mParent;
		internal bool mKept;
		internal bool mPrefab;

		public GameObject(string _name)
		{
			name = _name;
			World.sObjects.Add(this);
			AddComponent(typeof(Transform));
		}

		public Transform transform { get { return (Transform)mComponents[0]; } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }

		public static GameObject Find(string _name)
		{
			foreach (GameObject gameObject in World.sObjects)
				if (gameObject && !gameObject.mPrefab && gameObject.name == _name) return gameObject;
			return null;
		}

		public Component AddComponent(Type _type)
		{
			Component component = (Component)Activator.CreateInstance(_type);
			component.gameObject = this;
			mComponents.Add(component);
			World.add(component);
			return component;
		}

		// The class is found by name in the loaded assemblies; an unknown name gives null, as in Unity.
		public Component AddComponent(string _className)
		{
			Type type = World.findType(_className);
			return (type == null) ? null : AddComponent(type);
		}

		public Component GetComponent(Type _type)
		{
			foreach (Component component in mComponents)
				if (component && _type.IsInstanceOfType(component)) return component;
			return null;
		}

		public Component GetComponent(string _className)
		{
			foreach (Component component in mComponents)
				if (component && component.GetType().Name == _className) return component;
			return null;
		}

		public Component[] GetComponentsInChildren(Type _type)
		{
			List<Component> found = new List<Component>();
			collect(_type, found);
			return found.ToArray();
		}

		void collect(Type _type, List<Component> _found)
		{
			foreach (Component component in mComponents)
				if (component && _type.IsInstanceOfType(component)) _found.Add(component);
			foreach (GameObject child in mChildren)
				if (child) child.collect(_type, _found);
		}

		// Calls the method on every component of the object that has it, as Unity does.
		public void SendMessage(string _methodName, object _value)
		{
			foreach (Component component in mComponents.ToArray())
			{
				if (!component) continue;
				MethodInfo method = World.findMethod(component.GetType(), _methodName);
				// Here an object without such a method is passed over silently, while Unity's
				// one-argument SendMessage logs an error when nothing receives it.
				if (method != null) method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { _value });
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }

		public Component GetComponent(Type _type) { return gameObject.GetComponent(_type); }
		public Component GetComponent(string _className) { return gameObject.GetComponent(_className); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mStarted;
		internal List<KeyValuePair<string, float>> mInvokes = new List<KeyValuePair<string, float>>();

		public void Invoke(string _methodName, float _time) { mInvokes.Add(new KeyValuePair<string, float>(_methodName, Time.time + _time)); }
		public void CancelInvoke(string _methodName) { mInvokes.RemoveAll(invoke => invoke.Key == _methodName); }
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Vector3 eulerAngles { get; set; }
		/// <summary>
		/// Local angles equal world angles here whatever the parent, and moving a parent leaves its
		/// children in place. In Unity local angles are relative to the parent, and children follow
		/// it.
		/// </summary>
		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }

		public Transform parent
		{
			get { return (gameObject.mParent == null) ? null : gameObject.mParent.transform; }
			set
			{
				if (gameObject.mParent != null) gameObject.mParent.mChildren.Remove(gameObject);
				gameObject.mParent = (value == null) ? null : value.gameObject;
				if (value != null) value.gameObject.mChildren.Add(gameObject);
			}
		}
	}
}
