/*
 * Drives a Unity character from one of two input sources: on-screen arrows that set deltaX/deltaY,
 * or W/A/S/D keys when isPCControllers is set. Update turns input into a PlayerState and a signed
 * Speed, and feeds Speed into Animator floats. FixedUpdate reads the same playerState and Speed to
 * translate or rotate the transform. So Update must have set Speed before the physics step uses
 * it. Health, traffic collisions, water, jumping and the first/third-person toggle all change the
 * shared flags (playerDie, trafficHit, StopJump, FpsEnable), which gate both loops. Game over
 * stops time through a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.UI;
using ProBuilder2.MeshOperations;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Read by both Update and FixedUpdate. It is written by GetControllerMove, inputFromKeyboard,
    /// the Fps*Enable methods, collisions and resets.
    /// </summary>
    public PlayerState playerState;

    public AudioClip shootSound;

    public Transform audioSource;

    public float time;
    public float compareTime;
    public float Speed;
    /// <summary>
    /// Damping time passed to every damped Animator.SetFloat call, so animation parameters ease
    /// toward the new Speed instead of jumping to it.
    /// </summary>
    public float speedDampTime = 0.1f;
    public bool direction;
    public float directionSpeed;

    public bool FootStepForNextTurn;
    /// <summary>
    /// Seconds FootStepDelay waits before setting FootStepForNextTurn back to true.
    /// </summary>
    public float FootStepDelayTime;

    /// <summary>
    /// GetControllerMove compares deltaX and deltaY against exactly ±20. Values strictly between
    /// -20 and 20 count as centred on that axis.
    /// </summary>
    public int deltaX;
    public int deltaY;
    /// <summary>
    /// Divisor for third-person forward movement per physics step. With Speed 1 and a divisor of
    /// 25, the character moves 0.04 units along local z each FixedUpdate.
    /// </summary>
    public float SpeedDevision;
    public bool backToIdle;

    /// <summary>
    /// One-shot request. Update calls ResetAllVariable when this is true and then clears it, so a
    /// single assignment from outside resets input once.
    /// </summary>
    public bool ResetAllVariableCall;
    public bool FpsEnable;
    public bool JoyStickMoving;
    /// <summary>
    /// Amount per second passed to MSPFpsme.IncreamentY during diagonal moves and rotating turns.
    /// It is scaled by Time.deltaTime at each call.
    /// </summary>
    public float IncreamentYValue;

    public int Health;
    public Image[] HealthImage;

    /// <summary>
    /// Counts hits since the last health image was hidden. It wraps to 0 after passing 10.
    /// </summary>
    private int HealthCounter;
    /// <summary>
    /// Index of the next HealthImage to hide. It advances once per 11 counted hits.
    /// </summary>
    private int HealthIndex = 0;
    public Text HealthPercentTxt;

    public Image BlinkingBar;

    public bool playerDie;
    /// <summary>
    /// Divisor for movement while FpsEnable is set, and for keyboard left/right in both views.
    /// </summary>
    public float fpsPlayerSpeed;

    public bool TPCamOn;
    public float camValue;
    /// <summary>
    /// In third person, makes LEFT/RIGHT rotate the character around y instead of sliding it
    /// sideways.
    /// </summary>
    public bool RoatateThirdPerson;

    public Transform currentLevel;

    /// <summary>
    /// True from a "TrafficHit" collision until backFromTrafficHit finishes. While set, FixedUpdate
    /// moves nothing, and the keyboard branch of Update is skipped.
    /// </summary>
    bool trafficHit;

    public bool isPCControllers;
    public bool isPause;
    public Transform mainCam;
    public bool isCutScene;
    public bool isGunUseLevel;

    public bool test;

    /// <summary>
    /// Held-key flags kept between frames. inputFromKeyboard sets them on key down and clears them
    /// on key up, so a state lasts while the key is held.
    /// </summary>
    bool up;
    bool down;
    bool right;
    bool left;

    public bool SwitchCam;
    public GameObject UI;
    public float jumpForce;
    /// <summary>
    /// Set by Jump and cleared 1.5 seconds later by JumpAgain. It also blocks the right-click view
    /// switch while set.
    /// </summary>
    public bool StopJump;

    public float TrafficHitDelay;


    /// <summary>
    /// EMPTY matches no branch in Update or FixedUpdate, so assigning it stops both movement and
    /// animation updates until the state is replaced.
    /// </summary>
    public enum PlayerState
    {
        IDLE = 0,
        UP,
        DOWN,
        LEFT,
        RIGHT,
        UP_RIGHT,
        UP_LEFT,
        DOWN_RIGH,
        DOWN_LEFT,
        EMPTY
    };

    // Use this for initialization
    void Start()
    {
        // The keyboard branches run only when isPause is false, so W/A/S/D input is ignored until
        // something else clears this flag.
        isPause = true;
        // Restores normal time, because GameOver leaves Time.timeScale at 0.
        Time.timeScale = 1;
    }

    /// <summary>
    /// Translate amounts here are not multiplied by deltaTime. They are applied per physics step,
    /// so speed depends on the fixed timestep. The Speed value used is whatever Update wrote last.
    /// </summary>
    private void FixedUpdate()
    {
        if (!playerDie && !isCutScene)
        {
            //RED ARROWS
            if (!isPCControllers)
            {
                // Covers arrow or joystick input only. A traffic hit freezes movement here, but
                // the playerState it sets is still read by Update.
                if (!playerDie && !trafficHit)
                {
                    #region FPS or Normal Movement
                    //NORMAL OR FPS MOVEMETN
                    if (playerState == PlayerState.UP)
                    {
                        if (FpsEnable)
                        {
                            transform.Translate(0, 0, Speed / fpsPlayerSpeed, Space.Self);

                        }
                        else
                        {
                            transform.Translate(0, 0, Speed / SpeedDevision, Space.Self);

                        }
                    }
                    #endregion
                    #region Down
                    else if (playerState == PlayerState.DOWN)
                    {
                        if (FpsEnable)
                        {
                            transform.Translate(0, 0, Speed / fpsPlayerSpeed, Space.Self);
                        }
                        else
                        {
                            // In third-person DOWN, Update has set Speed to -1, so this moves
                            // -0.02 units along local z per step. SpeedDevision is not used here.
                            transform.Translate(0, 0, Speed / 50, Space.Self);
                        }
                    }
                    #endregion
                    #region UP RIGHT
                    else if (playerState == PlayerState.UP_RIGHT)
                    {

                        if (FpsEnable)
                        {
                            transform.Translate(0, 0, Speed / fpsPlayerSpeed, Space.Self);
                        }
                        else
                        {
                            transform.Translate(0, 0, Speed / SpeedDevision, Space.Self);
                            // Diagonal forward moves walk straight along z and also nudge MSPFpsme
                            // by IncreamentY. The positive sign is used for UP_RIGHT and the
                            // negative sign for UP_LEFT.
                            GetComponent<MSPFpsme>().IncreamentY(IncreamentYValue * Time.deltaTime);
                        }

                    }
                    #endregion
                    #region UP LEFT
                    else if (playerState == PlayerState.UP_LEFT)
                    {
                        if (FpsEnable)
                        {
                            transform.Translate(0, 0, Speed / fpsPlayerSpeed, Space.Self);
                        }
                        else
                        {
                            transform.Translate(0, 0, Speed / SpeedDevision, Space.Self);
                            GetComponent<MSPFpsme>().IncreamentY(-IncreamentYValue * Time.deltaTime);
                        }
                    }
                    #endregion
                    #region LEFT
                    else if (playerState == PlayerState.LEFT)
                    {
                        if (FpsEnable)
                        {
                            // In first person, sideways speed is forced to 1, so LEFT moves
                            // -1/fpsPlayerSpeed on local x regardless of the Speed set earlier.
                            Speed = 1f;
                            transform.Translate(-Speed / fpsPlayerSpeed, 0, 0, Space.Self);
                        }
                        else if (RoatateThirdPerson)
                        {
                            // Rotating turn: LEFT yaws by +directionSpeed degrees per second. In
                            // FixedUpdate, Time.deltaTime returns the fixed timestep.
                            transform.Rotate(new Vector3(0, directionSpeed * Time.deltaTime, 0));
                            GetComponent<MSPFpsme>().IncreamentY(IncreamentYValue * Time.deltaTime);
                        }
                        else
                        {
                            Speed = 1f;
                            // Non-rotating third-person LEFT slides along +x by 1/directionSpeed
                            // per step, and RIGHT slides along -x. This matches the deltaX = +20 →
                            // LEFT mapping in GetControllerMove.
                            transform.Translate(Speed / directionSpeed, 0, 0, Space.Self);
                        }
                    }
                    #endregion
                    #region RIGHT
                    else if (playerState == PlayerState.RIGHT)
                    {
                        if (FpsEnable)
                        {
                            Speed = 1;
                            transform.Translate(Speed / fpsPlayerSpeed, 0, 0, Space.Self);
                        }
                        else if (RoatateThirdPerson)
                        {
                            transform.Rotate(new Vector3(0, -directionSpeed * Time.deltaTime, 0));
                            GetComponent<MSPFpsme>().IncreamentY(-IncreamentYValue * Time.deltaTime);
                        }
                        else
                        {
                            Speed = 1;
                            transform.Translate(-Speed / directionSpeed, 0, 0, Space.Self);
                        }
                    }
                    #endregion
                    #region DOWN LEFT
                    else if (playerState == PlayerState.DOWN_LEFT)
                    {
                        if (FpsEnable)
                        {
                            transform.Translate(0, 0, Speed / fpsPlayerSpeed, Space.Self);
                        }
                        else
                        {
                            // Diagonal backward moves use Speed -1 from Update, so the character
                            // moves -0.01 units on z per step while IncreamentY is applied.
                            transform.Translate(0, 0, Speed / 100, Space.Self);
                            GetComponent<MSPFpsme>().IncreamentY(IncreamentYValue * Time.deltaTime);

                        }

                    }
                    #endregion
                    #region DOWN RIGHT
                    else if (playerState == PlayerState.DOWN_RIGH)
                    {
                        if (FpsEnable)
                        {
                            transform.Translate(0, 0, Speed / fpsPlayerSpeed, Space.Self);
                        }
                        else
                        {
                            transform.Translate(0, 0, Speed / 100, Space.Self);
                            GetComponent<MSPFpsme>().IncreamentY(-IncreamentYValue * Time.deltaTime);
                        }
                    }
                    #endregion

                }
            }
            #region New Keyboard
            else if (!isPause && !trafficHit)
            {
                //WASD PC Contollers
                #region UP

                if (playerState == PlayerState.UP)
                {
                    transform.Translate(0, 0, Speed / SpeedDevision, Space.Self);
                }
                #endregion
                #region Down
                else if (playerState == PlayerState.DOWN)
                {
                    transform.Translate(0, 0, Speed / 50, Space.Self);
                }
                #endregion
                #region RIGHT
                else if (playerState == PlayerState.RIGHT)
                {
                    // Keyboard RIGHT and LEFT share the same expression. Direction comes only from
                    // the sign Update gave Speed: +1 for RIGHT and -1 for LEFT. So with
                    // fpsPlayerSpeed 10, the character moves ±0.1 on local x per step.
                    transform.Translate(Speed / fpsPlayerSpeed, 0, 0, Space.Self);



                }
                #endregion
                #region LEFT
                else if (playerState == PlayerState.LEFT)
                {
                    transform.Translate(Speed / fpsPlayerSpeed, 0, 0, Space.Self);
                }
                #endregion
            }
            #endregion
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A dead player gets no input or animation updates at all. The cutscene branch below runs
        // only while alive.
        if (!playerDie)
        {
            if (!isCutScene)
            {
                //RED ARROWS
                if (!isPCControllers)
                {

                    if (!playerDie)
                    {
                        #region MOVEMENT
                        // The reset runs before reading input, so the rest of this frame starts
                        // from IDLE with deltaX and deltaY at zero.
                        if (ResetAllVariableCall)
                        {
                            ResetAllVariable();
                            ResetAllVariableCall = false;
                        }
                        // In first person the arrow deltas are ignored. The state then comes only
                        // from FpsUpEnable, FpsDownEnable and the other Fps* methods.
                        if (!FpsEnable)
                        {
                            GetControllerMove();
                        }

                        if (playerState == PlayerState.UP)
                        {
                            if (FpsEnable)
                            {
                                Speed = 1f;
                            }
                            else
                            {
                                Speed = 1f;
                                // HashId[0] receives the forward/backward Speed and HashId[1] the
                                // sideways value. For UP, sideways is damped back toward 0.
                                GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], Speed, speedDampTime, Time.deltaTime);
                                GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[1], 0f, speedDampTime, Time.deltaTime);

                            }
                        }
                        else if (playerState == PlayerState.DOWN)
                        {
                            // Speed is negative here, so the Translate calls in FixedUpdate
                            // move backwards. For example, -1 / 50 gives -0.02 per tick.
                            if (FpsEnable)
                            {
                                Speed = -1f;
                            }
                            else
                            {
                                Speed = -1f;
                                GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], Speed, speedDampTime, Time.deltaTime);
                            }

                        }
                        else if (playerState == PlayerState.IDLE)
                        {
                            // IDLE damps both Animator floats toward 0 every frame, which finishes
                            // what a single reset call only starts.
                            Speed = 0;
                            GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], Speed, speedDampTime, Time.deltaTime);
                            GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[1], Speed, speedDampTime, Time.deltaTime);
                        }
                        else if (playerState == PlayerState.UP_RIGHT)
                        {
                            // Diagonal states drive only the forward parameter. The sideways part
                            // shows up in motion through IncreamentY, not in the Animator.
                            if (FpsEnable)
                            {
                                Speed = 1f;
                            }
                            else
                            {
                                Speed = 1f;

                                GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], Speed, speedDampTime, Time.deltaTime);

                            }
                        }
                        else if (playerState == PlayerState.UP_LEFT)
                        {
                            if (FpsEnable)
                            {

                                Speed = 1f;
                            }
                            else
                            {
                                Speed = 1f;

                                GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], Speed, speedDampTime, Time.deltaTime);

                            }

                        }
                        else if (playerState == PlayerState.LEFT)
                        {
                            // In first person, and in rotating third person, LEFT/RIGHT set no
                            // Speed here. FixedUpdate then uses its own fixed values.
                            if (!FpsEnable)
                            {
                                if (!RoatateThirdPerson)
                                {
                                    Speed = 1f;
                                    GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[1], Speed, speedDampTime, Time.deltaTime);
                                }
                            }
                        }
                        else if (playerState == PlayerState.RIGHT)
                        {
                            if (!FpsEnable)
                            {
                                if (!RoatateThirdPerson)
                                {
                                    // Third-person RIGHT writes -1 to the sideways parameter and
                                    // LEFT writes +1. The keyboard branch below uses the opposite
                                    // signs.
                                    Speed = -1f;
                                    GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[1], Speed, speedDampTime, Time.deltaTime);
                                }
                            }
                        }
                        else if (playerState == PlayerState.DOWN_LEFT)
                        {
                            Speed = -1f;
                            GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], Speed, speedDampTime, Time.deltaTime);


                        }
                        else if (playerState == PlayerState.DOWN_RIGH)
                        {
                            Speed = -1f;

                            GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], Speed, speedDampTime, Time.deltaTime);


                        }
                        #endregion
                    }
                }
                #region New Keyboard
                else if (!isPause && !trafficHit)
                {
                    // Keyboard state is rebuilt every frame from the held-key flags before Speed
                    // is chosen.
                    inputFromKeyboard();
                    #region UP
                    if (playerState == PlayerState.UP)
                    {
                        if (FpsEnable)
                        {
                            Speed = 1f;

                        }
                        else
                        {
                            Speed = 1f;

                            GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], Speed, speedDampTime, Time.deltaTime);
                            GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[1], 0f, speedDampTime, Time.deltaTime);

                        }
                    }
                    #endregion
                    #region IDLE
                    else if (playerState == PlayerState.IDLE)
                    {
                        Speed = 0;
                        GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], Speed, speedDampTime, Time.deltaTime);
                        GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[1], Speed, speedDampTime, Time.deltaTime);
                    }
                    #endregion
                    #region Down
                    else if (playerState == PlayerState.DOWN)
                    {
                        if (FpsEnable)
                        {
                            // Keyboard DOWN in first person makes Speed negative, so FixedUpdate's
                            // Speed/SpeedDevision moves backwards.
                            Speed = -1;
                        }
                        else
                        {
                            Speed = -1f;
                            GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], Speed, speedDampTime, Time.deltaTime);
                        }
                    }
                    #endregion
                    #region RIGHT
                    else if (playerState == PlayerState.RIGHT)
                    {
                        if (FpsEnable)
                        {
                            Speed = 1;
                        }
                        else
                        {
                            Speed = 1f;
                            GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[1], Speed, speedDampTime, Time.deltaTime);
                        }
                    }
                    #endregion
                    #region LEFT
                    else if (playerState == PlayerState.LEFT)
                    {
                        if (FpsEnable)
                        {
                            Speed = -1;
                        }
                        else
                        {
                            Speed = -1f;
                            GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[1], Speed, speedDampTime, Time.deltaTime);
                        }
                    }
                    #endregion
                }
                #endregion
            }
            else
            {
                // During a cutscene both Animator floats damp toward 0 each frame and no input is
                // read.
                Speed = 0;
                GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], Speed, speedDampTime, Time.deltaTime);
                GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[1], Speed, speedDampTime, Time.deltaTime);
            }
        }
    }
    /// <summary>
    /// Reads key transitions rather than held state. A key released while the flags are not being
    /// polled stays set until its next key-up is seen.
    /// </summary>
    public void inputFromKeyboard()
    {


        //  PC Contollers W,A,S,D for Movement
        if (Input.GetKeyDown(KeyCode.W))
        {
            up = true;
        }
        // W uses two independent checks, so a press and a release in the same frame end with up
        // false. S, D and A use else-if, so a same-frame press wins.
        if (Input.GetKeyUp(KeyCode.W))
        {
            up = false;
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            down = true;
        }
        else if (Input.GetKeyUp(KeyCode.S))
        {
            down = false;
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            right = true;
        }
        else if (Input.GetKeyUp(KeyCode.D))
        {
            right = false;
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            left = true;
        }
        else if (Input.GetKeyUp(KeyCode.A))
        {
            left = false;
        }
        #region change from 3p to fp from right click
        // Right-click toggles the view only on gun levels, when not mid-jump and not loading a
        // weapon. It toggles this component first and then the camera, so the two stay in step.
        if (isGunUseLevel && Input.GetMouseButtonDown(1) && !StopJump && !GetComponent<FpsWeapons>().isLoadingWeapon)
        {
            SwitchToFirstPerson();
            mainCam.GetComponent<MainCamera>().SwitchToFirstPerson();
        }
        #endregion
        // The jump fires on releasing Space, not on pressing it.
        if (Input.GetKeyUp(KeyCode.Space))
        {


            Jump();
        }
        // Priority is up, then down, then right, then left. Holding W and D together gives UP, and
        // releasing W while D is still held gives RIGHT.
        if (up)
        {
            playerState = PlayerState.UP;
        }
        else if (down)
        {
            playerState = PlayerState.DOWN;
        }
        else if (right)
        {
            playerState = PlayerState.RIGHT;
        }
        else if (left)
        {
            playerState = PlayerState.LEFT;
        }
        else
        {
            playerState = PlayerState.IDLE;
        }
    }
    /// <summary>
    /// Clears held keys and zeroes Speed. This single damped SetFloat call only moves the Animator
    /// values part of the way toward 0.
    /// </summary>
    public void allPcControllerFalse()
    {
        up = false;
        down = false;
        right = false;
        left = false;
        Speed = 0;
        GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], Speed, speedDampTime, Time.deltaTime);
        GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[1], Speed, speedDampTime, Time.deltaTime);

    }
    /// <summary>
    /// Maps the arrow deltas to a state. Example: deltaX 5 and deltaY 20 gives UP; deltaX 20 and
    /// deltaY 20 gives UP_RIGHT; deltaX 20 and deltaY 0 gives LEFT. A pair such as (10, 10) matches
    /// no branch, so the previous state is kept.
    /// </summary>
    public void GetControllerMove()
    {
        if (deltaX > -20 && deltaX < 20 && deltaY == 20)
        {
            playerState = PlayerState.UP;
        }
        else if (deltaX > -20 && deltaX < 20 && deltaY == -20)
        {
            playerState = PlayerState.DOWN;
        }
        else if (deltaX == 20 && deltaY == 20)
        {
            playerState = PlayerState.UP_RIGHT;
        }
        else if (deltaX == -20 && deltaY == 20)
        {
            playerState = PlayerState.UP_LEFT;
        }
        else if (deltaX == 20 && deltaY == -20)
        {
            playerState = PlayerState.DOWN_RIGH;
        }
        else if (deltaX == -20 && deltaY == -20)
        {
            playerState = PlayerState.DOWN_LEFT;
        }
        else if (deltaY > -20 && deltaY < 20 && deltaX == 20)
        {
            playerState = PlayerState.LEFT;
        }
        else if (deltaY > -20 && deltaY < 20 && deltaX == -20)
        {
            playerState = PlayerState.RIGHT;
        }
        else if (deltaX == 0 && deltaY == 0 && !trafficHit)
        {
            playerState = PlayerState.IDLE;
        }
    }
    /// <summary>
    /// Unlike the view switches, this also clears the keyboard flags and zeroes the Animator
    /// floats.
    /// </summary>
    public void ResetAllVariable()
    {
        allPcControllerFalse();
        playerState = PlayerState.IDLE;
        deltaX = 0;
        deltaY = 0;
    }

    /// <summary>
    /// Acts as a toggle. SwitchCam true enters first person and sets SwitchCam false; the next call
    /// goes back to third person. Both directions reset deltas and state to IDLE, so no stale input
    /// carries over.
    /// </summary>
    public void SwitchToFirstPerson()
    {
        if (!GetComponent<FpsWeapons>().isLoadingWeapon)
        {
            if (SwitchCam)
            {
                GetComponent<Animator>().SetInteger(GetComponent<HashID>().HashId[2], 1);
                GetComponent<Animator>().SetBool(GetComponent<HashID>().HashId[3], true);
                FpsEnable = true;
                SwitchCam = false;
                GetComponent<MSPFpsme>().Active = true;
                Speed = 0f;
                // Undamped, so the forward parameter drops to 0 at once on entering first person.
                GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], 0f);
                GetComponent<MSPFpsme>().BackToZero();
                deltaX = 0;
                deltaY = 0;
                playerState = PlayerState.IDLE;
                // First-person look follows both mouse axes. Third-person look follows only the X
                // axis.
                GetComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseXAndY;
            }
            else
            {
                Quaternion temp;
                temp = transform.rotation;
                // Clears the x and z components of the rotation quaternion and keeps y and w,
                // dropping tilt picked up in first person before the third-person camera takes
                // over.
                temp.x = 0;
                temp.z = 0;
                transform.rotation = temp;
                GetComponent<Animator>().SetInteger(GetComponent<HashID>().HashId[2], 0);
                GetComponent<Animator>().SetBool(GetComponent<HashID>().HashId[3], false);
                SwitchCam = true;
                FpsEnable = false;
                GetComponent<MSPFpsme>().Active = false;
                deltaX = 0;
                deltaY = 0;
                playerState = PlayerState.IDLE;
                GetComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseX;
            }
        }
    }
    /// <summary>
    /// Does the same third-person exit as the else branch above. It leaves SwitchCam, the deltas,
    /// the state and the MouseLook axes untouched, so a later SwitchToFirstPerson may still treat
    /// the view as first person.
    /// </summary>
    public void SwitchToFirstPerson2()
    {
        Quaternion temp;
        temp = transform.rotation;
        temp.x = 0;
        temp.z = 0;
        transform.rotation = temp;
        GetComponent<Animator>().SetInteger(GetComponent<HashID>().HashId[2], 0);
        GetComponent<Animator>().SetBool(GetComponent<HashID>().HashId[3], false);
        FpsEnable = false;
        GetComponent<MSPFpsme>().Active = false;
    }

    /// <summary>
    /// Used in first person, where GetControllerMove is skipped. Update overwrites Speed next
    /// frame, for example with -1 for DOWN.
    /// </summary>
    public void FpsUpEnable()
    {
        Speed = 1;
        playerState = PlayerState.UP;
    }
    public void FpsUpIDLE()
    {
        Speed = 0;
        playerState = PlayerState.IDLE;
    }
    public void FpsDownEnable()
    {
        Speed = 1;
        playerState = PlayerState.DOWN;
    }

    public void FpsLeftEnable()
    {
        Speed = 1;
        playerState = PlayerState.LEFT;
    }

    public void FpsRightEnable()
    {
        Speed = 1;
        playerState = PlayerState.RIGHT;
    }

    public void GetHit()
    {
        // Health is only checked before the decrement. The hit that takes Health from 1 to 0 shows
        // "0%", and the next hit kills. A dead player takes no more hits, so death runs once.
        if (playerDie)
        {
            return;
        }
        // Death leaves MouseLook off and playerDie set, so Update, FixedUpdate and later hits all
        // stop.
        if (Health <= 0)
        {
            GetComponent<MouseLook>().enabled = false;
            playerDie = true;
            GetComponent<Animator>().SetTrigger(GetComponent<HashID>().HashId[4]);
            StartCoroutine(GameOver());
        }
        else
        {
            // Each hit removes one point of Health, and the text shows the raw Health value
            // followed by "%".
            HealthCounter++;
            Health -= 1;
            HealthPercentTxt.text = Health + "%";
        }
        // The hurt flash also plays on the killing hit.
        BlinkingBar.GetComponent<Animator>().SetTrigger("Hurt");
        // With the counter starting at 0, the 11th counted hit hides HealthImage[0], the 22nd
        // hides HealthImage[1], and so on.
        if (HealthCounter > 10)
        {
            HealthImage[HealthIndex].enabled = false;
            HealthIndex++;
            HealthCounter = 0;
        }
    }

    /// <summary>
    /// Runs once per death, from GetHit or a water collision. WaitForSeconds uses scaled time,
    /// which is still 1 here, so the 5-second delay elapses before timeScale is set to 0.
    /// </summary>
    public IEnumerator GameOver()
    {
        currentLevel.GetComponent<Levels>().GameOver();
        if (FpsEnable)
        {
            // If the player died in first person, the camera is toggled too, as the right-click
            // switch does.
            mainCam.GetComponent<MainCamera>().SwitchToFirstPerson();
        }

        yield return new WaitForSeconds(5f);
        UI.SetActive(false);

        Time.timeScale = 0f;
    }

    public void Jump()
    {
        if (!StopJump)
        {
            // Sets the velocity outright, replacing any current vertical or horizontal velocity
            // with a purely upward one of size jumpForce.
            GetComponent<Rigidbody>().velocity = Vector3.up * jumpForce;
            GetComponent<Animator>().SetTrigger(GetComponent<HashID>().HashId[5]);
            StopJump = true;
            StartCoroutine(JumpAgain());
        }
    }

    /// <summary>
    /// Jumps are limited to one per 1.5 seconds of scaled time.
    /// </summary>
    IEnumerator JumpAgain()
    {
        yield return new WaitForSeconds(1.5f);
        StopJump = false;
    }

    IEnumerator FootStepDelay()
    {
        yield return new WaitForSeconds(FootStepDelayTime);
        FootStepForNextTurn = true;
    }

    public void OnCollisionEnter(Collision collision)
    {
        // The !trafficHit check keeps repeated contacts during one knock-back from restarting the
        // animation and coroutine.
        if (collision.collider.tag == "TrafficHit" && !trafficHit)
        {
            trafficHit = true;
            GetComponent<Animator>().SetTrigger(GetComponent<HashID>().HashId[6]);
            playerState = PlayerState.EMPTY;
            StartCoroutine(backFromTrafficHit());
        }
        // Water kills at once, whatever Health is left. The !playerDie check stops GameOver from
        // starting twice.
        if (collision.collider.tag == "Water" && !playerDie)
        {
            playerDie = true;
            GetComponent<Animator>().SetTrigger(GetComponent<HashID>().HashId[4]);
            GetComponent<MouseLook>().enabled = false;
            StartCoroutine(GameOver());
        }
    }

    /// <summary>
    /// After one second of the knock-back animation, position and rotation are fully frozen for
    /// TrafficHitDelay seconds. Then only rotation stays frozen and control returns in the IDLE
    /// state.
    /// </summary>
    IEnumerator backFromTrafficHit()
    {
        yield return new WaitForSeconds(1f);
        this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
        yield return new WaitForSeconds(TrafficHitDelay);
        this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        playerState = PlayerState.IDLE;
        trafficHit = false;

    }

    /// <summary>
    /// Enabling or disabling the component always leaves it still and IDLE. The held-key flags and
    /// deltas are kept.
    /// </summary>
    void OnEnable()
    {
        Speed = 0;
        playerState = PlayerState.IDLE;
    }
    void OnDisable()
    {
        Speed = 0;
        playerState = PlayerState.IDLE;
    }
}
