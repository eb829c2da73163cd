// Stand-in for the Unity engine (host): GameObject and Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool asset;       // part of a prefab asset: not in the scene, no callbacks
		internal string prefabPath;         // set on a prefab asset's root
		internal bool keep;                 // DontDestroyOnLoad
		internal bool dying;                // being destroyed: counts as inactive
		bool activeFlag = true;
		readonly Transform tr;

		/// <summary>
		/// Any string can be set as the tag here. Unity throws for a tag that is not defined in the
		/// project's tag list.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any int is kept here. Unity accepts only layers 0 to 31 and logs an error for other
		/// values, such as the -1 that LayerMask.NameToLayer gives for an unknown layer name.
		/// </summary>
		public int layer;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			asset = Host.assetDepth > 0;
			tr = new Transform();
			tr.go = this;
			this.components.Add(tr);
			if (!asset) Host.objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return tr; } }
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy
		{
			get { return !asset && !dead && !dying && activeFlag && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			activeFlag = value;
			Host.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (c is TextMesh && GetComponent<Renderer>() == null) AddComponent<MeshRenderer>();   // [RequireComponent]
			Host.Added(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.dead && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> l = new List<T>();
			foreach (Component c in components) if (!c.dead && c is T) l.Add((T)(object)c);
			return l.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			List<T> l = new List<T>();
			Collect(this, l);
			return l.Count > 0 ? l[0] : default(T);
		}
		static void Collect<T>(GameObject g, List<T> l)
		{
			if (!g.activeInHierarchy) return;
			l.AddRange(g.GetComponents<T>());
			foreach (Transform c in g.tr.children.ToArray()) Collect(c.gameObject, l);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SendMessage(string method) { SendMessage(method, null); }
		public void SendMessage(string method, object value)
		{
			if (!Host.Send(this, method, value)) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		// Active objects only; "a/b" paths match a child b of an object a.
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject g in Host.objects.ToArray())
			{
				if (g.dead || g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
				Transform t = g.tr; int i = parts.Length - 2;
				for (; i >= 0; i--) { t = t.parent; if (t == null || t.name != parts[i]) break; }
				if (i < 0 && (!name.StartsWith("/") || t.parent == null)) return g;
			}
			return null;
		}
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub. Unity throws for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.objects.FindAll(g => !g.dead && g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}


	public class Transform : Component, IEnumerable
	{
		Transform parentTr;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Quaternion localRotation { get { return Quaternion.Euler(localEulerAngles); } set { localEulerAngles = value.eulerAngles; } }
		public Quaternion rotation
		{
			get { return parentTr == null ? localRotation : parentTr.rotation * localRotation; }
			set { localRotation = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value; }
		}
		public Vector3 position
		{
			get { return parentTr == null ? localPosition : parentTr.TransformPoint(localPosition); }
			set { localPosition = parentTr == null ? value : parentTr.InverseTransformPoint(value); }
		}
		public Vector3 lossyScale { get { return parentTr == null ? localScale : Vector3.Scale(parentTr.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(s.x != 0 ? v.x / s.x : 0, s.y != 0 ? v.y / s.y : 0, s.z != 0 ? v.z / s.z : 0);
		}

		public Transform parent { get { return parentTr; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentTr) return;
			Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
			if (parentTr != null) parentTr.children.Remove(this);
			parentTr = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(ps.x != 0 ? scale.x / ps.x : 0, ps.y != 0 ? scale.y / ps.y : 0, ps.z != 0 ? scale.z / ps.z : 0);
			}
			Host.RefreshTree(gameObject);
		}
		public Transform root { get { Transform t = this; while (t.parentTr != null) t = t.parentTr; return t; } }
		// A direct child by name.
		public Transform FindChild(string name) { return children.Find(c => !c.dead && c.name == name); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
