using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

/// <summary>
/// A target of a level. While Objective is true it shows ObjectiveUI, the level's action button, when
/// player is within distance, and hides it otherwise; the button calls Levels.Objectives().
/// </summary>
public class Objectives : MonoBehaviour
{
    public enum PeopleState
    {
        IDLE,
        ACTION,
    }
    public PeopleState peopleState;

    public bool Objective;
    public GameObject ObjectiveUI;
    public Sprite sprite;

    // Levels points this at the car while the player drives.
    public Transform player;
    public float distance;

    public AudioClip shootSound;
    public bool isNotHuman;
    public bool found;

    // Where the person runs to once found or scared.
    public Transform runPoint;

    void Update()
    {
        if (Objective)
        {
            ObjectiveUI.SetActive(Vector3.Distance(player.position, transform.position) < distance);
        }
        // In ACTION the person keeps running to runPoint, so the player has to catch up.
        if (peopleState == PeopleState.ACTION)
        {
            setFoundDestination();
        }
    }

    public void setButtonSprite()
    {
        ObjectiveUI.GetComponent<Image>().sprite = sprite;
    }

    public void setFoundDestination()
    {
        GetComponent<NavMeshAgent>().SetDestination(runPoint.position);
    }
}
