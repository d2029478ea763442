using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Global and the stand-in's scene are static, as in Unity: each test starts from a fresh Global, no
// saved progress and an empty scene.
static class fresh {

	// Global's values as the program starts, taken before any test changes them.
	static readonly Dictionary<FieldInfo, object> initial = values ();

	static Dictionary<FieldInfo, object> values () {
		Dictionary<FieldInfo, object> v = new Dictionary<FieldInfo, object> ();
		foreach (FieldInfo f in typeof(Global).GetFields (BindingFlags.Public | BindingFlags.Static)) {
			v [f] = copy (f.GetValue (null));
		}
		return v;
	}
	static object copy (object value) {
		return value is System.Array ? ((System.Array)value).Clone () : value;
	}

	public static void scene () {
		File.Delete ("playerprefs.txt");
		newrun ();
	}

	// As a new run of the program: Global as at start, an empty scene, saved progress read anew.
	public static void newrun () {
		foreach (KeyValuePair<FieldInfo, object> f in initial) {
			f.Key.SetValue (null, copy (f.Value));
		}
		Scene.Reset ();
		Random.InitState (1);
	}

	public static void frames (int n) {
		for (int i = 0; i < n; i++) {
			Scene.Step ();
		}
	}
}
