using UnityEngine;

/// <summary>
/// Keeps what is under the crosshair: a ray from aim (the camera) straight ahead, up to range.
/// </summary>
[System.Serializable]
public class Crosshair
{
    public Transform aim;
    public float range;
    Transform target;

    public void CrosshairHit()
    {
        RaycastHit hit;
        target = null;
        if (Physics.Raycast(aim.position, aim.forward, out hit, range))
        {
            target = hit.transform;
        }
    }

    /// <summary>
    /// A police officer under the crosshair gets hit and loses one health.
    /// </summary>
    public void HitEnemy()
    {
        if (target != null && target.GetComponent<Police>() != null)
        {
            target.GetComponent<Police>().enemyState = Police.EnemyState.GET_HIT;
        }
    }
}
