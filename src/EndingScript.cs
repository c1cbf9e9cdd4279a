/*
 * Plays the ending as a timed slideshow, measuring each stage from previousTime. Images 0 to 4
 * each fade in during their first 3 s, fade out from 5 to 8 s, then hand over to the next image.
 * Image 5 is first preceded by text 0 fading in and out, then follows the same pattern with a
 * longer 18 s stage. After that, text 1 keeps fading in. Alpha changes by a fixed step per frame,
 * so the fade speed depends on the frame rate.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndingScript : MonoBehaviour{
    /// <summary>
    /// Time.time at the start of the current image's stage; reset whenever imageIndex advances.
    /// </summary>
    private float previousTime;
    private float timeGap;
    /// <summary>
    /// Index of the image being shown, from 0 to 5; a value of 6 means the slideshow is finished.
    /// endingImages must hold at least six entries, and endingTexts at least two.
    /// </summary>
    private int imageIndex;
    private int textIndex;

    public Image[] endingImages;
    public Text[] endingTexts;
    /// <summary>
    /// Scales the alpha step: with 0.5, each frame changes alpha by 0.05, so a fade from zero
    /// reaches full opacity in 20 frames.
    /// </summary>
    public float transitionFactor = 0.5f;

    // Use this for initialization
    void Start()
    {
        previousTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (imageIndex < 6)
        {
            timeGap = Time.time - previousTime;

            if(imageIndex == 5)
            {
                // Between 3 and 7 s nothing changes, so text 0 stays visible for that gap.
                if (timeGap >= 0 && timeGap <= 3)
                {
                    endingTexts[0].color = new Color(endingTexts[0].color.r, endingTexts[0].color.g, endingTexts[0].color.b, endingTexts[0].color.a + 0.1f * transitionFactor);
                }
                else if (timeGap >= 7 && timeGap <= 10)
                {
                    endingTexts[0].color = new Color(endingTexts[0].color.r, endingTexts[0].color.g, endingTexts[0].color.b, endingTexts[0].color.a - 0.1f * transitionFactor);
                }
                else if (timeGap > 10 && timeGap <= 13)
                {
                    endingImages[imageIndex].color = new Color(endingImages[imageIndex].color.r, endingImages[imageIndex].color.g, endingImages[imageIndex].color.b, endingImages[imageIndex].color.a + 0.1f * transitionFactor);
                }
                else if (timeGap >= 15 && timeGap <= 18)
                {
                    endingImages[imageIndex].color = new Color(endingImages[imageIndex].color.r, endingImages[imageIndex].color.g, endingImages[imageIndex].color.b, endingImages[imageIndex].color.a - 0.1f * transitionFactor);
                }
                else if (timeGap > 18)
                {
                    // Restarts the timeline for the next image from the current time.
                    timeGap = 0;
                    imageIndex++;
                    previousTime = Time.time;
                }
            }
            else
            {
                if (timeGap >= 0 && timeGap <= 3)
                {
                    endingImages[imageIndex].color = new Color(endingImages[imageIndex].color.r, endingImages[imageIndex].color.g, endingImages[imageIndex].color.b, endingImages[imageIndex].color.a + 0.1f * transitionFactor);
                }
                else if (timeGap >= 5 && timeGap <= 8)
                {
                    endingImages[imageIndex].color = new Color(endingImages[imageIndex].color.r, endingImages[imageIndex].color.g, endingImages[imageIndex].color.b, endingImages[imageIndex].color.a - 0.1f * transitionFactor);
                }
                else if (timeGap > 8)
                {
                    timeGap = 0;
                    imageIndex++;
                    previousTime = Time.time;
                }
            }
        }
        else
        {
            // Runs every frame once the slideshow ends, with nothing stopping alpha at 1.
            endingTexts[1].color = new Color(endingTexts[1].color.r, endingTexts[1].color.g, endingTexts[1].color.b, endingTexts[1].color.a + 0.1f * transitionFactor);
        }
    }

    //Called by Button: Go back to main menu.
    public void ButtonSelected(int i)
    {
        // Only 0 is handled; any other value does nothing.
        switch (i)
        {
            case 0:
            {
                Application.LoadLevelAsync("MainMenu");
                break;
            }
        } 
    }
}
