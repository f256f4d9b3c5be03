/*
 * Moves partner1 and partner2 forward along world Z by speed each frame, and after CutSceneTime
 * deactivates its own object, which ends that movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutScene2 : MonoBehaviour {

    public Transform partner1;
    public Transform partner2;

    public float speed;
    public float CutSceneTime;

    void Start () {
        StartCoroutine(stopTime());
    }
    void Update() {
        partner1.Translate(0, 0, speed,Space.World);
        partner2.Translate(0, 0, speed,Space.World);
    }
    public void Enable()
    {
    }
        
    IEnumerator stopTime()
    {
        yield return new WaitForSeconds(CutSceneTime);
        transform.gameObject.SetActive(false);
    }
}
