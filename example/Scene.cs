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
	public readonly Dictionary<string, Component> named = new Dictionary<string, Component> ();
	public Component last;
	private readonly Action<string> print;
	private readonly Dictionary<Entity, string> shown = new Dictionary<Entity, string> ();
	private readonly List<string> pressed = new List<string> ();

	private static Scene current;

	static Scene ()
	{
		MasterAudio.Played += sound => current.print ("f=" + Time.frameCount + " " + sound.Replace (":", " "));
	}

	public Scene (Action<string> print = null)
	{
		this.print = print ?? (line => { });
		EngineLoop.Reset ();
		TimemachineMng.Instance.clear ();
		new GameObject ("Game").AddComponent<Game> ();
		Game.onLog = message => this.print ("f=" + Time.frameCount + " " + message);
		current = this;
	}

	public void Play (string text)
	{
		var lines = text.Replace ("\r", "").Split ('\n');
		for (int i = 0; i < lines.Length; i++) {
			var words = lines [i].Split ('#') [0].Split (new[]{ ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			if (words [0] == "map") {
				var rows = new List<string> ();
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
		var options = words.Skip (1).Where (w => w.Contains ("=")).ToDictionary (w => w.Substring (0, w.IndexOf ('=')), w => w.Substring (w.IndexOf ('=') + 1));
		var plain = words.Where (w => !w.Contains ("=")).ToArray ();
		switch (words [0]) {
		case "player":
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
			Call (Find (plain [1]), plain [2], plain.Skip (3).ToArray ());
			break;
		case "press":
			pressed.Add (plain [1]);
			break;
		case "click":
			Click (plain [1], plain.Length > 2 ? int.Parse (plain [2]) : -1);
			break;
		default:
			throw new Exception ("unknown command: " + words [0]);
		}
	}

	public static Type FindType (string name)
	{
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

	public T Get<T> (string name) where T : Component
	{
		return (T)named [name];
	}

	// an object placed in the scene: its prefab's parts, its fields and params
	public Component Spawn (Type type, string name, float x, float y, Dictionary<string, string> options)
	{
		if (name == null) {
			name = options.ContainsKey ("name") ? options ["name"] : type.Name;
		}
		var go = new GameObject (name);
		go.transform.position = new Vector3 (x, y);
		var component = go.AddComponent (type);
		foreach (var option in options) {
			if (option.Key == "name") {
				continue;
			}
			if (option.Key == "params") {
				((Entity)component).paramConfig = new EntityParamConfig { stringParamArr = option.Value.Split (',') };
				continue;
			}
			var field = FindField (type, option.Key);
			if (typeof(BoxCollider).IsAssignableFrom (field.FieldType)) {
				var size = option.Value.Split ('x');
				var box = (BoxCollider)AddPart (go, option.Key, typeof(BoxCollider));
				box.size = new Vector3 (Float (size [0]), Float (size [1]), 1);
				box.center = new Vector3 (0, Float (size [1]) / 2);
				field.SetValue (component, box);
			} else {
				field.SetValue (component, Convert (option.Value, field.FieldType));
			}
		}
		AddParts (component);
		named [name] = component;
		last = component;
		return component;
	}

	// the unset parts a prefab would hold: a plain child object for each Component or GameObject field
	private static void AddParts (Component component)
	{
		foreach (var field in AllFields (component.GetType ())) {
			var type = field.FieldType;
			if (field.IsStatic || field.GetValue (component) as UnityEngine.Object != null || typeof(MovieClip).IsAssignableFrom (type)
				|| !field.IsPublic) {
				continue;
			}
			if (type == typeof(GameObject)) {
				field.SetValue (component, AddPart (component.gameObject, field.Name, null).gameObject);
			} else if (typeof(Component).IsAssignableFrom (type) && type != typeof(Component) && !type.IsAbstract) {
				field.SetValue (component, AddPart (component.gameObject, field.Name, type));
			}
		}
	}

	private static Component AddPart (GameObject parent, string name, Type type)
	{
		var child = new GameObject (name);
		child.transform.SetParent (parent.transform);
		child.transform.localPosition = Vector3.zero;
		return type == null ? child.transform : child.AddComponent (type);
	}

	private static IEnumerable<FieldInfo> AllFields (Type type)
	{
		for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType) {
			foreach (var field in type.GetFields (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
				yield return field;
			}
		}
	}

	private static FieldInfo FindField (Type type, string name)
	{
		var field = AllFields (type).FirstOrDefault (f => f.Name == name);
		if (field == null) {
			throw new Exception (type.Name + " has no field " + name);
		}
		return field;
	}

	// fxManager.emitNewSimpleProjectileByT<T>(owner), then ReadyToShoot
	public SimpleProjectile Emit (Type type, Dictionary<string, string> options)
	{
		var owner = options.ContainsKey ("owner") ? (Entity)Find (options ["owner"]) : Game.Instance.player;
		var method = typeof(FxManager).GetMethod ("emitNewSimpleProjectileByT").MakeGenericMethod (type);
		var projectile = (SimpleProjectile)method.Invoke (Game.Instance.fxManager, new object[]{ owner, false });
		if (options.ContainsKey ("name")) {
			projectile.gameObject.name = options ["name"];
		}
		if (options.ContainsKey ("x") || options.ContainsKey ("y")) {
			projectile.config.forcePos = new Vector2 (options.ContainsKey ("x") ? Float (options ["x"]) : owner.x, options.ContainsKey ("y") ? Float (options ["y"]) : owner.y);
		}
		projectile.ReadyToShoot ();
		named [projectile.name] = projectile;
		last = projectile;
		return projectile;
	}

	public object Call (Component target, string methodName, params string[] args)
	{
		var method = target.GetType ().GetMethods (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
			.First (m => m.Name == methodName && m.GetParameters ().Count (p => !p.IsOptional) <= args.Length && m.GetParameters ().Length >= args.Length);
		var parameters = method.GetParameters ();
		var values = new object[parameters.Length];
		for (int i = 0; i < parameters.Length; i++) {
			values [i] = i < args.Length ? Convert (args [i], parameters [i].ParameterType) : parameters [i].DefaultValue;
		}
		return method.Invoke (target, values);
	}

	public void Click (string fieldName, int index)
	{
		var value = FindField (last.GetType (), fieldName).GetValue (last);
		var item = index >= 0 ? ((IList)value) [index] : value;
		((tk2dUIItem)item).SimulateClick ();
	}

	private static object Convert (string text, Type type)
	{
		if (type == typeof(string)) {
			return text;
		}
		if (type.IsEnum) {
			return Enum.Parse (type, text);
		}
		if (typeof(Entity).IsAssignableFrom (type)) {
			return null;
		}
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
			InControl.InputManager.ActiveDevice.Command.WasPressed = pressed.Contains ("Command");
			EngineLoop.Frame ();
			InControl.InputManager.ActiveDevice.Command.WasPressed = false;
			pressed.Clear ();
			Show ();
		}
	}

	private void Show ()
	{
		foreach (var entity in Game.Instance.entities.ToArray ()) {
			var line = entity.GetType ().Name + " x=" + Round (entity.x) + " y=" + Round (entity.y) + " state=" + entity.state
			           + " hp=" + entity.health + (entity.alive ? "" : " dead");
			string before;
			if (!shown.TryGetValue (entity, out before) || before != line) {
				shown [entity] = line;
				print ("f=" + Time.frameCount + " " + entity.name + " " + line);
			}
		}
	}

	private static string Round (float value)
	{
		return value.ToString ("0.##", CultureInfo.InvariantCulture);
	}
}
