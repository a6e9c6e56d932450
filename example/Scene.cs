// The host's part, as Unity would do it: builds a scene from a scene file (the map, the player and each
// object as its prefab would hold it), runs frames, delivers key presses and clicks, and prints the trace.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DarkTonic.MasterAudio;
using UnityEngine;

public class Scene
{
	/// <summary>
	/// Every object spawned or emitted, by name; a later object with the same name replaces the
	/// earlier one here, so later commands reach only the newer one.
	/// </summary>
	public readonly Dictionary<string, Component> named = new Dictionary<string, Component> ();
	/// <summary>
	/// The object most recently spawned or emitted; Click reads its fields.
	/// </summary>
	public Component last;
	private readonly Action<string> print;
	/// <summary>
	/// The line last printed for each component; Report prints a new line only when it differs from
	/// this one.
	/// </summary>
	private readonly Dictionary<Component, string> shown = new Dictionary<Component, string> ();
	/// <summary>
	/// Keys pressed since the last frame; Run sets them as pressed for exactly one frame, then
	/// empties the list.
	/// </summary>
	private readonly List<string> pressed = new List<string> ();

	/// <summary>
	/// The scene built most recently; the sound handler and Convert reach the scene through it, so
	/// they always use the latest Scene.
	/// </summary>
	private static Scene current;

	static Scene ()
	{
		// Added once for the type, this handler prints every played sound through the current
		// scene, with colons in the text turned into spaces; a Scene must exist before any sound
		// plays.
		MasterAudio.Played += sound => current.print ("f=" + Time.frameCount + " " + sound.Replace (":", " "));
	}

	public Scene (Action<string> print = null)
	{
		// A null printer becomes one that drops every line, so print is never null.
		this.print = print ?? (line => { });
		// The engine loop and the time machine are reset before the new Game object is made, and
		// Game's log is routed to this scene's printer with the frame count in front.
		EngineLoop.Reset ();
		TimemachineMng.Instance.clear ();
		new GameObject ("Game").AddComponent<Game> ();
		Game.onLog = message => this.print ("f=" + Time.frameCount + " " + message);
		current = this;
	}

