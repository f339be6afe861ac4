/*
 * Shows the application version in the Text component on this GameObject when it wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionNumberDisplay : MonoBehaviour 
{
	string versionText = string.Empty;

	void Awake ()
	{
		versionText += Application.version;
		Text text = this.gameObject.GetComponent<Text>();
		text.text = versionText;
	}

}
