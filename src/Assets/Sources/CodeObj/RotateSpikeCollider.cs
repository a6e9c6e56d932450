/*
 * Tracks whether this trigger collider is touching objects tagged Player, Weapon or Proj, as
 * public flags, and keeps the last projectile collider. Enter and Stay set both a public flag and
 * a private marker. Update clears the markers, and FixedUpdate clears any public flag whose marker
 * was not renewed after that Update. Exit clears a public flag directly. So a flag also drops when
 * no exit event arrives, as long as Enter and Stay stop renewing its marker.
 */
using UnityEngine;

public class RotateSpikeCollider : MonoBehaviour {

    bool lastFramePlayerTrigger = false;
    bool lastFramePlayerWeaponTrigger = false;//marked as hit by weapon
    bool lastFramePlayerProjectileTrigger = false;
    public bool isTriggerPlayer = false;
    public bool isTriggerPlayerWeapon = false;//marked as hit by weapon
    public bool isTriggerPlayerProjectile = false;
    /// <summary>
    /// Last collider tagged Proj seen by Enter or Stay; FixedUpdate nulls it with its flag, but
    /// Exit leaves it set.
    /// </summary>
    public Collider currentTriggerCollider;

    /// <summary>
    /// The tag checks are exclusive, so a collider counts toward one flag at most, and other tags
    /// are ignored.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            isTriggerPlayer = true;
            lastFramePlayerTrigger = true;
        }
        else if (other.tag == "Weapon")
        {
            isTriggerPlayerWeapon = true;
            lastFramePlayerWeaponTrigger = true;
        }
        else if (other.tag == "Proj")
        {
            isTriggerPlayerProjectile = true;
            lastFramePlayerProjectileTrigger = true;
            currentTriggerCollider = other;
        }
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            isTriggerPlayer = true;
            lastFramePlayerTrigger = true;
        }
        else if (other.tag == "Weapon")
        {
            isTriggerPlayerWeapon = true;
            lastFramePlayerWeaponTrigger = true;
        }
        else if (other.tag == "Proj")
        {
            isTriggerPlayerProjectile = true;
            lastFramePlayerProjectileTrigger = true;
            currentTriggerCollider = other;
        }
    }

    /// <summary>
    /// Only the public flag is cleared; the private marker and currentTriggerCollider are left for
    /// Update and FixedUpdate to handle.
    /// </summary>
    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isTriggerPlayer = false;
        }
        else if (other.tag == "Weapon")
        {
            isTriggerPlayerWeapon = false;
        }
        else if (other.tag == "Proj")
        {
            isTriggerPlayerProjectile = false;
        }
    }

    /// <summary>
    /// After this clearing, each marker must be set again by Enter or Stay, or the next FixedUpdate
    /// drops its flag.
    /// </summary>
    void Update()
    {
        lastFramePlayerTrigger = false;
        lastFramePlayerWeaponTrigger = false;
        lastFramePlayerProjectileTrigger = false;
    }

    public void FixedUpdate()
    {
        if (lastFramePlayerTrigger == false)
        {
            isTriggerPlayer = false;
        }
        if (lastFramePlayerWeaponTrigger == false)
        {
            isTriggerPlayerWeapon = false;
        }
        if (lastFramePlayerProjectileTrigger == false)
        {
            isTriggerPlayerProjectile = false;
            currentTriggerCollider = null;
        }
    }
}
