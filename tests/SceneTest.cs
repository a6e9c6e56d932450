using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// a scene built and run by the example's host, as the program itself joins the parts
public abstract class SceneTest
{
	/// <summary>
	/// Tests share Game.Instance, so they run one at a time.
	/// </summary>
	protected Scene scene = new Scene ();

	/// <summary>
	/// A floor across the bottom row.
	/// </summary>
	protected const string Floor = "map\n....................\n....................\n....................\n####################\n\n";

	protected void Play (string text)
	{
		scene.Play (text);
	}

	protected T Get<T> (string name) where T : UnityEngine.Component
	{
		return scene.Get<T> (name);
	}
}
