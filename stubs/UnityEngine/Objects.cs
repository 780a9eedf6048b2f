// Stand-in for the Unity engine (not Unity): objects, components and behaviours. No rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>Clones a GameObject with its components (fields copied) and its children.</summary>
		public static Object Instantiate(Object original) {
			GameObject src = original as GameObject;
			// Anything but a GameObject comes back as the same object here; Unity also clones
			// components (with their GameObject) and assets such as materials.
			if (src == null) return original;
			GameObject go = new GameObject(src.name + "(Clone)");
			go.active = src.active;
			go.transform.CopyFrom(src.transform);
			List<Component> copies = new List<Component>();
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				Component copy = (Component)c.MemberwiseCloneComponent();
				copy.gameObject = go;
				copy.destroyed = false;
				go.components.Add(copy);
				copies.Add(copy);
			}
			foreach (Transform child in src.transform.children.ToArray())
				((GameObject)Instantiate(child.gameObject)).transform.parent = go.transform;
			// As in Unity, the clone's behaviours wake once the whole object is copied.
			foreach (Component copy in copies) Runner.Added(copy);
			return go;
		}

		/// <summary>
		/// Destruction is immediate in this stub: the object reads as null and OnDestroy runs
		/// within this call, where Unity waits until the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) { Runner.Destroy(obj); }

		/// <summary>Keeps the whole GameObject (and its children) alive across scene loads.</summary>
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.persistent = true;
		}

		internal object MemberwiseCloneComponent() { return MemberwiseClone(); }

		/// <summary>As in Unity, a destroyed object compares equal to null.</summary>
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class GameObject : Object {
		public bool active = true;
		internal bool persistent;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Runner.Register(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Runner.Added(c);
			return c;
		}

		public T GetComponent<T>() where T : class {
			foreach (Component c in components) if (c is T) return c as T;
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		internal int serial;
		internal bool started;
		internal int guiDepth;
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.Euler(0, 0, 0);
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentT;

		/// <summary>
		/// position and rotation ignore the parent here and equal the local values; in Unity they
		/// are world-space, combining every parent's transform.
		/// </summary>
		public Vector3 position { get { return localPosition; } set { localPosition = value; } }
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Transform parent {
			get { return parentT; }
			set {
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
			}
		}
		public Transform GetChild(int index) { return children[index]; }

		internal void CopyFrom(Transform t) {
			localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale;
		}
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		/// <summary>
		/// Does nothing here; Unity recomputes the mesh bounds from its vertices.
		/// </summary>
		public void RecalculateBounds() { }
	}

	/// <summary>Reading mesh gives this filter its own copy of a mesh it does not own yet (a clone's).</summary>
	public class MeshFilter : Component {
		Mesh current = new Mesh();
		object owner;
		public Mesh mesh {
			get {
				if (owner != this) {
					current = new Mesh { name = current.name, vertices = (Vector3[])current.vertices.Clone(), uv = (Vector2[])current.uv.Clone(), triangles = (int[])current.triangles.Clone() };
					owner = this;
				}
				return current;
			}
			set { current = value; owner = this; }
		}
	}

	public class Material : Object {
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	/// <summary>Reading material gives this renderer its own copy of one it does not own yet.</summary>
	public class Renderer : Component {
		Material current = new Material();
		object owner;
		public Material material {
			get {
				if (owner != this) {
					current = new Material { name = current.name, mainTexture = current.mainTexture, mainTextureOffset = current.mainTextureOffset };
					owner = this;
				}
				return current;
			}
			set { current = value; owner = this; }
		}
	}

	public class Camera : Behaviour {
		public float nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f;
		public bool orthographic;
	}
}
