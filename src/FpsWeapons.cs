/*
 * Handles first-person shooting with the current weapon, WeaponList[0]. With touch input,
 * ShootPointerDown, ShootPointerUp and ReloadPointerDown set fpsFireState, and Update reads it
 * every frame. With PC controls, Update reads the left mouse button and the R key instead, but
 * only while the Player has FpsEnable set and is not paused. A shot plays the fire trigger and
 * sound, lowers bulletperClip and the ammo text, and clears boolDelay until FireDelay restores it,
 * which caps the fire rate. A reload plays its trigger and sound, blocks input through
 * isLoadingWeapon, and WaitForReload refills the clip after ReloadTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FpsWeapons : MonoBehaviour{

    public enum FpsFireState{
        FIRE,
        RELOAD,
        EMPTY,
    }
    public FpsFireState fpsFireState;



    //weapons
    Weapons CurrentWeapon;
    /// <summary>
    /// Only element 0 is ever used, and its HashStrings must hold at least two names.
    /// </summary>
    [SerializeField]
    public Weapons[] WeaponList;

    //Cross Hair
    [SerializeField]
    public Crosshair crosshair;

    //sound
    public Transform audioSource;

    //DelayTime
    public bool boolDelay;
    /// <summary>
    /// boolDelay must be true at the start, because only FireDelay sets it back to true after a
    /// shot. delayTime is both the muzzle-flash time and the gap between shots, so 0.1 allows about
    /// ten shots a second.
    /// </summary>
    public float delayTime;

    //LoadingWeapon
    public bool isLoadingWeapon;

    //TextView Bullet
    public Text txtBullet;

    //disable Aim
    public Button aim;
    public Button Reload;


    //pc BulletPoint
    public bool isPCControllers;
    public GameObject bullet;
    public Transform bulletPoint;

    public float bulletSpeed;
    bool fire;

    void Start(){
        isPCControllers = GetComponent<Player>().isPCControllers;

        CurrentWeapon = WeaponList[0];
        // HashId[0] is used as the fire trigger and HashId[1] as the reload trigger throughout
        // Update.
        CurrentWeapon.HashId[0] = Animator.StringToHash(CurrentWeapon.HashStrings[0]);
        CurrentWeapon.HashId[1] = Animator.StringToHash(CurrentWeapon.HashStrings[1]);
    }


        void Update(){
        // The crosshair check runs every frame, whatever the input mode and even during reloads.
        crosshair.CrosshairHit();

        if (!isPCControllers)
        {
            if (!isLoadingWeapon)
            {

                if (fpsFireState == FpsFireState.FIRE)
                {

                    // On touch, an empty clip while firing calls ReloadPointerDown, which greys
                    // out the aim and Reload buttons and sets RELOAD, so the reload starts on the
                    // next frame.
                    if (CurrentWeapon.bulletperClip > 0)
                    {
                        crosshair.HitEnemy();
                        if (boolDelay)
                        {
                            CurrentWeapon.Weapon.GetComponent<Animator>().SetTrigger(CurrentWeapon.HashId[0]);
                            audioSource.GetComponent<AudioSource>().PlayOneShot(CurrentWeapon.shootSound, 1f);
                            StartCoroutine(FireDelay(delayTime));
                            CurrentWeapon.bulletperClip -= 1;
                            txtBullet.text = CurrentWeapon.bulletperClip + "";
                            boolDelay = false;
                        }
                    }
                    else
                    {
                        ReloadPointerDown();
                    }
                }
                else if (fpsFireState == FpsFireState.RELOAD)
                {
                    CurrentWeapon.Weapon.GetComponent<Animator>().SetTrigger(CurrentWeapon.HashId[1]);
                    audioSource.GetComponent<AudioSource>().PlayOneShot(CurrentWeapon.ReloadSound, 1f);
                    isLoadingWeapon = true;
                    // Switching to EMPTY at once makes the reload branch run only one time, and
                    // after the reload the shoot button must be pressed again to fire.
                    fpsFireState = FpsFireState.EMPTY;
                    StartCoroutine(WaitForReload());

                }

                

            }
        }
        else
        {
            if (GetComponent<Player>().FpsEnable && !GetComponent<Player>().isPause && !isLoadingWeapon) {

                // fire is latched from mouse down until mouse up, so holding the button keeps
                // firing at the boolDelay rate.
                if (Input.GetMouseButtonDown(0))
                {
                    fire = true;
                }
                if (Input.GetMouseButtonUp(0))
                {
                    fire = false;
                }

                if (fire)
                {
                    // On PC an empty clip does not trigger a reload; only the R key does.
                    if (CurrentWeapon.bulletperClip > 0)
                    {
                        crosshair.HitEnemy();
                        if (boolDelay)
                        {
                            CurrentWeapon.Weapon.GetComponent<Animator>().SetTrigger(CurrentWeapon.HashId[0]);
                            audioSource.GetComponent<AudioSource>().PlayOneShot(CurrentWeapon.shootSound, 1f);
                            StartCoroutine(FireDelay(delayTime));
                            CurrentWeapon.bulletperClip -= 1;
                            txtBullet.text = CurrentWeapon.bulletperClip + "";
                            boolDelay = false;
                        }
                    }
                }
                {
                    if (Input.GetKeyDown(KeyCode.R))
                    {
                        // Clearing fire means a held button does not resume shooting after the
                        // reload until it is pressed again.
                        fire = false;
                        CurrentWeapon.Weapon.GetComponent<Animator>().SetTrigger(CurrentWeapon.HashId[1]);
                        audioSource.GetComponent<AudioSource>().PlayOneShot(CurrentWeapon.ReloadSound, 1f);
                        isLoadingWeapon = true;
                        fpsFireState = FpsFireState.EMPTY;
                        StartCoroutine(WaitForReload());
                    }
                }
            }

        }

    }
    public void ShootPointerDown() {
        fpsFireState = FpsFireState.FIRE;
    }
    public void ShootPointerUp()
    {
        fpsFireState = FpsFireState.EMPTY;

    }

    public void ReloadPointerDown()
    {
        aim.interactable = false;
        Reload.interactable = false;
        fpsFireState = FpsFireState.RELOAD;
    }

    IEnumerator FireDelay(float time)
    {
        CurrentWeapon.Muzzle.SetActive(true);
        yield return new WaitForSeconds(time);
        CurrentWeapon.Muzzle.SetActive(false);
        boolDelay = true;
    }

    IEnumerator WaitForReload()
    {
        yield return new WaitForSeconds(CurrentWeapon.ReloadTime);
        // The clip always refills to 99, whatever was left in it.
        CurrentWeapon.bulletperClip = 99;
        txtBullet.text = CurrentWeapon.bulletperClip + "";
        isLoadingWeapon = false;
        aim.interactable = true;
        Reload.interactable = true;
    }

}
