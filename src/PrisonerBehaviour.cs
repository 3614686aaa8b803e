/*
 * Drives one non-player character in a sniper level: on a NavMesh it walks a chain of Point
 * waypoints, waits each point's stayTime, and plays the walk and idle animations that each Point
 * names. The counter/TCount pair, the waypoint index and the DestSet flag are shared by Update,
 * setDest, switchState and every coroutine. Setting counter to TCount makes Update leave a point
 * at once, and zeroing it holds the character where it is. The player's shot, raised through
 * HudScript.PlayerFire, sends the character to a PanicPoint or a ShootPoint. Other modes let it
 * attack, rob or chase a second character, shoot from a vehicle, and draw an edge-of-screen
 * indicator in OnGUI.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PrisonerBehaviour : MonoBehaviour
    {
    /// <summary>
    /// Name of the direct child that Start looks up; its position anchors the on-screen indicator
    /// drawn in OnGUI.
    /// </summary>
    public const string PointerTargetTag = "PointerTargetTag";
    Transform _PointerTarget;

       public bool isCivilian;
       public bool isMachine;
       public bool AimUp;
       /// <summary>
       /// When true, the SIT pose sets agent.baseOffset to offsetValue, and setDest puts back
       /// initialOffset, which Start captured from the agent.
       /// </summary>
       public bool AdjustOffsetWhileSitting;
       public float offsetValue;
       float initialOffset;
    public bool should_not_panic_if_activated=false;
    /// <summary>
    /// Start disables this collider on the zoom-shoot tutorial level once the gameplay tutorial has
    /// been completed.
    /// </summary>
    public Collider TutorialCollider; 

       #region Variables
       SoundManager sm;
       public AudioSource fireSound;
       public bool IsVehicleEnemy,IsBoss;
       public GameObject TargetGO;
       /// <summary>
       /// Panic overwrites the last waypoint with this point; while panic is set, LookForward turns
       /// to face this point's forward direction.
       /// </summary>
       public Point PanicPoint;
       /// <summary>
       /// Filled in Start from the Point components under TargetGO, in hierarchy order; index walks
       /// through it, and Panic and the thief chase overwrite entries in place.
       /// </summary>
       Point[] TargetPoints;
       public bool loop = true; //Walk between the points continuously
       Transform currentTarget;
       [HideInInspector]
       public float counter, TCount;
       /// <summary>
       /// Time since Begin was pressed; the branch that approaches enemyTarget runs only once this
       /// exceeds AttackAfterTime.
       /// </summary>
       float AttackDelayTimer;
       /// <summary>
       /// Grows while the attacker is within reach; below HitEnemyTime the attacker only poses, and
       /// after that FinalBlow runs.
       /// </summary>
       float HittingTimer;
       float WalkSpeed;
       public Animator animator;
       NavMeshAgent agent;
       int index;
       public Transform enemyTarget;
       public float AttackAfterTime;
       public float HitEnemyTime;
       MouseLook mouseLookScript;
       bool scared;
       /// <summary>
       /// Distance in world units used as the arrival radius for waypoints and as the reach for
       /// attacking, snatching and chasing.
       /// </summary>
       float distThreshold = 5;
       PrisonerBehaviour enemyPB;

       Animator enemyAnimator;
    /// <summary>
    /// Default capsule centre z and radius saved in Start; the SNEAK walk changes them and setDest
    /// puts them back.
    /// </summary>
    float DefColliderPosZ;
    float DefColliderRadius;
    CapsuleCollider collider;
    public GameObject MuzzleFlash;
    /// <summary>
    /// Original muzzle flash scale, needed because the tween shrinks the flash to zero and each new
    /// flash starts from this size.
    /// </summary>
    Vector3 MuzzleScale;
    DamageManager damageManager;
    public bool canShoot, ShootMode;
    public bool isShooting;
    public Transform ShootingTarget;
    public Point ShootPoint;
    public GameObject CarryItem;
    public GameObject thiefTarget;
    /// <summary>
    /// Ensures the waypoints are replaced with the thief's Point only on the first chase frame.
    /// </summary>
    bool chasePathSet;
    public GameObject stolenItem;
    public bool isKillerWithBody;
    public GameObject deadBody;
    public bool followMovingTarget;
    public bool isThief;
    /// <summary>
    /// Set once the thief reaches its victim; it blocks a second snatch and lets Panic run for a
    /// thief.
    /// </summary>
    bool snatched;
    public bool isBombPlanter;
    public GameObject BombGO;
    public GameObject emptyCollider;

	public float shootDamage=1f;
    public GameObject BulletTrail;

       #endregion
    /// <summary>
    /// Width in pixels of the area around the screen centre that keeps the indicator, scaled from
    /// 375 at an 800 px wide screen; at 1600 px it is 750.
    /// </summary>
    float Radial = 375.0f*Screen.width/800f; //for showing the indicator on edge of screen on mobile
    /// <summary>
    /// True after setDest has issued a destination; clearing it asks Update to issue a new one, and
    /// followMovingTarget clears it every frame so a moving target is re-pathed continuously.
    /// </summary>
    bool DestSet;
    /// <summary>
    /// The Point whose animation settings setDest, switchState, switchAfterDelay and LookForward
    /// apply.
    /// </summary>
    Point NextPoint;
    /// <summary>
    /// ExecutedOnce makes Panic and PanicInVehicle act only on the first call; killed makes
    /// FinalBlow run only once.
    /// </summary>
    bool ExecutedOnce, killed;
    PlayerScript playerScript;
    bool fireAnimPlaying; //Emit fire beams till fire anim playing
    public bool isOnlyYrotation; //If true enemy will look only y rotation while shooting
    public bool panic; //For panic
    public Texture Indicator;
    public Vector2 IndicatorDimension;
    [Tooltip("To Show Civilian indicator")]
    public bool showCivilianIndicator;
    public bool isShowIndicator;
	[Tooltip("For changing speed proportional to animator offset")]
	public float speedOffsetPlayer = 0.8f;
    public Point RideStoppingPoint; //Enemy will change this point when ride will arrive near to it
    /// <summary>
    /// Set by GoTowardsRide; from then on setDest and Update head for RideStoppingPoint instead of
    /// the waypoints.
    /// </summary>
    bool rideArrived;
    public bool isChasingEnemy;
    public GameObject chaseTarget;
    public void SetTCount(float _tcount)
    {
        this.TCount = _tcount;
    }
    
     /// <summary>
     /// Coroutine start: caches components and the first waypoint, then polls every 0.1 s until the
     /// level's Begin flag is set before applying a preset ShootMode.
     /// </summary>
     IEnumerator Start ()
    {    
        if((Constants.Selected_Level == Sniper3DGameplayTutorialManager.ZoomShootTutorialNum)  && Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial() && TutorialCollider)
        {
            TutorialCollider.enabled = false;
        }

        damageManager = GetComponent<DamageManager>();
        sm = FindObjectOfType<SoundManager>();
        playerScript = FindObjectOfType<Sniper3DEnemyHandler>().player;
        if(MuzzleFlash != null)
        {
            MuzzleScale = MuzzleFlash.transform.localScale;
        }
        _PointerTarget = transform.FindChild(PointerTargetTag);
        mouseLookScript = FindObjectOfType<MouseLook>();
        // Vehicle enemies never look up a NavMeshAgent, so agent stays null for them and the
        // navigation code runs only for non-vehicle characters.
        if (!IsVehicleEnemy)
        {
            if (TargetGO != null)
            {
                TargetPoints = TargetGO.GetComponentsInChildren<Point>();
            }
            agent = GetComponent<NavMeshAgent>();
        initialOffset = agent.baseOffset;
        }

        animator = GetComponentInChildren<Animator>();
        // Sets the State integer to 1, the same value switchState sets when the character arrives
        // at a point.
        animator.SetInteger("State", 1);
        if (!IsVehicleEnemy)
        {
            WalkSpeed = agent.speed;
            if (TargetGO != null)
            {
                currentTarget = TargetPoints[index].transform;
                // counter equal to TCount makes the first Update after Begin path to the first
                // waypoint without waiting.
                counter = TCount = TargetPoints[index].stayTime;
            }
        }
        collider = GetComponent<CapsuleCollider>();
        DefColliderPosZ = collider.center.z;
        DefColliderRadius = collider.radius;
        if (enemyTarget)
        {
            // Cached so stopTargetMovement can freeze the victim and change its animation.
            enemyAnimator = enemyTarget.GetComponentInChildren<Animator>();
            enemyPB = enemyTarget.GetComponent<PrisonerBehaviour>();
        }
        while (!Constants.BeginPressed)
        {
            yield return new WaitForSeconds(0.1f);
        }
        // A character placed in ShootMode runs its panic or vehicle response as soon as play
        // begins, without waiting for the player's shot.
        if (ShootMode && !IsVehicleEnemy)
        {
            Panic();
        }
        if(ShootMode && IsVehicleEnemy)
        {
            PanicInVehicle();
        }
        // Turned on only after Begin, so this collider exists only while the level is running.
        if(emptyCollider)
        {
            emptyCollider.SetActive(true);
        }
    }


    /// <summary>
    /// Listens for the player's shot so the character reacts; vehicle enemies get the handler that
    /// shoots in place. OnDisable removes the same handlers so a disabled character no longer
    /// reacts.
    /// </summary>
    void OnEnable()
    {
        if (!IsVehicleEnemy)
        {
            HudScript.PlayerFire += Panic;
        }
        else
        {
            HudScript.PlayerFire += PanicInVehicle;
        }
        // This character's own death may drop the body it carries; see makeDeadBodyFall.
        GetComponent<DamageManager>().OnEnemyDead += makeDeadBodyFall;
    }

    void OnDisable()
    {
        if (!IsVehicleEnemy)
        {
            HudScript.PlayerFire -= Panic;
        }
        else
        {
            HudScript.PlayerFire -= PanicInVehicle;
        }
        GetComponent<DamageManager>().OnEnemyDead -= makeDeadBodyFall;
    }

    /// <summary>
    /// Started by Update before Begin, and for vehicle enemies. After 1 s, and while canShoot and
    /// ShootMode hold, it turns toward ShootingTarget, or toward the player if none is set. Each
    /// turn step waits 0.5 s, so the turn is coarse, and it stops once the yaw is within 1 degree.
    /// </summary>
    IEnumerator StartLookAtTargetForShootMode()
    {
        yield return new WaitForSeconds(1f);
        while (canShoot && ShootMode)
        {
            if (ShootingTarget)
            {
                Quaternion targetRotation = Quaternion.LookRotation(ShootingTarget.transform.position - transform.position);
                float rotThreshold = 1f;
                while (Constants.AngleDiff(transform.rotation.eulerAngles.y, targetRotation.eulerAngles.y) > rotThreshold)
                {
                    targetRotation = Quaternion.LookRotation(ShootingTarget.transform.position - transform.position);
                    transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 10.0f);
                    yield return new WaitForSeconds(0.5f);
                }
            }
            else
            {
                Quaternion targetRotation = Quaternion.LookRotation(playerScript.transform.position - transform.position);
                float rotThreshold = 1f;
                while (Constants.AngleDiff(transform.rotation.eulerAngles.y, targetRotation.eulerAngles.y) > rotThreshold)
                {
                    targetRotation = Quaternion.LookRotation(playerScript.transform.position - transform.position);
                    if (isOnlyYrotation)
                    {
                        // Only the yaw is eased, and the local x and z angles are then zeroed so
                        // the body stays upright.
                        transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, new Vector3(transform.eulerAngles.x, targetRotation.eulerAngles.y, transform.eulerAngles.z), Time.deltaTime * 10.0f);
                        transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);
                    }
                    else
                    {
                        transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 10.0f);
                    }
                    yield return new WaitForSeconds(0.5f);
                }
            }
            yield return new WaitForSeconds(0.5f);
        }
    }
    void Update()
    {

		// Drives the agent speed from root motion: the frame's deltaPosition divided by deltaTime
		// gives the animation's speed. For example, 0.05 units in 0.02 s is 2.5 u/s, and times 0.8
		// the agent speed is 2.0. The deltaTime guard avoids dividing by zero while the game is
		// paused.
		if (animator.enabled && agent && Time.deltaTime > 0)
		{
			agent.speed = Vector3.Magnitude((animator.deltaPosition / Time.deltaTime) * speedOffsetPlayer);//for root motion, but does not pass events
		}

        if ( Constants.BeginPressed && !IsVehicleEnemy)
        {
            if (followMovingTarget)
            {
                DestSet = false;
            }

            // The victim of a snatch chases the thief while the thief is alive: all waypoints
            // become the thief's Point. While the thief is farther than distThreshold, counter =
            // TCount and DestSet = false make the waypoint branch re-path every frame. Up close,
            // counter is zeroed so the victim stays.
            if (thiefTarget && thiefTarget.GetComponent<EnemyScript>().IsAlive)
            {
                if (chasePathSet == false)
                {
                    for (int i = 0; i < TargetPoints.Length; i++)
                    {
                        TargetPoints[i] = thiefTarget.GetComponent<Point>();
                    }
                    chasePathSet = true;
                }

                if (Vector3.Distance(transform.position, thiefTarget.transform.position) > distThreshold)
                {
                    DestSet = false;
                    counter = TCount;
                }
                else
                {
                    counter = 0f;
                }
            }

            AttackDelayTimer += Time.deltaTime;
            counter += Time.deltaTime;

            // Chasing has priority over every other behaviour: within reach, the target takes
            // 10000 damage while the stab animation plays; otherwise the destination is refreshed
            // every frame.
            if (isChasingEnemy && chaseTarget && damageManager.hp > 0 )//if this is true then enemy chases the specified target only
            {
                if (Vector3.Distance(transform.position, chaseTarget.transform.position) < distThreshold)
                {
                    chaseTarget.GetComponent<EnemyScript>().setDamage(10000f, transform.position, false);
                    animator.SetInteger("State", (int)Point.Transition.STABBING);
                }
                else
                {
                    agent.SetDestination(chaseTarget.transform.position);
                    animator.SetInteger("State", (int)Point.Transition.RUNNING);
                }
            }
            else if (counter >= TCount)
            {
                currentTarget = TargetPoints[index].transform;

                // After GoTowardsRide the ride stop replaces the waypoint, both for the
                // destination and for arrival.
                if (rideArrived && RideStoppingPoint)
                {
                    if (!DestSet)
                    {
                        setDest();
                    }
                    currentTarget = RideStoppingPoint.transform;
                }
                else if (Vector3.Distance(transform.position, currentTarget.position) > distThreshold)
                {
                    if (!DestSet)
                    {
                        setDest();
                    }
                }
                else
                {
                    switchState();
                    if (loop)
                    {
                        index = (index + 1) % TargetPoints.Length;
                    }
                    else
                    {
                        if (index < TargetPoints.Length - 1)
                        {
                            index++;
                        }
                    }
                    DestSet = false;
                }
            }

            else if (enemyTarget != null && AttackDelayTimer > AttackAfterTime && !snatched)
            {
                counter = 0;
                currentTarget = enemyTarget;
                float DistanceToEnemy = Vector3.Distance(transform.position, currentTarget.position);
                // A thief moves to the victim and starts the snatch once it is within reach;
                // snatched stops further snatches.
                if (isThief)
                {
                    if (DistanceToEnemy < distThreshold && !snatched)
                    {
                        snatched = true;
                        StartCoroutine("snatch");
                    }
                    else if (!snatched && GetComponent<EnemyScript>().IsAlive)
                    {
                        setDest();
                    }
                }
                else
                {
                    // A far attacker walks toward the victim, turning the victim to face it. On
                    // the first such frame it freezes the victim and sets it scared.
                    if (Vector3.Distance(transform.position, currentTarget.position) > distThreshold)
                    {
                        StartCoroutine("FaceAttacker");
                        if (!scared)
                        {
                            stopTargetMovement();
                            scared = true;
                        }
                        setDest();
                    }
                    else
                    {
                        // Within reach: the camera panic is triggered and pleading poses run until
                        // HitEnemyTime, and then the final blow comes once.
                        mouseLookScript.TriggerPanic();
                        HittingTimer += Time.deltaTime;
                        if (HittingTimer < HitEnemyTime)
                        {
                            SwitchAttackingState();
                        }
                        else if (!killed)
                        {
                            FinalBlow();
                        }
                    }
                }
            }
        }
        else
        {
            // Before Begin, and for vehicle enemies, only the aiming turn runs.
            if (ShootMode && canShoot)
            {
                StartCoroutine("StartLookAtTargetForShootMode");
            }
        }
    }
    /// <summary>
    /// Touching a trigger tagged CarryItemReceiver hands the item over: a handshake plays, the
    /// item's own enable logic runs, the carried copy is hidden, and after 2 s StopPointAnim lets
    /// the character walk on.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (CarryItem && other.gameObject.tag.Equals("CarryItemReceiver"))
        {
            animator.SetInteger("State", (int)Point.Transition.HandShake);
            Invoke("StopPointAnim", 2f);

            ManageCarryItem item = CarryItem.GetComponent<ManageCarryItem>();
            if (item)
            {
                item.enableItem();
            }
            CarryItem.SetActive(false);
        }
    }
    void StopPointAnim()
    {
        // counter equal to TCount ends the current stay on the next Update.
        counter = TCount;
    }
    /// <summary>
    /// One shot attempt per second while isShooting and the game is not over. The integer
    /// Random.Range(1, 100) returns 1 to 99, so values below 75 hit on 74 of 99 attempts, about
    /// 75%. Damage is applied only while this shooter is alive, and firing stops once the target's
    /// or the player's health reaches zero.
    /// </summary>
    IEnumerator fire()
    {
        while (isShooting && !Constants.isGameOver)
        {
            // A carried item with no parent ends the loop and shooting stops.
            if (CarryItem && CarryItem.transform.parent == null)
            {
                yield return null;
                yield break;
            }
            if (UnityEngine.Random.Range(1, 100) < 75)
            {
                if (MuzzleFlash != null)
                {
                    animateMuzzle();
                }
                if (ShootingTarget)//If different target defined and not player, then shoot him
                {
                    DamageManager dmgManager = ShootingTarget.GetComponent<DamageManager>();
                    if (GetComponent<DamageManager>().hp > 0)
                    {
                        dmgManager.ApplyDamage((int)shootDamage, ShootingTarget.transform.position, 0);
                    }
                    if (GetComponentInChildren<MultiShooter>())
                    {
                        GetComponentInChildren<MultiShooter>().ShootEffect();
                    }
                    if (dmgManager.hp <= 0)//if target killed then don't shoot afterwards
                    {
                        isShooting = false;
                        canShoot = false;
                    }
                }
                else//else shoot player only
                {
                    if (GetComponent<DamageManager>().hp > 0)
                    {
                        playerScript.DamageHealth(shootDamage);
                    }
                    if (GetComponentInChildren<MultiShooter>())
                    {
                        GetComponentInChildren<MultiShooter>().ShootEffect();
                    }
                    if (playerScript.playerCurrentHealth <= 0f)
                    {
                        isShooting = false;
                        canShoot = false;
                    }
                }
                    
            }
            yield return new WaitForSeconds(1f);
        }
    }
    /// <summary>
    /// The random factor p in [0.5, 1.5] varies the pitch, the volume (0.125 to 0.375) and the
    /// tween length together. The ping-pong scale to zero makes the flash flicker, and 0.5 s later
    /// onMuzzleComplete hides it.
    /// </summary>
    void animateMuzzle()
    {
        float p = UnityEngine.Random.Range(0.5f, 1.5f);

        MuzzleFlash.SetActive(true);

        MuzzleFlash.transform.localScale = MuzzleScale;
        if (fireSound != null)
        {
           
            fireSound.pitch = p;
            fireSound.Play();
            fireSound.volume = 0.25f * p;
        }
        // Cancelling the running tween first keeps a new flash from stacking on the previous one.
        LeanTween.cancel(MuzzleFlash);
        LeanTween.scale(MuzzleFlash, Vector3.zero, 0.02f * p).setLoopPingPong();

        Invoke("onMuzzleComplete", 0.5f);
    }

    /// <summary>
    /// Moves the trail along its forward direction at 100 units per second, once per frame, until
    /// the coroutine is stopped; a destroyed trail is skipped, not dereferenced.
    /// </summary>
    IEnumerator moveForward(GameObject trail)
    {
        float speed = 100.0f;
        while (true)
        {
            if (trail)
            {
                trail.transform.Translate(trail.transform.forward * speed * Time.deltaTime, Space.World);
            }
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Hides the flash and, if still alive, returns to the standing or upward aim pose the shot
    /// interrupted.
    /// </summary>
    void onMuzzleComplete()
    {
        MuzzleFlash.SetActive(false);
        if(GetComponent<DamageManager>().hp>0)
        {
            if(!AimUp)
            {
                animator.SetInteger("State", (int)Point.Transition.AIMING);
            }
            else
            {
                animator.SetInteger("State", (int)Point.Transition.AIMINGUP);
            }
        }
    }
    /// <summary>
    /// Sets the victim to scared and zeroes its agent speed through its own disableNavmeshAgent; it
    /// relies on enemyAnimator and enemyPB, which Start cached from enemyTarget.
    /// </summary>
    void stopTargetMovement()
    {
        enemyAnimator.SetInteger("State", (int)Point.Transition.SCARED);
        enemyPB.disableNavmeshAgent();
    }

    /// <summary>
    /// Only zeroes the speed; the agent stays enabled and keeps its destination.
    /// </summary>
    public void disableNavmeshAgent()
    {
        this.agent.speed = 0;
    }

    /// <summary>
    /// Chooses NextPoint in priority order: ride stop, then enemyTarget once the attack delay has
    /// passed, then the current waypoint. It sets the matching locomotion animation, then issues
    /// the NavMesh destination. A dead character returns early with DestSet still false, so Update
    /// calls this again each frame.
    /// </summary>
    void setDest()
    {
        fireAnimPlaying = false;
        if (SoundManager.GetInstance())
        {
            SoundManager.GetInstance().StopSound(SoundManager.Sound.SILLYLAUGH);
        }


        if (damageManager.hp <= 0)
        {
            return;
        }
		// Undoes the lowered offset a SIT pose may have set.
		if ((agent != null) && AdjustOffsetWhileSitting)
		{
            agent.baseOffset = initialOffset;
		}

        if (RideStoppingPoint && rideArrived)
        {
            NextPoint = RideStoppingPoint;
        }
        else if (enemyTarget && AttackDelayTimer > AttackAfterTime)
        {
            NextPoint = enemyTarget.GetComponent<Point>();
        }
        else
        {
            NextPoint = TargetPoints[index];
        }
        // Restores the default capsule before the SNEAK case may shrink it again.
        collider.center = new Vector3(collider.center.x, collider.center.y, DefColliderPosZ);
        collider.radius = DefColliderRadius;
        // In ShootMode the character stops firing and runs, whatever the point's arrival
        // animation.
        if (ShootMode)
        {
            isShooting = false;
            StopCoroutine("fire");
            animator.SetInteger("State", (int)Point.Transition.RUNNING);
        }

        else if (rideArrived && panic)
        {
            animator.SetInteger("State", (int)Point.Transition.RUNNING);
        }
        else if (GetComponent<DamageManager>().hp > 0)
        {
            // Maps the point's arrival animation to a State value; MALERUN uses RUNNING, every
            // other case has a same-named state, and an unlisted value leaves the current state
            // unchanged.
            if (NextPoint.ArrivePointAnim == Point.Transition.NONE)
            {
                animator.SetInteger("State", (int)Point.Transition.WALKING);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.MALERUN)
            {
                animator.SetInteger("State", (int)Point.Transition.RUNNING);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.FEMALEWALK)
            {
                animator.SetInteger("State", (int)Point.Transition.FEMALEWALK);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.FEMALERUN)
            {
                animator.SetInteger("State", (int)Point.Transition.FEMALERUN);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.FREAKOUT)
            {
                animator.SetInteger("State", (int)Point.Transition.FREAKOUT);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.BriefCaseWalk)
            {
                animator.SetInteger("State", (int)Point.Transition.BriefCaseWalk);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.SNEAK)
            {
                // The sneak pose moves the capsule centre z to 0.26 and narrows the radius to 0.3.
                float targetOffset = 0.26f;
                collider.center = new Vector3(collider.center.x, collider.center.y, targetOffset);
                collider.radius = 0.3f;
                animator.SetInteger("State", (int)Point.Transition.SNEAK);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.CAUTIOUSWALK)
            {
                animator.SetInteger("State", (int)Point.Transition.CAUTIOUSWALK);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.CLIMBING)
            {
                animator.SetInteger("State", (int)Point.Transition.CLIMBING);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.DRAGBODY)
            {
                animator.SetInteger("State", (int)Point.Transition.DRAGBODY);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.FATMANWALK)
            {
                animator.SetInteger("State", (int)Point.Transition.FATMANWALK);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.THIEFWALK)
            {
                animator.SetInteger("State", (int)Point.Transition.THIEFWALK);
            }
            else if (NextPoint.ArrivePointAnim == Point.Transition.WALKONROPE)
            {
                animator.SetInteger("State", (int)Point.Transition.WALKONROPE);
            }
        }

        if (agent.enabled)
        {
            if (RideStoppingPoint && rideArrived)
            {
                agent.SetDestination(RideStoppingPoint.transform.position);
            }
            else
            {
                // currentTarget was set by Update just before this call: a waypoint, or
                // enemyTarget in the attack branch.
                agent.SetDestination(currentTarget.position);
            }
        }
        DestSet = true;
    }
    /// <summary>
    /// Snatch runs only if the victim's Point asks for SNACHPURSE. It reaches out, panics (allowed
    /// now that snatched is set), freezes the victim in freak-out, and swaps the carried item for
    /// stolenItem. After 2 s it leaves and restores the victim's speed. Setting the victim's
    /// thiefTarget starts the victim's chase in its Update.
    /// </summary>
    IEnumerator snatch()
    {
        NextPoint = enemyTarget.GetComponent<Point>();

        if (isThief && NextPoint.PlayAnimation == Point.Anim.SNACHPURSE)
        {
            animator.SetInteger("State", (int)Point.Transition.REACH);
            Panic();

            NavMeshAgent enemyAgent = enemyTarget.GetComponent<NavMeshAgent>();
            float initialSpeed = enemyAgent.speed;
            enemyAgent.speed = 0f;
            enemyTarget.GetComponentInChildren<Animator>().SetInteger("State", (int)Point.Transition.FREAKOUT);

            PrisonerBehaviour enemyBehaviour = enemyTarget.GetComponent<PrisonerBehaviour>();
            enemyBehaviour.CarryItem.SetActive(false);
            stolenItem.SetActive(true);
            yield return new WaitForSeconds(2f);
            counter = TCount;

            Point[] targets = enemyTarget.GetComponent<PrisonerBehaviour>().TargetGO.GetComponentsInChildren<Point>();
            for (int i = 0; i < targets.Length; i++)
            {
                targets[i] = this.GetComponent<Point>(); i++;
            }
            enemyAgent.speed = initialSpeed;
            enemyBehaviour.thiefTarget = this.gameObject;
        }
    }

    /// <summary>
    /// killed is set before the animation check, so the blow runs once even if the point asks for
    /// another animation.
    /// </summary>
    void FinalBlow()
    {
        NextPoint = enemyTarget.GetComponent<Point>();
        killed = true;
        if (NextPoint.PlayAnimation == Point.Anim.STAB)
        {
            animator.SetInteger("State", (int)Point.Transition.STABBING);
            StartCoroutine("LookForward");
            counter = 0;
        }
    }

    /// <summary>
    /// Called every frame the attacker is in reach, so one of three poses (integer Random.Range(0,
    /// 3) gives 0, 1 or 2) is picked again each frame. counter = 0 keeps Update in the attack
    /// branch.
    /// </summary>
    void SwitchAttackingState()
    {
        int i = UnityEngine.Random.Range(0, 3);
        if (i == 0)
        {
            StartCoroutine("LookForward");
            animator.SetInteger("State", (int)Point.Transition.PRAYER);
            counter = 0;
        }
        else if (i == 1)
        {
            StartCoroutine("LookForward");
            animator.SetInteger("State", (int)Point.Transition.COWERINGINFEAR);
            counter = 0;
        }
        else if (i == 2)
        {
            StartCoroutine("LookForward");
            animator.SetInteger("State", (int)Point.Transition.PLEADING);
            counter = 0;
        }
     }

    /// <summary>
    /// Arrival at a waypoint, for a living character: stand, face the point's forward direction,
    /// and wait its stayTime (TCount = stayTime with counter at zero). In ShootMode it starts
    /// shooting; otherwise the point's own animation is applied 0.01 s later.
    /// </summary>
    void switchState()
    {
        if (GetComponent<DamageManager>().hp > 0)
        {
            NextPoint = currentTarget.GetComponent<Point>();
            animator.SetInteger("State", 1);
            StartCoroutine("LookForward");

            if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
            {
               StartCoroutine("LookForward");
            }
            TCount = NextPoint.stayTime;
            counter = 0;
            if (ShootMode)
            {
                Invoke("ShootTarget", 0.01F);
            }
            else if (NextPoint.PlayAnimation != Point.Anim.NONE)
            {
                Invoke("switchAfterDelay", 0.01F);
                StartCoroutine("LookForward");
            }
        }
    }
    /// <summary>
    /// Aims up or straight ahead and starts the shooting loop and the turn toward the target;
    /// nothing happens if the character is dead.
    /// </summary>
    void ShootTarget()
    {
        if (GetComponent<DamageManager>().hp > 0)
        {
            if (!AimUp)
            {
                animator.SetInteger("State", (int)Point.Transition.AIMING);
            }
            else
            {
                animator.SetInteger("State", (int)Point.Transition.AIMINGUP);
            }
            if (SoundManager.GetInstance())
            {
                SoundManager.GetInstance().Play(SoundManager.Sound.FireSound);
            }
            isShooting = true;
            StartCoroutine("fire");
            StartCoroutine("LookAtTarget");
        }
    }
    /// <summary>
    /// Maps the point's Anim value to a State value and zeroes counter so the full stay time plays.
    /// Some cases also turn to face the point or play a sound. DEADBODY applies only while enemy
    /// units remain. BOMBPLANT shows the bomb after 4 s for a bomb planter. SHOOT starts the
    /// repeating beam effect.
    /// </summary>
    void switchAfterDelay()
    {
        if (GetComponent<DamageManager>().hp > 0f)
        {
            if (NextPoint.PlayAnimation == Point.Anim.ARGUE)
            {
                animator.SetInteger("State", (int)Point.Transition.PARTYARGUING);
                StartCoroutine("LookForward");
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.ANGRYMODE)
            {
                animator.SetInteger("State", (int)Point.Transition.ANGRY);
                StartCoroutine("LookForward");
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.WAVE)
            {
                animator.SetInteger("State", (int)Point.Transition.WAVE);
                StartCoroutine("LookForward");
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.POINT)
            {
                animator.SetInteger("State", (int)Point.Transition.POINT);
                StartCoroutine("LookForward");
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.TALK)
            {
                animator.SetInteger("State", (int)Point.Transition.TALK);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.SHRUG)
            {
                animator.SetInteger("State", (int)Point.Transition.SHRUG);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.BriefCasePick)
            {
                animator.SetInteger("State", (int)Point.Transition.BriefCasePick);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.HandShake)
            {
                animator.SetInteger("State", (int)Point.Transition.HandShake);
                counter = 0;
            }

            else if (NextPoint.PlayAnimation == Point.Anim.DUCKDUEFEAR)
            {
                animator.SetInteger("State", (int)Point.Transition.DUCKDUE);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.DANCE)
            {
                StartCoroutine("LookForward");

                animator.SetInteger("State", (int)Point.Transition.DANCING);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.HITREACTION)
            {
                animator.SetInteger("State", (int)Point.Transition.HITREACTION);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.HOSTAGE)
            {
                animator.SetInteger("State", (int)Point.Transition.KEEPINGHOSTAGE);
                counter = 0;
                if (SoundManager.GetInstance())
                {
                    SoundManager.GetInstance().Play(SoundManager.Sound.ALIEN_KEEPING_HOSTAGE);
                }
            }
            else if (NextPoint.PlayAnimation == Point.Anim.HOSTAGEREACTION)
            {
                animator.SetInteger("State", (int)Point.Transition.HOSTAGEREACTION);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.DUCK)
            {
                animator.SetInteger("State", (int)Point.Transition.DUCK);
                StartCoroutine("LookForward");
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.CONVERSATION)
            {
                animator.SetInteger("State", (int)Point.Transition.CONVERSATION);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.LOCKPICK)
            {
                animator.SetInteger("State", (int)Point.Transition.LOOKPICK);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.SCARED)
            {
                animator.SetInteger("State", (int)Point.Transition.SCARED);
                counter = 0;
            }
            
            else if (NextPoint.PlayAnimation == Point.Anim.GolfShot && GetComponent<DamageManager>().hp> 0)
            {
                animator.SetInteger("State", (int)Point.Transition.GolfSwing);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.SIT)
            {
                animator.SetInteger("State", (int)Point.Transition.SITTING);
				if (AdjustOffsetWhileSitting)
				{
                    // Lowers the agent so the seated pose lines up; setDest restores initialOffset
                    // before the next move.
                    agent.baseOffset = offsetValue;
                            }
                StartCoroutine("LookForward");
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.BOMBPLANT)
            {
                animator.SetInteger("State", (int)Point.Transition.BOMBPLANT);
                if (isBombPlanter)
                {
                    Invoke("activateBomb", 4f);
                }
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.CHECKMAKEUP)
            {
                animator.SetInteger("State", (int)Point.Transition.CHECKMAKEUP);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.TAKECOVER)
            {
                animator.SetInteger("State", (int)Point.Transition.TAKECOVER);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.HIDE)
            {
                animator.SetInteger("State", (int)Point.Transition.HIDE);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.KISS)
            {
                animator.SetInteger("State", (int)Point.Transition.KISS);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.TAKELIFT)
            {
                animator.SetInteger("State", (int)Point.Transition.TAKELIFT);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.LOOKAROUND)
            {
                animator.SetInteger("State", (int)Point.Transition.LOOKAROUND);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.STAB)
            {
                animator.SetInteger("State", (int)Point.Transition.STABBING);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.IDLEWITHGUN)
            {
                animator.SetInteger("State", (int)Point.Transition.IDLEWITHGUN);
                counter = 0;
            }

            else if (NextPoint.PlayAnimation == Point.Anim.DEADBODY && LMC.g_enemyUnitsRemaining > 0)
            {
                animator.SetInteger("State", (int)Point.Transition.DEAD);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.IDLELOOKAROUND)
            {
                animator.SetInteger("State", (int)Point.Transition.IDLELOOKAROUND);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.AIM && GetComponent<DamageManager>().hp > 0)
            {
                if (!AimUp)
                {
                    animator.SetInteger("State", (int)Point.Transition.AIMING);
                }
                else
                {
                    animator.SetInteger("State", (int)Point.Transition.AIMINGUP);
                }
                if (SoundManager.GetInstance())
                {
                    SoundManager.GetInstance().Play(SoundManager.Sound.FireSound);
                }
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.SHOOT)
            {
                animator.SetInteger("State", (int)Point.Transition.SHOOTING);
                if (SoundManager.GetInstance())
                {
                    SoundManager.GetInstance().Play(SoundManager.Sound.FireSound);
                }
                StartCoroutine("EmitFireBeams");
                // EmitFireBeams keeps firing while this flag is set; the next setDest clears it.
                fireAnimPlaying = true;
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.FEMALEAIM)
            {
                animator.SetInteger("State", (int)Point.Transition.FEMALEAIM);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.HandsBehindHeadHostage)
            {
                animator.SetInteger("State", (int)Point.Transition.KEEPINGHOSTAGEFEMALE);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.ZOMBIEEATING)
            {
                animator.SetInteger("State", (int)Point.Transition.ZOMBIEEATING);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.ZOMBIESCREAM)
            {
                animator.SetInteger("State", (int)Point.Transition.ZOMBIESCREAM);
                counter = 0;
            }
            else if (NextPoint.PlayAnimation == Point.Anim.CRAWLING)
            {
                animator.SetInteger("State", (int)Point.Transition.CRAWLING);
                counter = 0;
            }
        }
    }
    /// <summary>
    /// Invoked 4 s into a bomb-plant pose.
    /// </summary>
    void activateBomb()
    {
        BombGO.SetActive(true);
    }

    /// <summary>
    /// After 0.2 s, plays the shooter effect every 0.3 s until fireAnimPlaying is cleared; with no
    /// MultiShooter child it only waits.
    /// </summary>
    IEnumerator EmitFireBeams()
    {
        MultiShooter MShooter = GetComponentInChildren<MultiShooter>();
        yield return new WaitForSeconds(0.2f);
        while (fireAnimPlaying)
        {
            if (MShooter)
            {
                MShooter.ShootEffect();
            }
            yield return new WaitForSeconds(.3f);
        }
    }
    /// <summary>
    /// Started by ShootTarget: while canShoot and ShootMode hold, it turns toward ShootingTarget or
    /// the player one frame at a time until within 1 degree. It zeroes counter so the stay does not
    /// end mid-turn, then checks again every 0.5 s.
    /// </summary>
    IEnumerator LookAtTarget()
    {
        while (canShoot && ShootMode)
        {
            if (ShootingTarget)
            {
                Quaternion targetRotation = Quaternion.LookRotation(ShootingTarget.transform.position - transform.position);
                float rotThreshold = 1f;
                while (Constants.AngleDiff(transform.rotation.eulerAngles.y, targetRotation.eulerAngles.y) > rotThreshold)
                {
                    targetRotation = Quaternion.LookRotation(ShootingTarget.transform.position - transform.position);
                    counter = 0;
                    transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 10.0f);
                    yield return null;
                }
            }
            else
            {
                Quaternion targetRotation = Quaternion.LookRotation(playerScript.transform.position - transform.position);
                float rotThreshold = 1f;
                while (Constants.AngleDiff(transform.rotation.eulerAngles.y, targetRotation.eulerAngles.y) > rotThreshold)
                {
                    targetRotation = Quaternion.LookRotation(playerScript.transform.position - transform.position);
                    counter = 0;
                    if (isOnlyYrotation)
                    {
                        transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, new Vector3(transform.eulerAngles.x, targetRotation.eulerAngles.y, transform.eulerAngles.z), Time.deltaTime * 10.0f);
                    }
                    else
                    {
                        transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 10.0f);
                    }
                    yield return null;
                }
            }
            yield return new WaitForSeconds(.5f);
        }
    }

    /// <summary>
    /// Turns toward enemyTarget if one is set, otherwise to the forward direction of NextPoint, or
    /// of PanicPoint while panicking. It stops once shooting starts or the yaw is within 1 degree,
    /// and zeroes counter every step so the stay timer waits for the turn.
    /// </summary>
    IEnumerator LookForward()
    {
        if (enemyTarget)
        {
            Quaternion targetRotation = Quaternion.LookRotation(enemyTarget.transform.position - transform.position);
            float rotThreshold = 1f;
            while (!isShooting && Constants.AngleDiff(transform.rotation.eulerAngles.y, targetRotation.eulerAngles.y) > rotThreshold)
            {
                targetRotation = Quaternion.LookRotation(enemyTarget.transform.position - transform.position);
                counter = 0;
                transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 10.0f);
                yield return null;
            }
        }
        else
        {
            Quaternion targetRotation;
            if (!panic)
            {
                targetRotation = Quaternion.LookRotation(NextPoint.transform.forward);
            }
            else
            {
                targetRotation = Quaternion.LookRotation(PanicPoint.transform.forward);
            }
            float rotThreshold = 1f;
            while (!isShooting && Constants.AngleDiff(transform.rotation.eulerAngles.y, targetRotation.eulerAngles.y) > rotThreshold)
            {
                if (!panic)
                {
                    targetRotation = Quaternion.LookRotation(NextPoint.transform.forward);
                }
                else
                {
                    targetRotation = Quaternion.LookRotation(PanicPoint.transform.forward);
                }
                counter = 0;
                transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 10.0f);
                yield return null;
            }
        }
        yield return null;
    }

    /// <summary>
    /// Turns the victim, not this character, to face the attacker after 1 s, at a slower rate than
    /// the other turns, until its yaw is within 1 degree.
    /// </summary>
    IEnumerator FaceAttacker()
    {
        if (enemyTarget)
        {
            yield return new WaitForSeconds(1f);
            Quaternion targetRotation = Quaternion.LookRotation(transform.position - enemyTarget.transform.position);
            float rotThreshold = 1f;
            while (Constants.AngleDiff(enemyTarget.transform.rotation.eulerAngles.y, targetRotation.eulerAngles.y) > rotThreshold)
            {
                targetRotation = Quaternion.LookRotation(transform.position - enemyTarget.transform.position);
                counter = 0;
                enemyTarget.transform.rotation = Quaternion.Lerp(enemyTarget.transform.rotation, targetRotation, Time.deltaTime * 2f);
                yield return null;
            }
        }
    }

    /// <summary>
    /// Handles the player's shot, and for a thief only after the snatch. The first call with
    /// canShoot and a ShootPoint switches to ShootMode; without those, a PanicPoint starts panic.
    /// Either way the target replaces the last waypoint, index jumps to it, and counter = TCount
    /// with DestSet = false sends the character there on the next Update. Later calls do nothing.
    /// </summary>
    public void Panic()
    {
        if (!isThief || (isThief && snatched))
        {
            if (canShoot && !ExecutedOnce && ShootPoint != null)
            {
                ShootMode = true;
                ExecutedOnce = true;
                counter = TCount;
                DestSet = false;
                index = TargetPoints.Length - 1;
                TargetPoints[index] = ShootPoint;
            }
            else if (PanicPoint != null && ExecutedOnce == false)
            {
                panic = true;
                ExecutedOnce = true;
                counter = TCount;
                DestSet = false;
                index = TargetPoints.Length - 1;
                TargetPoints[index] = PanicPoint;
                // An optional UsePanicPath component on the same object takes over panic movement.
                UsePanicPath usePanicPath = GetComponent<UsePanicPath>();
                if (usePanicPath)
                {
                    usePanicPath.startPanicPathBehaviour();
                }
            }
        }
    }

    /// <summary>
    /// Vehicle variant: no path; the first call with canShoot enters ShootMode and starts shooting
    /// in place.
    /// </summary>
    public void PanicInVehicle()
    {
        if (canShoot && !ExecutedOnce)
        {
            ShootMode = true;
            ExecutedOnce = true;
            counter = TCount;
            DestSet = false;
            if (canShoot)
            {
                ShootTarget();
            }
        }
    }

    /// <summary>
    /// Draws the indicator texture for a living, non-civilian target (or a civilian when enabled)
    /// while the level is running, not paused and has enemy units left. The position is clamped to
    /// a square of side Radial around the screen centre, then to a circle of radius Radial/2.
    /// </summary>
    void OnGUI()
    {
        if (!isShowIndicator)
        {
            return;
        }
        if (UnityEngine.Camera.main != null)
        {
            if (damageManager.isCivilian == false || showCivilianIndicator == true)
            {
                if (_PointerTarget != null && Constants.isGameOver == false && Methods.isPausedVar == false && Constants.LevelFail == false && LMC.g_enemyUnitsRemaining > 0 && Constants.BeginPressed && !Constants.MenuFromPause && GetComponent<DamageManager>().hp > 0)
                {
                    Vector3 targetScreenPosition = UnityEngine.Camera.main.WorldToScreenPoint(_PointerTarget.position);
                    // GUI y runs downward, so the screen y is flipped. For an 800x480 screen with
                    // Radial 375, a target at (900, 240) clamps x to 587.5 and keeps y 240; the
                    // offset is (-187.5, 0), length Radial/2, so the icon centres at x 587.5.
                    Vector3 clampedPos =
                        new Vector3(
                            Mathf.Clamp(targetScreenPosition.x, Screen.width / 2.0f - Radial / 2.0f, Screen.width / 2.0f + Radial / 2.0f),
                            Mathf.Clamp(Screen.height - targetScreenPosition.y, Screen.height / 2.0f - Radial / 2.0f, Screen.height / 2.0f + Radial / 2.0f),
                            targetScreenPosition.z);

                    Vector2 viewportPos = new Vector2(Screen.width / 2.0f - clampedPos.x, Screen.height / 2.0f - clampedPos.y);
                    viewportPos = Vector2.ClampMagnitude(viewportPos, Radial / 2.0f);
                    Rect iconRect;
                    // Icon size scales with dpi/150, so a 300 dpi screen doubles
                    // IndicatorDimension; a dpi of 0 means unknown and the raw size is used.
                    if (Screen.dpi != 0)
                    {
                        iconRect = new Rect(Screen.width / 2.0f - viewportPos.x - IndicatorDimension.x * Screen.dpi / 150 / 2.0f, Screen.height / 2.0f - viewportPos.y - IndicatorDimension.y * Screen.dpi / 150 / 2.0f, IndicatorDimension.x * Screen.dpi / 150, IndicatorDimension.y * Screen.dpi / 150);
                    }
                    else
                    {
                        iconRect = new Rect(Screen.width / 2.0f - viewportPos.x - IndicatorDimension.x / 2.0f, Screen.height / 2.0f - viewportPos.y - IndicatorDimension.y / 2.0f, IndicatorDimension.x, IndicatorDimension.y);

                    }

                    // A non-negative dot product means the target is in front of the camera;
                    // WorldToScreenPoint mirrors points behind it, so those are not drawn.
                    float f = Vector3.Dot((_PointerTarget.position - UnityEngine.Camera.main.gameObject.transform.position).normalized, UnityEngine.Camera.main.gameObject.transform.forward);
                     
                    if (f >= 0)
                    {
                        GUI.DrawTexture(iconRect, Indicator);
                    }
                }
            }
        }
    }

    public void PullOutGun()
    {
    }

    /// <summary>
    /// Raised on this character's death: a killer carrying a body detaches it from the hierarchy
    /// and plays its fall animation.
    /// </summary>
    public void makeDeadBodyFall(DamageManager dm)
    {
        if (isKillerWithBody)
        {
            deadBody.transform.parent = null;
            deadBody.GetComponentInChildren<Animator>().SetInteger("State", (int)Point.Transition.FALLDEADBODY);
        }
    }
    /// <summary>
    /// With a ride stop set, the next Update leaves the current stay and paths to that stop.
    /// </summary>
    public void GoTowardsRide()
    {
        if (RideStoppingPoint)
        {
            DestSet = false;
            rideArrived = true;
            counter = TCount;
        }
    }
    public void InvokeGiverBehavior()
    {
        StartCoroutine("giverBehavior");
    }
    /// <summary>
    /// Waits 0.8 s, plays the handshake for 3 s, then ends the stay so walking resumes.
    /// </summary>
    IEnumerator giverBehavior()
    {
        yield return new WaitForSeconds(0.8f);
        animator.SetInteger("State", (int)Point.Transition.HandShake);
        yield return new WaitForSeconds(3f);
        counter = TCount;
    }
}
