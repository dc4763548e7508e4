/*
 * Loops an idle cycle for one hero: after a random wait of 3 to 10 seconds it shows the speech
 * bubble with the second idle animation for three seconds, then hides it and starts over.
 */
using System.Collections;
using UnityEngine;

public class HeroSelectionItemSpeechBubble : MonoBehaviour
{
    private const float speakDuration = 3f;

    public GameObject SpeechBubble;
    private float idleElapsedTime;
    private float requiredTimeToShow;
    public Hero Hero;
    private Coroutine waitCoroutine;

    public void RunSpeechBubbleSystem()
    {
        idleElapsedTime = 0;
        Mute();
        // Random.Range with float arguments can return either end.
        requiredTimeToShow = Random.Range(3f, 10f);

        // Stopping any earlier wait keeps a single cycle running when Init calls this again.
        if (waitCoroutine != null)
        {
            StopCoroutine(waitCoroutine);
            waitCoroutine = null;
        }

        waitCoroutine = StartCoroutine(WaitForRequiredTimeAndSpeak());
    }

    private void Speak()
    {
        SpeechBubble.SetActive(true);
        Hero.AnimationControl.PlayIdleAnimation2();
    }

    private void Mute()
    {
        SpeechBubble.SetActive(false);
        Hero.AnimationControl.PlayIdleAnimation();
    }

    IEnumerator WaitForRequiredTimeAndSpeak()
    {
        while (idleElapsedTime < requiredTimeToShow)
        {
            // Uses scaled delta time, so this wait, like WaitForSeconds below, does not advance
            // while the time scale is zero.
            idleElapsedTime += Time.deltaTime;
            yield return null;
        }

        Speak();

        yield return new WaitForSeconds(speakDuration);

        // Calling this from inside the coroutine stops that coroutine and starts a fresh one with
        // a new random wait.
        RunSpeechBubbleSystem();
    }
}
