using UnityEngine;

public class LightningBolt : MonoBehaviour 
{
		// Use this for initialization
		void Start()
		{
				Material material = renderer.material;
				// Each bolt gets its own random seed in 0..1000 so that bolts sharing a shader do
				// not flicker in step.
				material.SetFloat("_StartSeed", Random.value * 1000f);
				renderer.material = material;
		}
	
		// Update is called once per frame
		void Update()
		{

		}
}
