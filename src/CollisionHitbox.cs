/*
 * Sits on an attack box under a fighter's root and reports trigger contacts with the other
 * fighter's "Hitbox" colliders to its own root's CombatBehaviour. Comparing roots filters out the
 * fighter's own hitboxes.
 */
using UnityEngine;

public class CollisionHitbox : MonoBehaviour 
{
	private Collider OwnCollider;
	private Collider AttackboxCollider;
	private CombatBehaviour CombatBehaviour;
	private PlayerBehaviour Playerbehaviour;
	private bool attacks;

    public bool debug;

	// Use this for initialization
	void Start () 
	{
		this.CombatBehaviour = this.transform.root.GetComponent<CombatBehaviour>();
		this.Playerbehaviour = this.transform.root.GetComponent<PlayerBehaviour>();
		OwnCollider = this.transform.root.collider;
		AttackboxCollider = this.transform.collider;
	}
	
	void OnTriggerEnter (Collider other) 
	{
		if (other.transform.root != this.transform.root) 
		{
			if(other.tag == "Hitbox")
			{
				// The box's current world position is passed as the contact point.
				this.CombatBehaviour.NotifyCollision (other,this.gameObject, transform.position);
			}
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.transform.root != this.transform.root) 
		{
			if(other.tag == "Hitbox")
			{
				this.CombatBehaviour.NotifyCollisionExit (other, this.transform.gameObject);
			}
		}
	}

	void Update()
	{
       if (Playerbehaviour.enableGravity) 
		{
			// While gravity is enabled, collisions between the root's collider and this box are
			// ignored, and this is set again on every frame.
			Physics.IgnoreCollision(OwnCollider, AttackboxCollider);
		}
	}
	public void OnOff()
	{
		attacks = !attacks;
	}
}
