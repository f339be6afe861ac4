/*
 * A singleton carrying an inMainMenu flag, which Awake resets to false whatever the Inspector
 * value; later duplicates destroy their GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour
{
    public bool inMainMenu;

    public static MainMenuManager instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            inMainMenu = false;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
    }
}
