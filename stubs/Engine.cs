// Stand-in for the Unity engine (UnityEngine): the player loop that the host drives in fixed
// frames. Each Step wakes what the host built (Awake, then Start), moves rigid bodies, runs
// Update, due coroutines and invokes, image effects, and then destroys what was marked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		static List<GameObject> objects = new List<GameObject> ();
		static List<Routine> routines = new List<Routine> ();
		static List<Invocation> invocations = new List<Invocation> ();
		static List<Object> doomed = new List<Object> ();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();
		static RenderTexture screen = new RenderTexture ();
		internal static double time;
		internal static int frame;
		internal static string activeScene = "";

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double wakeTime;
			public int wakeFrame;
			public bool stopped;
			public string name;
		}

		class Invocation
		{
			public MonoBehaviour owner;
			public string name;
			public double dueTime;
			public float rate;
			public bool repeat;
		}

		// Clears the scene, the saved prefs and every engine setting, for a fresh start.
		public static void Reset ()
		{
			objects.Clear ();
			routines.Clear ();
			invocations.Clear ();
			doomed.Clear ();
			time = 0;
			frame = 0;
			activeScene = "";
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Physics.gravity = new Vector3 (0, -9.81f, 0);
			PlayerPrefs.DeleteAll ();
			AudioListener.volume = 1;
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
			QualitySettings.level = 2;
			Screen.width = 1920;
			Screen.height = 1080;
			Screen.fullScreen = true;
		}

		// Keeps an object out of the scene, as a prefab asset that Instantiate copies.
		public static void Prefab (GameObject go)
		{
			go.prefab = true;
			objects.Remove (go);
			foreach (Transform child in go.transform.children)
				Prefab (child.gameObject);
		}

		// Delivers a contact the way the physics engine would, to both objects, while both are
		// active and their colliders are on. The message is OnTriggerEnter, OnTriggerExit or
		// OnCollisionStay.
		public static void Contact (GameObject a, GameObject b, string message)
		{
			Collider colliderA = a.GetComponent<Collider> ();
			Collider colliderB = b.GetComponent<Collider> ();
			if (!a.activeInHierarchy || !b.activeInHierarchy || colliderA == null || colliderB == null || !colliderA.enabled || !colliderB.enabled)
				return;
			bool collision = message.StartsWith ("OnCollision");
			a.SendMessage (message, collision ? new Collision (b) : (object)colliderB);
			b.SendMessage (message, collision ? new Collision (a) : (object)colliderA);
		}

		public static void Run (float seconds)
		{
			int frames = (int)Math.Ceiling (seconds / FrameTime - 0.0001);
			for (int i = 0; i < frames; i++)
				Step ();
		}

		public static void Step ()
		{
			Sweep ();
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime;

			// Objects turn live only here and in Instantiate, so a behaviour added to a newly
			// built GameObject is woken at the next Step, not inside AddComponent as Unity does.
			foreach (GameObject go in objects.ToArray ())
				go.live = true;
			foreach (MonoBehaviour b in Behaviours ()) {
				if (!b.awoken && b.gameObject.activeInHierarchy)
					Wake (b);
			}
			foreach (MonoBehaviour b in Behaviours ()) {
				if (!b.started && b.running && !b.destroyed) {
					b.started = true;
					Call (b, "Start");
				}
			}
			// Bodies move once a frame by velocity and gravity only, with no collisions and
			// angularVelocity never applied, unlike Unity's physics step.
			foreach (GameObject go in objects.ToArray ()) {
				Rigidbody body = go.GetComponent<Rigidbody> ();
				if (body != null && !body.isKinematic && go.activeInHierarchy) {
					if (body.useGravity)
						body.velocity += Physics.gravity * Time.deltaTime;
					go.transform.position += body.velocity * Time.deltaTime;
				}
			}
			// This loop never calls FixedUpdate or LateUpdate, which Unity calls each physics step
			// and each frame.
			foreach (MonoBehaviour b in Behaviours ()) {
				if (b.started && b.running && !b.destroyed)
					Call (b, "Update");
			}
			foreach (Routine r in routines.ToArray ()) {
				if (!r.stopped && frame >= r.wakeFrame && time >= r.wakeTime - 1e-6)
					Advance (r);
			}
			foreach (Invocation i in invocations.ToArray ()) {
				while (invocations.Contains (i) && time >= i.dueTime - 1e-6 && !i.owner.destroyed) {
					if (i.repeat)
						i.dueTime += Math.Max (i.rate, 1e-4);
					else
						invocations.Remove (i);
					Call (i.owner, i.name);
				}
			}
			// Every running behaviour gets OnRenderImage here, while Unity calls it only on
			// scripts attached to a camera.
			foreach (MonoBehaviour b in Behaviours ()) {
				if (b.running && !b.destroyed)
					CallMessage (b, "OnRenderImage", screen, screen);
			}
			Sweep ();
		}

		static List<MonoBehaviour> Behaviours ()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour> ();
			foreach (GameObject go in objects.ToArray ()) {
				foreach (Component c in go.components.ToArray ()) {
					if (c is MonoBehaviour b)
						found.Add (b);
				}
			}
			return found;
		}

		internal static void Register (GameObject go)
		{
			objects.Add (go);
		}

		internal static void Attach (GameObject go, Component c)
		{
			c.gameObject = go;
			go.components.Add (c);
			if (c is MonoBehaviour b && go.live && go.activeInHierarchy)
				Wake (b);
		}

		internal static GameObject FindWithTag (string tag)
		{
			foreach (GameObject go in objects) {
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			}
			return null;
		}

		internal static GameObject[] FindAll (string tag)
		{
			return objects.FindAll (go => go.tag == tag && go.activeInHierarchy).ToArray ();
		}

		internal static GameObject Find (string name)
		{
			foreach (GameObject go in objects) {
				if (go.name == name && go.activeInHierarchy)
					return go;
			}
			return null;
		}

		static void Wake (MonoBehaviour b)
		{
			b.awoken = true;
			Call (b, "Awake");
			Refresh (b);
		}

		// Calls OnEnable or OnDisable when a behaviour starts or stops being active and enabled.
		internal static void Refresh (MonoBehaviour b)
		{
			bool now = b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
			if (now == b.running)
				return;
			b.running = now;
			Call (b, now ? "OnEnable" : "OnDisable");
		}

		internal static void ActivityChanged (GameObject go)
		{
			foreach (Component c in go.components.ToArray ()) {
				if (c is MonoBehaviour b) {
					if (go.activeInHierarchy && go.live && !b.awoken)
						Wake (b);
					else
						Refresh (b);
					if (!go.activeInHierarchy)
						StopCoroutines (b);
				}
			}
			foreach (Transform child in go.transform.children.ToArray ()) {
				if (child.gameObject.activeSelf)
					ActivityChanged (child.gameObject);
			}
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator body, string name = null)
		{
			if (!owner.gameObject.activeInHierarchy) {
				Debug.Log ("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = owner, body = body, name = name };
			routines.Add (r);
			Advance (r);
			return new Coroutine ();
		}

		static void Advance (Routine r)
		{
			bool more = r.body.MoveNext ();
			if (!more || r.stopped) {
				routines.Remove (r);
				return;
			}
			r.wakeFrame = frame + 1;
			// Only WaitForSeconds delays a coroutine here; any other yielded value, a nested
			// coroutine or WaitForEndOfFrame included, resumes it after the next frame's Update,
			// where Unity waits for that coroutine to end or for the frame's end.
			r.wakeTime = r.body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
		}

		// Stops the owner's coroutines, or only those started by the method name given.
		internal static void StopCoroutines (MonoBehaviour owner, string name = null)
		{
			foreach (Routine r in routines.ToArray ()) {
				if (r.owner == (object)owner && (name == null || r.name == name)) {
					r.stopped = true;
					routines.Remove (r);
				}
			}
		}

		internal static void Invoke (MonoBehaviour owner, string name, float delay, float rate, bool repeat)
		{
			invocations.Add (new Invocation { owner = owner, name = name, dueTime = time + delay, rate = rate, repeat = repeat });
		}

		internal static void CancelInvoke (MonoBehaviour owner, string name)
		{
			invocations.RemoveAll (i => i.owner == (object)owner && (name == null || i.name == name));
		}

		internal static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = CloneTree (original, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Value is MonoBehaviour b)
					CopyFields ((MonoBehaviour)pair.Key, b, map);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Object o in map.Values) {
				if (o is GameObject go)
					go.live = true;
			}
			foreach (Object o in map.Values) {
				if (o is MonoBehaviour b && b.gameObject.activeInHierarchy && !b.awoken)
					Wake (b);
			}
			return copy;
		}

		static GameObject CloneTree (GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject (original.name + "(Clone)");
			copy.tag = original.tag;
			copy.active = original.active;
			copy.components.Clear ();
			map [original] = copy;
			foreach (Component c in original.components) {
				if (c.destroyed)
					continue;
				Component clone = c is MonoBehaviour ? (Component)Activator.CreateInstance (c.GetType ()) : c.CloneFor (copy);
				clone.gameObject = copy;
				if (clone is Behaviour behaviour && c is Behaviour source)
					behaviour.enabled = source.enabled;
				copy.components.Add (clone);
				map [c] = clone;
				if (clone is Transform t)
					copy.transform = t;
			}
			foreach (Transform child in original.transform.children) {
				GameObject childCopy = CloneTree (child.gameObject, map);
				childCopy.transform.parent = copy.transform;
			}
			return copy;
		}

		// Copies what Unity serializes: public fields and [SerializeField] ones, with references
		// into the copied hierarchy pointed at the copies.
		static void CopyFields (MonoBehaviour from, MonoBehaviour to, Dictionary<Object, Object> map)
		{
			for (Type type = from.GetType (); type != typeof (MonoBehaviour); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!field.IsPublic && !field.IsDefined (typeof (SerializeField)))
						continue;
					field.SetValue (to, CopyValue (field.GetValue (from), map));
				}
			}
		}

		static object CopyValue (object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue (o, out Object mapped) ? mapped : o;
			if (value is Array array) {
				Array copy = (Array)array.Clone ();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue (CopyValue (copy.GetValue (i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType ().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in list)
					copy.Add (CopyValue (item, map));
				return copy;
			}
			// Any other value is handed over as it is, so an instance of a serializable class ends
			// up shared by original and copy, where Unity's serializer gives the copy its own.
			return value;
		}

		internal static void Destroy (Object obj)
		{
			if ((object)obj != null && !doomed.Contains (obj))
				doomed.Add (obj);
		}

		static void Sweep ()
		{
			while (doomed.Count > 0) {
				Object obj = doomed [0];
				doomed.RemoveAt (0);
				if (obj is GameObject go)
					Remove (go);
				else if (obj is Component c)
					RemoveComponent (c);
			}
		}

		static void Remove (GameObject go)
		{
			if (go.destroyed)
				return;
			foreach (Transform child in go.transform.children.ToArray ())
				Remove (child.gameObject);
			foreach (Component c in go.components.ToArray ())
				RemoveComponent (c);
			go.destroyed = true;
			objects.Remove (go);
			if (go.transform.parent != null)
				go.transform.parent.children.Remove (go.transform);
		}

		static void RemoveComponent (Component c)
		{
			if (c.destroyed)
				return;
			c.destroyed = true;
			// Only OnDisable runs here, through Refresh and only if the behaviour was running;
			// OnDestroy is never called, while Unity calls it on each destroyed behaviour that had
			// awoken.
			if (c is MonoBehaviour b) {
				Refresh (b);
				StopCoroutines (b);
				CancelInvoke (b, null);
			}
		}

		/// <summary>
		/// Unlike Unity's LoadScene, no objects of the named scene are built: only the name is
		/// kept, and the objects present now are marked, to go at the next Sweep.
		/// </summary>
		internal static void LoadScene (string sceneName)
		{
			activeScene = sceneName;
			foreach (GameObject go in objects.ToArray ())
				Destroy (go);
		}

		internal static void Call (MonoBehaviour b, string name)
		{
			CallMessage (b, name);
		}

		// Finds a method by name on the behaviour's class or its bases, private ones too, taking
		// the given arguments, and calls it; a missing method is skipped.
		internal static void CallMessage (MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo method = Find (b.GetType (), name, args.Length);
			if (method == null && args.Length == 1)
				method = Find (b.GetType (), name, 0);
			if (method == null)
				return;
			try {
				method.Invoke (b, method.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}

		static MethodInfo Find (Type type, string name, int count)
		{
			if (methods.TryGetValue ((type, name, count), out MethodInfo cached))
				return cached;
			MethodInfo found = null;
			for (Type t = type; t != null && found == null && t != typeof (MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters ().Length == count) {
						found = m;
						break;
					}
				}
			}
			methods [(type, name, count)] = found;
			return found;
		}
	}
}
