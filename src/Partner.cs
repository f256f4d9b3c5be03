using UnityEngine;

/// <summary>
/// A partner of the player. While rob is true its Animator plays the robbing pose.
/// </summary>
public class Partner : MonoBehaviour
{
    public bool rob;

    void Update()
    {
        GetComponent<Animator>().SetBool("Rob", rob);
    }
}
