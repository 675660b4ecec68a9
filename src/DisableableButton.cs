using UnityEngine;

/// <summary>
/// Base of the buttons that can be switched off: without its collider no click reaches it.
/// </summary>
public class DisableableButton : MonoBehaviour 
{
	public void DisableButton()
	{
		collider.enabled = false;
	}

	public void EnableButton()
	{
		collider.enabled = true;
	}
}
