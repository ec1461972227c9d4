/*
 * Moves a character each frame from a joystick and device tilt: joystick x turns the object,
 * joystick y drives it forward, and the filtered accelerometer y slides it sideways. Start reads
 * per-player settings into a speed multiplier for all three, and movement is skipped while the
 * level controller reports isDead. Driving forward also switches the saucer's spin and looping
 * sound from idle to moving.
 */
using System;
using UnityEngine;

[Serializable]
public class AndroidTiltControls : MonoBehaviour
{
    public float SensitivySpeed = 10f;
    public float SlideSensitivy = 0.2f;
    public float SlideSpeed = 4f;
    public float RotationSensitivity = 2f;
    public float RotateSpeed = 4f;
    public float ForwardSpeed = 6f;
    public Joystick JoystickToUse;
    public GameObject ObjectToMove;
    public int Axis = 0;
    public float minimumX = -360f;
    public float maximumX = 360f;
    public float minimumY = -60f;
    public float maximumY = 60f;
    public GameObject OutSideWorkArea;
    public float AccelerometerUpdateInterval = 0.016666668f;
    public float LowPassKernelWidthInSeconds = 1f;
    public GameObject Saucer;
    public float IdleRotateSpeed = 0f;
    public AudioClip IdleRotateSound;
    public float MoveRotateSpeed = 0f;
    public AudioClip MoveRotateSound;
    public bool ShipControls = false;
    public bool testing = false;
    public float testmod = 0f;
    private float speedmod = 1f;
    private GameObject lc;
    private LevelControler lcs;
    private float LowPassFilterFactor;
    private Vector3 lowPassValue = Vector3.zero;
    private float rotationY;
    private Quaternion originalRotation;
    private bool idleaudio;
    private bool moveaudio;
    private Vector3 lastin;
    public GameObject oswa;
    private GameObject maincam;
    private string CurrentPlayer;

    public AndroidTiltControls()
    {
        // With the initial values, 0.016666668 / 1 gives about 0.0167, so each filter step moves
        // about 1.7% of the way toward the reading.
        LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
    }

    public void Start()
    {
        lc = UnityEngine.GameObject.Find("Level-Controler");
        // lcs stays null if that object is missing, and Update then never blocks movement.
        if (lc) lcs = (LevelControler)lc.GetComponent(typeof(LevelControler));
        CurrentPlayer = PlayerPrefs.GetString("CurrentPlayer", string.Empty);
        lowPassValue = LowPassFilterAccelerometer();
        originalRotation = transform.localRotation;
        lastin = Input.acceleration;
        maincam = GameObject.Find("Main Camera");
        // Keys are prefixed with the player name; level 1 or any unlisted value leaves speedmod at
        // 1, and the Wantfries flag overrides the level with 1.75.
        int speedLevel = PlayerPrefs.GetInt(CurrentPlayer + "cSpeedLevel");
        if (speedLevel == 1) {
            speedmod = 1f;
        } else if (speedLevel == 2) {
            speedmod = 1.25f;
        } else if (speedLevel == 3) {
            speedmod = 1.5f;
        } else if (speedLevel == 4) {
            speedmod = 1.75f;
        }
        if (PlayerPrefs.GetInt(CurrentPlayer + "Wantfries", 0) == 1) speedmod = 1.75f;
    }

    public virtual Vector3 LowPassFilterAccelerometer()
    {
        // Exponential smoothing, one step per call, so calling it more often per frame makes it
        // follow the tilt faster.
        lowPassValue.x = Mathf.Lerp(lowPassValue.x, Input.acceleration.x, LowPassFilterFactor);
        lowPassValue.y = Mathf.Lerp(lowPassValue.y, Input.acceleration.y, LowPassFilterFactor);
        lowPassValue.z = Mathf.Lerp(lowPassValue.z, Input.acceleration.z, LowPassFilterFactor);
        return lowPassValue;
    }

    public virtual void FixSaucerRotation(bool moverotating)
    {
        if (!moverotating) {
            Saucer.transform.Rotate(Vector3.up * (Time.deltaTime * IdleRotateSpeed));
            // The flags switch the clip once per state change rather than restarting it every
            // frame.
            if (!idleaudio) {
                audio.Stop();
                audio.clip = IdleRotateSound;
                audio.loop = true;
                audio.Play();
                moveaudio = false;
                idleaudio = true;
            }
            return;
        }
        Saucer.transform.Rotate(Vector3.up * (Time.deltaTime * MoveRotateSpeed));
        if (!moveaudio) {
            audio.Stop();
            audio.clip = MoveRotateSound;
            audio.loop = true;
            audio.Play();
            moveaudio = true;
            idleaudio = false;
        }
    }

    public virtual void Update()
    {
        Vector3 direction = default(Vector3);
        // Each call advances the filter another step, three per frame.
        direction.x = LowPassFilterAccelerometer().x;
        direction.z = LowPassFilterAccelerometer().z;
        direction.y = LowPassFilterAccelerometer().y;
        // Kept before normalizing and scaling, so sliding uses the filtered tilt itself.
        float y = direction.y;
        if (!(direction.sqrMagnitude <= 1f)) direction.Normalize();
        direction *= Time.deltaTime;
        Vector2 position = JoystickToUse.position;
        CharacterController controller = (CharacterController)ObjectToMove.GetComponent(typeof(CharacterController));
        // True for any nonzero x; Rotate turns per frame, so RotateSpeed 4, x 0.5 and speedmod 1
        // give 2 degrees each frame.
        if (position.x > 0 || !(position.x >= 0)) ObjectToMove.transform.Rotate(0f, position.x * RotateSpeed * speedmod, 0f);
        Vector3 forward;
        float forwardAmount;
        if (position.y > 0 || !(position.y >= 0)) {
            forward = ObjectToMove.transform.TransformDirection(Vector3.forward);
            forwardAmount = ForwardSpeed * position.y;
            // SimpleMove speed is in units per second: ForwardSpeed 6, y 0.5 and speedmod 1.25
            // move at 3.75 along the object's forward.
            if (!lcs || !lcs.isDead) controller.SimpleMove(forward * (forwardAmount * speedmod));
            FixSaucerRotation(true);
        } else {
            FixSaucerRotation(false);
        }
        if (!(y <= 1f)) y = 1f;
        if (!(y >= -1f)) y = -1f;
        Vector3 left;
        float slideAmount;
        // Slides only when the clamped tilt is beyond ±SlideSensitivy; y 0.5 and SlideSpeed 4 give
        // 2 units per second to the local left, and negative y slides right.
        if (y > SlideSensitivy || !(y >= -SlideSensitivy)) {
            left = ObjectToMove.transform.TransformDirection(-Vector3.right);
            slideAmount = SlideSpeed * y;
            if (!lcs || !lcs.isDead) controller.SimpleMove(left * slideAmount * speedmod);
        }
    }
}
