/*
 * Lifts the given camera along Y in proportion to the screen's long-side to short-side ratio,
 * whatever the orientation.
 */
using UnityEngine;

public static class CrossDeviceScreenAdapter 
{
		public static void AdaptToScreenResolution(ref Camera _Camera)
		{
				int width = Mathf.Max(Screen.width, Screen.height);
				int height = Mathf.Min(Screen.width, Screen.height);
				float ratio = width * 1.0f / height;

				// A 3:2 screen gives ratio 1.5 and height 136; a 16:9 screen gives about 241.8.
				float cameraTargetHeight = (136.0f * ratio) / 1.5f;
				_Camera.transform.position = new Vector3(0.0f, cameraTargetHeight, 0.0f);
		
		}
}
