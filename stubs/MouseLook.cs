// Stand-in for the engine's standard mouse-look script: while enabled it turns its object with the mouse axes,
// about the vertical axis for Mouse X and up and down for Mouse Y, as axes allows.
using System;
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 15f;
    public float sensitivityY = 15f;
    float rotationY;

    void Update()
    {
        if (axes != RotationAxes.MouseY)
        {
            transform.Rotate(new Vector3(0, Input.GetAxis("Mouse X") * sensitivityX, 0));
        }
        if (axes != RotationAxes.MouseX)
        {
            rotationY = Math.Clamp(rotationY + Input.GetAxis("Mouse Y") * sensitivityY, -60f, 60f);
            transform.eulerAngles = new Vector3(-rotationY, transform.eulerAngles.y, 0);
        }
    }
}
