/*
 * Widens its material's _SparkWidth by 0.1 per second for 2.5 seconds after CreationTime, then
 * deactivates its object.
 */
using UnityEngine;

public class LighningRodManager : MonoBehaviour {

		static float lifeTime = 2.5f;
		float m_creationTime;
			
		/// <summary>
		/// Left unset, this is 0, so the lifetime counts from scene start.
		/// </summary>
		public float CreationTime
		{
				get { return m_creationTime; }
				set { m_creationTime = value; }
		}
	
		// Update is called once per frame
		void Update ()
		{
				float elapsedTime = Time.time - CreationTime;
				if (elapsedTime < lifeTime)
						renderer.material.SetFloat("_SparkWidth", renderer.material.GetFloat("_SparkWidth") + 0.1f * Time.deltaTime);
				else	
						gameObject.SetActive(false);

		}
	
}
