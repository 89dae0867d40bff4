// Stand-in for Unity: objects, components and the scene graph that the scripts in src/ use.
// It draws nothing; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal string objName = "";
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { Check(); return objName; } set { Check(); objName = value; } }

		internal void Check()
		{
			if (destroyed) throw new InvalidOperationException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
		}

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Copies the object with its children and components; references into the copied hierarchy point at the copies.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Clone(source, null, map);
			copy.objName = source.objName + "(Clone)";
			copy.transform.rotation = rotation;
			copy.transform.position = position;
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			if (copy.activeInHierarchy)
				foreach (var b in copy.GetComponentsInChildren<MonoBehaviour>()) Host.Call(b, "Awake");
			return (Object)map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var g = new GameObject(source.objName) { activeSelf = source.activeSelf, layer = source.layer };
			map[source] = g;
			map[source.transform] = g.transform;
			Transform from = source.transform, to = g.transform;
			if (parent != null) { to.parentT = parent; parent.children.Add(to); }
			to.local = from.local; to.rot = from.rot; to.scale = from.scale;
			foreach (var c in source.components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.owner = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (var child in from.children) Clone(child.owner, to, map);
			return g;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
					object v = f.GetValue(from);
					if (v != null && map.TryGetValue(v, out object mapped)) v = mapped;
					f.SetValue(to, v);
				}
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { if ((object)obj != null) Host.destroyQueue.Add(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? ((Component)target).gameObject;
			g.Root().kept = true;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;
		public GameObject gameObject { get { Check(); return owner; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		/// <summary>Calls the named method of this behaviour after the delay, in seconds.</summary>
		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Pending { owner = this, method = methodName, at = Time.time + time }); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool asset, kept;
		[NonSerialized] internal int scene;
		public bool activeSelf = true;
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			objName = name;
			scene = Host.sceneSerial;
			components.Add(new Transform { owner = this });
			Host.objects.Add(this);
		}

		internal GameObject Root()
		{
			Transform t = (Transform)components[0];
			while (t.parentT != null) t = t.parentT;
			return t.owner;
		}
		internal bool InScene { get { GameObject r = Root(); return !destroyed && !r.asset && (r.kept || r.scene == Host.sceneSerial); } }
		public bool activeInHierarchy
		{
			get { for (Transform t = (Transform)components[0]; t != null; t = t.parentT) if (!t.owner.activeSelf) return false; return InScene; }
		}

		public Transform transform { get { Check(); return (Transform)components[0]; } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public void SetActive(bool value) { Check(); activeSelf = value; }

		public T GetComponent<T>() where T : Component
		{
			Check();
			foreach (var c in components) if (c is T t && !c.destroyed) return t;
			return null;
		}

		public Component GetComponent(string type)
		{
			Check();
			foreach (var c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}

		/// <summary>Components of this object and of all its children, enabled or not.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject g, List<T> found) where T : Component
		{
			foreach (var c in g.components) if (c is T t && !c.destroyed) found.Add(t);
			foreach (var child in ((Transform)g.components[0]).children) Collect(child.owner, found);
		}

		/// <summary>Adds the components named by RequireComponent first; Awake runs when the object is active.</summary>
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Check();
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				bool has = false;
				foreach (var c in components) has |= r.type.IsInstanceOfType(c);
				if (!has) AddComponent(r.type);
			}
			var added = (Component)Activator.CreateInstance(type, true);
			added.owner = this;
			components.Add(added);
			if (added is MonoBehaviour b && activeInHierarchy) Host.Call(b, "Awake");
			return added;
		}

		/// <summary>Finds an active object of the loaded scene, or of those kept by DontDestroyOnLoad, by name.</summary>
		public static GameObject Find(string name)
		{
			foreach (var g in Host.objects) if (g.objName == name && g.activeInHierarchy) return g;
			return null;
		}

		/// <summary>A plane is 10 x 10 units in its x and z, with a flat box collider and a renderer.</summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var g = new GameObject(type.ToString());
			g.AddComponent<BoxCollider>().size = new Vector3(10, 0, 10);
			g.AddComponent<Renderer>();
			return g;
		}
	}

	public class Transform : Component
	{
		internal Vector3 local;
		internal Quaternion rot = Quaternion.identity;
		internal Vector3 scale = new Vector3(1, 1, 1);
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		/// <summary>Children keep their places relative to the parent's position.</summary>
		public Vector3 position
		{
			get { Check(); return parentT == null ? local : parentT.position + local; }
			set { Check(); local = parentT == null ? value : value - parentT.position; }
		}
		public Quaternion rotation { get { Check(); return rot; } set { Check(); rot = value; } }
		public Vector3 localScale { get { Check(); return scale; } set { Check(); scale = value; } }
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = p;
			}
		}
		public int childCount { get { return children.Count; } }
		public void Rotate(Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
		public Transform FindChild(string name)
		{
			foreach (var c in children) if (c.owner.objName == name) return c;
			return null;
		}
		public Vector3 TransformPoint(Vector3 p) { return rotation * Vector3.Scale(p, scale) + position; }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(v.x / scale.x, v.y / scale.y, v.z / scale.z);
		}
	}
}
