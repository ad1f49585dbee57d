// Stand-in for 2D Toolkit's sprite animator: Play starts a clip that completes on the next frame.
using System;
using UnityEngine;

public class tk2dSpriteAnimationClip
{
    public string name;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
}
