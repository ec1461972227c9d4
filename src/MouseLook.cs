/*
 * Turns this object from device tilt. Each frame it adds Input.acceleration, scaled by the
 * sensitivities, to running yaw and pitch angles, clamps them, and sets the local rotation
 * relative to the rotation captured in Start. The axes field picks both angles, yaw only, or pitch
 * only. ResetToHome re-centres the yaw so the current tilt maps back to the starting yaw, and
 * DidPause switches the component off so Update stops.
 */
using System;
using UnityEngine;

[Serializable]
public class MouseLook : MonoBehaviour
{
    /// <summary>
    /// 0 drives both yaw and pitch, 1 drives yaw only, and any other value drives pitch only.
    /// </summary>
    public int axes;
    public float sensitivityX;
    public float sensitivityY;
    public float minimumX = (float)-360.0;
    public float maximumX = (float)360.0;
    public float minimumY = (float)-60.0;
    public float maximumY = (float)60.0;
    public bool ResetToHome;
    private float rotationX = (float)0.0;
    private float rotationY;
    private float rotationXadj;
    private float rotationXstart;
    private Quaternion originalRotation;
    public MouseLook()
    {
        this.sensitivityX = (float)15.0;
        this.sensitivityY = (float)15.0;
    }
    public virtual void Start()
    {
        if (this.rigidbody)
        {
            // Stops physics from turning the body, so it doesn't fight the rotation written each
            // frame.
            this.rigidbody.freezeRotation = true;
        }
        this.originalRotation = this.transform.localRotation;
        // The home yaw is a single tilt sample taken at start, clamped the same way as the running
        // yaw.
        this.rotationXstart = this.rotationXstart + Input.acceleration.y * this.sensitivityX;
        this.rotationXstart = this.ClampAngle(this.rotationXstart, this.minimumX, this.maximumX);
    }
    public virtual void Update()
    {
        Quaternion xQuaternion = default(Quaternion);
        Quaternion yQuaternion = default(Quaternion);
        if (this.axes == 0)
        {
            this.rotationX = this.rotationX + Input.acceleration.y * this.sensitivityX;
            this.rotationY = this.rotationY + Input.acceleration.x * this.sensitivityY;
            this.rotationX = this.ClampAngle(this.rotationX, this.minimumX, this.maximumX);
            this.rotationY = this.ClampAngle(this.rotationY, this.minimumY, this.maximumY);
            xQuaternion = Quaternion.AngleAxis(this.rotationX, Vector3.up);
            yQuaternion = Quaternion.AngleAxis(this.rotationY, -Vector3.right);
            this.transform.localRotation = this.originalRotation * xQuaternion * yQuaternion;
        }
        else
        {
            if (this.axes == 1)
            {
                this.rotationX = this.rotationX + Input.acceleration.y * this.sensitivityX;
                this.rotationX = this.ClampAngle(this.rotationX, this.minimumX, this.maximumX);
                if (this.ResetToHome)
                {
                    // Example: rotationX 30 and rotationXstart 5 give an offset of 25, so the
                    // applied yaw becomes 5. Clearing the flag makes this happen once per request.
                    this.rotationXadj = this.rotationX - this.rotationXstart;
                    this.ResetToHome = false;
                }
                xQuaternion = Quaternion.AngleAxis(this.rotationX - this.rotationXadj, Vector3.up);
                this.transform.localRotation = this.originalRotation * xQuaternion;
            }
            else
            {
                this.rotationY = this.rotationY + Input.acceleration.x * this.sensitivityY;
                this.rotationY = this.ClampAngle(this.rotationY, this.minimumY, this.maximumY);
                yQuaternion = Quaternion.AngleAxis(this.rotationY, -Vector3.right);
                this.transform.localRotation = this.originalRotation * yQuaternion;
            }
        }
    }
    /// <summary>
    /// Shifts the angle by 360 at most once when it lies beyond ±360, then clamps it to [min, max];
    /// for example, 370 becomes 10 and -400 becomes -40 before the clamp.
    /// </summary>
    public virtual float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360.0)
        {
            angle = angle + (float)360.0;
        }
        if (angle > 360.0)
        {
            angle = angle - (float)360.0;
        }
        return Mathf.Clamp(angle, min, max);
    }
    public virtual void DidPause(bool paused)
    {
        this.enabled = !paused;
    }
    public virtual void Main()
    {
    }
}
