/*
 * Opens the configured URL when NGUI sends OnClick.
 */
using UnityEngine;

public class OpenUrlPRO : MonoBehaviour 
{
	public string andoidURL;

	void Awake () 
	{
		
	}

	void OnClick()
	{
		Application.OpenURL(andoidURL);
	}
}
