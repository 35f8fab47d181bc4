// Stand-in for the game engine, which can't be had here: objects, components and the transform
// hierarchy, with only the members that src/ and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Clones the whole object of a GameObject or a component, children and components
		/// included; references into the original point at the clone's own parts.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject.Clone(source, copies);
			return (T)copies[original];
		}

		/// <summary>
		/// Takes effect at the end of the frame; the stand-in destroys GameObjects only.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject.pendingDestroy.Add((GameObject)obj);
		}
	}

	public sealed class GameObject : Object {
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<GameObject> pendingDestroy = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// The stand-in takes one type here: the transform's, such as typeof(RectTransform).
		/// </summary>
		public GameObject(string name, params Type[] components) : this(name, components.Length > 0 ? components[0] : typeof(Transform)) {
			roots.Add(this);
		}

		private GameObject(string name, Type transformType) {
			this.name = name;
			transform = (Transform)Activator.CreateInstance(transformType);
			transform.gameObject = this;
			components.Add(transform);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Refresh(this);
			return component;
		}

		public T GetComponent<T>() {
			foreach (Component component in components) {
				if (component is T found)
					return found;
			}
			return default(T);
		}

		public void SetActive(bool value) {
			if (activeSelf == value)
				return;
			activeSelf = value;
			Refresh(this);
		}

		/// <summary>
		/// Sends Awake and OnEnable to the behaviours that have become active in the hierarchy,
		/// each checked when it is reached, since a message may switch other objects.
		/// </summary>
		internal static void Refresh(GameObject gameObject) {
			foreach (Component component in gameObject.components.ToArray()) {
				(component as MonoBehaviour)?.SetLive(gameObject.activeInHierarchy);
			}
			foreach (Transform child in gameObject.transform.children.ToArray()) {
				Refresh(child.gameObject);
			}
		}

		internal static void Clone(GameObject original, Dictionary<Object, Object> copies) {
			GameObject copy = CopyTree(original, null, copies);
			foreach (KeyValuePair<Object, Object> pair in copies) {
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, copies);
			}
			copy.name = original.name + "(Clone)";
			roots.Add(copy);
			Refresh(copy);
		}

		private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject(original.name, original.transform.GetType());
			copy.activeSelf = original.activeSelf;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component component in original.components) {
				if (component == original.transform)
					continue;
				Component clone = (Component)Activator.CreateInstance(component.GetType());
				clone.gameObject = copy;
				copy.components.Add(clone);
				copies[component] = clone;
			}
			copy.transform.parent = parent;
			parent?.children.Add(copy.transform);
			foreach (Transform child in original.transform.children) {
				CopyTree(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		/// <summary>
		/// Copies the fields that the component's own classes declare; the engine's bookkeeping in
		/// Component and MonoBehaviour, and fields marked NonSerialized, stay the clone's own.
		/// </summary>
		private static void CopyFields(Object original, Object copy, Dictionary<Object, Object> copies) {
			for (Type type = original.GetType(); type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!field.IsDefined(typeof(NonSerializedAttribute)))
						field.SetValue(copy, CopyValue(field.GetValue(original), copies));
				}
			}
		}

		private static object CopyValue(object value, Dictionary<Object, Object> copies) {
			if (value is Object obj && copies.TryGetValue(obj, out Object copy))
				return copy;
			if (value is Object[] array) {
				Array copyArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) {
					copyArray.SetValue(CopyValue(array[i], copies), i);
				}
				return copyArray;
			}
			return value;
		}

		/// <summary>
		/// Runs at the end of each frame: detaches what Destroy named and switches it off.
		/// </summary>
		internal static void DestroyPending() {
			foreach (GameObject gameObject in pendingDestroy.ToArray()) {
				gameObject.transform.SetParent(null);
				roots.Remove(gameObject);
				gameObject.SetActive(false);
			}
			pendingDestroy.Clear();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component, IEnumerable {
		[NonSerialized] internal Transform parent;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 localScale = Vector3.one;

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		public void SetParent(Transform newParent) {
			if (parent != null)
				parent.children.Remove(this);
			else
				GameObject.roots.Remove(gameObject);
			parent = newParent;
			if (parent != null)
				parent.children.Add(this);
			else
				GameObject.roots.Add(gameObject);
			GameObject.Refresh(gameObject);
		}

		/// <summary>
		/// Walks a copy of the children, so a loop may move or destroy them.
		/// </summary>
		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}
	}

	public class RectTransform : Transform {
		public Vector2 anchorMin;
		public Vector2 anchorMax;
	}
}
