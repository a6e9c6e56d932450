using System;
using System.Collections.Generic;
using UnityEngine;

// the level: its map, the player, the live entities and the frame loop that runs them
public class Game : MonoBehaviour
{
	public static Game Instance;
	// what the game shows beside the sprites (hits, deaths, sounds...): the host prints it
	public static Action<string> onLog;

	public FxManager fxManager = new FxManager ();
	public Player player;
	/// <summary>
	/// An empty map until a level sets one.
	/// </summary>
	public GameMap map = new GameMap (new string[0]);
	public FixedTimer fixedTimer = new FixedTimer ();
	public CamView camView = new CamView ();
	public Hud hud;
	public List<Entity> entities = new List<Entity> ();

	private bool paused;
	private REventListeners listeners = new REventListeners ();

	public bool Paused {
		get { return paused; }
		set {
			if (paused == value) {
				return;
			}
			paused = value;
			var evt = new REvent (REvent.GAME_PAUSE_CHANGE, value);
			listeners.DispatchEvent (evt);
			// Iterates over a copy, so a handler may add or remove entities.
			foreach (var entity in entities.ToArray ()) {
				entity.DispatchEvent (evt);
			}
		}
	}

	public static void log (string message)
	{
		if (onLog != null) {
			onLog (message);
		}
	}

	void Awake ()
	{
		Instance = this;
		hud = new Hud ();
	}

	public void AddListener (string type, Action<REvent> listener)
	{
		listeners.AddListener (type, listener);
	}

	public void RemoveListener (string type, Action<REvent> listener)
	{
		listeners.RemoveListener (type, listener);
	}

	public void addEntity (Entity entity)
	{
		entities.Add (entity);
	}

	public void removeEntity (Entity entity)
	{
		entities.Remove (entity);
		// Removing also destroys the entity's GameObject.
		if (entity != null && entity.gameObject != null) {
			Destroy (entity.gameObject);
		}
	}

	// an entity placed in the scene starts as the level loads it
	public void startEntity (Entity entity)
	{
		entity.isStarted = true;
		// Read before reset, whose applyTransform writes x and y into the transform.
		Vector3 pos = entity.transform.position;
		entity.reset ();
		// after reset, which sets the enemy's startOffsetX/Y
		entity.resetInitPosition (Mathf.FloorToInt (pos.x / map.tileW), Mathf.FloorToInt (pos.y / map.tileH));
		entity.resetParamWithConfig ();
		entity.after_reset ();
	}

	void Update ()
	{
		float dt = fixedTimer.dt;
		// New entities are started before the update pass, so they run in the same frame.
		foreach (var entity in entities.ToArray ()) {
			if (!entity.isStarted) {
				startEntity (entity);
			}
		}
		if (!paused) {
			foreach (var entity in entities.ToArray ()) {
				// Skips entities removed earlier in this pass or inactive, such as a spread
				// EnemyBossGhost.
				if (entities.Contains (entity) && entity.gameObject.activeInHierarchy) {
					// Always 1, so movement is counted per frame.
					entity.onEnterFrame (1);
				}
			}
		}
		// Updated even while paused; it is told the pause state.
		TimemachineMng.Instance.update (dt, paused);
	}
}
