/*
 * An enemy that hits a membrane takes one life point from it and leaves a three-second explosion
 * at the contact point. An enemy that hits the object named Medusa reports the hit and shows a
 * five-second ship explosion at the centre. Every collision, whatever was hit, queues the enemy
 * for removal through Game.
 */
using UnityEngine;

public class EnnemyManager : MonoBehaviour {
	
			public GameObject explosion;

			public GameObject shipExplosion;

			void OnCollisionEnter(Collision _collision)
			{
					if (_collision.collider.tag == "Membrane")
					{
							_collision.collider.GetComponent<MembraneManager>().MembraneLifePoint--;

							// Only the first contact point is used, and its height is fixed at 14.
							Vector3 explosionPosition = new Vector3(_collision.contacts[0].point.x,
			                                        				14.0f,
			                                        				_collision.contacts[0].point.z);
							GameObject explosionEffect = (GameObject)Instantiate(explosion,explosionPosition, Quaternion.identity);
							
							Destroy(explosionEffect, 3.0f);

							// Parenting to the membrane's parent makes the effect move with it.
							explosionEffect.transform.parent = _collision.collider.transform.parent;
					}
					else if (_collision.collider.name == "Medusa")
					{
							MedusaManager.CollisionWithEnnemy();

							GameObject shipExplosionEffect = (GameObject)Instantiate(shipExplosion, new Vector3(0.0f, 14.0f,0.0f), Quaternion.identity);
							
							Destroy(shipExplosionEffect, 5.0f);
					}
		
					Game.TagElementForDestruction(this.gameObject);
			}
}
