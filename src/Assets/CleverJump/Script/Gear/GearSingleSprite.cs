/*
 * A fixed, non-colliding hazard drawn as one frame chosen from config, which fades out as the
 * player moves away horizontally.
 */
using UnityEngine;
using tk2dRuntime.TileMap;

public class GearSingleSprite : SimpleGear {

	public GearSingleSprite () {
	}

	public override void reset () {
		currentAnimationName = "SingleFrame";
		isSingleFrame = true;
		// The sprite and library must be set before base.reset; config slot 0 is the sprite name,
		// slot 1 the collection index, and optional slot 2 is scaleX.
		if (paramConfig != null) {
			singleSpriteName = paramConfig.stringParamArr[0];
			int collectionIndex = NHelper.ParseInt(paramConfig.stringParamArr[1]);
			currentAnimation.Library = CollectionManager.Instance.animationList[collectionIndex];
			currentSprite.SetSprite(CollectionManager.Instance.collectionDataList[collectionIndex], singleSpriteName);
		} else {
			singleSpriteName = "GearSpike";
		}
		base.reset();
		if (paramConfig != null &&
			paramConfig.stringParamArr.Length >= 3) {
			scaleX = NHelper.ParseInt(paramConfig.stringParamArr[2]);
		}

		gravity = 0;
		airborne = true;
		isIgnorePlayerHitBySelf = true;
		isIgnoreThisHitByPlayer = true;
		isTestTile = false;
		isTestPlayerTile = false;
		isTestGearTile = false;
		state = 1;
		damage = 1;
		currentTileType = CTileType.Empty;
	}

	public override void handleAnimation (float dt) {
		base.handleAnimation(dt);
		float distance = Mathf.Abs(x - Game.Instance.player.x);
		float alpha;
		if (distance <= 50) {
			alpha = 1;
		} else {
			// The fade is linear beyond 50 units: 100 gives 0.5 and 150 gives 0, and farther
			// values go below zero here.
			alpha = 1 - (distance - 50) / 100f;
		}
		this.alpha = alpha;
	}

}
