// Stand-in for the Unity engine's player loop: the world of live objects, their life cycle (Awake, Start, Update,
// Invoke), Destroy at the end of the frame and level loading. Host is the part the example and the tests drive.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		internal static List<GameObject> sObjects = new List<GameObject>();
		internal static List<Component> sComponents = new List<Component>();
		internal static List<Component> sAsleep = new List<Component>();
		internal static List<Object> sDestroy = new List<Object>();
		internal static Dictionary<string, GameObject> sPrefabs = new Dictionary<string, GameObject>();
		internal static int sBuilding;
		internal static string sLoad;
		internal static Action<string> sBuildScene;
		static Dictionary<string, Type> sTypes = new Dictionary<string, Type>();
		static Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();

		internal static void add(Component _component)
		{
			sComponents.Add(_component);
			if (sBuilding > 0) sAsleep.Add(_component);
			else call(_component, "Awake");
		}

		// Wakes the components that were built since the list held _from of them.
		internal static void wake(int _from)
		{
			List<Component> woken = sAsleep.GetRange(_from, sAsleep.Count - _from);
			sAsleep.RemoveRange(_from, sAsleep.Count - _from);
			foreach (Component component in woken)
				if (component && !component.gameObject.mPrefab) call(component, "Awake");
		}

		internal static void build(Action _build)
		{
			int from = sAsleep.Count;
			sBuilding++;
			try { _build(); }
			finally { sBuilding--; }
			wake(from);
		}

		// Clones a GameObject with its children and components, field values copied, and wakes the clone.
		internal static GameObject instantiate(GameObject _original, Vector3? _position)
		{
			GameObject copy = null;
			build(() => copy = clone(_original));
			if (_position.HasValue) copy.transform.position = _position.Value;
			return copy;
		}

		static GameObject clone(GameObject _original)
		{
			GameObject copy = new GameObject(_original.name);
			foreach (Component component in _original.mComponents)
			{
				Component copied = (component is Transform) ? copy.transform : copy.AddComponent(component.GetType());
				for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						field.SetValue(copied, field.GetValue(component));
			}
			foreach (GameObject child in _original.mChildren)
				clone(child).transform.parent = copy.transform;
			return copy;
		}

		internal static void kill(Object _object)
		{
			if (_object.mDestroyed) return;
			_object.mDestroyed = true;
			if (_object is Component component)
			{
				component.gameObject.mComponents.Remove(component);
				sComponents.Remove(component);
				return;
			}
			GameObject gameObject = (GameObject)_object;
			foreach (Component owned in gameObject.mComponents.ToArray()) kill(owned);
			foreach (GameObject child in gameObject.mChildren.ToArray()) kill(child);
			if (!ReferenceEquals(gameObject.mParent, null)) gameObject.mParent.mChildren.Remove(gameObject);
			sObjects.Remove(gameObject);
		}

		internal static Type findType(string _name)
		{
			Type found;
			if (sTypes.TryGetValue(_name, out found)) return found;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type type = assembly.GetType(_name) ?? assembly.GetType("UnityEngine." + _name);
				if (type != null && typeof(Component).IsAssignableFrom(type)) found = type;
			}
			sTypes[_name] = found;
			return found;
		}

		// The most derived method of that name, public or not, as Unity finds its messages.
		internal static MethodInfo findMethod(Type _type, string _name)
		{
			string key = _type.FullName + "." + _name;
			MethodInfo found;
			if (sMethods.TryGetValue(key, out found)) return found;
			for (Type type = _type; type != null && found == null; type = type.BaseType)
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (method.Name == _name && method.GetParameters().Length <= 1) { found = method; break; }
			sMethods[key] = found;
			return found;
		}

		internal static void call(Component _component, string _name)
		{
			MethodInfo method = findMethod(_component.GetType(), _name);
			if (method == null || method.GetParameters().Length != 0) return;
			try { method.Invoke(_component, null); }
			catch (TargetInvocationException exception) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw(); }
		}
	}

	// The host's part (the example and the tests): reset the world, build scenes, put prefabs, set input, run frames.
	public static class Host
	{
		// Every frame advances the time by this fixed step, so every run gives the same result.
		public const float step = 0.02f;

		// Empties the world; the save is read from _savePath; _buildScene builds the scene Application.LoadLevel names.
		public static void Reset(string _savePath, Action<string> _buildScene)
		{
			foreach (GameObject gameObject in World.sObjects.ToArray()) World.kill(gameObject);
			foreach (GameObject prefab in World.sPrefabs.Values) World.kill(prefab);
			World.sPrefabs.Clear();
			World.sAsleep.Clear();
			World.sDestroy.Clear();
			World.sLoad = null;
			World.sBuildScene = _buildScene;
			Time.frameCount = 0;
			Resources.sLoaded.Clear();
			Application.loadedLevelName = string.Empty;
			Screen.width = 1280;
			Screen.height = 720;
			Input.set(null, null, null);
			PlayerPrefs.load(_savePath);
		}

		// Builds objects as a scene does: nothing wakes until the whole build is done.
		public static void Build(Action _build) { World.build(_build); }

		// Makes a built GameObject the prefab at that Resources path: out of the scene, asleep until instantiated.
		public static void Put(string _path, GameObject _prefab)
		{
			markPrefab(_prefab);
			World.sPrefabs[_path] = _prefab;
		}

		static void markPrefab(GameObject _gameObject)
		{
			_gameObject.mPrefab = true;
			World.sObjects.Remove(_gameObject);
			foreach (Component component in _gameObject.mComponents) World.sComponents.Remove(component);
			foreach (GameObject child in _gameObject.mChildren) markPrefab(child);
		}

		// The input of the next frame: the touches, the keys held, and where a mouse button is released.
		public static void SetInput(Touch[] _touches, KeyCode[] _keys, Vector2? _clickAt) { Input.set(_touches, _keys, _clickAt); }

		public static void Frame()
		{
			Time.frameCount++;
			Component[] components = World.sComponents.ToArray();
			foreach (Component component in components)
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour && !behaviour.mStarted)
				{
					behaviour.mStarted = true;
					World.call(behaviour, "Start");
				}
			}
			foreach (Component component in components)
				if (component && component is MonoBehaviour && ((MonoBehaviour)component).mStarted) World.call(component, "Update");
			foreach (Component component in components)
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (!behaviour) continue;
				foreach (KeyValuePair<string, float> invoke in behaviour.mInvokes.ToArray())
					if (invoke.Value <= Time.time && behaviour.mInvokes.Remove(invoke)) World.call(behaviour, invoke.Key);
			}
			foreach (Object destroyed in World.sDestroy.ToArray()) World.kill(destroyed);
			World.sDestroy.Clear();
			if (World.sLoad != null)
			{
				string level = World.sLoad;
				World.sLoad = null;
				foreach (GameObject gameObject in World.sObjects.ToArray())
					if (gameObject.mParent == null && !gameObject.mKept) World.kill(gameObject);
				Application.loadedLevelName = level;
				World.build(() => World.sBuildScene(level));
			}
			Input.set(null, null, null);
		}
	}
}