	public void Play (string text)
	{
		// Carriage returns are removed first, so Windows line ends never leave a stray '\r' in the
		// last word.
		var lines = text.Replace ("\r", "").Split ('\n');
		for (int i = 0; i < lines.Length; i++) {
			// Text after '#' is a comment; words are split on spaces and tabs, and lines with no
			// words are skipped.
			var words = lines [i].Split ('#') [0].Split (new[]{ ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			if (words [0] == "map") {
				var rows = new List<string> ();
				// After "map", each following non-blank line is a row, up to a blank line or the
				// end; rows are not cut at '#', since '#' marks a solid tile there, and i stops on
				// the blank line, which the outer loop then steps past.
				while (++i < lines.Length && lines [i].Trim ().Length > 0) {
					rows.Add (lines [i].Trim ());
				}
				Game.Instance.map = new GameMap (rows.ToArray ());
			} else {
				Command (words);
			}
		}
	}

	public void Command (params string[] words)
	{
		// Only words after the command that contain '=' are options: the key is the text before
		// the first '=', the value the rest; a repeated key makes ToDictionary throw.
		var options = words.Skip (1).Where (w => w.Contains ("=")).ToDictionary (w => w.Substring (0, w.IndexOf ('=')), w => w.Substring (w.IndexOf ('=') + 1));
		// plain keeps the command at index 0, so "spawn Enemy 32 48 maxVel=2" gives plain[1]
		// Enemy, plain[2] 32, plain[3] 48.
		var plain = words.Where (w => !w.Contains ("=")).ToArray ();
		switch (words [0]) {
		case "player":
			// The player is always registered as "player", which the Emit default and other
			// commands can then name.
			var player = Spawn (typeof(Player), "player", Float (plain [1]), Float (plain [2]), options);
			Game.Instance.player = (Player)player;
			break;
		case "spawn":
			Spawn (FindType (plain [1]), null, Float (plain [2]), Float (plain [3]), options);
			break;
		case "emit":
			Emit (FindType (plain [1]), options);
			break;
		case "run":
			Run (int.Parse (plain [1]));
			break;
		case "call":
			// Words after the method name are passed as strings and converted to each parameter's
			// type by Call.
			Call (Target (plain [1]), plain [2], plain.Skip (3).ToArray ());
			break;
		case "set":
			// FIELD=VALUE on a named object, e.g. a state the game itself would pick at random
			foreach (var option in options) {
				// The named object must already exist; each value is converted to the field's
				// type, and private or inherited fields are found as well.
				var setField = FindField (Find (plain [1]).GetType (), option.Key);
				setField.SetValue (Find (plain [1]), Convert (option.Value, setField.FieldType));
			}
			break;
		case "press":
			// Only keys known to Keys can be pressed; the press is seen by the next frame that Run
			// plays.
			if (!Keys ().ContainsKey (plain [1])) {
				throw new Exception ("unknown key: " + plain [1]);
			}
			pressed.Add (plain [1]);
			break;
		case "click":
			// With no index the field itself is clicked; with one, the field is read as a list and
			// that item is clicked.
			Click (plain [1], plain.Length > 2 ? int.Parse (plain [2]) : -1);
			break;
		default:
			throw new Exception ("unknown command: " + words [0]);
		}
	}

	public static Type FindType (string name)
	{
		// The class is looked up by full name in the assembly that holds Game, so a name must
		// include any namespace.
		var type = typeof(Game).Assembly.GetType (name);
		if (type == null) {
			throw new Exception ("no class " + name);
		}
		return type;
	}

	public Component Find (string name)
	{
		return named [name];
	}

	// a named object, or a static path such as Main.playerStats or GameData.Instance.m_savedData.listVolume
	public object Target (string name)
	{
		// A name placed in the scene wins over a class path of the same text.
		if (named.ContainsKey (name)) {
			return named [name];
		}
		var path = name.Split ('.');
		object target = null;
		var type = FindType (path [0]);
		// The first segment after the class reads a public static field (target null), each later
		// one an instance field of the value got so far; a null value on the way makes GetType
		// throw.
		for (int i = 1; i < path.Length; i++) {
			target = type.GetField (path [i]).GetValue (target);
			type = target.GetType ();
		}
		return target;
	}

	public T Get<T> (string name) where T : Component
	{
		// The cast throws if the object under that name is not a T.
		return (T)named [name];
	}

	// an object placed in the scene: its prefab's parts, its fields and params
	public Component Spawn (Type type, string name, float x, float y, Dictionary<string, string> options)
	{
		if (name == null) {
			// Unnamed objects take the name option, else their class name, so two unnamed objects
			// of one class share a name.
			name = options.ContainsKey ("name") ? options ["name"] : type.Name;
		}
		var go = new GameObject (name);
		go.transform.position = new Vector3 (x, y);
		var component = go.AddComponent (type);
		foreach (var option in options) {
			// These options need the parts to exist, so they are skipped here and handled after
			// AddParts.
			if (option.Key == "name" || option.Key.Contains (".") || option.Value.StartsWith ("in:")) {
				continue;
			}
			if (option.Key == "params") {
				((Entity)component).paramConfig = new EntityParamConfig { stringParamArr = option.Value.Split (',') };
				continue;
			}
			var field = FindField (type, option.Key);
			// A box field takes WIDTHxHEIGHT, e.g. "watchCollider=64x32" gives a box 64 by 32 with
			// depth 1.
			if (typeof(BoxCollider).IsAssignableFrom (field.FieldType)) {
				var size = option.Value.Split ('x');
				// the prefab's own box (the body) keeps its place; another is a part centred on the object
				var box = (BoxCollider)field.GetValue (component) ?? (BoxCollider)AddPart (go, option.Key, typeof(BoxCollider));
				box.size = new Vector3 (Float (size [0]), Float (size [1]), 1);
				field.SetValue (component, box);
			} else if (field.FieldType.IsGenericType && typeof(IList).IsAssignableFrom (field.FieldType)) {
				// a list of parts: that many plain child objects
				var list = (IList)Activator.CreateInstance (field.FieldType);
				// The value is a count: "bones=3" adds children bones0, bones1 and bones2 with the
				// list's item type.
				for (int n = 0; n < int.Parse (option.Value); n++) {
					list.Add (AddPart (go, option.Key + n, field.FieldType.GetGenericArguments () [0]));
				}
				field.SetValue (component, list);
			} else if (option.Value == "parts") {
				// a part with the parts that it holds in the prefab
				var part = AddPart (go, option.Key, field.FieldType);
				AddParts (part);
				field.SetValue (component, part);
			} else {
				field.SetValue (component, Convert (option.Value, field.FieldType));
			}
		}
		// AddParts runs after the options because it skips fields already holding a Unity object,
		// so parts set above are kept.
		AddParts (component);
		// PART=in:OTHER: that part sits inside another part of the prefab
		foreach (var option in options.Where (o => o.Value.StartsWith ("in:"))) {
			// Both parts exist by now, given by an option or by AddParts.
			var part = (Component)FindField (type, option.Key).GetValue (component);
			part.transform.SetParent (((Component)FindField (type, option.Value.Substring (3)).GetValue (component)).transform);
		}
		// PART.FIELD=VALUE sets a field of a part, as the prefab holds it
		foreach (var option in options.Where (o => o.Key.Contains ("."))) {
			var path = option.Key.Split ('.');
			// The part is read after AddParts, so an unset part field has been filled; a part
			// still null makes GetType throw.
			var part = FindField (type, path [0]).GetValue (component);
			var field = FindField (part.GetType (), path [1]);
			field.SetValue (part, Convert (option.Value, field.FieldType));
		}
		named [name] = component;
		last = component;
		return component;
	}

	// the unset parts a prefab would hold: a plain child object for each Component or GameObject field
	// (and, out of entities, the parts of those parts)
	private static void AddParts (Component component)
	{
		// Fields come from the type and its bases down to MonoBehaviour.
		foreach (var field in AllFields (component.GetType ())) {
			var type = field.FieldType;
			// Static fields, fields already set, MovieClip fields and non-public fields are left
			// as they are.
			if (field.IsStatic || field.GetValue (component) as UnityEngine.Object != null || typeof(MovieClip).IsAssignableFrom (type)
				|| !field.IsPublic) {
				continue;
			}
			if (type == typeof(GameObject)) {
				field.SetValue (component, AddPart (component.gameObject, field.Name, null).gameObject);
			} else if (typeof(Component).IsAssignableFrom (type) && type != typeof(Component) && !type.IsAbstract) {
				var part = AddPart (component.gameObject, field.Name, type);
				field.SetValue (component, part);
				// Parts are filled in depth only under non-entity components and only for
				// MonoBehaviour parts; an entity's parts get one level.
				if (!(component is Entity) && part is MonoBehaviour) {
					AddParts (part);
				}
			}
		}
	}

	private static Component AddPart (GameObject parent, string name, Type type)
	{
		var child = new GameObject (name);
		child.transform.SetParent (parent.transform);
		child.transform.localPosition = Vector3.zero;
		// A GameObject or Transform field gets the child's own transform; any other type gets a
		// new component on the child.
		return type == null || type == typeof(Transform) ? child.transform : child.AddComponent (type);
	}

	private static IEnumerable<FieldInfo> AllFields (Type type)
	{
		// The walk stops before MonoBehaviour, so the engine's own base fields are never listed;
		// DeclaredOnly keeps each field from being yielded twice.
		for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType) {
			foreach (var field in type.GetFields (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
				yield return field;
			}
		}
	}

	private static FieldInfo FindField (Type type, string name)
	{
		// The first match wins, so a field of the subclass hides a base field of the same name.
		var field = AllFields (type).FirstOrDefault (f => f.Name == name);
		if (field == null) {
			throw new Exception (type.Name + " has no field " + name);
		}
		return field;
	}

	// fxManager.emitNewSimpleProjectileByT<T>(owner), then ReadyToShoot
	public SimpleProjectile Emit (Type type, Dictionary<string, string> options)
	{
		// Without an owner option the projectile belongs to the player.
		var owner = options.ContainsKey ("owner") ? (Entity)Find (options ["owner"]) : Game.Instance.player;
		var method = typeof(FxManager).GetMethod ("emitNewSimpleProjectileByT").MakeGenericMethod (type);
		// shootAtOnce is false, so ReadyToShoot runs only below, after the name and forced
		// position are set.
		var projectile = (SimpleProjectile)method.Invoke (Game.Instance.fxManager, new object[]{ owner, false });
		if (options.ContainsKey ("name")) {
			projectile.gameObject.name = options ["name"];
		}
		if (options.ContainsKey ("x") || options.ContainsKey ("y")) {
			// A missing coordinate is taken from the owner, e.g. only x=100 with the owner at y 48
			// gives 100,48.
			projectile.config.forcePos = new Vector2 (options.ContainsKey ("x") ? Float (options ["x"]) : owner.x, options.ContainsKey ("y") ? Float (options ["y"]) : owner.y);
		}
		projectile.ReadyToShoot ();
		// The projectile is registered under its game object's name, the class name unless a name
		// option was given.
		named [projectile.name] = projectile;
		last = projectile;
		return projectile;
	}

	public object Call (object target, string methodName, params string[] args)
	{
		// Picks the first instance method by that name whose required parameters are no more than
		// the words given and whose parameters are at least as many; static methods are not found.
		var method = target.GetType ().GetMethods (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
			.First (m => m.Name == methodName && m.GetParameters ().Count (p => !p.IsOptional) <= args.Length && m.GetParameters ().Length >= args.Length);
		var parameters = method.GetParameters ();
		var values = new object[parameters.Length];
		for (int i = 0; i < parameters.Length; i++) {
			// Parameters with no word take their default values.
			values [i] = i < args.Length ? Convert (args [i], parameters [i].ParameterType) : parameters [i].DefaultValue;
		}
		return method.Invoke (target, values);
	}

	public void Click (string fieldName, int index)
	{
		var value = FindField (last.GetType (), fieldName).GetValue (last);
		// A non-negative index reads the field as an IList and takes that item.
		var item = index >= 0 ? ((IList)value) [index] : value;
		((tk2dUIItem)item).SimulateClick ();
	}

	private static object Convert (string text, Type type)
	{
		// The checks run in order: strings, enums by name, entities by scene name, "null", x,y
		// vectors, classes by name, then anything else through ChangeType.
		if (type == typeof(string)) {
			return text;
		}
		if (type.IsEnum) {
			return Enum.Parse (type, text);
		}
		if (typeof(Entity).IsAssignableFrom (type)) {
			// a named object (owner=mage), else none
			return current.named.ContainsKey (text) ? current.named [text] : null;
		}
		if (text == "null") {
			return null;
		}
		if (type == typeof(Vector3)) {
			// x,y
			var xy = text.Split (',');
			return new Vector3 (Float (xy [0]), Float (xy [1]));
		}
		// Any other reference type gets a new instance of the class named, made with its
		// parameterless constructor.
		if (type.IsClass) {
			// an object of the class named, e.g. WindowAnimateParam_SlideIn
			return Activator.CreateInstance (FindType (text));
		}
		// Numbers and bools parse with the invariant culture, so "1.5" reads the same on every
		// machine.
		return System.Convert.ChangeType (text, type, CultureInfo.InvariantCulture);
	}

	private static float Float (string text)
	{
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	// frames as Unity runs them, each followed by the lines of what changed
	public void Run (int frames)
	{
		for (int i = 0; i < frames; i++) {
			// The key map is rebuilt each frame from the device that is active then.
			var keys = Keys ();
			foreach (var key in keys) {
				// A pressed key is true during exactly one EngineLoop.Frame and false again
				// afterwards.
				key.Value.WasPressed = pressed.Contains (key.Key);
			}
			EngineLoop.Frame ();
			foreach (var key in keys.Values) {
				key.WasPressed = false;
			}
			pressed.Clear ();
			Show ();
		}
	}

	// the keys a scene can press, as they reach the InControl device
	private static Dictionary<string, InControl.InputControl> Keys ()
	{
		var device = InControl.InputManager.ActiveDevice;
		return new Dictionary<string, InControl.InputControl> { { "Esc", device.Back }, { "Left", device.DPadLeft }, { "Right", device.DPadRight },
			{ "Up", device.DPadUp }, { "Down", device.DPadDown }, { "Command", device.Command } };
	}

	private void Show ()
	{
		foreach (var entity in Game.Instance.entities.ToArray ()) {
			// Alpha, rotation and scale appear only when they differ from 1, 0 and 1, e.g. "x=32
			// y=48 state=1 hp=3".
			var line = entity.GetType ().Name + " x=" + Round (entity.x) + " y=" + Round (entity.y) + " state=" + entity.state
			           + " hp=" + entity.health + (entity.alive ? "" : " dead") + (entity.alpha != 1 ? " alpha=" + Round (entity.alpha) : "")
			           + (entity.rotation != 0 ? " rot=" + Round (entity.rotation) : "") + (entity.scaleY != 1 ? " scale=" + Round (entity.scaleY) : "");
			Report (entity, line);
		}
		// the shown windows and tabs: where they are and the texts on them
		foreach (var ui in named.Values.Where (c => (c is CustomWindow || c is CustomTabSubview) && c.gameObject.activeInHierarchy).ToArray ()) {
			var texts = Enumerable.Range (0, ui.transform.childCount).Select (i => ui.transform.GetChild (i).GetComponent<tk2dTextMesh> ())
				.Where (text => text != null).Select (text => " " + text.name + "=\"" + text.text + "\"");
			Report (ui, ui.GetType ().Name + " x=" + Round (ui.transform.localPosition.x) + " y=" + Round (ui.transform.localPosition.y) + string.Concat (texts));
		}
		// the laser warning markers: where they are, or hidden
		foreach (var marker in named.Values.OfType<PreLaser> ()) {
			// A marker shows its world position, or "hidden" when its own game object is inactive.
			Report (marker, "PreLaser" + (marker.gameObject.activeSelf ? " x=" + Round (marker.transform.position.x) + " y=" + Round (marker.transform.position.y) : " hidden"));
		}
	}

	private void Report (Component component, string line)
	{
		string before;
		// The first line for a component always prints; after that only changes print.
		if (!shown.TryGetValue (component, out before) || before != line) {
			shown [component] = line;
			print ("f=" + Time.frameCount + " " + component.name + " " + line);
		}
	}

	private static string Round (float value)
	{
		// Keeps at most two decimals and drops trailing zeros: 3 gives "3", 12.5 gives "12.5",
		// 0.333 gives "0.33".
		return value.ToString ("0.##", CultureInfo.InvariantCulture);
	}
}
