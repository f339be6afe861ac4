/*
 * Loads and swaps the game's full-screen UI windows under one canvas. Each loader instantiates a
 * prefab, either from Resources/UIScreens or assigned in the inspector. It names the prefab,
 * stretches it over UICanvas, runs Init and OnWindowLoad, then activates it. The menu, gameplay
 * and instructions loaders also find the window being replaced by its name and destroy it.
 * LoadGameplay also sets difficulty and daily state on the GamePlay component, seeds or unseeds
 * randomness, and shows the banner and preloads ads when ads are enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Obderex_GameController : MonoBehaviour
{
    #region Singleton
    public static Obderex_GameController instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            // Screen size can't be read while the component is constructed.
            StartMovePos = Screen.width;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    #endregion

    public Canvas UICanvas; 

    public GameObject InstructionsPrefab;
    public GameObject RatingScreenPrefab;


    public float TransitionTime = 0.5f;
    /// <summary>
    /// Set to Screen.width in pixels in Awake, for example 1080 on a 1080-pixel-wide display; this
    /// class assigns it nowhere else.
    /// </summary>
    public float StartMovePos;

    /// <summary>
    /// GameObject.Find only sees active objects, and Destroy takes effect at the end of the frame,
    /// so the old windows still exist while the new menu is being created.
    /// </summary>
    public GameObject LoadMainMenu()
    {
        string screen_name = "MainScreen";

        //Find and Destroy the gameplay window
        GameObject gp_window = GameObject.Find("GamePlay");
        if (gp_window != null)
            Destroy(gp_window);

        //Find and Destroy the Game Over Window
        GameObject go_window = GameObject.Find("GameOverScreen");
        if (go_window != null)
            Destroy(go_window);

        //Create a new instance of main Menu
        GameObject new_windowobj = (GameObject)Instantiate(Resources.Load("UIScreens/" + screen_name));
        new_windowobj.name = screen_name;

        // SetParent makes the window the canvas's last child, so it draws above earlier siblings;
        // a zero sizeDelta sizes the rect to its anchors, so with stretch anchors it fills the
        // canvas.
        new_windowobj.transform.SetParent(UICanvas.transform);
        new_windowobj.transform.localPosition = Vector3.zero;
        new_windowobj.transform.localScale = Vector3.one;
        new_windowobj.GetComponent<RectTransform>().sizeDelta = Vector3.zero;

        new_windowobj.Init();
        new_windowobj.OnWindowLoad();
        new_windowobj.SetActive(true); //set active

        return new_windowobj;

    }

    public GameObject LoadGameplay(GameMode _mode,int _difficulty , bool isDaily = false)
    {
        // Loads a new instance of GamePlay - Normal unless clasic (Different Way?)
        string screen_name = string.Empty;

        // Classic, plus, bomb and timer share the GamePlay prefab; hexa and borders each load
        // their own.
        switch (_mode)
        {
            case GameMode.classic:
                screen_name = "GamePlay";
                break;
            case GameMode.plus:
                screen_name = "GamePlay";
                break;
            case GameMode.bomb:
                screen_name = "GamePlay";
                break;
            case GameMode.timer:
                screen_name = "GamePlay";
                break;
            case GameMode.hexa:
                screen_name = "GamePlay_hex";
                break;
            case GameMode.borders:
                screen_name = "GamePlay_borders";
                break;

            default:
                screen_name = string.Empty;
                Debug.Log("Invalid Game Mode");
                break;
        }

        //Find and Destroy the Main Menu Window
        GameObject main_menu_window = GameObject.Find("MainScreen");
        if (main_menu_window != null)
            Destroy(main_menu_window);

        //Create a new instance of gameplay
        GameObject new_windowobj = (GameObject)Instantiate(Resources.Load("UIScreens/" + screen_name));
        // Named GamePlay whichever prefab was used, so LoadMainMenu's Find("GamePlay") also
        // removes hex and borders windows.
        new_windowobj.name = "GamePlay";

        new_windowobj.transform.SetParent(UICanvas.transform);
        new_windowobj.transform.localPosition = Vector3.zero;
        new_windowobj.transform.localScale = Vector3.one;
        new_windowobj.GetComponent<RectTransform>().sizeDelta = Vector3.zero;

        // Difficulty, the daily flag and the random seed are all set before Init and OnWindowLoad
        // run on the new window.
        new_windowobj.GetComponent<GamePlay>().difficulty = _difficulty;

        if (isDaily)
        {
            new_windowobj.GetComponent<GamePlay>().isDaily = true;
            DailySeedController.SeedRandomForDaily(); //Get the Seed Out
            Debug.Log("Seeding Daily in Game Controller");
        }
        else
        {
            new_windowobj.GetComponent<GamePlay>().isDaily = false;
            DailySeedController.UnseedRandom();
        }

        new_windowobj.Init();
        new_windowobj.OnWindowLoad();
        new_windowobj.SetActive(true); //set active

        //Load Ads
        if (!Obderex_adsController_Applovin.instance.HasRemovedAds && Obderex_adsController_Applovin.instance.isOnline())
        {
            // show banner
            Obderex_adsController_Applovin.instance.ShowBanner();

            //Preload Ads
            if (!Obderex_adsController_Applovin.instance.IsAnInterstitialPreloaded()) 
            {
                Obderex_adsController_Applovin.instance.PreloadInterstitial();
            }
            if (!Obderex_adsController_Applovin.instance.IsARewardVideoLoaded())
            {
                Obderex_adsController_Applovin.instance.LoadRewardedVideo();
            }
        }     

        PauseMenuController.instance.ShowPauseObjects();

        return new_windowobj;
    }

    /// <summary>
    /// This loader destroys nothing: the game-over window becomes the canvas's last child, so it
    /// sits over the still-present GamePlay window until LoadMainMenu removes both.
    /// </summary>
    public GameObject LoadGameOverScreen()
    {
        // Loads a new instance of Game Over
        string screen_name = "GameOverScreen";

        //Create a new instance of game over screen
        GameObject new_windowobj = (GameObject)Instantiate(Resources.Load("UIScreens/" + screen_name));
        new_windowobj.name = screen_name;

        new_windowobj.transform.SetParent(UICanvas.transform);
        new_windowobj.transform.localPosition = Vector3.zero;
        new_windowobj.transform.localScale = Vector3.one;
        new_windowobj.GetComponent<RectTransform>().sizeDelta = Vector3.zero;

        new_windowobj.Init();
        new_windowobj.OnWindowLoad();
        new_windowobj.SetActive(true); //set active

        return new_windowobj;
    }

    public GameObject LoadInstructions(GameMode _mode, bool isDaily = false)
    {
        Debug.Log("Load Instructions for: "+ _mode);

        //Then Instantiate an instnace of instructions window
        string screen_name = "InstructionsScreen";

        // Built from the inspector-assigned InstructionsPrefab rather than Resources, so that
        // field must be set on this component.
        GameObject new_windowobj = Instantiate(InstructionsPrefab);
        new_windowobj.name = screen_name;

        new_windowobj.transform.SetParent(UICanvas.transform);
        new_windowobj.transform.localPosition = Vector3.zero;
        new_windowobj.transform.localScale = Vector3.one;
        new_windowobj.GetComponent<RectTransform>().sizeDelta = Vector3.zero;

        new_windowobj.Init();
        new_windowobj.OnWindowLoad();

        // SetMode and isDaily are applied after Init and OnWindowLoad but before activation.
        new_windowobj.GetComponent<InstructionsScreenScript>().SetMode(_mode);
        new_windowobj.GetComponent<InstructionsScreenScript>().isDaily = isDaily;

        //Then Destroy the main menu window
        var main_menu_window = GameObject.Find("MainScreen");
        if (main_menu_window != null)
            Destroy(main_menu_window);

        new_windowobj.SetActive(true); //set active

        return new_windowobj;
    }

    public GameObject LoadRatingScreen()
    {
        Debug.Log("Load Rating screen");

        //Then Instantiate an instnace of rating window
        string screen_name = "RatingScreen";

        GameObject new_windowobj = Instantiate(RatingScreenPrefab);
        new_windowobj.name = screen_name;

        new_windowobj.transform.SetParent(UICanvas.transform);
        new_windowobj.transform.localPosition = Vector3.zero;
        new_windowobj.transform.localScale = Vector3.one;
        new_windowobj.GetComponent<RectTransform>().sizeDelta = Vector3.zero;        

        new_windowobj.Init();
        new_windowobj.OnWindowLoad();

        // reset flags
        RatingManager.instance.HasClosedRatings = false;

        new_windowobj.SetActive(true); //set active

        return new_windowobj;
    }

    public void LoadGameplayLate(GameMode _mode, int _difficulty, int _afterXFrames)
    {
        StartCoroutine(LoadGameplayCoroutine(_mode, _difficulty, _afterXFrames));
    }

    /// <summary>
    /// Each yield return null resumes on the next frame, so _afterXFrames = 2 loads gameplay two
    /// frames after the call; zero or a negative value loads it at once inside StartCoroutine.
    /// isDaily is always left false here.
    /// </summary>
    IEnumerator LoadGameplayCoroutine(GameMode _mode, int _difficulty, int _afterXFrames)
    {
        var count = 0;

        while (count < _afterXFrames)
        {
            count += 1;
            Debug.Log("Waiting, frame :"+count);
            yield return null;
        }

        Debug.Log("Waited" + count +" frames");
        LoadGameplay(_mode, _difficulty);
    }
}
