/*
 * Drives one enemy or animal bot each frame: it wanders on random timed state changes, chases and
 * attacks the player inside its follow range, and turns away from water, other triggers and
 * collisions. GetHit only lowers HealthCurrent, and the next Update sees zero health and runs
 * Death, which scores the kill, makes the body lootable and marks it. While dead, Update counts
 * deadTimer down and then fades the bot out. ChangeState keeps the Animator or legacy Animation
 * clip in step with State. The bot leaves BotSpawnPoint.allBots and is destroyed when it stays
 * outside its border, strays past FarDistance or sinks below the water line.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//Класс - контроллер врагов игрока.
[RequireComponent(typeof(LootItem))]
public class BotController : MonoBehaviour
{
    [Header("Тип бота")]
    public BotType Type;
    [Header("Тип анимации")]
    public bool WithAnimation;
    public bool IsAnimation;
    public GameObject AnimationObject;
    public GameObject particleWhileAttack;
    public Transform deathArrowPosition;
    public float HealthCurrent;
    /// <summary>
    /// Fish are clamped to stay at or below this height, and other bots are destroyed once they
    /// fall 2.5 units below it.
    /// </summary>
    public float WaterHeight;
    public Transform AttackingPlace;
    public float CurrentDistance;
    public bool canShoot;
    public bool isElite;
    public bool canMoveInWater;
    [Header("Звуки Атаки/Урона/Смерти")]
    public AudioClip SoundAttack, SoundGetHit, SoundDeath;
    private bool hasSound;
    /// <summary>
    /// turnSpeed is a yaw rate in degrees per second, rerolled on each Walk or Run change.
    /// waitTimer, while above zero, stops Update after the movement step, so the bot keeps its
    /// heading without rerolling state or chasing.
    /// </summary>
    private float runSpeed, turnSpeed, attackTimer, waitTimer, stateTimer, outOfBorderTimer, lastSeenPlayer;
    private BotHealthBar botHealthBar;
    private Transform pltr;
    private Quaternion tq;
    private AudioSource sound;

    private Animator animatorbot;
    private Animation animationbot;

    private Rigidbody rb;

    private float barTimer;

    private Quaternion rotationOnDeath;

    public BotState State = BotState.Walk;
    public BotAggressiveness BehaviourType = BotAggressiveness.Aggressive;

    [Header("Настройка бота")]
    public int Scores = 50;
    public int HealthMax = 10;
    public float MoveSpeed = 1, FarDistance = 180, DistanceToFollow = 60, DistanceToAttack = 2.2f, ChanceToAttack = 100;
    public int Damage = 2;
    public float AttackTime = 1.5f;
    private bool isAlive = true;

    private float deadTimer = 60f;
    private bool canAttack = true;

    /// <summary>
    /// LootItem starts disabled so a living bot can't be looted, and Death turns it on again.
    /// IsAnimation picks the legacy Animation component over the Animator on AnimationObject.
    /// </summary>
    private void Awake()
    {
        GetComponent<LootItem>().enabled = false;
        HealthCurrent = HealthMax;
        pltr = GameController.Instance.pltr;
        tq = transform.rotation;
        sound = GetComponent<AudioSource>();
        // Sound is used only when all three clips and an AudioSource are present.
        if (SoundAttack != null && SoundDeath != null && SoundGetHit != null)
        {
            hasSound = true;
        }
        hasSound = hasSound && sound != null;
        if (IsAnimation)
        {
            animationbot = AnimationObject.GetComponent<Animation>();
        }
        else
        {
            animatorbot = AnimationObject.GetComponent<Animator>();
        }
        rb = GetComponent<Rigidbody>();
    }

    void Start()
    {
        pltr = GameController.Instance.pltr;
    }

    void OnEnable()
    {
        State = BotState.Walk;
        if (WithAnimation)
        {
            if (IsAnimation) animationbot.CrossFade("walk");
            else
            {
                animatorbot.SetInteger("State", (int)State);
            }
        }
        ChangeState(BotState.Walk);
        // runSpeed starts at half MoveSpeed for wandering. With MoveSpeed 1, walking moves 1.25
        // units per second and running 2.25.
        runSpeed = MoveSpeed / 2.0f;
    }

    /// <summary>
    /// Animator bots get the state as the integer parameter State plus a Speed blend of 0, 0.5 or
    /// 1. Legacy bots cross-fade named clips instead. Attack uses Play so the clip restarts right
    /// away.
    /// </summary>
    void ChangeState(BotState newState)
    {
        State = newState;
        if (WithAnimation)
        {
            if (State == BotState.Idle)
            {
                if (IsAnimation) animationbot.CrossFade("idle");
                else
                {
                    animatorbot.SetInteger("State", (int)State);
                    animatorbot.SetFloat("Speed", 0);
                }
            }
            else if (State == BotState.Walk)
            {
                if (IsAnimation) animationbot.CrossFade("walk");
                else
                {
                    animatorbot.SetInteger("State", (int)State);
                    animatorbot.SetFloat("Speed", 0.5f);
                }
                // New heading drift for this state, between -45 and 45 degrees per second. Run
                // uses a wider range of 65.
                turnSpeed = UnityEngine.Random.Range(-45, 45f);
            }
            else if (State == BotState.Run)
            {
                if (IsAnimation) animationbot.CrossFade("run");
                else
                {
                    animatorbot.SetInteger("State", (int)State);
                    animatorbot.SetFloat("Speed", 1);
                }
                turnSpeed = UnityEngine.Random.Range(-65f, 65f);
            }
            else if (State == BotState.Attack)
            {
                if (IsAnimation) animationbot.Play("attack");
                else
                {
                    animatorbot.SetInteger("State", (int)State);
                    animatorbot.SetFloat("Speed", 0);
                }     
            }
            else if (State == BotState.Death)
            {
                if (IsAnimation) animationbot.CrossFade("death");
                else
                {
                    animatorbot.SetInteger("State", (int)State);
                    animatorbot.SetFloat("Speed", 0);
                }
            }
        }
        else
        {
            if (State == BotState.Walk)
            {
                turnSpeed = UnityEngine.Random.Range(-45, 45f);
            }
            else if (State == BotState.Run)
            {
                turnSpeed = UnityEngine.Random.Range(-65f, 65f);
            }
        }
    }

    void Update()
    {
        // Nothing runs outside play, so the chase, the timers and the dead countdown all pause.
        if (GameController.Instance.playerData.gameState != GameState.Play)
        {
            return;
        }

        // DelayedDestroy is called only while deadTimer is positive, so Disappear starts only
        // once.
        if (!isAlive)
        {
            if (deadTimer > 0f)
                DelayedDestroy();
            return;
        }

        // Death is found here rather than in GetHit, so it happens on the first frame after health
        // reaches zero.
        if (HealthCurrent <= 0)
        {
            rotationOnDeath = tq;
            Death();
            return;
        }

        // This stays at 0 until OnTriggerExit sets it to a positive value. After that it grows
        // every frame until it passes 3 seconds.
        outOfBorderTimer = outOfBorderTimer > 0 ? outOfBorderTimer + Time.deltaTime : 0;
        if (outOfBorderTimer > 3)
        {
            if (BotSpawnPoint.allBots != null && BotSpawnPoint.allBots.Contains(gameObject))
                BotSpawnPoint.allBots.Remove(gameObject);

            Destroy(gameObject);
        }

        CurrentDistance = Vector3.Distance(GameController.Instance.pltr.position, AttackingPlace.position);
        if (CurrentDistance > FarDistance)
        {
            if (BotSpawnPoint.allBots != null && BotSpawnPoint.allBots.Contains(gameObject))
                BotSpawnPoint.allBots.Remove(gameObject);
            Destroy(gameObject);
        }

        // Any damage turns Calm bots into Aggressive ones and Weak bots into fleeing ones. Flee
        // falls through to the plain speed change below.
        if (HealthCurrent < HealthMax)
        {
            if (BehaviourType == BotAggressiveness.Calm) BehaviourType = BotAggressiveness.Aggressive;
            if (BehaviourType == BotAggressiveness.Weak) BehaviourType = BotAggressiveness.Flee;
        }

        if (State == BotState.Run)
        {
            // Only the yaw is kept, so earlier tilts toward the player don't pitch the body.
            transform.rotation = Quaternion.Euler(new Vector3(0, (transform.rotation.eulerAngles.y + (turnSpeed * Time.deltaTime)), 0));
            transform.position += transform.forward * runSpeed * 4.5f * Time.deltaTime;
        }
        else if (State == BotState.Walk)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, (transform.rotation.eulerAngles.y + (turnSpeed * Time.deltaTime)), 0));
            transform.position += transform.forward * runSpeed * 2.5f * Time.deltaTime;
        }
        else if (State == BotState.Idle)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y, 0));
        }

        waitTimer = waitTimer > 0 ? waitTimer - Time.deltaTime : 0;

        // A turn-away from water, a trigger or a collision holds here until its wait runs out.
        if (waitTimer != 0) return;


        stateTimer += Time.deltaTime;
        // Every 2 seconds an integer from 0 to 9 is drawn. 1 or 3 means walk (or idle for tamed
        // animals), 2 means run, and the other seven values keep the current state.
        if (stateTimer > 2.0f)
        {
            stateTimer = 0;
            int rand = UnityEngine.Random.Range(0, 10);

            if (rand == 1)
            {
                if (Type != BotType.TamedAnimal) ChangeState(BotState.Walk);
                else ChangeState(BotState.Idle);
            }
            else if (rand == 2)
            {
                ChangeState(BotState.Run);
            }
            else if (rand == 3)
            {
                ChangeState(BotState.Walk);
            }

        }
        
        lastSeenPlayer -= Time.deltaTime;

        // Fish only chase a player who is below y = 0.
        bool canFollow = Type != BotType.Fish || pltr.position.y < 0;
        if (CurrentDistance < DistanceToFollow && canFollow)
        {
            if (BehaviourType == BotAggressiveness.Aggressive)
            {
                runSpeed = MoveSpeed;
                if (Type == BotType.Fish)
                {
                    // Fish steer horizontally only while the x plus z distance to the player is
                    // over 5. They close a height gap over 1 with small vertical forces before
                    // facing the player again.
                    if (Mathf.Abs(transform.position.x - pltr.position.x) + Mathf.Abs(transform.position.z - pltr.position.z) > 5)
                    {
                        transform.rotation = Quaternion.LookRotation(GameController.Instance.pltr.position - transform.position, Vector3.up);
                        turnSpeed = 0;
                    }
                    if (Mathf.Abs(transform.position.y - pltr.position.y) > 1)
                    {
                        if (transform.position.y > pltr.position.y)
                        {
                            rb.AddForce(new Vector3(0, -5 * Time.deltaTime, 0));
                        }
                            
                        else
                        {
                            rb.AddForce(new Vector3(0, 5 * Time.deltaTime, 0));
                        }
                            
                    }
                    else if (CurrentDistance > DistanceToAttack * 2)
                    {
                        transform.rotation = Quaternion.LookRotation(GameController.Instance.pltr.position - transform.position, Vector3.up);
                    }
                }
                else transform.rotation = Quaternion.LookRotation(GameController.Instance.pltr.position - transform.position, Vector3.up);
                // tq keeps the full look rotation. The body itself is then flattened to yaw only.
                tq = transform.rotation;
                transform.rotation = Quaternion.Euler(new Vector3(0, tq.eulerAngles.y, 0));
                attackTimer = attackTimer > 0 ? attackTimer - Time.deltaTime : 0;
                if (attackTimer == 0)
                {
                    if (canShoot)
                    {
                        // A shooter that hasn't seen the player for 8 seconds turns its back and
                        // waits 2 seconds instead of attacking.
                        if (lastSeenPlayer < 0)
                        {
                            waitTimer = 2;
                            turnSpeed = 0;
                            tq = transform.rotation;
                            transform.rotation = Quaternion.Euler(new Vector3(0, tq.eulerAngles.y + 180, 0));
                        }
                        else
                        {
                            canAttack = true;
                        }
                    }
                    else
                    {
                        canAttack = true;
                    }
                }
                else
                {
                    canAttack = false;
                }
                if (canAttack)
                {
                    // For shooters, CanAttack checks only line of sight, not range. For melee bots
                    // it checks only range.
                    if (CanAttack())
                    {
                        PlaySound(SoundAttack);
                        ChangeState(BotState.Attack);
                        canAttack = false;
                        attackTimer = AttackTime;
                        if (canShoot)
                        {
                            transform.rotation = Quaternion.Euler(new Vector3(0, tq.eulerAngles.y, 0));
                            transform.rotation = Quaternion.LookRotation(GameController.Instance.pltr.position - transform.position, Vector3.up);
                            tq = transform.rotation;
                            transform.rotation = Quaternion.Euler(new Vector3(0, tq.eulerAngles.y, 0));
                            StartCoroutine(ParticleShoot());
                            // The hit chance falls with distance. With ChanceToAttack 100,
                            // DistanceToAttack 2.2 and CurrentDistance 1.1, the threshold is 80 ×
                            // 0.5 + 20 = 60, so 60 of the 100 rolls hit. At 4.4 it is -60, and no
                            // roll hits.
                            if (Random.Range(0, 100) < ChanceToAttack * 0.8f * (1f - CurrentDistance / DistanceToAttack) + ChanceToAttack * 0.2f)
                                GameController.Instance.playerData.ChangeHealth(-Damage, true, true, "enemy");
                        }
                        else
                        {
                            GameController.Instance.playerData.ChangeHealth(-Damage, true, true, "enemy");
                        }
                    }
                    else if (State == BotState.Attack || State == BotState.Idle)
                    {
                        ChangeState(BotState.Walk);
                    }
                }
                
                // Inside half the attack distance, melee bots stop and shooters move at half
                // speed.
                if (CurrentDistance < DistanceToAttack * 0.5f)
                {
                    if (canShoot) runSpeed = MoveSpeed * 0.5f;
                    else runSpeed = 0;
                }
                else
                {
                    runSpeed = MoveSpeed;
                }
            }
            else if (CurrentDistance < DistanceToFollow && BehaviourType == BotAggressiveness.Calm)
            {
                transform.rotation = Quaternion.Euler(new Vector3(0, tq.eulerAngles.y, 0));
                transform.rotation = Quaternion.LookRotation(GameController.Instance.pltr.position - transform.position, Vector3.up);
                tq = transform.rotation;
                transform.rotation = Quaternion.Euler(new Vector3(0, tq.eulerAngles.y + 180, 0));
                runSpeed = MoveSpeed;
            }
            else
            {
                runSpeed = MoveSpeed;
            }
        }
        if (Type == BotType.Fish)
        {
            if (transform.position.y > WaterHeight)
            {
                transform.position = new Vector3(transform.position.x, WaterHeight, transform.position.z);
            }
        }
        else
        {
            // Non-fish bots that fall through the ground or sink deep are removed, the same way as
            // at the range limit.
            if (transform.position.y < WaterHeight - 2.5f)
            {
                if (BotSpawnPoint.allBots.Contains(gameObject))
                    BotSpawnPoint.allBots.Remove(gameObject);
                Destroy(gameObject);
            }
        }
    }

    protected virtual bool CanAttack()
    {
        // The ray starts 0.6 units above the pivot and stops at the player. Anything on layer 16
        // in between blocks the shot. A clear ray refreshes lastSeenPlayer to 8 seconds.
        if (canShoot) // Check if we see the player
        {
            Vector3 direction = GameController.Instance.pltr.position - transform.position;
            Ray ray = new Ray(transform.position + Vector3.up * 0.6f, direction);
            Debug.DrawRay(ray.origin, ray.direction, Color.white, ray.direction.magnitude);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, direction.magnitude, 1 << 16))
            {
                return false;
            }
            lastSeenPlayer = 8f;
            return true;
        }
        return CurrentDistance < DistanceToAttack;
    }

    IEnumerator ParticleShoot()
    {
        // The effect is shown for 0.2 seconds for each shot.
        particleWhileAttack.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        particleWhileAttack.SetActive(false);
    }

    public void PlaySound(AudioClip clip)
    {
        if (hasSound)
        {
            // Attack sounds play at 0.6 volume and hit and death sounds at full volume. The clip
            // is swapped only when its name differs, then restarted.
            if (clip == SoundAttack) sound.volume = 0.6f;
            else sound.volume = 1f;
            if (sound.clip == null || sound.clip.name != clip.name)
            {
                sound.clip = clip;
            }
            sound.Play();
        }
    }

    void Death()
    {
        // A negative value hides the shared health bar.
        GameController.Instance.healthBarForResources.SetValue(-1, Color.red, isElite);

        isAlive = false;
        GameController.Instance.scores += Scores;
        GameController.Instance.PlayerXPAdd(Scores);

        LANRIDORFlurry.Instance.pSetEventKeyVal("KillAnimal", gameObject.name);

        // The corpse becomes lootable. Its collider grows by 1.2 times, probably to make it easier
        // to reach.
        GetComponent<LootItem>().enabled = true;
        GetComponent<CapsuleCollider>().radius *= 1.2f;
        GetComponent<CapsuleCollider>().height *= 1.2f;

        if (Type == BotType.TamedAnimal)
        {
            // A tamed animal's upright capsule (axis 1, Y) is laid along Z (axis 2) and lowered by
            // its radius, and gravity drops it. Other bots are frozen as kinematic.
            if (GetComponent<CapsuleCollider>().direction == 1)
            {
                GetComponent<CapsuleCollider>().direction = 2;
                var center = GetComponent<CapsuleCollider>().center;
                center.y -= GetComponent<CapsuleCollider>().radius;
                GetComponent<CapsuleCollider>().center = center;

            }
            GetComponent<Rigidbody>().useGravity = true;
        }
        else
        {
            GetComponent<Rigidbody>().isKinematic = true;
        }

        State = BotState.Death;
        if (hasSound)
        {
            PlaySound(SoundDeath);
        }

        if (WithAnimation)
        {
            if (IsAnimation) animationbot.CrossFade("death");
            else
            {
                animatorbot.SetInteger("State", (int)State);
            }
        }

        // The death marker is parented to the bot through an empty holder 2 units above
        // deathArrowPosition, so it is removed together with the body.
        GameObject arrowHolder = new GameObject();
        arrowHolder.transform.SetParent(transform);
        arrowHolder.transform.position = deathArrowPosition.position + Vector3.up * 2f;
        Instantiate(GameController.Instance.deathArrowPrefab, arrowHolder.transform);
    }

    /// <summary>
    /// Health is clamped at zero, and the shared bar shows the fraction left. For example,
    /// HealthMax 10 after a 3 damage hit gives 0.7. Death itself waits for the next Update.
    /// </summary>
    public void GetHit(float dmg)
    {
        HealthCurrent -= dmg;
        if (HealthCurrent < 0)
            HealthCurrent = 0;
        GameController.Instance.healthBarForResources.SetValue(HealthCurrent / (float)HealthMax, Color.red, isElite);
        PlaySound(SoundGetHit);
        // A bot hit from beyond its follow range doubles the current distance as its range for 20
        // seconds, so it chases the shooter.
        if (CurrentDistance > DistanceToFollow)
            StartCoroutine(Follow());
    }

    IEnumerator Follow()
    {
        float saved = DistanceToFollow;
        DistanceToFollow = CurrentDistance * 2;
        yield return new WaitForSeconds(20f);
        DistanceToFollow = saved;
    }

    void DelayedDestroy()
    {
        // The body is held still, and the rotation is pinned to the one saved at death.
        rb.Sleep();
        tq = rotationOnDeath;
        deadTimer -= Time.deltaTime;
        // The corpse lasts up to 60 seconds of play time, or ends at once when the player is over
        // 100 units away.
        if (Vector3.Distance(transform.position, GameController.Instance.pltr.position) > 100)
            deadTimer = 0;

        if (deadTimer <= 0)
        {
            Disappear();
        }
    }

    public void Disappear()
    {
        Debug.LogWarning("uncomment");
        StartCoroutine(LateDisappear());
    }

    IEnumerator LateDisappear()
    {
        // The optional particle plays at the marker position, and the object is destroyed 1.5
        // seconds later.
        if (GameController.Instance.deathParticlePrefab)
        {
            Instantiate(GameController.Instance.deathParticlePrefab, deathArrowPosition.position, Quaternion.identity);
        }
        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);
    }

    private void OnTriggerEnter(Collider col)
    {
        if (!canMoveInWater && col.tag != "Player" && HealthCurrent > 0)
        {
            // Walking into water reverses the heading for 5 seconds. Other non-player triggers
            // send non-animated, non-tamed bots back at 180 degrees plus an integer offset from
            // -50 to 49, for 10 seconds.
            if (col.gameObject.layer == LayerMask.NameToLayer("Water") && Type != BotType.Fish)
            {
                waitTimer = 5;
                turnSpeed = 0;
                tq = transform.rotation;
                transform.rotation = Quaternion.Euler(new Vector3(0, tq.eulerAngles.y + 180, 0));
            }
            else if (!WithAnimation && Type != BotType.TamedAnimal)
            {
                waitTimer = 10;
                turnSpeed = 0;
                tq = transform.rotation;
                transform.rotation = Quaternion.Euler(new Vector3(0, tq.eulerAngles.y + 180 + UnityEngine.Random.Range(-50, 50), 0));
            }
        }
        
    }

    private void OnTriggerExit(Collider col)
    {
        // Leaving a botBorder trigger starts the out-of-border countdown in Update.
        if (!canMoveInWater && col.tag != "Player" && HealthCurrent > 0 && col.tag == "botBorder" && Type != BotType.Fish)
        {
            outOfBorderTimer = Time.deltaTime;
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        if (!canMoveInWater && !WithAnimation && Type != BotType.TamedAnimal)
        {
            // The wait guard keeps repeated contacts from flipping the heading again mid-turn.
            if (waitTimer == 0)
            {
                waitTimer = 3;
                turnSpeed = 0;
                tq = transform.rotation;
                transform.rotation = Quaternion.Euler(new Vector3(0, tq.eulerAngles.y + 180 + UnityEngine.Random.Range(-50, 50), 0));
            }
        }
    }
	
    /// <summary>
    /// Passing false sends Update into the dead branch, which starts the corpse countdown without
    /// running Death.
    /// </summary>
    public void SetActive(bool on)
    {
        isAlive = on;
    }

    private void OnDestroy()
    {
        // Tells the owning spawn point, if any, that this bot is gone, whichever path destroyed
        // it.
        var botSpawnPoint = GetComponentInParent<BotSpawnPoint>();
        if (botSpawnPoint != null)
            botSpawnPoint.RemoveBot(gameObject);
    }
}
