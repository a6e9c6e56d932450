/*
 * Lays out a straight track between two points from a head, body and tail sprite. drawTrack picks
 * vertical or horizontal sprite names, then puts the head at min and the tail at max. It places
 * the body one tile past the head and clones it for each further tile before the tail. Tile size
 * comes from the current game map.
 */
using UnityEngine;
using com.dg.pvz;

public class DecorPlatformTrack : MonoBehaviour
{
    public tk2dSprite head;
    public tk2dSprite body;
    public tk2dSprite tail;

    public void drawTrack(bool verticalOrHorizon,Vector3 min,Vector3 max)
    {
        if (verticalOrHorizon)
        {
            head.SetSprite("GearDynamicPlatform 2");
            body.SetSprite("GearDynamicPlatform 5");
            tail.SetSprite("GearDynamicPlatform 1");

            head.transform.position = min;
            tail.transform.position = max;

            // Example: with tileH 32 and a span of 160, count is 4; the body sits at tile 1,
            // clones at tiles 2 to 4, and the tail at tile 5.
            int count = ((int)(max.y - min.y)/Game.Instance.map.tileH) - 1;

            body.transform.position = head.transform.position + new Vector3(0,Game.Instance.map.tileH) * 1;

            for (int i = 1; i < count; ++i )
            {
                // Clones are parented to the body's parent, and their world position is set right
                // after.
                GameObject bodyObj = CustomTools.AddChild(body.gameObject.transform.parent.gameObject, body.gameObject, true);
                bodyObj.transform.position = head.transform.position + new Vector3(0,Game.Instance.map.tileH) * (i + 1);
            }
        }
        else
        {
            head.SetSprite("GearDynamicPlatform 3");
            body.SetSprite("GearDynamicPlatform 4");
            tail.SetSprite("GearDynamicPlatform 6");

            head.transform.position = min;
            tail.transform.position = max;

            // Same arithmetic along x with tileW; the span is cast to int before dividing.
            int count = ((int)(max.x - min.x) / Game.Instance.map.tileW) - 1;

            body.transform.position = head.transform.position + new Vector3(Game.Instance.map.tileW,0) * 1;

            for (int i = 1; i < count; ++i)
            {
                GameObject bodyObj = CustomTools.AddChild(body.gameObject.transform.parent.gameObject, body.gameObject, true);
                bodyObj.transform.position = head.transform.position + new Vector3(Game.Instance.map.tileW, 0) * (i + 1);
            }
        }
    }

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
