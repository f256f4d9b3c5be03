using UnityEngine;

/// <summary>
/// Follows the player's third-person or first-person view point; each SwitchToFirstPerson call
/// changes which one.
/// </summary>
public class MainCamera : MonoBehaviour
{
    public Transform thirdPersonPoint;
    public Transform firstPersonPoint;
    public bool firstPerson;

    void Update()
    {
        Transform point = firstPerson ? firstPersonPoint : thirdPersonPoint;
        transform.position = point.position;
        transform.rotation = point.rotation;
    }

    public void SwitchToFirstPerson()
    {
        firstPerson = !firstPerson;
    }
}
