/*
 * Drives a screen that describes one game mode before play. SetMode stores the mode and fills in
 * the title, the instruction text and the reference image. Play then records that the mode has
 * been seen, except in daily runs, starts gameplay for the stored mode and destroys the screen,
 * while Back returns to the main menu and destroys it. SetMode has to run before Play, or mode
 * stays at GameMode's default value.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionsScreenScript : MonoBehaviour
{

    private GameMode mode;
    public bool isDaily = false;

    [Header("Buttons")]
    public Button Back_Button;
    public Button Play_Button;

    [Header("Screen Components")]
    public Text Gamemode_Text;
    public Text Instructions_Text;
    public Image RefImage;

    [Header("Reference Images")]
    public Sprite SquaresImage;
    public Sprite BordersImage;
    public Sprite HexagonsImage;
    public Sprite BombsImage;
    public Sprite TimedImage;

    [Header("Instructions")]
    public string SquaresInstructions="Squares_Instructions";
    public string BordersInstructions="Borders_Instructions";
    public string HexagonsInstructions="Hexagons_Instructions";
    public string BombsInstructions="Bombs_Instructions";
    public string TimedInstructions="Timed_Instructions";

    /// <summary>
    /// Shown in both text fields when SetMode gets a mode it has no case for.
    /// </summary>
    private string Text_Failed = "Invalid GameMode";

    //module to be called by the game controller to set up the info about the selected game mode
    public void SetMode(GameMode _mode)
    {
        mode = _mode;
        switch (_mode)
        {
            case GameMode.classic:
                Gamemode_Text.text = "Squares";
                Instructions_Text.text = SquaresInstructions;
                RefImage.sprite = SquaresImage;
                break;
            // Plus shares the squares title, text and image with classic.
            case GameMode.plus:
                Gamemode_Text.text = "Squares";
                Instructions_Text.text = SquaresInstructions;
                RefImage.sprite = SquaresImage;
                break;
            case GameMode.bomb:
                Gamemode_Text.text = "Bombs";
                Instructions_Text.text = BombsInstructions;
                RefImage.sprite = BombsImage;
                break;
            case GameMode.timer:
                Gamemode_Text.text = "Timed";
                Instructions_Text.text = TimedInstructions;
                RefImage.sprite = TimedImage;
                break;
            case GameMode.hexa:
                Gamemode_Text.text = "Hexa";
                Instructions_Text.text = HexagonsInstructions;
                RefImage.sprite = HexagonsImage;
                break;
            case GameMode.borders:
                Gamemode_Text.text = "Borders";
                Instructions_Text.text = BordersInstructions;
                RefImage.sprite = BordersImage;
                break;
            // Unknown modes leave the reference image as it was.
            default:
                Gamemode_Text.text = Text_Failed;
                Instructions_Text.text = Text_Failed;
                Debug.Log("Invalid Game Mode");
                break;
        }
    }

    public void OnBackPressed()
    {
        AudioManager.instance.PlayButtonClickSound();
        Obderex_GameController.instance.LoadMainMenu();
        Destroy(gameObject);
    }

    public void OnPlayPressed()
    {
        AudioManager.instance.PlayButtonClickSound();

        if(!isDaily) {
            // The key is "HasPlayed" plus the enum name, and MenuGameButtonScript reads it to skip
            // this screen next time. Daily runs leave it unset, so a daily play does not count as
            // having seen the mode.
            PlayerPrefs.SetInt("HasPlayed"+mode, 1);
        }

        // Gameplay always starts here at difficulty 1.
        Obderex_GameController.instance.LoadGameplay(mode, 1, isDaily);
        GamePlay.GamePlayMode = mode;
        PauseMenuController.instance.ShowPauseObjects();
        Destroy(gameObject);
    }

}
