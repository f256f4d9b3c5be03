using UnityEngine;

/// <summary>
/// While enabled, drives its car forward at speed units per second.
/// </summary>
public class Traffic : MonoBehaviour
{
    public float speed;

    void Update()
    {
        transform.Translate(0, 0, speed * Time.deltaTime, Space.Self);
    }
}
