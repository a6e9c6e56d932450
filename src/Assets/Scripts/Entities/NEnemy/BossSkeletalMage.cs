// the skeletal mage boss: its lasers and bones call it back when they end, and it stands idle again
public class BossSkeletalMage : Enemy
{
	public override void reset ()
	{
		currentAnimationName = "BossSkeletalMage";
		base.reset ();
		state = EntityState.IDLE;
	}

	public void OnStaticLaserEnd ()
	{
		state = EntityState.IDLE;
	}

	public void OnCirCleBoneBack ()
	{
		state = EntityState.IDLE;
	}
}
