/*
 * Builds sprite collections and animation libraries on first access to Instance, from a resource
 * stream named animations.txt. Each bracketed header adds a library and a collection, both with
 * its name, on one shared holder object; each line after it becomes a clip of the latest library.
 * A clip gets as many frames as its highest zone end or event frame plus one, each frame's sprite
 * named after the clip and its index, and its zones are kept in dicClipZone by clip name.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// the sprite collections and animation libraries, read from Data/animations.txt:
// "[name]" starts a collection and its library; then one clip a line:
// NAME state:first-last ... frame=event ...
public class CollectionManager
{
	private static CollectionManager instance;

	public List<tk2dSpriteAnimation> animationList = new List<tk2dSpriteAnimation> ();
	public List<tk2dSpriteCollectionData> collectionDataList = new List<tk2dSpriteCollectionData> ();
	public Dictionary<string, Dictionary<int, Vector2>> dicClipZone = new Dictionary<string, Dictionary<int, Vector2>> ();

	public static CollectionManager Instance {
		get {
			if (instance == null) {
				instance = new CollectionManager ();
				// load runs inside the getter, so the data is read once, on first use.
				instance.load ();
			}
			return instance;
		}
	}

	private void load ()
	{
		var holder = new GameObject ("CollectionManager");
		tk2dSpriteAnimation library = null;
		using (var stream = typeof(CollectionManager).Assembly.GetManifestResourceStream ("animations.txt"))
		using (var reader = new StreamReader (stream)) {
			string line;
			while ((line = reader.ReadLine ()) != null) {
				line = line.Split ('#') [0].Trim ();
				if (line.Length == 0) {
					continue;
				}
				if (line.StartsWith ("[")) {
					var collectionName = line.Trim ('[', ']');
					library = holder.AddComponent<tk2dSpriteAnimation> ();
					library.name = collectionName;
					animationList.Add (library);
					var collection = holder.AddComponent<tk2dSpriteCollectionData> ();
					collection.name = collectionName;
					collectionDataList.Add (collection);
					continue;
				}
				// Clip lines must follow a header; before one, library is still null.
				library.clips.Add (parseClip (line));
			}
		}
	}

	private tk2dSpriteAnimationClip parseClip (string line)
	{
		var words = line.Split (new[]{ ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
		var zones = new Dictionary<int, Vector2> ();
		var events = new Dictionary<int, string> ();
		int count = 1;
		for (int i = 1; i < words.Length; i++) {
			if (words [i].Contains ("=")) {
				var parts = words [i].Split ('=');
				// e.g. "Attack 1:0-5 3=hit" gives state 1 the zone 0 to 5 and frame 3 the event
				// hit, so the clip gets six frames.
				events [NHelper.ParseInt (parts [0])] = parts [1];
				count = Mathf.Max (count, NHelper.ParseInt (parts [0]) + 1);
			} else {
				var parts = words [i].Split (':', '-');
				var zone = new Vector2 (NHelper.ParseInt (parts [1]), NHelper.ParseInt (parts [2]));
				zones [NHelper.ParseInt (parts [0])] = zone;
				count = Mathf.Max (count, (int)zone.y + 1);
			}
		}
		var clip = new tk2dSpriteAnimationClip ();
		clip.name = words [0];
		clip.frames = new tk2dSpriteAnimationFrame[count];
		for (int i = 0; i < count; i++) {
			clip.frames [i] = new tk2dSpriteAnimationFrame ();
			clip.frames [i].spriteName = clip.name + " " + i;
			if (events.ContainsKey (i)) {
				clip.frames [i].eventInfo = events [i];
			}
		}
		// A later clip of the same name replaces the zones stored for it.
		dicClipZone [clip.name] = zones;
		return clip;
	}
}
