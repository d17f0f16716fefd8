using UnityEngine;

/// Logo
/// 
/// Small logo on screen - link on click / tap to website

public class Logo : MonoBehaviour {
	void Update () 
	{
		// Check for clicking on logo
		if (Input.GetButtonUp("Fire1") && guiTexture.HitTest(Input.mousePosition))
		{
			Application.OpenURL ("http://www.studio.example");
		}
	}
}
