using UnityEngine;

/// <summary>
/// Turns the player about the vertical axis. While Active (first person) a drag, read as the Mouse X
/// axis, turns it by sensitivity degrees per unit.
/// </summary>
public class MSPFpsme : MonoBehaviour
{
    public bool Active;
    public float sensitivity;

    void Update()
    {
        if (Active)
        {
            IncreamentY(Input.GetAxis("Mouse X") * sensitivity);
        }
    }

    public void IncreamentY(float y)
    {
        transform.Rotate(new Vector3(0, y, 0));
    }

    /// <summary>
    /// Levels the view, keeping only the turn about the vertical axis.
    /// </summary>
    public void BackToZero()
    {
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
    }
}
