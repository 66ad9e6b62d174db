/*
 * A friend that hits a membrane costs one score point and leaves a three-second explosion. A
 * friend that hits Medusa reports a friend collision and shows a five-second ship explosion at the
 * centre. Any collision queues the friend for removal through Game.
 */
using UnityEngine;

public class FriendManager : MonoBehaviour {
	
	
	public GameObject explosion;
	
	public GameObject shipExplosion;
	
	void OnCollisionEnter(Collision _collision)
	{
		if (_collision.collider.tag == "Membrane")
		{
			Vector3 explosionPosition = new Vector3(_collision.contacts[0].point.x,
			                                        14.0f,
			                                        _collision.contacts[0].point.z);
			
			GameObject explosionEffect = (GameObject)Instantiate(explosion,explosionPosition, Quaternion.identity);
			
			Destroy(explosionEffect, 3.0f);
			
			explosionEffect.transform.parent = _collision.collider.transform.parent;

			// This goes through Game.Score's setter, which clamps at zero and rewrites the score
			// text.
			Game.Score--;
		}
		else if (_collision.collider.name == "Medusa")
		{
			MedusaManager.CollisionWithFriend();
			
			GameObject shipExplosionEffect = (GameObject)Instantiate(shipExplosion, new Vector3(0.0f, 14.0f,0.0f), Quaternion.identity);
			
			Destroy(shipExplosionEffect, 5.0f);
		}
		
		Game.TagElementForDestruction(this.gameObject);
	}
}
