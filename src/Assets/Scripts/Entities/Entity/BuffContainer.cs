using System.Collections.Generic;

// the buffs put on one entity, by id
public class BuffContainer
{
	public Entity owner;
	public List<int> buffList = new List<int> ();

	public BuffContainer (Entity owner)
	{
		this.owner = owner;
	}

	public void AddNewBuff (int buffId)
	{
		buffList.Add (buffId);
		Game.log (owner.name + " buff " + buffId);
	}
}
