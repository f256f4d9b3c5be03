using UnityEngine;

/// <summary>
/// Road block, child 0 of this object: it stands while the player is on foot and is gone while the
/// player drives. levels must carry a Levels component.
/// </summary>
public class Block : MonoBehaviour
{
    public Transform levels;

    void Update()
    {
        IsInCarCheck();
    }

    public void IsInCarCheck()
    {
        transform.GetChild(0).gameObject.SetActive(!levels.GetComponent<Levels>().isInCar);
    }
}
