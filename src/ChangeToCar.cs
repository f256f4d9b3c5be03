using UnityEngine;

/// <summary>
/// Takes the player into the car and out again, each useCar call the other way. isCar means the
/// level puts the player into the car when its opening cutscene ends.
/// </summary>
public class ChangeToCar : MonoBehaviour
{
    public bool isCar;

    public GameObject player;
    public Transform car;
    public GameObject playerCamera;
    public GameObject carCamera;

    public Transform partner1;
    public Transform partner2;
    public Transform partner1Pos;
    public Transform partner2Pos;

    bool inCar;

    public void useCar()
    {
        inCar = !inCar;
        if (!inCar)
        {
            // Out of the car the player stands beside the driver's door.
            player.transform.position = car.position + car.TransformDirection(new Vector3(-2, 0, 0));
        }
        player.SetActive(!inCar);
        playerCamera.SetActive(!inCar);
        carCamera.SetActive(inCar);
    }

    /// <summary>
    /// Puts the two partners at their places for the police cutscene.
    /// </summary>
    public void setPertnersPos()
    {
        partner1.position = partner1Pos.position;
        partner2.position = partner2Pos.position;
    }
}
