/*
 * Drives one arrow from launch to impact. While held, it rides a parent object; Shoot aims it
 * along the camera ray, detaches it, destroys that parent and hands it to physics. A collision
 * after the short arming delay damages a BotController on an Animal-tagged object, sticks the
 * arrow to what it hit and freezes its physics. Update then counts down and destroys it. Shoot
 * needs Awake to have run first, since it uses the components Awake caches.
 */
using UnityEngine;
using System.Linq;

public class Arrow : MonoBehaviour {
    public Collider coll;
    public Rigidbody rbody;
    public ConstantForce force;
    public GameObject parentObject;
    /// <summary>
    /// Upper bound of the damage roll: a hit deals a random amount between 80% and 100% of it, so
    /// 16 to 20 with the default.
    /// </summary>
    public int damage = 20;

    public bool hasHit = false;

    public Vector3 targetPosition;

    /// <summary>
    /// Seconds the arrow stays stuck after a hit before destroying itself; it is only counted down
    /// once hasHit is set.
    /// </summary>
    public float destroyTimer = 10f;

    /// <summary>
    /// Arming delay counted from Awake: collisions in the first 0.3 seconds after spawning have no
    /// effect.
    /// </summary>
    private float hitDelay = 0.3f;
	
	private void Awake() 
    {
        hitDelay = 0.3f;
        coll = GetComponent<Collider>();
        rbody = GetComponent<Rigidbody>();
        force = GetComponent<ConstantForce>();
        // Requires the arrow to spawn under a parent; that parent is destroyed when the arrow is
        // shot.
        parentObject = transform.parent.gameObject;
    }
    
	private void Update()
    {
        hitDelay -= Time.deltaTime;
        if (hasHit)
        {            
            destroyTimer -= Time.deltaTime;
            if (destroyTimer <= 0)
            {
                Destroy(gameObject);
            }
        }			
	}
    
    public void Shoot()
    {
        // For aiming precision
        Transform camTransform = Camera.main.transform;

        // Cast a ray with all the colliders it hits
        RaycastHit[] hits = Physics.RaycastAll(camTransform.position, camTransform.forward, 500f);
        
        // Sorts the array by distance and chooses the closest one that has no rigidbody (so that there's no 
        // collision between the arrow and the sender) or belongs to a player
        var hitQuery = hits.OrderBy(h => h.distance).FirstOrDefault(h => h.rigidbody == null || !h.rigidbody.CompareTag("Player"));
            
        // Let the arrow tip turn to the target
        if (hitQuery.collider != null)
        {
            // Aims the parent at the hit point. If nothing qualified within 500 units, the default
            // RaycastHit has a null collider and the arrow keeps its current facing.
            transform.parent.LookAt(hitQuery.point);
            Debug.DrawLine(camTransform.position, hitQuery.point, Color.red, 2f);
        }
            
        // Detach from the parent in any case
        transform.parent = null;
            
        // Moves the arrow 0.1 units along its own forward axis once detached.
        transform.position = transform.position + (transform.forward * 0.1f);
            
        Destroy(parentObject);
            
        // Switch on physics
        coll.enabled = true;
        force.enabled = true;
        rbody.isKinematic = false;
        rbody.interpolation = RigidbodyInterpolation.Interpolate;   
    }

    public void OnCollisionEnter(Collision other)
    {
        print (other.gameObject.name);
        
        var hitObject = other.gameObject;
        
        // Collisions before the arming delay ends, and any with Player-tagged objects, leave the
        // arrow flying.
        if (hitDelay < 0)
        {
            // Ignore the player
            if (hitObject.tag != "Player")
            {
                if (hitObject.tag == "Animal")
                {
                    BotController botController = hitObject.GetComponent<BotController>();
                    if (botController != null)
                    {
                        // Random.Range with float arguments returns a value from damage*0.8 up to
                        // damage.
                        botController.GetHit(Random.Range(damage * 0.8f, damage));                

                        BotController ctrl = hitObject.GetComponent<BotController>();
                        if (ctrl != null && ctrl.gameObject != null)
                        {
                            // Parents the arrow to the bot so it moves with the animal.
                            transform.parent = ctrl.gameObject.transform;
                        }
                        else
                        {
                            transform.parent = other.transform;
                        }                
                    }
                }
                else
                {
                    transform.parent = other.transform; 
                }
                
                // Reached for every non-player hit after the delay. This includes an Animal
                // without a BotController, which takes no damage and gets no parenting but still
                // freezes the arrow in place.
                hasHit = true;
                coll.enabled = false;
                force.enabled = false;
                rbody.velocity = Vector3.zero;
                // Kinematic, with its collider and constant force off, the arrow stays where it
                // hit, or moves with its new parent, until destroyTimer runs out.
                rbody.isKinematic = true;
            }                            
        }	        
	}
}
