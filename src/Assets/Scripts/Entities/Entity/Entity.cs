/*
 * A level object that registers itself with Game in Awake, is reset by Game.startEntity and is
 * then stepped by onEnterFrame each frame. A step runs the AI, then handleMovement, which adds
 * gravity to the per-frame velocity and moves each axis through moveAxis while onBlocked raises
 * the collision events. It then runs handleAnimation, which loops the frame zone keyed by state,
 * then applyTransform and the contact test against the player. x and y are the position of record,
 * and the transform copies them. When health reaches zero, die either plays a death zone or calls
 * finishDie, which removes the entity from Game.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// everything that lives in the level: it moves with tile collision, plays the zone of its state and takes hits
public class Entity : MovieClip
{
	// seconds a frame of a clip is shown
	public const float aniFrameTime = 1f / 15f;

	/// <summary>
	/// Displacement per frame in px: moveAxis moves by the whole value each frame and does not
	/// scale it by dt.
	/// </summary>
	public float xVel;
	public float yVel;
	/// <summary>
	/// Holds yVel after gravity is added but before a collision can zero it.
	/// </summary>
	public float yVelSrc;
	public float scaleX = 1;
	public float scaleY = 1;
	public float rotation;
	public float alpha = 1;
	/// <summary>
	/// Maps a state to the (first, last) frame of its zone, both ends included. It is a copy made
	/// by rebuildAnimationClip.
	/// </summary>
	public Dictionary<int, Vector2> dicFrameZone = new Dictionary<int, Vector2> ();
	/// <summary>
	/// The forward direction for the wall test in handleMovement.
	/// </summary>
	public Vector3 moveDir = Vector3.right;
	public Vector3 gravityDir = Vector3.down;
	public float gravity;
	public bool airborne;
	public int weight;
	public float baseVel;
	/// <summary>
	/// The key into dicFrameZone. A new value restarts the animation on the next handleAnimation.
	/// </summary>
	public int state;
	public int damage;
	public bool alive = true;
	public int health = 3;
	public int maxHealth = 3;
	/// <summary>
	/// When set, moveAxis rounds each distance away from zero to whole px: 0.3 becomes 1 and -0.3
	/// becomes -1.
	/// </summary>
	public bool isIntPos;
	/// <summary>
	/// When false, moveAxis moves freely and the airborne, wall and ledge tests are skipped.
	/// </summary>
	public bool isTestTile = true;
	public bool isTestPlayerTile = true;
	public bool isTestGearTile = true;
	/// <summary>
	/// When false, a blocked axis keeps its velocity unless gravity pulls the entity that way, as
	/// the tests in onBlocked show.
	/// </summary>
	public bool isStopByCollider = true;
	public bool isIgnorePlayerHitBySelf;
	public bool isIgnoreThisHitByPlayer;
	public bool isIgnorePlayerInteractive;
	public string currentAnimationName = "SingleFrame";
	public bool isSingleFrame;
	public string singleSpriteName = string.Empty;
	public tk2dSpriteAnimator currentAnimation;
	public tk2dSprite currentSprite;
	public BoxCollider selfCollider;
	public EntityParamConfig paramConfig;
	public FXParticleTypes particleType;
	public Entity owner;
	public BuffContainer buffContainer;
	public bool isStarted;
	public bool isDying;

	public EntityEvent onCollideLeft;
	public EntityEvent onCollideRight;
	public EntityEvent onCollideUp;
	public EntityEvent onCollideDown;
	public EntityEvent onMapBorderLeft;
	public EntityEvent onMapBorderRight;
	public EntityEvent onMapBorderUp;
	public EntityEvent onMapBorderDown;
	public EntityEvent onWall;

	protected tk2dSpriteAnimationClip currentClip;
	private REventListeners listeners = new REventListeners ();
	/// <summary>
	/// An index into currentClip.frames. showFrame stores it even when it falls outside the clip.
	/// </summary>
	private int _frame;
	/// <summary>
	/// int.MinValue never equals a real state, so the next handleAnimation restarts the zone.
	/// </summary>
	private int playingState = int.MinValue;
	private float aniClock;
	/// <summary>
	/// The names the clip was built from. handleAnimation compares them with the current names to
	/// know when to rebuild.
	/// </summary>
	private string builtAnimationName;
	private string builtSpriteName;

	/// <summary>
	/// Setting the index already shown skips showFrame, so its event is not raised again, but the
	/// frame's display time still restarts.
	/// </summary>
	public int frame {
		get { return _frame; }
		set {
			if (_frame != value) {
				showFrame (value);
			}
			// a frame set from outside (BossStone's cracks) is held: its display time starts again
			aniClock = 0;
		}
	}

	void Awake ()
	{
		// With no sprite assigned, it builds a child holding the sprite, the animator and a 16×16
		// collider, so shifted works on a child transform.
		if (currentSprite == null) {
			var spriteObject = new GameObject ("sprite");
			spriteObject.transform.SetParent (transform);
			spriteObject.transform.localPosition = Vector3.zero;
			currentSprite = spriteObject.AddComponent<tk2dSprite> ();
			currentAnimation = spriteObject.AddComponent<tk2dSpriteAnimator> ();
			selfCollider = spriteObject.AddComponent<BoxCollider> ();
			selfCollider.size = new Vector3 (16, 16, 1);
		}
		buffContainer = new BuffContainer (this);
		// Registration makes Game.Update start the entity and step it each frame.
		if (Game.Instance != null) {
			Game.Instance.addEntity (this);
		}
	}

	public void AddListener (string type, Action<REvent> listener)
	{
		listeners.AddListener (type, listener);
	}

	public void RemoveListener (string type, Action<REvent> listener)
	{
		listeners.RemoveListener (type, listener);
	}

	public bool HasListener (string type)
	{
		return listeners.HasListener (type);
	}

	public void DispatchEvent (REvent evt)
	{
		listeners.DispatchEvent (evt);
	}

	public virtual void resetInitPosition (int tileX, int tileY)
	{
		// This puts the entity at the tile's centre: with tileX 3 and tileW 16, x is 3*16+8 = 56.
		x = tileX * Game.Instance.map.tileW + Game.Instance.map.tileW / 2;
		y = tileY * Game.Instance.map.tileH + Game.Instance.map.tileH / 2;
		applyTransform ();
	}

	public virtual void reset ()
	{
		alive = true;
		isDying = false;
		health = maxHealth;
		xVel = 0;
		yVel = 0;
		rebuildAnimationClip ();
		// The callback is wired after the rebuild so that showFrame's events reach the
		// triggerCallback override.
		currentAnimation.AnimationEventTriggered = triggerCallback;
		applyTransform ();
	}

	public virtual void resetParamWithConfig ()
	{
	}

	public virtual void after_reset ()
	{
	}

	// the clip of currentAnimationName (or the single sprite) and its state zones
	public virtual void rebuildAnimationClip ()
	{
		builtAnimationName = currentAnimationName;
		builtSpriteName = singleSpriteName;
		// This forces startZone to run on the next handleAnimation for the new clip.
		playingState = int.MinValue;
		currentClip = null;
		Dictionary<int, Vector2> zones = null;
		if (!isSingleFrame && currentAnimationName != "SingleFrame") {
			var manager = CollectionManager.Instance;
			if (currentAnimation.Library != null) {
				// The entity's own library is searched first; the ?? in the loop then keeps the
				// first clip found across the manager's libraries.
				currentClip = currentAnimation.Library.GetClipByName (currentAnimationName);
			}
			foreach (var library in manager.animationList) {
				currentClip = currentClip ?? library.GetClipByName (currentAnimationName);
			}
			manager.dicClipZone.TryGetValue (currentAnimationName, out zones);
		}
		// An unknown name, or a single frame, falls back to a one-frame clip that shows the single
		// sprite or the sprite of that name.
		if (currentClip == null) {
			currentClip = new tk2dSpriteAnimationClip ();
			currentClip.name = currentAnimationName;
			currentClip.frames = new[]{ new tk2dSpriteAnimationFrame () };
			currentClip.frames [0].spriteName = isSingleFrame ? singleSpriteName : currentAnimationName;
		}
		// The manager's zones are copied, so later changes to dicFrameZone stay with this entity.
		dicFrameZone = zones == null ? new Dictionary<int, Vector2> () : new Dictionary<int, Vector2> (zones);
		// _frame is set directly rather than through showFrame, so frame 0's event is not raised
		// here.
		_frame = 0;
		currentSprite.SetSprite (currentClip.frames [0].spriteName);
	}

	public virtual void onEnterFrame (float dt)
	{
		if (alive) {
			testRanges ();
			// The AI runs even before the entity is started; everything after the next test waits
			// for isStarted.
			handleAi (dt);
		}
		if (!isStarted) {
			return;
		}
		handleMovement (dt);
		handleAnimation (dt);
		applyTransform ();
		// Both flags are tested again because the animation step may have run finishDie.
		if (alive && isStarted) {
			testPlayerContact ();
		}
	}

	protected virtual void testRanges ()
	{
	}

	public virtual void handleAi (float dt)
	{
	}

	public virtual void handleMovement (float dt)
	{
		// Gravity is added every frame: with gravity 1 and gravityDir down, yVel drops by 1 a
		// frame.
		xVel += gravityDir.x * gravity;
		yVel += gravityDir.y * gravity;
		yVelSrc = yVel;
		// x moves before y. moved is the sum of what each axis actually travelled.
		var moved = moveAxis (0, xVel) + moveAxis (1, yVel);
		// it lands in onBlocked (so a landing flush on the floor still raises onCollideDown a frame later)
		if (gravity != 0 && isTestTile && !isBlocked (shifted (gravityDir))) {
			airborne = true;
		}
		// The wall test needs no backward travel, a forward velocity and a blocked box half a px
		// ahead. It returns before the ledge test.
		if (isTestTile && moved.x * moveDir.x + moved.y * moveDir.y >= 0 && (xVel * moveDir.x + yVel * moveDir.y > 0) && isBlocked (shifted (moveDir * 0.5f))) {
			// a wall ahead, not a ledge
			fire (onWall);
			return;
		}
		// This keeps only the movement across gravity: with gravityDir down, moved (2,-1) gives
		// walked (2,0).
		var walked = moved - gravityDir * Vector3.Dot (moved, gravityDir);
		// A grounded walker finds a ledge when the point below its leading foot is not solid.
		if (walked.sqrMagnitude > 0 && !airborne && gravity != 0 && isTestTile && !isSolidAt (ledgeProbe (walked.normalized))) {
			onLedgeFound ();
		}
	}

	protected virtual void onLedgeFound ()
	{
	}

	// the point just past the foot of the leading side, along the walk (across gravityDir) and gravityDir
	protected Vector3 ledgeProbe (Vector3 walkDir)
	{
		Bounds b = shifted (Vector3.zero);
		Vector3 e = b.size * 0.5f;
		// For a 16×16 box walking right with gravity down, the probe is the centre plus (8.5,
		// -8.5), half a px beyond the lower leading corner.
		return b.center + walkDir * (Mathf.Abs (walkDir.x) * e.x + Mathf.Abs (walkDir.y) * e.y + 0.5f)
		+ gravityDir * (Mathf.Abs (gravityDir.x) * e.x + Mathf.Abs (gravityDir.y) * e.y + 0.5f);
	}

	// moves along one axis (0 x, 1 y) with tile and border collision; returns the displacement
	private Vector3 moveAxis (int axis, float velocity)
	{
		float distance = velocity;
		if (isIntPos && distance != 0) {
			distance = distance > 0 ? Mathf.Ceil (distance) : Mathf.Floor (distance);
		}
		Vector3 dir = axis == 0 ? Vector3.right : Vector3.up;
		if (distance == 0) {
			return Vector3.zero;
		}
		if (!isTestTile || selfCollider == null) {
			addPosition (dir * distance);
			return dir * distance;
		}
		float sign = Mathf.Sign (distance);
		float done = 0;
		bool blocked = false;
		// The move is made in steps of at most 1 px: a distance of 2.5 is tried as 1, 1 and 0.5.
		while (Mathf.Abs (done) < Mathf.Abs (distance)) {
			float step = sign * Mathf.Min (1, Mathf.Abs (distance - done));
			if (isBlocked (shifted (dir * (done + step)))) {
				// On a block, the leading edge is snapped onto a whole px short of the obstacle
				// when that point lies inside the failed step and is free. With the edge at 15.5
				// moving right, done = 0 and step = 1, target = floor(16.5) = 16, snap = 0.5, and
				// done becomes 0.5.
				float edge = axis == 0 ? (sign > 0 ? selfCollider.bounds.max.x : selfCollider.bounds.min.x) : (sign > 0 ? selfCollider.bounds.max.y : selfCollider.bounds.min.y);
				float target = sign > 0 ? Mathf.Floor (edge + done + step) : Mathf.Ceil (edge + done + step);
				float snap = target - edge;
				if (Mathf.Abs (snap) > Mathf.Abs (done) && Mathf.Abs (snap) < Mathf.Abs (done + step) && !isBlocked (shifted (dir * snap))) {
					done = snap;
				}
				blocked = true;
				break;
			}
			done += step;
		}
		// The position is applied once, before onBlocked, so the handlers see where the entity
		// stopped.
		addPosition (dir * done);
		if (blocked) {
			onBlocked (axis, sign);
		}
		return dir * done;
	}

	protected virtual void onBlocked (int axis, float sign)
	{
		// This is read before airborne is cleared, because it is what tells a landing apart from
		// resting on the floor.
		bool landing = sign < 0 && airborne;
		// stopped along its gravity, whichever way that points: it stands on a surface
		if ((axis == 0 ? gravityDir.x : gravityDir.y) * sign > 0) {
			airborne = false;
		}
		// The box is probed one px further, so hitting the map's edge raises the border events
		// rather than the collide events.
		bool border = isOutOfMap (shifted ((axis == 0 ? Vector3.right : Vector3.up) * sign));
		if (axis == 0) {
			// && binds tighter than ||, so without isStopByCollider, xVel stops only when gravity
			// pulls along the blocked direction.
			if (isStopByCollider || gravityDir.x * sign > 0 && gravity != 0) {
				xVel = 0;
			}
			if (border) {
				fire (sign > 0 ? onMapBorderRight : onMapBorderLeft);
			} else {
				fire (sign > 0 ? onCollideRight : onCollideLeft);
			}
		} else {
			// Without isStopByCollider, yVel stops on a downward block or a block along gravity,
			// and only while gravity is nonzero.
			if (isStopByCollider || (sign < 0 || gravityDir.y * sign > 0) && gravity != 0) {
				yVel = 0;
			}
			if (border) {
				fire (sign > 0 ? onMapBorderUp : onMapBorderDown);
			} else if (sign > 0) {
				fire (onCollideUp);
			} else if (landing || gravity == 0) {
				fire (onCollideDown);
			}
		}
	}

	private void addPosition (Vector3 delta)
	{
		x += delta.x;
		y += delta.y;
		transform.position = new Vector3 (x, y, transform.position.z);
	}

	// raises an event about this entity, or about the one given
	protected void fire (EntityEvent handler, Entity about = null)
	{
		if (handler != null) {
			handler (about ?? this);
		}
	}

	// the body at x, y moved by delta; a tilt of the sprite alone (a pose) does not turn the body
	protected Bounds shifted (Vector3 delta)
	{
		// The child's tilt is cleared while the bounds are read and then restored, so the body
		// stays axis aligned.
		var pose = selfCollider.transform.localRotation;
		if (selfCollider.transform != transform) {
			selfCollider.transform.localRotation = Quaternion.identity;
		}
		Bounds b = selfCollider.bounds;
		selfCollider.transform.localRotation = pose;
		// The offset makes the box follow x and y even before the transform catches up.
		Vector3 offset = new Vector3 (x, y) - transform.position;
		return new Bounds (b.center + offset + delta, b.size);
	}

	protected bool isOutOfMap (Bounds b)
	{
		var map = Game.Instance.map;
		// The 0.001 margin lets a body that exactly touches the border count as inside.
		return b.min.x < -0.001f || b.max.x > map.mapW + 0.001f || b.min.y < -0.001f || b.max.y > map.mapH + 0.001f;
	}

	// a box overlaps a solid tile or a gear that is a tile (SimpleGear.currentTileType), or leaves the map
	protected virtual bool isBlocked (Bounds b)
	{
		if (isOutOfMap (b) || isTestGearTile && SimpleGear.isGearTileAt (this, b)) {
			return true;
		}
		var map = Game.Instance.map;
		// Each side is pulled in by 0.001, so a box edge on a tile line skips the next tile: max.x
		// 32 with tileW 16 gives x1 = 1, not 2.
		int x0 = Mathf.FloorToInt ((b.min.x + 0.001f) / map.tileW), x1 = Mathf.FloorToInt ((b.max.x - 0.001f) / map.tileW);
		int y0 = Mathf.FloorToInt ((b.min.y + 0.001f) / map.tileH), y1 = Mathf.FloorToInt ((b.max.y - 0.001f) / map.tileH);
		for (int i = x0; i <= x1; i++) {
			for (int j = y0; j <= y1; j++) {
				if (map.isSolid (i, j)) {
					return true;
				}
			}
		}
		return false;
	}

	// a solid tile or gear tile at a point; past the map's border is solid too (a wall, not a ledge)
	protected virtual bool isSolidAt (Vector3 point)
	{
		var map = Game.Instance.map;
		return isOutOfMap (new Bounds (point, Vector3.zero)) || map.isSolid (Mathf.FloorToInt (point.x / map.tileW), Mathf.FloorToInt (point.y / map.tileH))
		|| isTestGearTile && SimpleGear.isGearTileAt (this, new Bounds (point, Vector3.zero));
	}

	// plays the zone of the current state and loops it
	public virtual void handleAnimation (float dt)
	{
		if (builtAnimationName != currentAnimationName || builtSpriteName != singleSpriteName) {
			rebuildAnimationClip ();
		}
		// On a state change, the zone's first frame is shown and the clock does not advance this
		// frame.
		if (state != playingState) {
			startZone ();
			return;
		}
		// The fixed step is used here, not dt, which Game passes as 1.
		aniClock += Game.Instance.fixedTimer.dt;
		// The tolerance lets four 1/60 s steps make one 1/15 s frame despite float rounding.
		if (aniClock < aniFrameTime - 0.0001f) {
			return;
		}
		// Subtracting keeps the remainder, so frame timing does not drift.
		aniClock -= aniFrameTime;
		if (_frame >= (int)getZone (state).y) {
			onAnimationPassEnd ();
			// The end callback may stop the entity or change its state. Only an unchanged state
			// loops back to its first frame.
			if (!isStarted || state != playingState) {
				if (isStarted) {
					startZone ();
				}
				return;
			}
			showFrame ((int)getZone (state).x);
		} else {
			showFrame (_frame + 1);
		}
	}

	private void startZone ()
	{
		playingState = state;
		aniClock = 0;
		showFrame ((int)getZone (state).x);
	}

	protected Vector2 getZone (int zoneState)
	{
		Vector2 zone;
		if (!dicFrameZone.TryGetValue (zoneState, out zone)) {
			// A state with no zone plays the whole clip.
			zone = new Vector2 (0, currentClip.frames.Length - 1);
		}
		return zone;
	}

	// shows a frame of the clip and raises its event
	private void showFrame (int index)
	{
		_frame = index;
		if (currentClip == null || index < 0 || index >= currentClip.frames.Length) {
			return;
		}
		currentSprite.SetSprite (currentClip.frames [index].spriteName);
		// Only frames that carry eventInfo raise the callback, and only once reset has set it.
		if (!string.IsNullOrEmpty (currentClip.frames [index].eventInfo) && currentAnimation.AnimationEventTriggered != null) {
			currentAnimation.AnimationEventTriggered (currentAnimation, currentClip, index);
		}
	}

	protected virtual void onAnimationPassEnd ()
	{
		if (isDying) {
			finishDie ();
		} else {
			doSthWhenStateEnd ();
		}
	}

	public virtual void doSthWhenStateEnd ()
	{
	}

	protected virtual void triggerCallback (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int triggerIndex)
	{
	}

	public virtual void applyTransform ()
	{
		transform.position = new Vector3 (x, y, transform.position.z);
		transform.localScale = new Vector3 (scaleX, scaleY, 1);
		transform.localEulerAngles = new Vector3 (0, 0, rotation);
		var color = currentSprite.color;
		color.a = alpha;
		currentSprite.color = color;
	}

	// body contact hurts the player
	protected virtual void testPlayerContact ()
	{
		var player = Game.Instance.player;
		if (isIgnorePlayerHitBySelf || player == null || player == this || !player.alive || damage <= 0) {
			return;
		}
		// The real collider bounds are used, tilt included, and touching edges do not count.
		if (overlaps (selfCollider.bounds, player.selfCollider.bounds)) {
			player.takeHit (damage, false, false, this);
		}
	}

	// boxes that share more than an edge
	public static bool overlaps (Bounds a, Bounds b)
	{
		// The comparisons are strict: a.max.x 16 against b.min.x 16 is no overlap.
		return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
	}

	public virtual bool takeHit (int damage, bool isCritical = false, bool ignoreText = false, Entity damageFrom = null)
	{
		if (!alive) {
			return false;
		}
		// Zero or negative damage leaves health alone but still logs, plays the feedback and
		// returns true.
		if (damage > 0) {
			health -= damage;
		}
		Game.log (name + " hit " + damage + " hp=" + health);
		onHitFeedback ();
		// checkCanDestroy can veto the death, which leaves the entity alive with health at or
		// below zero.
		if (health <= 0 && checkCanDestroy (damageFrom)) {
			die ();
		}
		return true;
	}

	protected virtual void onHitFeedback ()
	{
	}

	public virtual bool checkCanDestroy (Entity damageFrom = null)
	{
		return true;
	}

	public virtual Vector2 getDiePosition ()
	{
		return new Vector2 (x, y);
	}

	protected virtual int getDieZone ()
	{
		// -1 means no death zone, so die calls finishDie at once.
		return -1;
	}

	public virtual void die ()
	{
		if (!alive) {
			return;
		}
		alive = false;
		// it stops walking (and still falls) while its death plays
		xVel = 0;
		var pos = getDiePosition ();
		Game.log (name + " die at " + pos.x + "," + pos.y);
		int zone = getDieZone ();
		// The death zone plays only if the clip has it. When the zone ends, onAnimationPassEnd
		// sees isDying and calls finishDie.
		if (zone >= 0 && dicFrameZone.ContainsKey (zone)) {
			isDying = true;
			state = zone;
		} else {
			finishDie ();
		}
	}

	protected void finishDie ()
	{
		isDying = false;
		abs_afterDie ();
		// The isStarted test keeps removeEntity, which also destroys the GameObject, to a single
		// call.
		if (isStarted) {
			isStarted = false;
			Game.Instance.removeEntity (this);
		}
	}

	public virtual void abs_afterDie ()
	{
	}
}
