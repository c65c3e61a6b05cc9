/*
 * Drives one enemy soldier. Update picks a movement and shooting behaviour each frame, FixedUpdate
 * fires raycast shots while doShoot has set CanFire, and ApplyDamage takes health, alerts the
 * soldier and swaps it for a ragdoll on death. Before alert it idles or patrols the waypoint
 * positions cached in Start; once alerted it either chases and circles the player (FOLLOWER) or
 * shoots from waypoint to waypoint (WAYPOINTS). StateID is eased toward 0 to 3 and passed to the
 * animator as State_ID. GameController, when present, gets indicator, kill and level-stop updates.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.AI;
using UnityEngine.UI;

public class TerroristAI : MonoBehaviour
{

    /// <summary>
    /// Before alert, IDLE stands still and WALKER patrols the cached waypoints, waiting StayTime
    /// seconds at each one.
    /// </summary>
    public enum StartBehave { IDLE, WALKER };
    /// <summary>
    /// After alert, FOLLOWER chases and repositions around the player, while WAYPOINTS moves
    /// between waypoints and shoots from each one for ShootTime seconds.
    /// </summary>
    public enum AlertBehave { WAYPOINTS, FOLLOWER };

    public NavMeshAgent agent;
    public GameObject model;
    public GameObject gunModel;
    public GameObject muzzle;
    public GameObject BulletEffect;
    public Animator animator;

    /// <summary>
    /// Parent whose children are read once in Start as patrol points; it may be null.
    /// </summary>
    public Transform wayPoints;
    public List<Transform> totalWaypoints = new List<Transform>();
    /// <summary>
    /// Positions copied from totalWaypoints in Start; the patrol code indexes this list, so moving
    /// the waypoint objects later does not change the route.
    /// </summary>
    public List<Vector3> _totalWaypoints = new List<Vector3>();
    public StartBehave _StartBehave;
    public AlertBehave _AlertBehave;

    /// <summary>
    /// In this class it is set by setAlert and cleared every frame while the level is stopped.
    /// </summary>
    public bool isAlerted;
    /// <summary>
    /// When true, the soldier alerts itself in Start.
    /// </summary>
    public bool canAlertOther;
    /// <summary>
    /// Seconds a WALKER waits at a reached waypoint before it picks the next one.
    /// </summary>
    public float StayTime = 5.0f;
    /// <summary>
    /// A FOLLOWER shoots only when both the straight-line distance to the player and the agent's
    /// remaining path are below this value.
    /// </summary>
    public float ShootingDistance = 5.0f;
    /// <summary>
    /// Seconds of shooting before a FOLLOWER repositions or a WAYPOINTS soldier moves on.
    /// </summary>
    public float ShootTime = 3.0f;
    /// <summary>
    /// Seconds of clear line of sight needed between shots.
    /// </summary>
    public float FireRate = 0.3f;
    public float ReloadTime = 5.0f;
    public float Health = 100.0f;
    /// <summary>
    /// Scales how fast StateID is eased each frame; the model turns at twice this rate.
    /// </summary>
    public float speedOfchange = 2.0f;
    public float walkSpeed = 1.5f;
    public float runSpeed = 3.5f;
    /// <summary>
    /// Radius around the player used to pick a new FOLLOWER position after each ShootTime burst.
    /// </summary>
    public float ChangePositionRadius = 12;
    /// <summary>
    /// Damage given to FPSPlayer by each shot.
    /// </summary>
    public float PlayerDamageApply = 3.5f;
    /// <summary>
    /// Scales the impulse pushed into the ragdoll's rigidbodies in OnDead.
    /// </summary>
    public float hitForce = 25.0f;

    /// <summary>
    /// Adds up time across FixedUpdate steps only while the ray reaches the player, and goes back
    /// to 0 at each shot.
    /// </summary>
    private float _fireRateCounter;
    private float _reloadCounter;

    public bool isDead;
    /// <summary>
    /// Name of the last hit trigger sent to the animator; Update checks whether the current
    /// animator state has this name. It stays empty until the first hit.
    /// </summary>
    private string hit = string.Empty;

    public Transform PlayerTarget;
    /// <summary>
    /// Animator blend value, eased toward 0 for idle, 1 for walk, 2 for run and 3 for shoot.
    /// </summary>
    public float StateID = 0;
    /// <summary>
    /// Written by doShoot during Update and read by FixedUpdate, which does the actual firing.
    /// </summary>
    private bool CanFire;
    private RaycastHit fireHit;

    public AudioClip FireSound;
    public AudioClip[] AlertDialogues;
    [SerializeField]
    private AudioSource Audios;

    private float pointFinder;

    // if dead
    public GameObject DeadBody;

    public bool isRandom;
    /// <summary>
    /// Current waypoint index; sequential mode advances it before use and wraps it to 0 past the
    /// end.
    /// </summary>
    public int indexOfPosition;
    /// <summary>
    /// Shared by the FOLLOWER and WAYPOINTS branches to time a shooting spell before moving.
    /// </summary>
    private float shootTimer;
    private float stayTimer;
    /// <summary>
    /// Last point picked by getRandomPoint; FOLLOWER compares the agent's destination with it to
    /// tell whether a reposition is under way.
    /// </summary>
    private Vector3 tempPose;

    /// <summary>
    /// Registers the soldier with GameController's indicator list; ApplyDamage removes it again on
    /// death.
    /// </summary>
    void OnEnable()
    {
        if (GameController.instance)
        {
            GameController.instance.AddIndicator(transform, 1);
        }
    }

    void Start()
    {
        // Waypoints are taken in child order, which sets the patrol order when isRandom is false.
        // A soldier that does not patrol may have no waypoint parent.
        for (int a = 0; wayPoints != null && a < wayPoints.childCount; a++)
        {
            totalWaypoints.Add(wayPoints.GetChild(a));
        }

        if (totalWaypoints.Count > 0)
        {
            // Clearing drops any positions set in the inspector so that child waypoints replace
            // them; with no children, the inspector positions are kept.
            _totalWaypoints.Clear();
            for (int w = 0; w < totalWaypoints.Count; w++)
            {
                _totalWaypoints.Add(totalWaypoints[w].position);
            }
        }

        // The muzzle flash starts hidden; FixedUpdate shows it only on a step that fires.
        muzzle.SetActive(false);
        // The fetched source may be null, so every play call checks Audios first.
        Audios = GetComponent<AudioSource>();
        // This runs after Audios is fetched because setAlert plays an alert line through it.
        if (canAlertOther)
        {
            setAlert();
        }
    }

    #region States
    /// <summary>
    /// Eases StateID toward 0, but the clamp to the range 0 to 0 sets it to 0 at once. The halt
    /// block runs only while speed is not already 0, so it runs once on entering idle rather than
    /// every frame.
    /// </summary>
    void doIdle()
    {
        StateID = Mathf.Lerp(StateID, 0, Time.deltaTime * speedOfchange);
        StateID = Mathf.Clamp(StateID, 0, 0);
        if (agent.speed != 0f)
        {
            agent.speed = 0f;
            agent.acceleration = 100f;
            agent.Stop();
            agent.velocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Eases StateID toward 1: from 0, with deltaTime 0.02 and speedOfchange 2, one frame gives
    /// 0.04. Walking speed is set only on entry, and the model turns toward the agent's desired
    /// velocity. Coming down from run (2), the clamp snaps StateID straight to 1.
    /// </summary>
    void doWalk()
    {
        StateID = Mathf.Lerp(StateID, 1, Time.deltaTime * speedOfchange);
        StateID = Mathf.Clamp(StateID, 0, 1);
        if (agent.speed != walkSpeed)
        {
            agent.speed = walkSpeed;
            agent.acceleration = 8f;
            agent.Resume();
        }
        // rotate on walk
        Quaternion aim = Quaternion.LookRotation(agent.desiredVelocity);
        model.transform.rotation = Quaternion.Slerp(model.transform.rotation, aim, Time.deltaTime * speedOfchange * 2f);
    }

    /// <summary>
    /// Works like doWalk with target 2 and runSpeed; coming down from shoot (3), the clamp snaps
    /// StateID straight to 2.
    /// </summary>
    void doRun()
    {
        StateID = Mathf.Lerp(StateID, 2, Time.deltaTime * speedOfchange);
        StateID = Mathf.Clamp(StateID, 0, 2);
        if (agent.speed != runSpeed)
        {
            agent.speed = runSpeed;
            agent.acceleration = 8f;
            agent.Resume();
        }
        // rotate on walk
        Quaternion aim = Quaternion.LookRotation(agent.desiredVelocity);
        model.transform.rotation = Quaternion.Slerp(model.transform.rotation, aim, Time.deltaTime * speedOfchange * 2f);
    }
    #endregion

    /// <summary>
    /// While CanFire is set, casts a 100-unit ray from the muzzle toward a point 0.5 above the
    /// player's pivot. Time is counted and shots fire only when the first collider hit is tagged
    /// Player, so anything in between blocks the shot.
    /// </summary>
    void FixedUpdate()
    {
        // when fire true
        if (CanFire)
        {
            Vector3 fwd = (PlayerTarget.position + new Vector3(0, 0.5f, 0)) - muzzle.transform.position;

            if (Physics.Raycast(muzzle.transform.position, fwd, out fireHit, 100.0f))
            {
                if (fireHit.collider.tag == "Player")
                {
                    Debug.DrawRay(muzzle.transform.position, fwd, Color.red);

                    // With FireRate 0.3 and Unity's default fixed step of 0.02, a shot fires
                    // roughly every 15 steps of clear sight.
                    _fireRateCounter += Time.deltaTime;

                    // if fire rate defined counter
                    if (_fireRateCounter >= FireRate)
                    {
                        // Each shot plays the fire sound if sound is on, shows the flash, damages
                        // FPSPlayer and spawns BulletEffect facing along the shot. On the
                        // following steps the flash is hidden again, so it shows for one step per
                        // shot.
                        _fireRateCounter = 0;

                        if (Audios)
                        {
                            if (Constants.IsSoundOn())
                            {
                                Audios.PlayOneShot(FireSound);
                            }
                        }

                        // fake muzzle fire enabled
                        muzzle.SetActive(true);

                        PlayerTarget.gameObject.GetComponent<FPSPlayer>().ApplyDamage(PlayerDamageApply);
                        Instantiate(BulletEffect, muzzle.transform.position, Quaternion.LookRotation(fwd));
                    }
                    else
                    {
                        // fake muzzle fire disabled
                        muzzle.SetActive(false);
                    }
                }
                else
                {
                    // Something else is first on the ray, so the flash is hidden; the fire counter
                    // is kept, not reset.
                    Debug.DrawRay(muzzle.transform.position, fwd, Color.yellow);
                    muzzle.SetActive(false);
                }
            }
            else
            {
                muzzle.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Picks a NavMesh point near the player: a random offset inside a sphere of the given radius
    /// is added to the player's position, then snapped to the nearest NavMesh point within that
    /// radius. PlayerTarget must already be set. When the soldier is alerted, it also plays a
    /// random alert line, so each reposition is voiced.
    /// </summary>
    Vector3 getRandomPoint(float radius)
    {
        if (Audios)
        {
            if (isAlerted)
            {
                if (Constants.IsSoundOn())
                {
                    Audios.PlayOneShot(AlertDialogues[Random.Range(0, AlertDialogues.Length)]);
                }
            }
        }

        // For example, radius 12 and offset (3, -1, 5) give a sample point at the player's
        // position plus (3, -1, 5).
        Vector3 randomPoint = Random.insideUnitSphere * radius;
        randomPoint += PlayerTarget.position;

        NavMeshHit hit;

        // Searches up to radius for the nearest NavMesh point, using area mask 1. Without one the
        // soldier heads for the player.
        if (!NavMesh.SamplePosition(randomPoint, out hit, radius, 1))
        {
            return PlayerTarget.position;
        }

        return hit.position;
    }

    void doReload()
    {
        // reload func
    }

    /// <summary>
    /// Stores the fire flag for FixedUpdate. When true, it also eases StateID toward 3, turns the
    /// model toward the player and halts the agent once. A call with false only clears the flag and
    /// leaves animation and movement to the caller.
    /// </summary>
    void doShoot(bool canShoot)
    {
        CanFire = canShoot;

        if (canShoot)
        {
            StateID = Mathf.Lerp(StateID, 3, Time.deltaTime * speedOfchange);
            StateID = Mathf.Clamp(StateID, 0, 3);

            // rotate on shoot
            Vector3 pos = PlayerTarget.position - transform.position;
            // Zeroing the height keeps the model turning only around the vertical axis.
            pos.y = 0;
            Quaternion aim = Quaternion.LookRotation(pos);
            model.transform.rotation = Quaternion.Slerp(model.transform.rotation, aim, Time.deltaTime * speedOfchange * 2f);

            if (agent.speed != 0f)
            {
                agent.speed = 0f;
                agent.acceleration = 100f;
                agent.Stop();
                agent.velocity = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Acts only on the first call while not alerted: it plays an alert line and sets isAlerted. If
    /// no target is set yet, it finds the FPSPlayer, and a FOLLOWER then heads for a random NavMesh
    /// point within 10 of the player.
    /// </summary>
    public void setAlert()
    {
        if (!isAlerted)
        {
            if (Audios)
            {
                if (Constants.IsSoundOn())
                {
                    Audios.PlayOneShot(AlertDialogues[Random.Range(0, AlertDialogues.Length)]);
                }
            }
            isAlerted = true;
            if (!PlayerTarget)
            {
                if (FindObjectOfType<FPSPlayer>())
                {
                    PlayerTarget = FindObjectOfType<FPSPlayer>().transform;
                    if (_AlertBehave == AlertBehave.FOLLOWER)
                    {
                        tempPose = getRandomPoint(10);
                        // ApplyDamage can reach here right after a kill, so a dead soldier gets no
                        // new destination.
                        if (isDead)
                        {
                            return;
                        }
                        agent.SetDestination(tempPose);

                        // Asks again when the destination the agent reports differs from tempPose.
                        if (agent.destination != tempPose)
                        {
                            agent.SetDestination(tempPose);
                        }
                    }
                }
            }
        }
    }

    public bool getAlert()
    {
        return isAlerted;
    }

    public bool canAlertOthers()
    {
        return canAlertOther;
    }

    /// <summary>
    /// Subtracts damage. At or below zero it spawns the ragdoll, marks the soldier dead, reports
    /// the kill to GameController with the hit tag, grenade flag and headshot flag, and removes the
    /// minimap item. Every hit, fatal or not, alerts the soldier and fires a hit trigger. For
    /// example, at Health 100 a body hit of 40 leaves 60, while a head hit sends 120, leaves -20
    /// and kills.
    /// </summary>
    public void ApplyDamage(float _dmg, Vector3 _dir, string _hittedOn, bool isHead, bool isGrenade)
    {
        if (isDead)
        {
            return;
        }

        Health -= _dmg;

        if (Health <= 0.0f)
        {
            OnDead(_dir);
            // Destroy inside OnDead takes effect at the end of the frame, so the rest of this
            // method still runs.
            isDead = true;

            if (GameController.instance)
            {
                // remove from ai visualizer
                GameController.instance.RemoveIndicator(transform);
                // give scores
                GameController.instance.EnemyDied(_hittedOn, isGrenade, isHead);
            }

            // hide from mini map
            if (GetComponent<bl_MiniMapItem>())
            {
                GetComponent<bl_MiniMapItem>().DestroyItem();
            }
        }
        // if not alerted
        if (!getAlert())
        {
            // set alert
            setAlert();
        }
        // when hitted play hitted
        hit = "Hitted_" + Random.Range(1, 4).ToString();
        // Random.Range with ints excludes its upper bound, so the trigger is Hitted_1, Hitted_2 or
        // Hitted_3.
        animator.SetTrigger(hit);
    }

    /// <summary>
    /// Spawns DeadBody at the model's pose and pushes every Rigidbody in it along the hit
    /// direction. For example, hitForce 25 at the 0.02 fixed step gives 25 / (0.02 * 100) = 12.5
    /// times dir as the impulse.
    /// </summary>
    private void OnDead(Vector3 dir)
    {
        GameObject ragdoll = Instantiate(DeadBody, model.transform.position, model.transform.rotation);
        Transform[] trs = ragdoll.GetComponentsInChildren<Transform>();
        foreach (Transform t in trs)
        {
            if (t.gameObject.GetComponent<Rigidbody>())
            {
                // A Rigidbody anywhere in the ragdoll hierarchy, including its root, gets the same
                // impulse.
                t.gameObject.GetComponent<Rigidbody>().AddForce(((dir * hitForce) / (Time.fixedDeltaTime * 100)), ForceMode.Impulse);
            }
        }
        Destroy(gameObject);
    }
    
    /// <summary>
    /// Runs the per-frame state machine. A stopped level clears the alert and freezes the soldier;
    /// a hit animation past 90% halts movement for that frame; otherwise the pre-alert or alerted
    /// behaviour runs.
    /// </summary>
    void Update()
    {
        if (GameController.instance)
        {
            if (GameController.instance.isLevelStop)
            {
                // if level stop
                isAlerted = false;
                doShoot(false);
                doIdle();
                // Setting the destination to its own position ends the current path.
                agent.SetDestination(transform.position);
                muzzle.SetActive(false);
                return;
            }
        }

        // if not dead
        if (!isDead)
        {
            // ignore if animation state playing
            if (animator.GetCurrentAnimatorStateInfo(0).IsName(hit))
            {
                // Once the last hit animation is more than 90% played, the agent is halted and the
                // rest of the frame is skipped; before that point, normal behaviour continues and
                // State_ID is sent to the animator before the behaviour eases StateID.
                if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9f)
                {
                    if (agent.speed != 0)
                    {
                        agent.speed = 0;
                        agent.velocity = Vector3.zero;
                        agent.acceleration = 100f;
                        agent.Stop();
                    }
                    return;
                }
            }

            // set animation state
            animator.SetFloat("State_ID", StateID);

            // if terrorist not aggressive
            if (!isAlerted)
            {
                // IDLE TYPE
                if (_StartBehave == StartBehave.IDLE)
                {
                    doIdle(); // just idle work !!
                }
                else if (_StartBehave == StartBehave.WALKER)
                {
                    // wayPoint Walker Work
                    if (agent.remainingDistance < 0.5f)
                    {
                        // A remaining distance under 0.5 counts as arrival; the soldier idles
                        // there for StayTime before choosing the next point.
                        stayTimer += Time.deltaTime;

                        if (stayTimer >= StayTime)
                        {
                            stayTimer = 0;
                            // if random locations
                            if (isRandom)
                            {
                                // get point index by random
                                indexOfPosition = Random.Range(0, _totalWaypoints.Count);

                                // The random pick can repeat the current point; then no new path
                                // is requested and the soldier waits another StayTime.
                                if (agent.destination != _totalWaypoints[indexOfPosition])
                                {
                                    agent.SetDestination(_totalWaypoints[indexOfPosition]);
                                }
                            }
                            else
                            {
                                // With the default index 0, the first destination is the second
                                // waypoint; with 3 points, index 2 steps to 3 and wraps to 0, so
                                // the patrol loops.
                                indexOfPosition++;

                                if (indexOfPosition >= _totalWaypoints.Count)
                                {
                                    indexOfPosition = 0;
                                }

                                if (agent.destination != _totalWaypoints[indexOfPosition])
                                {
                                    agent.SetDestination(_totalWaypoints[indexOfPosition]);
                                }
                            }
                        }

                        doIdle();
                    }
                    else
                    {
                        doWalk();
                    }
                }
            }
            else
            {
                // if terrorist aggressive
                if (!PlayerTarget)
                {
                    // Reached when alerted without a target, for example if setAlert found no
                    // player. The soldier finds the player, heads for a point within 5 of them and
                    // skips the rest of the frame.
                    if (FindObjectOfType<FPSPlayer>())
                    {
                        PlayerTarget = FindObjectOfType<FPSPlayer>().transform;

                        tempPose = getRandomPoint(5);

                        agent.SetDestination(tempPose);

                        if (agent.destination != tempPose)
                        {
                            agent.SetDestination(tempPose);
                        }
                    }
                    return;
                }
                // Follower type
                if (_AlertBehave == AlertBehave.FOLLOWER)
                {
                    // Near the player with little path left, the soldier shoots for ShootTime,
                    // then moves to a random point within ChangePositionRadius. Near the player
                    // but with a long path, it runs toward a fresh point within 8. Farther away,
                    // it runs straight at the player.
                    if (Vector3.Distance(PlayerTarget.position, transform.position) < ShootingDistance)
                    {
                        if (agent.remainingDistance < ShootingDistance)
                        {
                            shootTimer += Time.deltaTime;

                            if (shootTimer >= ShootTime)
                            {
                                shootTimer = 0;
                                // change position time if defined
                                tempPose = getRandomPoint(ChangePositionRadius);
                                agent.SetDestination(tempPose);

                                if (agent.destination != tempPose)
                                {
                                    agent.SetDestination(tempPose);
                                }
                            }
                            else
                            {
                                doShoot(true);
                            }
                        }
                        else
                        {
                            doRun();
                            doShoot(false);

                            // When tempPose is already the destination, a reposition is under way;
                            // otherwise a new point within 8 is picked.
                            if (agent.destination != tempPose)
                            {
                                tempPose = getRandomPoint(8);
                                agent.SetDestination(tempPose);
                            }
                        }
                    }
                    else
                    {
                        doRun();
                        doShoot(false);

                        // Unity compares Vector3 values approximately, so a player standing still
                        // triggers no new path request.
                        if (agent.destination != PlayerTarget.position)
                        {
                            agent.SetDestination(PlayerTarget.position);
                        }
                    }
                }
                else if (_AlertBehave == AlertBehave.WAYPOINTS)
                {
                    // Waypoints Type
                    if (agent.remainingDistance < 0.5f)
                    {
                        // WAYPOINTS on arrival: shoot for ShootTime, then pick the next point as
                        // the patrol does. There is no range check, so firing depends only on the
                        // 100-unit ray in FixedUpdate.
                        shootTimer += Time.deltaTime;

                        if (shootTimer >= ShootTime)
                        {
                            shootTimer = 0;
                            // if random locations
                            if (isRandom)
                            {
                                // get point index by random
                                indexOfPosition = Random.Range(0, _totalWaypoints.Count);

                                if (agent.destination != _totalWaypoints[indexOfPosition])
                                {
                                    agent.SetDestination(_totalWaypoints[indexOfPosition]);
                                }
                            }
                            else
                            {
                                indexOfPosition++;

                                if (indexOfPosition >= _totalWaypoints.Count)
                                {
                                    indexOfPosition = 0;
                                }

                                if (agent.destination != _totalWaypoints[indexOfPosition])
                                {
                                    agent.SetDestination(_totalWaypoints[indexOfPosition]);
                                }
                            }
                        }
                        else
                        {
                            doShoot(true);
                        }
                    }
                    else
                    {
                        // While travelling between waypoints, the soldier runs and does not fire.
                        doRun();
                        doShoot(false);
                    }
                }
            }
        }
    }
}
