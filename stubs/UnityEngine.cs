// Stand-in for Unity (UnityEngine): not the engine, only the members that Go Kitty's scripts call,
// and PlayerLoop, the host's part: it keeps the scene's objects and runs frames as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void DontDestroyOnLoad(Object _target)
		{
			((Component)_target).gameObject._kept = true;
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			T[] _found = FindObjectsOfType<T>();
			return _found.Length > 0 ? _found[0] : null;
		}

		// the components of every object active in the hierarchy, in the order they were made
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> _found = new List<T>();
			foreach (GameObject _go in PlayerLoop._objects)
			{
				if (_go.activeInHierarchy)
				{
					foreach (Component _c in _go._components)
					{
						if (_c is T)
						{
							_found.Add((T)_c);
						}
					}
				}
			}
			return _found.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> _components = new List<Component>();
		internal bool _kept;
		bool _active = true;

		public Transform transform;

		public GameObject(string _name)
		{
			name = _name;
			transform = AddComponent<Transform>();
			PlayerLoop._objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool _value)
		{
			_active = _value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T _c = new T();
			_c.name = name;
			_c.gameObject = this;
			_components.Add(_c);
			return _c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component _c in _components)
			{
				if (_c is T)
				{
					return (T)_c;
				}
			}
			return null;
		}

		// calls the method on every component of this object that has it, private or public
		public void SendMessage(string _method, params object[] _args)
		{
			foreach (Component _c in _components.ToArray())
			{
				PlayerLoop.Call(_c, _method, _args);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		List<Transform> _children = new List<Transform>();
		Transform _parent;

		public Transform parent
		{
			get { return _parent; }
			set { _parent = value; value._children.Add(this); }
		}

		public Transform GetChild(int _index)
		{
			return _children[_index];
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool _awake;
		internal bool _started;

		public void StartCoroutine(IEnumerator _routine)
		{
			PlayerLoop.Routine _r = new PlayerLoop.Routine { _owner = this, _enumerator = _routine };
			PlayerLoop._routines.Add(_r);
			PlayerLoop.Resume(_r);
		}

		public void StartCoroutine(string _method)
		{
			StartCoroutine((IEnumerator)GetType().GetMethod(_method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null));
		}

		public void StopCoroutine(IEnumerator _routine)
		{
			PlayerLoop._routines.RemoveAll(_r => _r._enumerator == _routine);
		}
	}

	// The host's part, not a Unity API: each frame wakes and starts the components of active objects, updates them,
	// resumes their coroutines, fires the animation events that are due and lets go of the key pressed for that frame.
	public static class PlayerLoop
	{
		internal class Routine
		{
			public MonoBehaviour _owner;
			public IEnumerator _enumerator;
			public float _until;
			public int _frame;
		}

		internal static List<GameObject> _objects = new List<GameObject>();
		internal static List<Routine> _routines = new List<Routine>();
		static int _frame;

		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static float time;
		public static KeyCode key;

		// builds the named level as the first scene of a new start
		public static void Boot(string _level)
		{
			Quit();
			Application.loadedLevelName = _level;
			levels[_level]();
		}

		// the game quits: every object is dropped
		public static void Quit()
		{
			foreach (GameObject _go in _objects.ToArray())
			{
				Drop(_go);
			}
		}

		internal static void Drop(GameObject _go)
		{
			_objects.Remove(_go);
			_routines.RemoveAll(_r => _r._owner.gameObject == _go);
			foreach (Component _c in _go._components)
			{
				if (_c is MonoBehaviour && ((MonoBehaviour)_c)._awake)
				{
					Call(_c, "OnDisable");
				}
			}
		}

		public static void Run(float _seconds)
		{
			for (int _i = 0; _i < Math.Round(_seconds / 0.02f); _i++)
			{
				Frame(0.02f);
			}
		}

		static void Frame(float _dt)
		{
			_frame++;
			time += _dt;
			Time.deltaTime = _dt;
			foreach (MonoBehaviour _mb in Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (!_mb._awake)
				{
					_mb._awake = true;
					Call(_mb, "Awake");
					Call(_mb, "OnEnable");
				}
			}
			foreach (MonoBehaviour _mb in Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (_mb._awake && !_mb._started)
				{
					_mb._started = true;
					Call(_mb, "Start");
				}
			}
			foreach (MonoBehaviour _mb in Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (_mb._started)
				{
					Call(_mb, "Update");
				}
			}
			foreach (Routine _r in _routines.ToArray())
			{
				if (_r._frame < _frame && time >= _r._until && _r._owner.gameObject.activeInHierarchy && _routines.Contains(_r))
				{
					Resume(_r);
				}
			}
			foreach (Animator _a in Object.FindObjectsOfType<Animator>())
			{
				if (_a._end >= 0 && time >= _a._end)
				{
					_a._end = -1;
					_a.gameObject.SendMessage(Animator.clips[_a.state].Value);
				}
			}
			key = KeyCode.None;
		}

		// as Unity does, an exception in the game's code is logged and the loop goes on
		internal static void Call(Component _c, string _method, params object[] _args)
		{
			MethodInfo _m = _c.GetType().GetMethod(_method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (_m == null)
			{
				return;
			}
			try
			{
				_m.Invoke(_c, _m.GetParameters().Length == 0 ? null : _args);
			}
			catch (TargetInvocationException _e)
			{
				Debug.LogError(_e.InnerException);
			}
		}

		// runs the coroutine to its next yield: null waits for the next frame, WaitForSeconds for that much game time
		internal static void Resume(Routine _r)
		{
			_r._frame = _frame;
			if (!_r._enumerator.MoveNext())
			{
				_routines.Remove(_r);
				return;
			}
			WaitForSeconds _wait = _r._enumerator.Current as WaitForSeconds;
			_r._until = time + (_wait == null ? 0 : _wait._seconds);
		}
	}

	public class Animator : Component
	{
		// each state's clip, declared by the host: its length and the event function sent at its end
		public static Dictionary<string, KeyValuePair<float, string>> clips = new Dictionary<string, KeyValuePair<float, string>>();

		public string state;
		internal float _end = -1;

		public void Play(string _state)
		{
			state = _state;
			_end = clips.ContainsKey(_state) ? PlayerLoop.time + clips[_state].Key : -1;
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static string loadedLevelName;

		public static void LoadLevel(string _name)
		{
			foreach (GameObject _go in PlayerLoop._objects.ToArray())
			{
				Transform _root = _go.transform;
				while (_root.parent != null)
				{
					_root = _root.parent;
				}
				if (!_root.gameObject._kept)
				{
					PlayerLoop.Drop(_go);
				}
			}
			loadedLevelName = _name;
			PlayerLoop.levels[_name]();
			int _index = new List<string>(PlayerLoop.levels.Keys).IndexOf(_name);
			foreach (MonoBehaviour _mb in Object.FindObjectsOfType<MonoBehaviour>())
			{
				PlayerLoop.Call(_mb, "OnLevelWasLoaded", _index);
			}
		}

		public static void OpenURL(string _url)
		{
			Console.WriteLine("[open] " + _url);
		}
	}

	// kept in a plain text file, one key=value a line, whose path the host names
	public static class PlayerPrefs
	{
		static Dictionary<string, int> _values = new Dictionary<string, int>();
		static string _path;

		public static void Open(string _file)
		{
			_path = _file;
			_values.Clear();
			if (File.Exists(_file))
			{
				foreach (string _line in File.ReadAllLines(_file))
				{
					string[] _pair = _line.Split('=');
					_values[_pair[0]] = int.Parse(_pair[1]);
				}
			}
		}

		public static int GetInt(string _key, int _default)
		{
			return _values.ContainsKey(_key) ? _values[_key] : _default;
		}

		public static void SetInt(string _key, int _value)
		{
			_values[_key] = _value;
		}

		public static void Save()
		{
			List<string> _lines = new List<string>();
			foreach (KeyValuePair<string, int> _pair in _values)
			{
				_lines.Add(_pair.Key + "=" + _pair.Value);
			}
			File.WriteAllLines(_path, _lines);
		}
	}

	public static class Debug
	{
		public static void Log(object _message)
		{
			Console.WriteLine(_message);
		}

		public static void LogError(object _message)
		{
			Console.WriteLine("ERROR: " + _message);
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode _key)
		{
			return PlayerLoop.key == _key;
		}
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		Android
	}

	public class WaitForSeconds
	{
		internal float _seconds;

		public WaitForSeconds(float _time)
		{
			_seconds = _time;
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;
	}

	public class Material
	{
		public Vector2 mainTextureOffset;
	}

	public class MeshRenderer : Component
	{
		public Material material = new Material();
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public bool mute;

		public void PlayOneShot(AudioClip _clip)
		{
			Console.WriteLine("[sound] " + _clip.name);
		}
	}

	public class SerializeField : Attribute
	{
	}
}
