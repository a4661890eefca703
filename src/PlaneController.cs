/*
 * Flies the plane by setting its Rigidbody velocity directly each physics step. Gear and brake
 * pick a target speed from the ground or air table, actual speed eases toward it, and keyboard
 * axes steer and, above speed 9, pitch; the nose then follows the velocity. Static flags link it
 * to other scripts: AirplaneField sets isAirField, and GearGUIControl sets gearLevel and
 * isTakeOff. A crash sets dead, which holds motion at zero and calls GameManager's
 * FailedBehaviour.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class PlaneController : MonoBehaviour
{

    private float height;
    private float steer;
    public Transform rigidbodyPos;

    public float lowSpeed = 1f;
    public float hiSpeed = 100f;

    public float heightDamping = 2.0f;
    public float steerDamping = 3.0f;
    public float speedDamping = 2.0f;

    public float plannedHeight;
    public float plannedSteer;
    public float plannedSpeed;
    public float latestplannedHeight;

    public float planeHorRotation = 2.5f;
    public float planeVerRotation = 10f;

    public float horSens = 2.0f;
    public float verSens = 2.0f;

    Vector3 dir = new Vector3(0, 0, 1);
    [HideInInspector]
    public bool isOpendWheel = true;

    public AudioClip engineLowSpeedSound;
    public AudioClip engineHighSpeedSound;
    public AudioClip engineFailSound;
    public AudioClip crashSound;

    public AudioSource engineAudioSource;
    public AudioSource otherAudioSource;

    private Vector3 initAccel = Vector3.zero;

    private float initTime;

    private bool show_flag;

    /// <summary>
    /// These statics outlive scene loads, which is why SetupPlane resets them when the plane
    /// starts.
    /// </summary>
    public static bool isAirField = true;
    public static bool isTakeOff = false;
    public static float speed = 0f;
    public static int gearLevel = 0;
    public float FixedAltitude = 30f;

    public static bool dead = false;


    public bool sound_flag = true;

    Vector3 newRotation;
    /// <summary>
    /// Indexed by gearLevel, so gearLevel must stay within 0 to 4, the range GearGUIControl writes.
    /// </summary>
    public static int[] groundSpeedLevel = new int[] { 0, 4, 8, 10, 12 };
    public static int[] airSpeedLevel = new int[] { 12, 17, 23, 30, 36 };
    float ShowTime;
    float ringtime;
    public GameObject FireParticle;

    public static float initPlanePosY = 0.03394961f;

    public float ForwardSpeed
    {
        get;
        private set;
    }


    Vector3 accelerator;
    Vector3 euler;

    bool steerMsgShowed;

    // Use this for initialization
    void Start()
    {

        // Moves the center of mass to rigidbodyPos, converted into the plane's local space as
        // centerOfMass expects.
        GetComponent<Rigidbody>().centerOfMass = transform.InverseTransformPoint(rigidbodyPos.position);

        SetupPlane();

        plannedSpeed = lowSpeed;

        StartCoroutine(AfterStart());


        dead = false;
        SetupPlane();
    }
    IEnumerator AfterStart()
    {
        yield return new WaitForSeconds(2);

        this.GetComponent<Rigidbody>().useGravity = true;
    }
    void Update()
    {
        if (dead)
        {
            // Held at zero each frame while dead, since FixedUpdate no longer sets velocity.
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }

        Calculate();
    }
    void FixedUpdate()
    {
        if (dead == false)
        {
            if (BusSimulator.GlobalScript.gameState != BusSimulator.GlobalScript.GameState.InGame)
            {
                // Outside InGame the targets and gear are cleared, but the code below still runs
                // and sets a fresh velocity from the resulting speed.
                plannedSteer = 0f;
                plannedHeight = 0f;
                plannedSpeed = 0f;
                gearLevel = 0;
                speed = 0f;

                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                Debug.Log(BusSimulator.GlobalScript.gameState.ToString());


            }

            if (sound_flag)
            {
                if (plannedSpeed <= 10.0f)
                {
                    if (engineAudioSource.clip != engineLowSpeedSound)
                    {
                        engineAudioSource.clip = engineLowSpeedSound;
                        engineAudioSource.Play();
                    }

                }
                else
                {
                    if (engineAudioSource.clip != engineHighSpeedSound)
                    {
                        engineAudioSource.clip = engineHighSpeedSound;
                        engineAudioSource.Play();
                    }

                }
            }
            ReadKeybordInput();


            // Lerp with damping times the step eases toward the target; with heightDamping 2 and a
            // 0.02 s step it closes 4% of the gap per step.
            height = Mathf.Lerp(height, plannedHeight, heightDamping * Time.deltaTime);
            steer = Mathf.Lerp(steer, plannedSteer, steerDamping * Time.deltaTime);

            if (isAirField == true)
            {
                if (BusSimulator.GlobalScript.brakeState)
                {
                    // Braking reverses at 30% of the gear's ground speed, e.g. gear 4 gives -3.6,
                    // which is later limited to -3.
                    plannedSpeed = -groundSpeedLevel[gearLevel] * 0.3f;
                }
                else
                {
                    plannedSpeed = groundSpeedLevel[gearLevel];
                }
            }
            else
            {
                // In the air even gear 0 targets 12, so airborne speed never targets less than 12.
                plannedSpeed = airSpeedLevel[gearLevel];
            }
        }
        else
        {
            // A dead plane is no longer driven: its speed drops to 0 and Update clears its motion.
            speed = 0f;
            return;
        }

        // A stopped plane on the field with takeoff set and gear 0 jumps straight to 8 rather than
        // easing up.
        if (isAirField == true && isTakeOff == true && plannedSpeed == 0 && speed < 8f)
        {
            speed = 8f;
        }
        else if (speed < plannedSpeed)
        {
            // Speed rises 2 units per second; it falls 2 per second, or 4 when braking on the
            // field.
            speed += Time.deltaTime * 2;
        }
        else if (speed > plannedSpeed)
        {
            if (isAirField == true)
            {
                if (!BusSimulator.GlobalScript.brakeState)
                {
                    speed -= Time.deltaTime * 2;
                }
                else
                {
                    speed -= Time.deltaTime * 4;
                }
            }
            else
            {
                speed -= Time.deltaTime * 2;
            }
        }

        speed = Mathf.Max(speed, -3);


        // Snaps within 0.1 so speed settles exactly, e.g. 11.95 heading for 12 becomes 12.
        if (Mathf.Abs(speed - plannedSpeed) < 0.1f)//when speed and plannedspeed is same
        {
            speed = plannedSpeed;
        }



        // Turns the heading about Y by steer degrees per second, and dir keeps its accumulated
        // heading between steps.
        dir = Quaternion.Euler(0, steer * Time.deltaTime, 0) * dir;

        Vector3 newVelocity = dir.normalized;
        // The vertical part is height beside a unit horizontal heading, so height 1 climbs at 45
        // degrees. The result is scaled to speed and then by 10, so speed 8 gives 80.
        newVelocity.y = height;
        newVelocity = newVelocity.normalized * speed;

        transform.GetComponent<Rigidbody>().velocity = newVelocity * 10;

        if (transform.GetComponent<Rigidbody>().velocity != Vector3.zero)
            if (speed > 0f)
            {
                // When reversing, the nose faces against the velocity so the plane does not swing
                // around.
                this.transform.forward = transform.GetComponent<Rigidbody>().velocity;
            }
            else
            {
                this.transform.forward = -transform.GetComponent<Rigidbody>().velocity;
            }
    }

    void Calculate()
    {
        Vector3 localizeSpeed = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
        ForwardSpeed = Mathf.Max(0, localizeSpeed.z);
    }

    void LateUpdate()
    {
        if (false == isAirField)
        {
            // Banks only in the air, rolling by -steer times planeHorRotation (steer 2 gives -5
            // degrees). This runs after the physics step has set the forward direction.
            newRotation = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, -steer * planeHorRotation);
            transform.localEulerAngles = newRotation;
        }
    }

    private void ReadKeybordInput()
    {

        // Cleared first so releasing a key returns steering and height to zero.
        plannedSteer = 0f;
        plannedHeight = 0.0f;

        if (BusSimulator.GlobalScript.gameState != BusSimulator.GlobalScript.GameState.InGame)
        {
            return;
        }

        if (Input.GetAxis("Horizontal") > 0.1)
        {
            plannedSteer = horSens;
        }
        if (Input.GetAxis("Horizontal") < -0.1)
        {
            plannedSteer = -horSens;
        }

        // Pitch is read only above speed 9. Up on the vertical axis gives a negative height, so
        // the plane descends.
        if (speed > 9)
        {
            if (Input.GetAxis("Vertical") > 0.1)
            {
                plannedHeight = -verSens;
            }
            if (Input.GetAxis("Vertical") < -0.1)
            {
                plannedHeight = verSens;
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // A wall destroys the plane on the field or in the air; in the air any other hit except an
        // altiWall does too, while on the field other hits are ignored.
        if (dead == false && BusSimulator.GlobalScript.gameState == BusSimulator.GlobalScript.GameState.InGame)
        {
            if (collision.gameObject.tag == "wall")
            {
                otherAudioSource.PlayOneShot(crashSound);
                Instantiate(FireParticle, this.gameObject.transform.position, Quaternion.identity);
                dead = true;
                StartCoroutine(AfterDeadParticle());
            }

            else if (isAirField == false)
            {
                if (collision.gameObject.tag == "altiWall")
                {
                    return;
                }
                otherAudioSource.PlayOneShot(crashSound);
                Instantiate(FireParticle, this.gameObject.transform.position, Quaternion.identity);
                dead = true;
                StartCoroutine(AfterDeadParticle());
            }
        }
    }

    // The brake button, relayed by EventHandler to the plane.
    void BrakeButtonPress()
    {
        BusSimulator.GlobalScript.brakeState = true;
    }

    void BrakeButtonPressReleased()
    {
        BusSimulator.GlobalScript.brakeState = false;
    }

    IEnumerator AfterDeadParticle()
    {
        yield return new WaitForSeconds(0.1f);
        GameObject.Find("GameManager").GetComponent<GameManager>().FailedBehaviour();
    }


    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "portArea")
        {
            show_flag = true;
        }
    }

    /// <summary>
    /// Puts the plane at rest and resets the shared statics to ground state: on the airfield, not
    /// taking off, gear 0.
    /// </summary>
    public void SetupPlane()
    {
        steerMsgShowed = false;

        transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
        transform.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        isAirField = true;
        isTakeOff = false;
        gearLevel = 0;
        steer = 0f;
        isOpendWheel = true;
    }
}
