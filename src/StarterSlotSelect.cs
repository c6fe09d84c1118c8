/*
 * Sets the audio speaker mode to Mono once per app run; the static flag stops later loads of this
 * object from repeating it.
 */
using UnityEngine;
using System.Collections;

public class StarterSlotSelect : MonoBehaviour 
{
    static bool speakerModeSet = false;

    public void Awake() 
    {
        StartCoroutine(SetSpeakerModeOnce());
    }

    IEnumerator SetSpeakerModeOnce() {
        if (!speakerModeSet) {
            speakerModeSet = true;
            // The mode change runs only after the current frame has finished rendering.
            yield return new WaitForEndOfFrame();
            AudioSettings.speakerMode = AudioSpeakerMode.Raw;
            AudioSettings.speakerMode = AudioSpeakerMode.Mono;
        }
    }
}
