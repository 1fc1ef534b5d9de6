/*
 * Skins the two-player scene. At Start it reads the Theme pref saved by the main-menu theme picker
 * and swaps the board sprite and five button images to that theme's set. Each sprite array holds
 * one entry per theme: index 0 for S7s and index 1 for S7sman. Other scripts can read the chosen
 * name through NameOfBoardPro or replace the board renderer through SpriteBoardPro.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ThemeManagerTwoPlayer : MonoBehaviour
{
    public static ThemeManagerTwoPlayer instance;

    private string nameOfBoard;
    public string NameOfBoardPro { get { return nameOfBoard; } }
    [SerializeField]
    private SpriteRenderer spriteBoard;
    public SpriteRenderer SpriteBoardPro
    {
        get { return spriteBoard; }
        set { spriteBoard = value; }
    }
    [SerializeField]
    private Sprite[] spritesBoardArray = new Sprite[2];
    [SerializeField]
    private Sprite[] spritesPlayAgainArray = new Sprite[2];
    [SerializeField]
    private Sprite[] spritesHomeArray = new  Sprite[2];
    [SerializeField]
    private Sprite[] spritesPauseArray = new Sprite[2];
    [SerializeField]
    private Sprite[] spritesPlayArray = new Sprite[2];
    [SerializeField]
    private Sprite[] spritesSoundArray = new Sprite[2];
    [SerializeField]
    private Button buttonPlayAgain, buttonHome, buttonPause, buttonPlay, buttonSound;

    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        nameOfBoard = PlayerPrefs.GetString("Theme");
        ApplyTheme();
    }
    /// <summary>
    /// Restarts the current scene by reloading its build index.
    /// </summary>
    public void Back()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    /// <summary>
    /// Any name other than S7s or S7sman matches no case, so the sprites keep whatever the scene
    /// already set.
    /// </summary>
    public void ApplyTheme()
    {
        switch(nameOfBoard)
        {
            case "S7s":
                spriteBoard.sprite = spritesBoardArray[0];
                // Each button needs an Image component on its own GameObject for these
                // assignments.
                buttonPlayAgain.GetComponent<Image>().sprite = spritesPlayAgainArray[0];
                buttonHome.GetComponent<Image>().sprite = spritesHomeArray[0];
                buttonPause.GetComponent<Image>().sprite = spritesPauseArray[0];
                buttonPlay.GetComponent<Image>().sprite = spritesPlayArray[0];
                buttonSound.GetComponent<Image>().sprite = spritesSoundArray[0];
                break;
            case "S7sman":
                spriteBoard.sprite = spritesBoardArray[1];
                buttonPlayAgain.GetComponent<Image>().sprite = spritesPlayAgainArray[1];
                buttonHome.GetComponent<Image>().sprite = spritesHomeArray[1];
                buttonPause.GetComponent<Image>().sprite = spritesPauseArray[1];
                buttonPlay.GetComponent<Image>().sprite = spritesPlayArray[1];
                buttonSound.GetComponent<Image>().sprite = spritesSoundArray[1];
                break;
        }
    }
    
}
