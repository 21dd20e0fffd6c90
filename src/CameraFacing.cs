/*
 * Turns the object every frame so it faces the main camera like a billboard, taking its up
 * direction from the chosen axis rotated by the camera.
 */
using UnityEngine;

public class CameraFacing : MonoBehaviour
{
    Camera referenceCamera;
    public bool reverseFace;
    public enum Axis{up,down,left,right,forward,back };
    public Axis axis;
    void Awake()
    {
      
        if (!referenceCamera)
        {
            referenceCamera = Camera.main;
        }
       
    }
    void Update()
    {
       
        // This point lies one unit from the object along the camera's backward direction, or its
        // forward direction when reverseFace is set, so LookAt points the object that way no
        // matter how far away the camera is.
        Vector3 targetPos = transform.position + referenceCamera.transform.rotation * (reverseFace ? Vector3.forward : Vector3.back);
        Vector3 targetOrientation = referenceCamera.transform.rotation * GetAxis(axis);
        transform.LookAt(targetPos, targetOrientation);
    }
    public Vector3 GetAxis(Axis refAxis)
    {
        switch (refAxis)
        {
            case Axis.down:
                return Vector3.down;
            case Axis.forward:
                return Vector3.forward;
            case Axis.back:
                return Vector3.back;
            case Axis.left:
                return Vector3.left;
            case Axis.right:
                return Vector3.right;
        }
        // Axis.up falls through to here, as would any value without a case.
        return Vector3.up;
    }
}
