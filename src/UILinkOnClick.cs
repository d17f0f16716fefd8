using UnityEngine;

/// <summary>
/// Navigates to the specified URL when this object is clicked.
/// </summary>
public class UILinkOnClick : MonoBehaviour
{
	public string m_URL = "http://www.google.com";
	
	/// <summary>
	/// NGUI calls OnClick by message name, so it can stay private.
	/// </summary>
	private void OnClick()
	{
		Application.OpenURL(m_URL);
	} // End OnClick
} // End class
