// Stand-in for 2D Toolkit's sprite animator: Play starts the default clip, which completes on the next frame.
using System;
using UnityEngine;

public class tk2dSpriteAnimationClip
{
    public string name = "";
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimationClip DefaultClip = new tk2dSpriteAnimationClip();
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    public bool Playing { get; private set; }

    public void Play()
    {
        Playing = true;
        Engine.Later(Time.step / 2, () =>
        {
            if (!Playing) return;
            Playing = false;
            if (AnimationCompleted != null) AnimationCompleted(this, DefaultClip);
        });
    }

    public void StopAndResetFrame() { Playing = false; }
}
