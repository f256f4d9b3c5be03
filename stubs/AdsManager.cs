// Stand-in for the ad service: each call logs the request and shows no ad.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public void callLevelClearAd() { Debug.Log("Ad requested: level clear"); }
    public void callPauseAd() { Debug.Log("Ad requested: pause"); }
    public void callGameOverAd() { Debug.Log("Ad requested: game over"); }
}
