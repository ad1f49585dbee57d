/*
 * Shakes an object by looping a TweenPosition between its resting local position and that position
 * plus shake_position. Init caches the tween and resting position and runs from Start. ShakeStart
 * loops for a given time, then waits for the last cycle to finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[RequireComponent(typeof(TweenPosition))]
public class ShakeScreen : MonoBehaviour
{
    TweenPosition tween;
    Vector3 init_position;

    public Vector3 shake_position;
    
    public void Init()
    {
		if (GetComponent<TweenPosition>() == null)
		{
			gameObject.AddComponent<TweenPosition>();
		}
		tween = GetComponent<TweenPosition>();
		// Init must run while the object is at rest, because every shake is based on this
		// position.
		init_position = transform.localPosition;
    }

    // Use this for initialization
    void Start ()
    {
        Init();
	}
	
    public IEnumerator ShakeStart(float time,float speed)
    {
        SetShakeTween(speed);
		tween.ResetToBeginning();
		tween.PlayForward();

        float counter = 0.0f;
        // Adds up frame times until time is reached; the 0.001 margin ends the loop slightly
        // early. With time 0.5 and speed 0.1 about five cycles play.
        while (counter < time - 0.001f)
        {
            counter += Time.deltaTime;
            yield return null;
        }
        // Switching to Once lets the current cycle play to its end, after which the tween disables
        // itself and the wait below exits.
        tween.style = UITweener.Style.Once;

        while (tween.enabled)
        {
            yield return null;
        }
    }

    void SetShakeTween(float set_speed)
	{
		tween.from = init_position;
		tween.to = init_position + shake_position;
		// speed is the length of one cycle in seconds, so a smaller value shakes faster.
		tween.duration = set_speed;
        tween.style = UITweener.Style.Loop;
	}
}
