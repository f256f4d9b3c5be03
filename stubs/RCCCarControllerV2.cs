// Stand-in for the car-physics asset's car controller, not the asset itself: while enabled, W and S drive its car
// forward and back and A and D steer it. mobileController is kept for the scripts that set it.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool mobileController = true;
    public float speed = 10f;
    public float steerSpeed = 60f;

    void Update()
    {
        float drive = (Input.GetKey(KeyCode.W) ? 1f : 0f) - (Input.GetKey(KeyCode.S) ? 1f : 0f);
        float steer = (Input.GetKey(KeyCode.D) ? 1f : 0f) - (Input.GetKey(KeyCode.A) ? 1f : 0f);
        transform.Translate(0, 0, drive * speed * Time.deltaTime, Space.Self);
        if (drive != 0f) transform.Rotate(new Vector3(0, steer * drive * steerSpeed * Time.deltaTime, 0));
    }
}
