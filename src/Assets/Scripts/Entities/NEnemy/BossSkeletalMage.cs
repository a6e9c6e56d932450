// the skeletal mage boss: its lasers and bones call it back when they end
public class BossSkeletalMage : Enemy
{
	public void OnStaticLaserEnd ()
	{
	}

	public void OnCirCleBoneBack ()
	{
	}
}
