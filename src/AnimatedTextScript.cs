/*
 * Shows a tutorial popup that types a stored speech one character at a time behind a blinking
 * cursor. When the popup clip reaches "idle", it jumps to "showPoppup". Reaching "showEND" clears
 * the text field and starts typing the speech whose key setNextSpeach stored last. The typing
 * coroutine counts columns and lines to move the cursor, wrapping at lineWidth columns. hidePopup
 * clears the text and plays the popup backwards.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.text;
using pumpkin.events;
using System.Collections;
using System.Collections.Generic;

public class AnimatedTextScript : MonoBehaviour
{

    private const string swfPrefix = "FlashGUI/animationSources/animatedText.swf";
    private Stage mainStage;
    private MovieClip animatedTextClip;
    private TextField animatedTextField;
    private MovieClip blinkedCursor;
    private string currentActiveSpeech;
    private Dictionary<string, string> animatedSpeech;
    /// <summary>
    /// Columns per line and the size of one character; Start multiplies both sizes by the popup
    /// scale so cursor offsets are in screen pixels.
    /// </summary>
    int lineWidth = 21;
    float letterWidth = 9.71f;
    float letterHeight = 11.8f;

    void Start()
    {
        mainStage = GetComponent<MovieClipOverlayCameraBehaviour>().stage;
        animatedSpeech = new Dictionary<string, string>();
        fullFillSpeaches();

        blinkedCursor = new MovieClip("FlashGUI/animationSources/animatedText.swf:AnimatedCursor");
        blinkedCursor.x = Screen.width; blinkedCursor.y = Screen.height;
        blinkedCursor.scaleX = Screen.width / 1024f;
        // Cursor and popup share the anchor (Screen.width, Screen.height) and the scale
        // Screen.width / 1024; the typing coroutine offsets the cursor from that anchor.
        blinkedCursor.scaleY = blinkedCursor.scaleX; 
        blinkedCursor.gotoAndStop(4);
        blinkedCursor.visible = false;

        animatedTextClip = new MovieClip("FlashGUI/animationSources/animatedText.swf:PopUpMenu");
        animatedTextClip.x = Screen.width;
        animatedTextClip.y = Screen.height;
        animatedTextClip.scaleX = (Screen.width / 1024f);
        animatedTextClip.scaleY = animatedTextClip.scaleX;
        animatedTextClip.addFrameScript("showEND", initializeTextFieldProperty);
        animatedTextClip.addFrameScript("idle", showPopup);
        animatedTextClip.looping = false;

        mainStage.addChild(animatedTextClip);
        mainStage.addChild(blinkedCursor);
        
        letterWidth *= animatedTextClip.scaleX;
        letterHeight *= animatedTextClip.scaleX;
    }

    void fullFillSpeaches()
    {
        // These keys are what setNextSpeach must receive, and Dictionary.Add throws on a repeated
        // key. Runs of spaces in the texts use up columns in the wrap count.
        animatedSpeech.Add("Resource buildings", "Commander! We need to establish our new colony as quickly as possible.             Lets start from construction of resource buildings.");
        animatedSpeech.Add("Metall mine", "Metal is a basic resource required by all emerging and established empires for the construction of structures and ships.               Build a Metal Mine.");
        animatedSpeech.Add("Crystall mine", "We also need crystal for many buildings and researches. " +
            "It is used  for the manufacture of electrical circuits. Establish a Crystal Mine now.");
        animatedSpeech.Add("Energy", "Ok.We should continue construction...Wait! We ran out off energy!" +
            "We need it for our production facilities.          Build a Solar plant immediately!");
        animatedSpeech.Add("Deuterium mine", "Now when we have energy, we should establish Deuterium production." +
            " We can use gas from planet atmosphere to produce it.");
        animatedSpeech.Add("Research Lab", "Alright.Now we are producing all necessary types of resources. Lets start technology researches in order to develop our colony." +
            "Construct a Research Lab.");
        animatedSpeech.Add("Combustion Drive", "Upgrade a Combustion Drive technology to Level 1. It is one of essential technologies," +
            "that is used in ships engines.");
        animatedSpeech.Add("Congratulations", "First necessary steps are completed, Commander! Continue construction and colony development!");
    }

    public void hidePopup()
    {
        animatedTextField = animatedTextClip.getChildByName<TextField>("btnText");
        animatedTextField.visible = false;
        animatedTextField.text = string.Empty;
        blinkedCursor.visible = false;

        animatedTextClip.playBackwards();
    }

    public void setNextSpeach(string speachStringIdentifier)
    {
        // Must be set before the popup reaches "showEND", because that frame looks the key up with
        // the dictionary indexer, which throws on a null or unknown key.
        currentActiveSpeech = speachStringIdentifier;
    }

    void showPopup(CEvent e)
    {
        Debug.Log("fgfgfg");
        playPopup();
    }

    public void playPopup()
    {
        animatedTextClip.play();
        animatedTextClip.gotoAndPlay("showPoppup");
    }

    private void initializeTextFieldProperty(CEvent e)
    {
        animatedTextField = animatedTextClip.getChildByName<TextField>("btnText");
        animatedTextField.visible = true;
        animatedTextField.multiline = true;
        animatedTextField.text = string.Empty;
        playAnimationText(animatedSpeech[currentActiveSpeech]);
    }

    public void playAnimationText(string animatedSpeech)
    {
        // Stopping by name before starting means a new speech replaces one still being typed; the
        // string overload is what lets StopCoroutine find it by name.
        StopCoroutine("startCoroutine");
        StartCoroutine("startCoroutine", animatedSpeech);
    }

    IEnumerator startCoroutine(string animatedSpeech)
    {
        char[] currentProcessingSpeech = animatedSpeech.ToCharArray();
        animatedTextField.text = "";
        int currentCursor = 1;
        int currentLine = 0;
        int spacePositionHandler = 0;
        float default_X_Position = Screen.width;
        float default_Y_Position = Screen.height;
        float delay = 0.03f;

        blinkedCursor.visible = true;

        for (int i = 0; i < currentProcessingSpeech.Length; i++)
        {
            // The cursor sits at column currentCursor - 2 and row currentLine, measured from the
            // shared anchor.
            blinkedCursor.x = default_X_Position + (currentCursor - 2) * letterWidth;
            blinkedCursor.y = default_Y_Position + currentLine * letterHeight;
            blinkedCursor.gotoAndPlay("blink");

            // At the last column, a space starts the next line at column 1. A letter followed by a
            // space is typed at once, and the skipped space is added after the delay. A letter
            // inside a word moves the cursor to the next line at the column the word has reached,
            // e.g. last space at index 15 and i = 20 gives 20 - 15 + 1 = 6.
            if (currentCursor == lineWidth)
            {
                if (currentProcessingSpeech[i] == ' ')
                {
                    currentCursor = 1;
                }
                else
                    if (i + 1 < currentProcessingSpeech.Length)
                    {

                        if (currentProcessingSpeech[i + 1] == ' ')
                        {
                            blinkedCursor.x = default_X_Position + (currentCursor - 1) * letterWidth;
                            blinkedCursor.gotoAndPlay("blink");
                            animatedTextField.text += currentProcessingSpeech[i];
                            currentCursor = 1;
                            i++;
                        }
                        else
                        {
                            currentCursor = i - spacePositionHandler + 1;
                        }
                    }

                // Every wrap counts a new line, including one at a letter that ends the speech.
                currentLine++;
            }
            else
            {
                if (currentProcessingSpeech[i] == ' ')
                {
                    spacePositionHandler = i;
                }
                currentCursor++;
            }

            // Each character waits 0.03 s before it appears, so an 80-character speech takes about
            // 2.4 s.
            yield return new WaitForSeconds(delay);
            animatedTextField.text += currentProcessingSpeech[i];
        }
    }   
}
