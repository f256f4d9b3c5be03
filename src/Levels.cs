/*
 * Runs a scripted mission level as a two-level state machine, keyed by levelState (which level's
 * script applies) and levelObjectivsState (the current step). Each frame, Update advances the
 * on-screen timer and turns either the on-foot Arrow or the in-car CarArrow toward the Target
 * entry for the current step. In LEVEL2, LEVEL4 and LEVEL5, Update also calls Objectives itself
 * when a distance or police-count condition holds; Objectives is public as well. Each Objectives
 * call completes the current step: it switches targets, plays sounds, starts cutscene coroutines
 * and moves to the next step. isInCar, changeFrom and currentObjectiv are shared by Update,
 * Objectives and TurnToCar to track whether the player or the car is active. The mission-end
 * methods hide the UI, mute the listeners, show a panel, write PlayerPrefs flags, call AdsManager
 * and can freeze time after a delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.SceneManagement;


public class Levels : MonoBehaviour
{
    public AdsManager adCallerScript;
    /// <summary>
    /// Chooses which level's branches run in Update and Objectives. Levels 2 to 5 start at the
    /// EMPTY step, while LEVEL1 has no EMPTY branch and starts at OBJECTIVE1.
    /// </summary>
    public LevelState levelState;
    public LevelObjectivsState levelObjectivsState;

    public Transform Arrow;
    public Transform CarArrow;
    /// <summary>
    /// Indexed by objective step. LEVEL1 reads entries 0 to 3 and LEVEL3 reads entries 0 to 4, so
    /// the array must be at least that long for the level used, or Update throws an
    /// IndexOutOfRangeException.
    /// </summary>
    public Transform[] Target;

    public Transform MissionFailed;
    public Transform MissionComplete;
    public Transform MessageObjectiveComplete;
    public string ObjectiveString;
    public AudioClip objectiveSound;

    public Transform audioSource;
    /// <summary>
    /// Starts true, so the first PoliceDie call spawns policeRef[0].
    /// </summary>
    public bool WaitForDiePolice = true;

    public enum LevelState
    {
        EMPTY,
        LEVEL1,
        LEVEL2,
        LEVEL3,
        LEVEL4,
        LEVEL5,
    }

    public enum LevelObjectivsState
    {
        EMPTY,
        OBJECTIVE1,
        OBJECTIVE2,
        OBJECTIVE3,
        OBJECTIVE4,
        OBJECTIVE5,
    }

    /// <summary>
    /// LEVEL1's third objective deactivates TP[0] through TP[4], so this array needs at least five
    /// entries there.
    /// </summary>
    public GameObject[] TP;
    public Transform currentObjectiv;
    /// <summary>
    /// Toggled only by TurnToCar. When true, the car side is active and the next TurnToCar call
    /// switches back to the player.
    /// </summary>
    public bool changeFrom;


    public Transform player;
    public Transform car;


    public Transform miniMap;
    public bool isInCar;
    public Transform mainAudioSourcePlayer;
    public Transform mainAudioSourceCar;
    public Transform changeToCar;
    public GameObject MiniMapCar;
    public GameObject MiniMapGanstar;
    public Transform pauseMenu;
    /// <summary>
    /// Set true in Start together with the pause-menu animation, so the first Pause call resumes
    /// play.
    /// </summary>
    public bool isPause;
    bool isPauseFirstTime;
    /// <summary>
    /// Once set, the pause ad is not shown again until this is cleared.
    /// </summary>
    public bool playAdOnce;
    /// <summary>
    /// Seconds of scaled time that DisableTimeScale waits after a pause before setting timeScale to
    /// 0, which gives the pause-menu animation room to play.
    /// </summary>
    public float DisableTime;

    MouseLook playerMouseLook;
    bool isPCControllers;


    public GameObject partner1;
    public GameObject partner2;
    public Transform partner1Pos;
    public Transform partner2Pos;

    public Transform policeAction;
    public GameObject policeActionCamera;
    public GameObject PoliceThere;
    public GameObject policeSiren;
    public Transform[] policeRef;


    public GameObject CCTV;
    public GameObject CCTVConvas;
    public float cctvBreakTime;


    public GameObject UI;

    public GameObject Traffic;

    public Transform RCCobjective;
    public Transform UIobjective;


    public int currentPoliceActive;
    public int totalPoliceSpawn;
    /// <summary>
    /// Index of the next policeRef entry that PoliceDie activates. It only grows, up to
    /// policeRef.Length.
    /// </summary>
    public int policeGenerateCounter;


    public GameObject policeCarsCutScene;
    public GameObject policeCuteScene;


    public GameObject NeerToCar;
    public AudioClip shootSound;

    public GameObject objective1Briefcase;
    public GameObject objective2Briefcase;
    public GameObject playerBriefcase;
    /// <summary>
    /// Read by MessageObjectiveCompleteUp two seconds after it starts, so the value at that moment
    /// counts, not the value when the coroutine began. When true, the finished target stays active
    /// after the message slides up.
    /// </summary>
    bool DonotDisbale;
    bool isAgainObjective;

    public GameObject kidnapCutScene;

    public GameObject RCCCanvas;
    public GameObject RCCNavigator;


    public GameObject Laoding;
    public Sprite sprite;

    public string nextLevelName;
    /// <summary>
    /// Accumulates Time.deltaTime, so it is scaled time. It stops advancing whenever timeScale is
    /// 0, for example while paused or after a mission ends.
    /// </summary>
    public float timer;


    public Text txtTimer;
    public Text txtObjective;
    /// <summary>
    /// Chooses the facing set during the CCTV cutscene in CcTvTime: yaw 180 when false, yaw 0 when
    /// true.
    /// </summary>
    public bool is180minus;
    /// <summary>
    /// policePursue, counterPolice and distanceFromCar drive the pursuePolice loop. counterPolice
    /// is the entry checked on the next pass.
    /// </summary>
    public GameObject[] policePursue;
    public int counterPolice;
    public float distanceFromCar;


    void Start()
    {
        // Read once here. Pause and CcTvTime depend on this cached value and on playerMouseLook,
        // which is fetched only for PC controls.
        isPCControllers = player.GetComponent<Player>().isPCControllers;
        if (isPCControllers)
        {
            playerMouseLook = player.GetComponent<MouseLook>();
        }

        // Opens the pause menu at load and marks the level paused without starting
        // DisableTimeScale, so time is not frozen by this step.
        pauseMenu.GetComponent<Animator>().SetTrigger("PauseFarword");
        isPause = true;


        if (isPCControllers)
        {
            // With PC controls, the car controller's mobileController flag is turned off.
            car.GetComponent<RCCCarControllerV2>().mobileController = false;
        }


        // Update's LEVEL4 distance check and TurnToCar both read currentObjectiv, so it must be
        // set before the first frame.
        currentObjectiv = Target[0];
    }


    void Update()
    {
        // Runs before the level branches on every frame, including paused ones. While timeScale is
        // 0, deltaTime is 0 and the display holds still.
        TimeCounter();
        // In LEVEL1 the first three steps are on foot and only the fourth uses CarArrow, because
        // finishing OBJECTIVE3 puts the player in the car.
        if (levelState == LevelState.LEVEL1)
        {
            if (levelObjectivsState == LevelObjectivsState.OBJECTIVE1)
            {
                Arrow.LookAt(Target[0].position);
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE2)
            {
                Arrow.LookAt(Target[1].position);
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE3)
            {
                Arrow.LookAt(Target[2].position);
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE4)
            {
                CarArrow.LookAt(Target[3].position);
            }
        }




        if (levelState == LevelState.LEVEL2)
        {
            if (levelObjectivsState == LevelObjectivsState.EMPTY)
            {
                if (!isInCar)
                {
                    Arrow.LookAt(Target[0].position);
                }
                else
                {
                    CarArrow.LookAt(Target[0].position);
                }
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE1)
            {
                if (!isInCar)
                {
                    Arrow.LookAt(Target[1].position);
                }
                else
                {
                    CarArrow.LookAt(Target[1].position);
                }
                // childCount includes inactive children, so this fires only once every child has
                // left PoliceThere's hierarchy. The Objectives call moves the step to OBJECTIVE2,
                // so the partner reset and the siren Destroy run only once.
                if (PoliceThere.transform.childCount <= 0)
                {
                    partner1.GetComponent<Partner>().rob = false;
                    partner2.GetComponent<Partner>().rob = false;
                    partner1.transform.position = partner1Pos.position;
                    partner2.transform.position = partner2Pos.position;
                    partner1.SetActive(true);
                    partner2.SetActive(true);
                    Destroy(policeSiren);
                    NeerToCar.SetActive(true);
                    Objectives();
                }
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE2)
            {
                if (!isInCar)
                {
                    Arrow.LookAt(Target[2].position);
                }
                else
                {
                    CarArrow.LookAt(Target[2].position);
                }
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE3)
            {
                if (!isInCar)
                {
                    Arrow.LookAt(Target[3].position);
                }
                else
                {
                    CarArrow.LookAt(Target[3].position);
                }
            }
        }




        if (levelState == LevelState.LEVEL3)
        {
            if (levelObjectivsState == LevelObjectivsState.EMPTY)
            {
                if (!isInCar)
                {
                    Arrow.LookAt(Target[0].position);
                }
                else
                {
                    CarArrow.LookAt(Target[0].position);
                }
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE1)
            {
                if (!isInCar)
                {
                    Arrow.LookAt(Target[1].position);
                }
                else
                {
                    CarArrow.LookAt(Target[1].position);
                }
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE2)
            {
                if (!isInCar)
                {
                    Arrow.LookAt(Target[2].position);
                }
                else
                {
                    CarArrow.LookAt(Target[2].position);
                }
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE3)
            {
                if (!isInCar)
                {
                    Arrow.LookAt(Target[3].position);
                }
                else
                {
                    CarArrow.LookAt(Target[3].position);
                }
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE4)
            {
                if (!isInCar)
                {
                    Arrow.LookAt(Target[4].position);
                }
                else
                {
                    CarArrow.LookAt(Target[4].position);
                }
            }
        }


        if (levelState == LevelState.LEVEL4)
        {
            if (levelObjectivsState == LevelObjectivsState.EMPTY)
            {
                if (!isInCar)
                {
                    Arrow.LookAt(Target[0].position);
                    Debug.Log("i am not in car,obj is empty");
                }
                else
                {
                    CarArrow.LookAt(Target[0].position);
                    Debug.Log("i am in car,obj is empty");
                }

                // Triggers the first LEVEL4 objective by proximity to currentObjectiv, which is
                // Target[0] from Start. The thresholds are 4 units on foot and 30 in the car; for
                // example, a car 25 units away triggers, but a player 25 units away does not.
                if (!isInCar)
                {
                    if (Vector3.Distance(player.position, currentObjectiv.position) < 4)
                    {
                        Debug.Log("i am near to obj,obj is empty, function is called");
                        Objectives();
                    }
                }
                else
                {
                    if (Vector3.Distance(car.position, currentObjectiv.position) < 30)
                    {
                        Debug.Log("i am near to obj,obj is empty function is called");
                        Objectives();
                    }
                }
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE1)
            {
                if (!isInCar)
                {
                    Debug.Log("objective1 here ");
                    Arrow.LookAt(Target[0].position);
                }
                else
                {
                    Debug.Log("objective1 here i m in car ");
                    CarArrow.LookAt(Target[0].position);
                }
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE2)
            {
                if (!isInCar)
                {
                    Debug.Log("objective2 here  ");
                    Arrow.LookAt(Target[1].position);
                }
                else
                {
                    Debug.Log("objective2 here i m in car ");
                    CarArrow.LookAt(Target[1].position);
                }
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE3)
            {
                if (!isInCar)
                {
                    Arrow.LookAt(Target[1].position);
                }
                else
                {
                    CarArrow.LookAt(Target[1].position);
                }
            }
        }


        if (levelState == LevelState.LEVEL5)
        {
            if (levelObjectivsState == LevelObjectivsState.EMPTY)
            {
                if (!isInCar)
                {
                    Arrow.LookAt(Target[0].position);
                }
                else
                {
                    CarArrow.LookAt(Target[0].position);
                }


                // Same police-cleared check as LEVEL2. Objectives then sets OBJECTIVE1, so it
                // fires only once.
                if (PoliceThere.transform.childCount <= 0)
                {
                    NeerToCar.SetActive(true);
                    Objectives();
                }
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE1)
            {
                if (!isInCar)
                {
                    Arrow.LookAt(Target[1].position);
                }
                else
                {
                    CarArrow.LookAt(Target[1].position);
                }
            }
        }

        // Escape toggles the pause state, both pausing and resuming.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Pause();
        }
    }


    /// <summary>
    /// Completes the current step and advances to the next one. Only one branch runs per call,
    /// because the steps form an else-if chain and levelState is never changed here. A level's
    /// final branches call MissionCompleted, and some of them call it again if Objectives is called
    /// once more.
    /// </summary>
    public void Objectives()
    {
        if (levelState == LevelState.LEVEL1)
        {
            if (levelObjectivsState == LevelObjectivsState.OBJECTIVE1)
            {
                // The step changes first, so Update starts pointing the arrow at the next target
                // on the following frame.
                levelObjectivsState = LevelObjectivsState.OBJECTIVE2;
                txtObjective.text = ObjectiveString;
                audioSource.GetComponent<AudioSource>().PlayOneShot(objectiveSound, 1);

                // Retires the finished target: it is no longer an objective, its AudioSource is
                // switched on, its marker child is hidden and it plays PeopleRun.
                // MessageObjectiveCompleteUp later turns the audio off again.
                Target[0].GetComponent<Objectives>().Objective = false;
                Target[0].GetComponent<AudioSource>().enabled = true;
                Target[0].GetChild(0).gameObject.SetActive(false);

                Target[0].GetComponent<Animator>().SetTrigger("PeopleRun");

                Target[1].gameObject.SetActive(true);
                Target[1].GetComponent<Objectives>().Objective = true;
                Target[1].GetComponent<Objectives>().setButtonSprite();
                Target[1].GetChild(0).gameObject.SetActive(true);

                currentObjectiv = Target[1];
                MessageObjectiveComplete.GetComponent<Animator>().SetTrigger("Down");
                // After two seconds the message slides back up, and Target[0] is deactivated
                // because DonotDisbale is false in LEVEL1.
                StartCoroutine(MessageObjectiveCompleteUp(Target[0]));

                // DoAction sends the finished target running: its collider is disabled and its
                // NavMeshAgent speed is raised.
                DoAction(Target[0]);
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE2)
            {
                levelObjectivsState = LevelObjectivsState.OBJECTIVE3;
                txtObjective.text = ObjectiveString;

                Target[1].GetComponent<Objectives>().Objective = false;

                Target[1].GetComponent<AudioSource>().enabled = true;
                Target[1].GetChild(0).gameObject.SetActive(false);

                Target[1].GetComponent<Animator>().SetTrigger("PeopleRun");

                Target[2].gameObject.SetActive(true);
                Target[2].GetComponent<Objectives>().Objective = true;
                Target[2].GetComponent<Objectives>().setButtonSprite();
                Target[2].GetChild(0).gameObject.SetActive(true);
                currentObjectiv = Target[2];
                MessageObjectiveComplete.GetComponent<Animator>().SetTrigger("Down");
                StartCoroutine(MessageObjectiveCompleteUp(Target[1]));
                DoAction(Target[1]);
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE3)
            {
                levelObjectivsState = LevelObjectivsState.OBJECTIVE4;
                txtObjective.text = ObjectiveString;

                Target[2].GetComponent<Objectives>().Objective = false;

                Target[2].GetComponent<AudioSource>().enabled = true;
                Target[3].gameObject.SetActive(true);
                Target[3].GetComponent<Objectives>().Objective = true;
                Target[3].GetComponent<Objectives>().setButtonSprite();
                Target[3].GetChild(0).gameObject.SetActive(true);
                currentObjectiv = Target[3];
                MessageObjectiveComplete.GetComponent<Animator>().SetTrigger("Down");
                StartCoroutine(MessageObjectiveCompleteUp(Target[2]));
                // Hides five TP objects as the level switches to the car.
                TP[0].SetActive(false);
                TP[1].SetActive(false);
                TP[2].SetActive(false);
                TP[3].SetActive(false);
                TP[4].SetActive(false);


                // useCar runs first, then TurnToCar flips the flags. With changeFrom false, this
                // takes the car branch, sets isInCar and hands the car to Target[3] as its player
                // reference.
                changeToCar.GetComponent<ChangeToCar>().useCar();
                TurnToCar();
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE4)
            {
                // The step becomes OBJECTIVE5 and the mission completes. The OBJECTIVE5 branch
                // below completes it again on any further call.
                levelObjectivsState = LevelObjectivsState.OBJECTIVE5;
                MissionCompleted();
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE5)
            {
                MissionCompleted();
            }
        }


        if (levelState == LevelState.LEVEL2)
        {
            if (levelObjectivsState == LevelObjectivsState.EMPTY)
            {
                levelObjectivsState = LevelObjectivsState.OBJECTIVE1;

                // Finishing the first LEVEL2 step plays shootSound, hides the near-car prompt and
                // Target[0]'s objective UI, and makes Target[1] the active objective.
                audioSource.GetComponent<AudioSource>().PlayOneShot(shootSound, 1);
                NeerToCar.SetActive(false);
                Target[0].GetComponent<Objectives>().Objective = false;
                Target[0].GetComponent<Objectives>().ObjectiveUI.SetActive(false);
                Target[0].GetComponent<AudioSource>().enabled = true;
                print("objective 1 completed");

                Target[1].GetComponent<Objectives>().Objective = true;
                Target[1].GetComponent<Objectives>().setButtonSprite();
                currentObjectiv = Target[1];
                MessageObjectiveComplete.GetComponent<Animator>().SetTrigger("Down");
                StartCoroutine(MessageObjectiveCompleteUp(Target[0]));

                // The partners are hidden and repositioned here. Update re-shows them at
                // partner1Pos and partner2Pos once PoliceThere is empty.
                partner1.gameObject.SetActive(false);
                partner2.gameObject.SetActive(false);

                changeToCar.GetComponent<ChangeToCar>().setPertnersPos();


                policeCarsCutScene.SetActive(true);

                // In the car, useCar is called. On foot, the police cutscene object is shown
                // directly.
                if (isInCar)
                {
                    changeToCar.GetComponent<ChangeToCar>().useCar();
                }
                else
                {
                    policeCuteScene.SetActive(true);
                    player.transform.Rotate(new Vector3(0, 0, 0));
                }



                // CcTvTime runs the CCTV and police cutscene over several seconds and finally
                // activates PoliceThere, which Update then watches.
                StartCoroutine(CcTvTime());
                // If changeFrom is true here, as TurnToCar leaves it after entering the car, this
                // call takes the on-foot branch and sets isInCar to false.
                if (isInCar)
                {
                    TurnToCar();
                }

            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE1)
            {
                // Unlike the other steps, Target[1] is deactivated immediately rather than after
                // the message delay.
                levelObjectivsState = LevelObjectivsState.OBJECTIVE2;

                Target[1].GetComponent<Objectives>().Objective = false;
                NeerToCar.SetActive(true);
                Target[1].GetComponent<Objectives>().ObjectiveUI.SetActive(false);
                Target[1].GetComponent<AudioSource>().enabled = true;
                Target[1].GetComponent<Objectives>().setButtonSprite();
                Target[1].gameObject.SetActive(false);

                print("objective 2 completed");

                Target[2].gameObject.SetActive(true);
                Target[2].GetComponent<Objectives>().Objective = true;
                // Target[2] gets this class's sprite instead of a setButtonSprite call.
                Target[2].GetComponent<Objectives>().sprite=sprite;
                currentObjectiv = Target[2];
                MessageObjectiveComplete.GetComponent<Animator>().SetTrigger("Down");
                StartCoroutine(MessageObjectiveCompleteUp(Target[1]));

                // This must follow the currentObjectiv assignment, so the UIobjective object
                // becomes the objective UI of Target[2] and not of Target[1].
                currentObjectiv.GetComponent<Objectives>().ObjectiveUI = UIobjective.gameObject;



            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE2)
            {
                levelObjectivsState = LevelObjectivsState.OBJECTIVE3;
                txtObjective.text = ObjectiveString;
                MissionCompleted();
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE3)
            {
                MissionCompleted();
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE5)
            {
                MissionCompleted();
            }
        }

        if (levelState == LevelState.LEVEL3)
        {
            if (levelObjectivsState == LevelObjectivsState.EMPTY)
            {
                // The LEVEL3 first step is a pickup. objective1Briefcase is hidden and the
                // briefcase appears on the player.
                levelObjectivsState = LevelObjectivsState.OBJECTIVE1;
                audioSource.GetComponent<AudioSource>().PlayOneShot(shootSound, 1);
                Target[0].GetComponent<Objectives>().Objective = false;
                Target[0].gameObject.SetActive(false);
                Target[1].gameObject.SetActive(true);
                Target[1].GetComponent<Objectives>().Objective = true;
                Target[1].GetComponent<Objectives>().setButtonSprite();
                currentObjectiv = Target[1];
                MessageObjectiveComplete.GetComponent<Animator>().SetTrigger("Down");
                // Target[0] is already inactive, so DonotDisbale only stops the coroutine from
                // repeating that. It still disables the target's AudioSource.
                DonotDisbale = true;
                StartCoroutine(MessageObjectiveCompleteUp(Target[0]));
                objective1Briefcase.SetActive(false);
                playerBriefcase.SetActive(true);
                if (isInCar)
                {
                    // When the player is in a car, the new target gets the car transform as its
                    // player reference instead of the one it already holds.
                    currentObjectiv.GetComponent<Objectives>().player = car;
                }
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE1)
            {
                levelObjectivsState = LevelObjectivsState.OBJECTIVE2;
                audioSource.GetComponent<AudioSource>().PlayOneShot(shootSound, 1);
                Target[1].GetComponent<Objectives>().Objective = false;
                Target[1].gameObject.SetActive(false);
                Target[2].gameObject.SetActive(true);
                Target[2].GetComponent<Objectives>().Objective = true;
                Target[2].GetComponent<Objectives>().setButtonSprite();
                currentObjectiv = Target[2];
                MessageObjectiveComplete.GetComponent<Animator>().SetTrigger("Down");
                DonotDisbale = true;
                StartCoroutine(MessageObjectiveCompleteUp(Target[1]));
                // The second step is a drop-off. The player's briefcase is hidden and
                // objective2Briefcase is shown in its place.
                objective2Briefcase.SetActive(true);
                playerBriefcase.SetActive(false);
                print("objective 2 ");
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE2)
            {

                MissionCompleted();

            }
        }

        if (levelState == LevelState.LEVEL4)
        {
            if (levelObjectivsState == LevelObjectivsState.EMPTY)
            {
                levelObjectivsState = LevelObjectivsState.OBJECTIVE1;
                // Plays this class's shootSound and the target's own shootSound together on the
                // shared audio source.
                audioSource.GetComponent<AudioSource>().PlayOneShot(shootSound, 1);
                audioSource.GetComponent<AudioSource>().PlayOneShot(Target[0].GetComponent<Objectives>().shootSound, 1);

                Target[0].GetComponent<Animator>().SetTrigger("PeopleRun2");
                // This step does not change currentObjectiv. DonotDisbale keeps Target[0] active,
                // which matters because Update's OBJECTIVE1 branch still points the arrow at
                // Target[0].
                Target[0].GetComponent<Objectives>().peopleState = global::Objectives.PeopleState.ACTION;

                Target[1].gameObject.SetActive(true);
                MessageObjectiveComplete.GetComponent<Animator>().SetTrigger("Down");
                DonotDisbale = true;
                StartCoroutine(MessageObjectiveCompleteUp(Target[0]));

                print("HELLOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOO ");

            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE1)
            {
                levelObjectivsState = LevelObjectivsState.OBJECTIVE2;
                audioSource.GetComponent<AudioSource>().PlayOneShot(shootSound, 1);
                Target[0].GetComponent<Objectives>().Objective = false;
                Target[0].GetComponent<Objectives>().peopleState = global::Objectives.PeopleState.ACTION;
                // Starts the kidnap cutscene and the police pursuit loop.
                kidnapCutScene.SetActive(true);
                StartCoroutine(pursuePolice());
                Target[1].gameObject.SetActive(true);
                Target[1].GetComponent<Objectives>().Objective = true;
                Target[1].GetComponent<Objectives>().setButtonSprite();
                Target[1].GetComponent<Objectives>().player = car;
                // Sets isInCar directly instead of calling TurnToCar, so changeFrom and the car
                // controller's enabled state are left as they were. MiniMapCar is shown, but
                // MiniMapGanstar is not hidden here.
                isInCar = true;
                MiniMapCar.SetActive(true);
                MessageObjectiveComplete.GetComponent<Animator>().SetTrigger("Down");
                // Cleared so Target[0] is deactivated two seconds later, when the message slides
                // up.
                DonotDisbale = false;
                StartCoroutine(MessageObjectiveCompleteUp(Target[0]));
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE2)
            {
                levelObjectivsState = LevelObjectivsState.OBJECTIVE3;
                audioSource.GetComponent<AudioSource>().PlayOneShot(shootSound, 1);
                MissionCompleted();
            }
        }

        if (levelState == LevelState.LEVEL5)
        {
            if (levelObjectivsState == LevelObjectivsState.EMPTY)
            {
                // DonotDisbale is never set in LEVEL5, so Target[0] is deactivated after the
                // two-second message.
                levelObjectivsState = LevelObjectivsState.OBJECTIVE1;
                audioSource.GetComponent<AudioSource>().PlayOneShot(shootSound, 1);

                Target[1].gameObject.SetActive(true);
                // Target[1] gets the car as its player reference, so LEVEL5's second step is
                // tracked from the car.
                Target[1].GetComponent<Objectives>().player = car;

                MessageObjectiveComplete.GetComponent<Animator>().SetTrigger("Down");
                StartCoroutine(MessageObjectiveCompleteUp(Target[0]));

            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE1)
            {
                levelObjectivsState = LevelObjectivsState.OBJECTIVE1;
                audioSource.GetComponent<AudioSource>().PlayOneShot(shootSound, 1);
                MissionCompleted();
            }
            else if (levelObjectivsState == LevelObjectivsState.OBJECTIVE2)
            {
                MissionCompleted();
            }
        }
    }

    /// <summary>
    /// Formats the elapsed time as zero-padded minutes and seconds. For example, a timer of 125.7
    /// gives Floor(2.095) = 2 as "02" and Floor(5.7) = 5 as "05", so the text shows "02:05". Past
    /// 99 minutes, the minutes field widens, for example to "100".
    /// </summary>
    public void TimeCounter()
    {
        timer += Time.deltaTime;
        string minutes = Mathf.Floor(timer / 60).ToString("00");
        string seconds = Mathf.Floor(timer % 60).ToString("00");
        txtTimer.text = string.Format("{0:0}:{1:00}", minutes, seconds);
    }


    /// <summary>
    /// Hides the objective-complete message after two seconds of scaled time, so it waits longer
    /// while timeScale is 0. It also mutes the finished target and deactivates it unless
    /// DonotDisbale is set at that moment.
    /// </summary>
    IEnumerator MessageObjectiveCompleteUp(Transform trans)
    {
        yield return new WaitForSeconds(2);
        MessageObjectiveComplete.GetComponent<Animator>().SetTrigger("Up");
        trans.GetComponent<AudioSource>().enabled = false;
        if (!DonotDisbale)
        {
            trans.gameObject.SetActive(false);
        }
        StopCoroutine(MessageObjectiveCompleteUp(null));
    }

    /// <summary>
    /// Marks a finished target as found and makes it flee. The trans object must have Objectives,
    /// CapsuleCollider and NavMeshAgent components, or a NullReferenceException follows. Only
    /// targets flagged isNotHuman get the PeopleRun trigger here; LEVEL1 already triggers it before
    /// calling this.
    /// </summary>
    public void DoAction(Transform trans)
    {
        trans.GetComponent<Objectives>().setFoundDestination();
        if (trans.GetComponent<Objectives>().isNotHuman)
        {
            trans.GetComponent<Animator>().SetTrigger("PeopleRun");

        }
        // Disabling the capsule stops the target from colliding or firing triggers while it runs
        // at NavMeshAgent speed 5.
        trans.GetComponent<CapsuleCollider>().enabled = false;
        trans.GetComponent<NavMeshAgent>().speed = 5;
        trans.GetComponent<Objectives>().found = true;
    }


    /// <summary>
    /// Switches between on-foot and in-car states, based on changeFrom rather than isInCar. Each
    /// side updates the current target's player reference, isInCar, the car controller's enabled
    /// flag and the two minimap icons. currentObjectiv must be non-null.
    /// </summary>
    public void TurnToCar()
    {
        if (changeFrom)
        {
            currentObjectiv.GetComponent<Objectives>().player = player;
            isInCar = false;
            changeFrom = false;
            car.GetComponent<RCCCarControllerV2>().enabled = false;
            MiniMapCar.SetActive(false);
            MiniMapGanstar.SetActive(true);

        }
        else
        {
            currentObjectiv.GetComponent<Objectives>().player = car;
            isInCar = true;
            changeFrom = true;
            car.GetComponent<RCCCarControllerV2>().enabled = true;

            MiniMapGanstar.SetActive(false);
            MiniMapCar.SetActive(true);
        }
    }


    /// <summary>
    /// Ends the level as a success. It hides both canvases and mutes both listeners, then stores 1
    /// under nextLevelName, which is also the scene name nextLevel loads. It then plays the
    /// complete panel, freezes time after three seconds, requests the level-clear ad and sets the
    /// LevelClear flag.
    /// </summary>
    public void MissionCompleted()
    {
        UI.SetActive(false);
        RCCCanvas.SetActive(false);
        mainAudioSourcePlayer.GetComponent<AudioListener>().enabled = false;
        mainAudioSourceCar.GetComponent<AudioListener>().enabled = false;


        PlayerPrefs.SetInt(nextLevelName, 1);
        MissionComplete.GetComponent<Animator>().SetTrigger("PauseFarword");
        StartCoroutine(MissionCompleteTime());

        adCallerScript.callLevelClearAd();

        PlayerPrefs.SetInt("LevelClear", 1);


    }

    /// <summary>
    /// Disables the player's MouseLook right away, even without PC controls. After three seconds of
    /// scaled time, it sets timeScale to 0 and leaves it there.
    /// </summary>
    IEnumerator MissionCompleteTime()
    {
        player.GetComponent<MouseLook>().enabled = false;
        yield return new WaitForSeconds(3);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Toggles the pause state. Resuming restores timeScale to 1 and re-enables only the player's
    /// listener. Pausing mutes it, plays the menu animation and freezes time after DisableTime
    /// through DisableTimeScale.
    /// </summary>
    public void Pause()
    {
        if (isPause)
        {
            pauseMenu.GetComponent<Animator>().SetTrigger("PauseBack");

            Time.timeScale = 1;
            isPause = false;
            mainAudioSourcePlayer.GetComponent<AudioListener>().enabled = true;


            if (isPCControllers)
            {
                player.GetComponent<Player>().isPause = false;
                playerMouseLook.enabled = true;
            }
        }
        else
        {
            // The pause ad runs when isPauseFirstTime is false and playAdOnce is not yet set.
            // playAdOnce limits it to one ad, and the "Pause" PlayerPrefs flag is written
            // alongside it.
            if (isPauseFirstTime)
            {
                isPauseFirstTime = true;
            }
            else
            {
                if (!playAdOnce)
                {
                    Debug.Log("Pause Ad Shown");
                    adCallerScript.callPauseAd();
                    PlayerPrefs.SetInt("Pause", 1);
                    playAdOnce = true;
                }
            }
            mainAudioSourcePlayer.GetComponent<AudioListener>().enabled = false;
            pauseMenu.GetComponent<Animator>().SetTrigger("PauseFarword");
            StartCoroutine(DisableTimeScale());
            // With PC controls, the Player is marked paused, its inputs are cleared and mouse look
            // is turned off. Resuming undoes the isPause flag and mouse look.
            if (isPCControllers)
            {
                player.GetComponent<Player>().isPause = true;
                player.GetComponent<Player>().allPcControllerFalse();
                playerMouseLook.enabled = false;
            }
            isPause = true;
        }
    }


    /// <summary>
    /// Waits DisableTime seconds of scaled time, then freezes time only if the level is still
    /// paused, so a resume before then leaves time running.
    /// </summary>
    IEnumerator DisableTimeScale()
    {
        yield return new WaitForSeconds(DisableTime);
        if (isPause)
        {
            Time.timeScale = 0;
        }
        StopCoroutine(DisableTimeScale());
    }


    /// <summary>
    /// Gives PC controls the same useCar-then-TurnToCar pair used elsewhere. Whether this enters or
    /// leaves the car depends on changeFrom.
    /// </summary>
    public void PcControllerGetInCar()
    {
        changeToCar.GetComponent<ChangeToCar>().useCar();
        TurnToCar();
    }




    /// <summary>
    /// Runs the CCTV cutscene on scaled time, so pausing stretches it. With cctvBreakTime 3, for
    /// example, the CCTV view appears at 1 s, the police action starts at 4 s and control returns
    /// at 8 s.
    /// </summary>
    IEnumerator CcTvTime()
    {
        UI.SetActive(false);
        partner1.SetActive(false);
        partner2.SetActive(false);

        // If the player is in FPS mode, the player and the main camera both switch to first person
        // before the cutscene.
        if (player.GetComponent<Player>().FpsEnable)
        {
            player.GetComponent<Player>().SwitchToFirstPerson();
            mainAudioSourcePlayer.GetComponent<MainCamera>().SwitchToFirstPerson();
        }

        player.GetComponent<Player>().isCutScene = true;
        if (!is180minus)
        {
            player.eulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            player.eulerAngles = new Vector3(0, 0, 0);
        }
        if (isPCControllers)
        {
            player.GetComponent<MouseLook>().enabled = false;
        }


        yield return new WaitForSeconds(1);
        CCTV.SetActive(true);
        CCTVConvas.SetActive(true);
        policeCuteScene.SetActive(true);


        yield return new WaitForSeconds(cctvBreakTime);
        CCTV.SetActive(false);
        CCTVConvas.SetActive(false);
        policeActionCamera.SetActive(true);
        policeAction.GetComponent<Animator>().SetBool("PoliceAcion", true);


        // Restoring the UI and activating PoliceThere here starts the police-cleared check in
        // Update's LEVEL2 OBJECTIVE1 branch.
        yield return new WaitForSeconds(cctvBreakTime + 1);
        UI.SetActive(true);
        policeActionCamera.SetActive(false);
        PoliceThere.SetActive(true);

        if (isPCControllers)
        {
            player.GetComponent<MouseLook>().enabled = true;
        }
        // The player is returned to IDLE and the cutscene flag is cleared so normal control
        // resumes.
        player.GetComponent<Player>().playerState = Player.PlayerState.IDLE;
        player.GetComponent<Player>().isCutScene = false;
    }


    /// <summary>
    /// Spawns the next policeRef entry only while WaitForDiePolice is true. The flag is cleared
    /// here; Police.RemoveMe sets it again before each call, so each death brings in one officer
    /// until policeRef runs out. iAmLast is not read.
    /// </summary>
    public void PoliceDie(bool iAmLast)
    {
        if (WaitForDiePolice && policeGenerateCounter < policeRef.Length)
        {
            policeRef[policeGenerateCounter].gameObject.SetActive(true);
            policeGenerateCounter++;
            WaitForDiePolice = false;
        }
    }


    /// <summary>
    /// Failure path. It mutes both listeners, shows the failed panel, hides both canvases, freezes
    /// time after three seconds, requests the game-over ad and sets the GameOver flag.
    /// </summary>
    public void Missionfailed()
    {
        mainAudioSourcePlayer.GetComponent<AudioListener>().enabled = false;
        mainAudioSourceCar.GetComponent<AudioListener>().enabled = false;
        MissionFailed.GetComponent<Animator>().SetTrigger("PauseFarword");
        UI.SetActive(false);
        RCCCanvas.SetActive(false);
        StartCoroutine(MissionCompleteTime());
        adCallerScript.callGameOverAd();
        PlayerPrefs.SetInt("GameOver", 1);
    }
    /// <summary>
    /// Shows the same failed panel and GameOver flag as Missionfailed, but starts no freeze
    /// coroutine and requests no ad, so time keeps running.
    /// </summary>
    public void GameOver()
    {
        mainAudioSourcePlayer.GetComponent<AudioListener>().enabled = false;
        mainAudioSourceCar.GetComponent<AudioListener>().enabled = false;
        UI.SetActive(false);
        RCCCanvas.SetActive(false);
        MissionFailed.GetComponent<Animator>().SetTrigger("PauseFarword");
        PlayerPrefs.SetInt("GameOver", 1);

    }


    /// <summary>
    /// Failure by water. It marks the player dead and otherwise matches Missionfailed, except that
    /// no ad is requested.
    /// </summary>
    public void MissionfailedOfWatar()
    {

        player.GetComponent<Player>().playerDie = true;
        mainAudioSourcePlayer.GetComponent<AudioListener>().enabled = false;
        mainAudioSourceCar.GetComponent<AudioListener>().enabled = false;
        MissionFailed.GetComponent<Animator>().SetTrigger("PauseFarword");
        UI.SetActive(false);
        RCCCanvas.SetActive(false);
        StartCoroutine(MissionCompleteTime());
        PlayerPrefs.SetInt("GameOver", 1);
    }


    /// <summary>
    /// As an iterator, calling this does nothing until it is passed to StartCoroutine. It shows the
    /// failure panel, waits one frame, then starts the freeze and sets GameOver.
    /// </summary>
    public IEnumerator MissiionFailed2()
    {

        mainAudioSourcePlayer.GetComponent<AudioListener>().enabled = false;
        mainAudioSourceCar.GetComponent<AudioListener>().enabled = false;
        UI.SetActive(false);
        RCCCanvas.SetActive(false);
        MissionFailed.GetComponent<Animator>().SetTrigger("PauseFarword");
        yield return null;
        StartCoroutine(MissionCompleteTime());
        PlayerPrefs.SetInt("GameOver", 1);
    }


    /// <summary>
    /// Shows the loading object and loads the scene named nextLevelName asynchronously.
    /// MissionCompleted writes the same name as a PlayerPrefs key.
    /// </summary>
    public void nextLevel()
    {
        Laoding.SetActive(true);
        Application.LoadLevelAsync(nextLevelName);
        print(nextLevelName);
    }


    /// <summary>
    /// Checks one policePursue entry every 0.1 s of scaled time and activates it when it is within
    /// distanceFromCar of the car. Each pass starts a new copy of itself and advances
    /// counterPolice, wrapping to 0 after the last entry. With three entries, for example, the
    /// checked indices run 0, 1, 2, 0, so each car is checked every 0.3 s. The array needs at least
    /// one entry, since the first pass reads index counterPolice.
    /// </summary>
    IEnumerator pursuePolice()
    {
        yield return new WaitForSeconds(0.1f);
        if (Vector3.Distance(policePursue[counterPolice].transform.position,car.transform.position) < distanceFromCar)
        {
            policePursue[counterPolice].SetActive(true);
        }
       
        if (counterPolice > policePursue.Length)
        {
            StopCoroutine(pursuePolice());
        }
        else
        {
            StartCoroutine(pursuePolice());
            if (counterPolice<policePursue.Length-1)
            {
                counterPolice++;
            }
            else
            {
                counterPolice = 0;
            }
        }
        
    }

}
