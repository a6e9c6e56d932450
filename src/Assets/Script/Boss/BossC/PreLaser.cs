/*
 * Shows a marker that follows the player's position until StartHide is called back through
 * TimemachineMng. It then hides the marker and calls onComplete if that is set.
 */
using System;
using UnityEngine;

public class PreLaser : MonoBehaviour
{
    void Start()
    {
    }

    public Action onComplete;
    bool isUpdate = false;

    public void StartShow()
    {
        isUpdate = true;
        // Update runs once before activation so the marker appears at the player's position right
        // away.
        Update();
        gameObject.SetActive(true);
        TimemachineMng.Instance.pushTimeMachine(1, StartHide, false);
    }

    void StartHide()
    {
        isUpdate = false;
        gameObject.SetActive(false);
        if (onComplete != null)
        {
            onComplete();
        }
    }
    void Update()
    {
        if (isUpdate&&Game.Instance.player!=null)
        {
            transform.position = Game.Instance.player.transform.position;
        }
    }
}
