/*
 * Owns a single group of pause objects and switches them on or off, mirroring the state in
 * arePauseObjectsActive. The group is hidden when this wakes, and a duplicate controller destroys
 * itself.
 */
using UnityEngine;

public class PauseMenuController : MonoBehaviour
{
	public static PauseMenuController instance;

	public bool arePauseObjectsActive;
	public GameObject PauseObjects;

	void Awake()
    {
		if (instance != null)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		arePauseObjectsActive = false;
		PauseObjects.SetActive(arePauseObjectsActive);
	}

	public void HidePauseObjects()
	{
		arePauseObjectsActive = false;
		PauseObjects.SetActive(arePauseObjectsActive);
	}
	public void ShowPauseObjects()
	{		
		arePauseObjectsActive = true;
		PauseObjects.SetActive(arePauseObjectsActive);
	}



}
