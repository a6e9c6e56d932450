/*
 * Moving platform whose spike collider hurts the player on overlap during each AI tick; reset
 * restores the spike damage to 1 and rewires collision handlers, and config reset hides the decor
 * track.
 */
using UnityEngine;

public class GearMobilePlatform : GearDynamicPlatform {
	public int spikeDamage;
	public BoxCollider spikeCollider;
	public GearMobilePlatform() {
	}

	public override void reset() {
		base.reset();
		spikeDamage = 1;
		onBottomIn += GearDynamicPlatform_onBottomIn;
		// Removing before adding keeps each collision handler registered once even when reset runs
		// repeatedly.
		onCollideDown -= GearDynamicPlatform_onCollideDown;
		onCollideUp -= GearDynamicPlatform_onCollideUp;
		onCollideLeft -= GearDynamicPlatform_onCollideLeft;
		onCollideRight -= GearDynamicPlatform_onCollideRight;
		onCollideDown += GearDynamicPlatform_onCollideDown;
		onCollideUp += GearDynamicPlatform_onCollideUp;
		onCollideLeft += GearDynamicPlatform_onCollideLeft;
		onCollideRight += GearDynamicPlatform_onCollideRight;
	}

	public override void resetParamWithConfig() {
		base.resetParamWithConfig();
		if(decorTrack != null) {
			decorTrack.gameObject.SetActive(false);
		}
	}

	void GearDynamicPlatform_onBottomIn(Entity entity = null) {
	}

	public override void handleAi(float dt) {
		base.handleAi(dt);
		// Checked on every AI tick, so an overlap lasting several ticks calls takeHit on each one.
		if(Game.Instance.player.selfCollider.bounds.Intersects(spikeCollider.bounds)) {
			Game.Instance.player.takeHit(spikeDamage, false, false, this);
		}
	}
}
