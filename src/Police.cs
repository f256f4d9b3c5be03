/*
 * Runs a police officer as a state machine in Update. Start puts it straight into ACTION, chasing
 * the player, and starts the GetShoot loop. Each round of that loop waits 1 to 4 seconds and fires
 * if the player is within ray range, and it hurts the player only when no obstacle was seen ahead.
 * PATROLLING, IDLE and CHANGE walk between PatrollingPoints 0 and 1 with a pause and a turn.
 * GET_HIT, set by a bullet collision, costs one health and returns to ACTION. Zero health or a car
 * collision leads to DIE, which stops shooting, plays the death animation and, after 3 seconds,
 * reports to Levels and destroys the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using UnityEngine.AI;


public class Police : MonoBehaviour
{
    // Enemy States
    public enum EnemyState{
        PATROLLING,
        ACTION,
        GET_HIT,
        IDLE,
        EMPTY,
        CHANGE,
        DIE,
    }

    // Intialize the Enemy States
    public EnemyState enemyState;

    //Get Enemy and Target Parameters
    private NavMeshAgent navMeshAgent;
    public Transform Point;
    /// <summary>
    /// Needs at least two entries, since CHANGE sets index to 0 or 1.
    /// </summary>
    public Transform[] PatrollingPoints;
    private NavMeshPath path;
    public int index;
    public float IdleTime;
    public float TurnTime;
    /// <summary>
    /// HashString and HashIDs both need at least ten entries, because Start fills HashIDs 0 through
    /// 9.
    /// </summary>
    public string[] HashString;
    public int[] HashIDs;

    //Inverse Kinematic
    public bool leftOrRight;

    // Action Parameters
    public bool Turn;
    public float directionSpeed;
    public Transform player;
    public float distance;
    /// <summary>
    /// In ACTION the officer stops within this distance, walks at speed 1 up to 3 units beyond it,
    /// and runs at speed 4 farther out; with 10 it stops under 10, walks from 10 to 13 and runs
    /// past 13.
    /// </summary>
    public float distanceFromPlayer;

    //Enemy Weapons Parameters
    public float gunSparkTime;
    public GameObject Spark;

    //Enemy health
    public int health;

    //Audios Sources
    public AudioClip shootSound;
    public AudioClip dieSound;
    public Transform audioSource;

    // Enemy Collider Parameters
    public Transform col;
    public bool insideRedius;
    public bool HitFromFar;

    // Leveling & Ui Logic Parameters
    public bool die;
    public bool iAmLast;
    public Text txt;
    bool dioSoundOnce;
    public Transform levelObjectives;

    //Raycast to check anything between patrols hit
    public bool isAnythingBewteen;

    // The shooting loop's current enumerator, so that death can stop it
    IEnumerator shootRoutine;

    void Start()
    {
        //Getting and Controling the Navigation points of Police
        navMeshAgent = GetComponent<NavMeshAgent>();
        path = new NavMeshPath();

        //Animation Paramters Ids
        HashIDs[0] = Animator.StringToHash(HashString[0]);
        HashIDs[1] = Animator.StringToHash(HashString[1]);
        HashIDs[2] = Animator.StringToHash(HashString[2]);
        HashIDs[3] = Animator.StringToHash(HashString[3]);
        HashIDs[4] = Animator.StringToHash(HashString[4]);
        HashIDs[5] = Animator.StringToHash(HashString[5]);
        HashIDs[6] = Animator.StringToHash(HashString[6]);
        HashIDs[7] = Animator.StringToHash(HashString[7]);
        HashIDs[8] = Animator.StringToHash(HashString[8]);
        HashIDs[9] = Animator.StringToHash(HashString[9]);

        //Set the path of Navigation
        navMeshAgent.SetDestination(PatrollingPoints[index].position);
        enemyState = EnemyState.ACTION;
        navMeshAgent.SetDestination(player.position);
        GetComponent<Animator>().SetBool(HashIDs[7], true);

        // Shoot Enemy 
        StartCoroutine(shootRoutine = GetShoot());
    }


    void Update()
    {
        // Check enemy Raycasting and Spear Colliders
        Vector3 direction = player.transform.position - transform.position;
        RaycastHit hit;
        // The ray only reaches as far as the radius of col's SphereCollider. Only colliders named
        // exactly "Gangstar" or "Car1" count as the player, and only on frames when the ray hits one.
        insideRedius = false;
        if(Physics.Raycast(transform.position + transform.up , direction.normalized,out hit,col.GetComponent<SphereCollider>().radius)) //SpearCollider radius
        {
            if (hit.collider.name == "Gangstar" || hit.collider.name == "Car1" )
            {
                insideRedius = true;
            }

            //Raycast forward to check for obstacles in front of the Police
            RaycastHit isObstackle;
            // This forward ray runs only on frames where the ray toward the player hits something.
            // When either ray misses, isAnythingBewteen keeps its last value. In ACTION, LookAt
            // makes forward face the player.
            if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out isObstackle, Mathf.Infinity))
            {
                Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * isObstackle.distance, Color.yellow);
                if (isObstackle.collider.tag== "Obstacle")
                {
                    isAnythingBewteen = true;
                    
                }
                else
                {
                    isAnythingBewteen = false;
                }
            }
            
        }

        // Enemy Health controls and Enemy State machine
        if (health <= 0)
        {
            // This is checked every frame before the state branches, so DIE replaces whatever
            // state was set.
            die = true;
            enemyState = EnemyState.DIE;
        }

        if (enemyState==EnemyState.PATROLLING)
        {
            if (insideRedius)
            {
                enemyState = EnemyState.ACTION;
                navMeshAgent.SetDestination(player.position);
                GetComponent<Animator>().SetBool(HashIDs[7], true);
                StartCoroutine(shootRoutine = GetShoot());
            }
            if (!navMeshAgent.pathPending && navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance)
            {
                // Arrival means no path is pending, the agent is within its stopping distance, and
                // it either has no path or has stopped. The turn then starts after TurnTime and
                // CHANGE after IdleTime.
                if (!navMeshAgent.hasPath || navMeshAgent.velocity.sqrMagnitude == 0f)
                {
                    StartCoroutine(onTrun());
                    StartCoroutine(WaitForIdle());
                    enemyState = EnemyState.IDLE;
                    GetComponent<Animator>().SetTrigger(HashIDs[2]);
                }
            }
        }
        else if (enemyState == EnemyState.IDLE)
        {
            if (Turn)
            {
                // directionSpeed is in degrees per second around Y, so 90 gives a quarter turn
                // each second.
                transform.Rotate(new Vector3(0, directionSpeed * Time.deltaTime, 0));
            }
        }
        else if (enemyState == EnemyState.ACTION)
        {
            transform.LookAt(player.position);
             // These animator calls repeat every frame while in ACTION, including the trigger.
             GetComponent<Animator>().SetTrigger(HashIDs[3]);
            GetComponent<Animator>().SetBool(HashIDs[4], false);
            GetComponent<Animator>().SetBool(HashIDs[5], true);
            if (Vector3.Distance(player.position, transform.position) < distanceFromPlayer)
            {
                GetComponent<Animator>().SetBool(HashIDs[8], false);
                GetComponent<Animator>().SetBool(HashIDs[7], false);
                GetComponent<NavMeshAgent>().speed = 0;
            }
            else
            {
                GetComponent<Animator>().SetBool(HashIDs[7], true);

                if(Vector3.Distance(player.position, transform.position) > distanceFromPlayer+3)
                {
                    GetComponent<NavMeshAgent>().speed = 4f;
                    GetComponent<Animator>().SetBool(HashIDs[8], true);
                }
                else
                {
                    GetComponent<NavMeshAgent>().speed = 1f;
                    GetComponent<Animator>().SetBool(HashIDs[8], false);
                }
                
                navMeshAgent.SetDestination(player.position);
            }
        }
        else if (enemyState == EnemyState.GET_HIT)
        {
            // GET_HIT lasts a single frame, so each bullet costs exactly one health; with health 3
            // the third bullet brings it to 0 and the next frame's check switches to DIE.
            HitFromFar = true;
            GetComponent<Animator>().SetTrigger(HashIDs[1]);
            health -= 1;
            enemyState = EnemyState.ACTION;
        }
        else if(enemyState == EnemyState.CHANGE)
        {
            // Each CHANGE flips leftOrRight, so the target alternates between point 0 and point 1.
            if (leftOrRight)
            {
                index = 0;
                navMeshAgent.SetDestination(PatrollingPoints[index].position);
                leftOrRight = false;
            }
            else
            {
                index = 1;
                navMeshAgent.SetDestination(PatrollingPoints[index].position);
                leftOrRight = true;
            }
            GetComponent<Animator>().SetTrigger(HashIDs[0]);


            enemyState = EnemyState.PATROLLING;
        }
        else if (enemyState == EnemyState.DIE)
        {
            // The DIE branch runs every frame until the object is destroyed, so dioSoundOnce keeps
            // the death sound to one play.
            if (!dioSoundOnce)
            {
                audioSource.GetComponent<AudioSource>().PlayOneShot(dieSound, 1f);
                dioSoundOnce = true;
            }
            // GetShoot stores each new enumerator in shootRoutine before it waits, so this stops
            // the round that is currently waiting.
            StopCoroutine(shootRoutine);
            GetComponent<NavMeshAgent>().speed = 0;
            GetComponent<Animator>().SetTrigger(HashIDs[6]);
            StartCoroutine(RemoveMe());
        }
    }

    IEnumerator WaitForIdle()
    {
        yield return new WaitForSeconds(IdleTime);
        enemyState = EnemyState.CHANGE;
        StopCoroutine(WaitForIdle());
    }

    IEnumerator onTrun()
    {
        yield return new WaitForSeconds(TurnTime);
        Turn = true;
        StopCoroutine(onTrun());
    }
    /// <summary>
    /// Waits 3 s so the death animation can play, then tells Levels, which brings in the next
    /// officer, before the object is removed.
    /// </summary>
    IEnumerator RemoveMe()
    {
        yield return new WaitForSeconds(3.0f);
        levelObjectives.GetComponent<Levels>().WaitForDiePolice = true;
        levelObjectives.GetComponent<Levels>().PoliceDie(iAmLast);
        Destroy(this.gameObject);
    }

    IEnumerator GetShoot()
    {
        yield return new WaitForSeconds(Random.Range(1, 5));
        // insideRedius and die are read after the wait, using the latest frame's values.
        if (insideRedius && !die)
        {
            StartCoroutine(EnemyGunSpark());
            audioSource.GetComponent<AudioSource>().PlayOneShot(shootSound, 1f);
            GetComponent<Animator>().SetTrigger(HashIDs[9]);
            // isAnythingBewteen comes from the latest forward ray, so a shot can still play while
            // an Obstacle-tagged collider stops the damage.
            if (!isAnythingBewteen)
            {
                player.GetComponent<Player>().GetHit();

            }
        }
        // Starts itself again, so shooting keeps looping until death stops it.
        StartCoroutine(shootRoutine = GetShoot());
    }

    IEnumerator EnemyGunSpark()
    {
        Spark.SetActive(true);
        yield return new WaitForSeconds(gunSparkTime);
        Spark.SetActive(false);
    }

    private void OnCollisionEnter(Collision collision)
    {
        // A car kills at once whatever the health, and disabling the collider prevents any further
        // collisions.
        if(collision.collider.tag == "Car")
        {
            die = true;
            enemyState = EnemyState.DIE;
            GetComponent<Collider>().enabled = false;
            
        }
        // The bullet is destroyed on contact, and the health loss happens in Update's GET_HIT
        // branch.
        if(collision.collider.tag == "Bullet")
        {
            enemyState = EnemyState.GET_HIT;
            Destroy(collision.gameObject);
            print("hit Bullet"); 
        }
        

    }
}
