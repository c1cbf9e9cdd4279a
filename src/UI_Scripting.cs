/*
 * Shows and hides the game-over and game-won overlays and animates the level banner. Start finds
 * the six overlay objects by name and hides them, so they must exist in the scene when it runs. It
 * then shows "LEVEL 1". The restart methods set Time.timeScale back to 1 before loading, because
 * death and winning freeze it at 0. LevelUp shows the banner and starts a self-rescheduling growth
 * step that enlarges the text until it passes three times its starting size, then restores the
 * size and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Scripting : MonoBehaviour {

    private GameObject gameOverBackground;
    private GameObject gameOverRestart;
    private GameObject gameOverInfo;
    private GameObject gameWonBackground;
    private GameObject gameWonRestart;
    private GameObject gameWonInfo;

    private Text levelText;
    /// <summary>
    /// A zero vector means no base scale has been recorded yet; the first growth step records the
    /// scale it started from.
    /// </summary>
    private Vector3 originalScale = new Vector3(0, 0, 0);

    void Start()
    {
        // Setup Static Gameobjects
        gameOverBackground = GameObject.Find("GameOverBackground");
        gameOverRestart = GameObject.Find("GameOverRestart");
        gameOverInfo = GameObject.Find("GameOverInfo");
        hideGameOverScreen();

        gameWonBackground = GameObject.Find("GameWonBackground");
        gameWonRestart = GameObject.Find("GameWonRestart");
        gameWonInfo = GameObject.Find("GameWonInfo");
        hideGameWonScreen();

        // Setup Level Scripting
        GameObject levelTextObj = GameObject.Find("LevelInfo");
        levelText = levelTextObj.GetComponentInChildren<Text>();
        // Requires levelText to be set first, since LevelUp and the growth step use it.
        LevelUp(1);
    }

    public void hideGameOverScreen()
    {
        gameOverBackground.SetActive(false);
        gameOverRestart.gameObject.SetActive(false);
        gameOverInfo.gameObject.SetActive(false);
    }

    public void showGameOverScreen()
    {
        gameOverBackground.SetActive(true);
        gameOverRestart.gameObject.SetActive(true);
        gameOverInfo.gameObject.SetActive(true);
    }

    public void hideGameWonScreen()
    {
        gameWonBackground.SetActive(false);
        gameWonRestart.gameObject.SetActive(false);
        gameWonInfo.gameObject.SetActive(false);
    }

    public void showGameWonScreen()
    {
        gameWonBackground.SetActive(true);
        gameWonRestart.gameObject.SetActive(true);
        gameWonInfo.gameObject.SetActive(true);
        // Winning also advances a LevelProgressTracker found on the "MasterLevelHandler" object,
        // which must be in the scene.
        GameObject.Find("MasterLevelHandler").GetComponent<LevelProgressTracker>().inc_level();
    }

    public void resetScene()
    {
        Time.timeScale = 1f;
        // Reloads whichever scene is currently loaded.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void reloadMainLevel()
    {
        Time.timeScale = 1f;
        Application.LoadLevel("HomeBase");
    }

    public void LevelUp(int level)
    {
        levelText.enabled = true;
        levelText.text = "LEVEL " + level;

        increaseLevelTextSize();
    }

    void increaseLevelTextSize()
    {
        levelText.transform.localScale *= 1.01f;
        if (originalScale == new Vector3(0,0,0))
        {
            // Dividing by 1.01 undoes the step just applied, so the recorded base is the size
            // before growth began.
            originalScale = levelText.transform.localScale / 1.01f;
        }
        // The size grows by 1.01 per step, and 1.01 to the 111th power first exceeds 3. The banner
        // therefore hides after 111 steps, about 55 seconds of scaled time. Clearing originalScale
        // lets the next LevelUp record a new base.
        if (Vector3.Magnitude(levelText.transform.localScale) > 3 * Vector3.Magnitude(originalScale))
        {
            levelText.transform.localScale = originalScale;
            originalScale = new Vector3(0, 0, 0);
            levelText.enabled = false;
            CancelInvoke("increaseLevelTextSize");
            return;
        }
        else
        {
            // Replaces any pending step, so one step runs each half second.
            CancelInvoke("increaseLevelTextSize");
            Invoke("increaseLevelTextSize", 0.5f);
        }
    }
}
