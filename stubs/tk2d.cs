// Stand-in for 2D Toolkit (tk2d), written from the game's callers: the plug-in is not available here.
// Sprites and clips are names only (the art is missing); the game's Entity drives the frames.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}

public class tk2dBaseSprite : MonoBehaviour
{
    private tk2dSpriteCollectionData collection;
    public string spriteName = string.Empty;
    public Color color { get; set; } = new Color(1, 1, 1, 1);
    public Vector3 scale { get; set; } = new Vector3(1, 1, 1);

    public tk2dSpriteCollectionData Collection { get { return collection; } }

    public void SetSprite(string spriteName)
    {
        this.spriteName = spriteName;
    }

    public void SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
    {
        collection = newCollection;
        this.spriteName = spriteName;
    }

    // Rebuilds the mesh in tk2d; there is no mesh without a renderer.
    public void ForceBuild()
    {
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Rect ClipRect { get; set; } = new Rect(0, 0, 1, 1);
}

public class tk2dSpriteAnimationFrame
{
    public string spriteName = string.Empty;
    public string eventInfo = string.Empty;
}

public class tk2dSpriteAnimationClip
{
    public string name;
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
}

public class tk2dSpriteAnimation : MonoBehaviour
{
    public List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();

    public tk2dSpriteAnimationClip GetClipByName(string clipName)
    {
        return clips.Find(c => c.name == clipName);
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimation Library { get; set; }
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text { get; set; } = string.Empty;
}

public class tk2dUIItem : MonoBehaviour
{
    public event Action<tk2dUIItem> OnClickUIItem;

    public void SimulateClick()
    {
        if (OnClickUIItem != null)
        {
            OnClickUIItem(this);
        }
    }
}
