/*
 * Tilts ObjectToRotate about its X axis from the device accelerometer. A sideways tilt past
 * FlipSensitivity eases it toward minimumX or maximumX, and a tilt inside that band eases it back
 * to its starting X angle.
 */
using UnityEngine;
using System;

[Serializable]
public class AndroidShipFlip : MonoBehaviour
{
    public GameObject ObjectToRotate;
   
    public float minimumX = -360f;
    public float maximumX =  360f;
    
    public float FlipSensitivity = .5f;
    public float ZeroSpeed = .1f;
    public float RotateSpeed = .01f;
    public bool Invert;
    
    public float AccelerometerUpdateInterval = 1.0f / 60.0f;
    public float LowPassKernelWidthInSeconds = 1.0f;
    
    private float rotationX = 0F;
    private float rotationXadj = 0F;
    private float rotationXstart = 0F;
    private Quaternion originalRotation;
    private float LowPassFilterFactor;
    private Vector3 lowPassValue = Vector3.zero;
    
    private int anglediff;
    
    public AndroidShipFlip()
    {
        // Computed once from the field values held at construction; the defaults give 1/60 divided
        // by 1, about 0.0167.
        LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds; // tweakable
    }
    
    public void Start()
    {
        originalRotation = ObjectToRotate.transform.rotation;
        // With the default limits this is 360 + 0 + 2 = 362.
        anglediff = (int)(-minimumX + (360-maximumX) + 2);
    }
    
    public void Update()
    {
        Quaternion vehicleRotation = ObjectToRotate.transform.rotation;
        Quaternion finalRotation;
        Quaternion finalRotation2;

        float rotationval = Input.acceleration.x;

        // Both targets keep the current Y and Z angles, so only the X angle changes.
        finalRotation = Quaternion.Euler(minimumX, vehicleRotation.eulerAngles.y, vehicleRotation.eulerAngles.z);
        finalRotation2 = Quaternion.Euler(maximumX, vehicleRotation.eulerAngles.y, vehicleRotation.eulerAngles.z);

        // Positive x past the threshold heads for minimumX and negative x for maximumX; a reading
        // of exactly ±FlipSensitivity matches no branch and leaves the rotation unchanged. Each
        // Lerp covers deltaTime * RotateSpeed of the gap, about 0.00017 per frame at 60 fps with
        // the default 0.01.
        if (Input.acceleration.x > FlipSensitivity)
            ObjectToRotate.transform.rotation = Quaternion.Lerp(vehicleRotation, finalRotation, Time.deltaTime * RotateSpeed);

        if (Input.acceleration.x < -FlipSensitivity)
            ObjectToRotate.transform.rotation = Quaternion.Lerp(vehicleRotation, finalRotation2, Time.deltaTime * RotateSpeed);
        
        if (Input.acceleration.x < FlipSensitivity && Input.acceleration.x > -FlipSensitivity)
        {
            Quaternion zeroRotationVal = Quaternion.Euler(originalRotation.eulerAngles.x, vehicleRotation.eulerAngles.y, vehicleRotation.eulerAngles.z);
            ObjectToRotate.transform.rotation = Quaternion.Lerp(vehicleRotation, zeroRotationVal, Time.deltaTime * ZeroSpeed);
        }
    }
    
    public Vector3 LowPassFilterAccelerometer()
    {
        // Exponential smoothing: each call moves the stored value LowPassFilterFactor of the way
        // toward the current reading.
        lowPassValue.x = Mathf.Lerp(lowPassValue.x, Input.acceleration.x, LowPassFilterFactor );
        lowPassValue.y = Mathf.Lerp(lowPassValue.y, Input.acceleration.y, LowPassFilterFactor );
        lowPassValue.z = Mathf.Lerp(lowPassValue.z, Input.acceleration.z, LowPassFilterFactor );
        return lowPassValue;
    }
    
    public float ClampAngle(float angle, float min, float max)
    {
        // Brings an angle that is one turn out back into -360..360 before clamping it to min..max;
        // 400 becomes 40.
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
}
