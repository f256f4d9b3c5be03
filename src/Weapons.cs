using UnityEngine;

/// <summary>
/// Data of one weapon as FpsWeapons reads it. HashId[i] holds the hash of HashStrings[i]: [0] firing,
/// [1] reloading, both on Weapon's Animator.
/// </summary>
[System.Serializable]
public class Weapons
{
    public GameObject Weapon;
    public GameObject Muzzle;
    public AudioClip shootSound;
    public AudioClip ReloadSound;
    public float ReloadTime;
    public int bulletperClip;
    public string[] HashStrings;
    public int[] HashId;
}
