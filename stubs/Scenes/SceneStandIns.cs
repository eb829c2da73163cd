// Stand-in for the engine's scenes and prefabs: registers a builder for each scene and Resources
// path the scripts load. Each builds only what the scripts use; art is blank.
using UnityEngine;

public static class SceneStandIns
{
	public static void Register ()
	{
		MenuScenes.Register ();
		ShopScenes.Register ();
		UpgradesScenes.Register ();
		InGameScenes.Register ();
		LevelSelectScenes.Register ();
	}

	// a child object (or a root when parent is null)
	public static GameObject Child (GameObject parent, string name)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.SetParent (parent.transform, false);
		return go;
	}

	// a clickable object: the pointer's ray hits its collider
	public static GameObject Button (GameObject parent, string name)
	{
		GameObject go = Child (parent, name);
		go.AddComponent<BoxCollider> ();
		return go;
	}

	public static TextMesh Text (GameObject parent, string name, string text = "")
	{
		TextMesh mesh = Child (parent, name).AddComponent<TextMesh> ();
		mesh.text = text;
		return mesh;
	}

	// an animator whose table maps each trigger to a state
	public static Animator Animator (GameObject go, params string[] triggerAndState)
	{
		Animator animator = go.AddComponent<Animator> ();
		for (int i = 0; i + 1 < triggerAndState.Length; i += 2)
			animator.AddTransition (triggerAndState [i], triggerAndState [i + 1]);
		return animator;
	}
}
