/*
 * Restarts each tk2d animator in anima from its first frame and places the object under a parent.
 * When the first animator completes a clip, it runs an optional callback and returns the object to
 * ObjectPool. Only anima[0] is hooked in Awake, so anima needs at least one element, and that
 * animator decides when release happens.
 */
using UnityEngine;

/// <summary>
/// miniAnimation2DUni (Unity2D用)
/// </summary>
public class AnimationCompleted2D : BaseObject
{
	public tk2dSpriteAnimator [ ] anima;
	public System.Action AnimaEnd { get; set; }

	protected override void Awake()
	{
		base.Awake();
		anima [ 0 ].AnimationCompleted = AnimationCompleted;
	}

	public virtual void StartUp
	(
		Transform parent,
		Vector3 pos,
		System.Action animaend = null
	)
	{
		if (animaend != null)
		{
			this.AnimaEnd = animaend;
		}
		else
		{
			this.AnimaEnd = null;
		}
		for(int a = 0; a < anima.Length; a++)
		{
			// Resetting before Play makes a reused instance start from frame zero instead of where
			// it last stopped.
			anima[a].StopAndResetFrame();
			anima[a].Play();
		}

		if (this.Parent != parent)
		{
			this.Parent = parent;
			this.CacheTransform.localScale = Vector3.one;
		}
		this.LocalPosition = pos;
	}


	/// <summary>
	/// アニメーションが終了したらプールに戻す
	/// </summary>
	private void AnimationCompleted(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
	{
		if (AnimaEnd != null)
		{
			AnimaEnd();
		}
		ObjectPool.ReleaseGameObject(this.gameObject, false);
	}
}
