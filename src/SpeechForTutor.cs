/*
 * Supplies the tutorial worker's lines from I2 Localization's ScriptLocalization terms.
 */
using I2.Loc;

/// <summary>
/// The worker's lines in the tutorial, in the current language.
/// </summary>
public static class SpeechForTutor
{
    /// <summary>
    /// Each read builds a new 20-element array from the current language, so callers may change
    /// their copy. Index 0 holds speech1 through index 18 for speech19, and speech4a comes last at
    /// index 19 rather than after speech4.
    /// </summary>
    public static string[] speechWorkerlist
    {
        get
        {
            return new string[]
            {
                ScriptLocalization.Tutorial.speech1, ScriptLocalization.Tutorial.speech2, ScriptLocalization.Tutorial.speech3,
                ScriptLocalization.Tutorial.speech4, ScriptLocalization.Tutorial.speech5, ScriptLocalization.Tutorial.speech6,
                ScriptLocalization.Tutorial.speech7, ScriptLocalization.Tutorial.speech8, ScriptLocalization.Tutorial.speech9,
                ScriptLocalization.Tutorial.speech10, ScriptLocalization.Tutorial.speech11, ScriptLocalization.Tutorial.speech12,
                ScriptLocalization.Tutorial.speech13, ScriptLocalization.Tutorial.speech14, ScriptLocalization.Tutorial.speech15,
                ScriptLocalization.Tutorial.speech16, ScriptLocalization.Tutorial.speech17, ScriptLocalization.Tutorial.speech18,
                ScriptLocalization.Tutorial.speech19, ScriptLocalization.Tutorial.speech4a
            };
        }
    }
}
