/*
 * Holds five inspector-set GUI styles that MainMenu and Game read from the main camera.
 */
using UnityEngine;

public class GUIStyles : MonoBehaviour {
	
			public GUIStyle easyGuiStyle;
			public GUIStyle standardGuiStyle;
			public GUIStyle hardGuiStyle;
			public GUIStyle xtremGuiStyle;
			public GUIStyle godlikeGuiStyle;
}
