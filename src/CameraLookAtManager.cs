/*
 * Spins its own object about Y at a steady rate and tilts it about X in a sine wave each frame.
 * Its two static setups are identical: they put the main camera at (0, 0, -80), parent it under
 * the object named CameraTarget so it follows that transform, and aim it there.
 */
using UnityEngine;

public class CameraLookAtManager : MonoBehaviour {
	
			public float rotationSpeedY;
			public float amplitude;
			public float frequency;
	
			public static void InitializeCameraForMainMenu()
			{
					Camera.mainCamera.transform.position = new Vector3(0, 0, -80);
					Camera.mainCamera.transform.parent = GameObject.Find("CameraTarget").transform;
					Camera.mainCamera.transform.LookAt(GameObject.Find("CameraTarget").transform);
			}
			// Update is called once per frame
			void Update ()
			{
					float rotY = Time.time * rotationSpeedY;
					// The tilt swings between -amplitude and +amplitude degrees, one cycle every
					// 1/frequency seconds; frequency 0.5 gives a 2 second period.
					float rotX = amplitude * Mathf.Sin(2.0f * Mathf.PI * frequency * Time.time);
					transform.rotation = Quaternion.Euler (rotX, rotY, 0);
			}


		public static void InitializeCameraForGame()
		{
				Camera.mainCamera.transform.position = new Vector3(0, 0, -80);
				Camera.mainCamera.transform.parent = GameObject.Find("CameraTarget").transform;
				Camera.mainCamera.transform.LookAt(GameObject.Find("CameraTarget").transform);
		}
}
