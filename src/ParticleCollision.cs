/*
 * Reacts to particle hits. If the struck object has no Health, it moves a spark burst to the first
 * hit point and turns it toward the shooter's root. Otherwise it applies damage once per collision
 * event to any non-Player object, with the values taken from the player's selected weapon.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleCollision : MonoBehaviour {
	public bool explosive;
	public bool burning;
	[Space(10f)]
    public ParticleSystem sparks;
	PlayerControls controls;

	ParticleSystem part;

	List<ParticleCollisionEvent> collisionEvents;



	void Start ()
	{
		part = GetComponent<ParticleSystem>();
		collisionEvents = new List<ParticleCollisionEvent>();
		controls = FindObjectOfType<PlayerControls> ();
	}



	void OnParticleCollision (GameObject other)
	{
		int numCollisionEvents = part.GetCollisionEvents(other, collisionEvents);		
		if (!other.GetComponent<Health>())
		{	
			if(sparks != null)
			{
				sparks.gameObject.transform.position = collisionEvents[0].intersection;	
				// The target point keeps the sparks' own y, so they turn only horizontally.
				sparks.gameObject.transform.LookAt( new Vector3(transform.root.position.x, sparks.gameObject.transform.position.y, transform.root.position.z)	);
				sparks.Emit(5);
			}
		}
		else
		{
			for(int i = 0; i < numCollisionEvents; i++)
			{
				if(other.tag != "Player"){
					// Burning is set for FLAMETHROWER or BLESSED SOAKER, compared in upper case.
					// The flamethrower passes its base damage as the burn value, and other weapons
					// pass burnModifier.
					other.GetComponent<Health>().TakeDamage(controls.selectedWeapon.damage + controls.selectedWeapon.damageModifier,collisionEvents[i].intersection,gameObject.transform, (controls.selectedWeapon.name.ToUpper() == "FLAMETHROWER" || controls.selectedWeapon.name.ToUpper() == "BLESSED SOAKER"), (controls.selectedWeapon.name.ToUpper() == "FLAMETHROWER") ? controls.selectedWeapon.damage: controls.selectedWeapon.burnModifier , explosive );
				}
			}
		}
	}
}
