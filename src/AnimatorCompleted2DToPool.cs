/*
 * Plays an Animator state and stores an end callback and an optional sub-effect.
 * AnimationCompleted runs the callback and releases the object to ObjectPool, while SubEventStart
 * runs the sub-effect during the animation. The StartUp overloads differ only in how the object is
 * placed and which state is played.
 */
using UnityEngine;

/// <summary>
/// miniAnimation2DUni (Unity2D用)
/// 終了したらプールに戻す処理)
/// </summary>
public class AnimatorCompleted2DToPool : BaseObject
{
	public Animator anima;
	public System.Action AnimaEnd { get; set; }
	protected System.Action subevent;
	protected Transform targetinfo;

	protected override void Awake()
	{
		base.Awake();
	}

	/// <summary>
	/// 親から一定の位置にアニメーション再生処理をおこなう
	/// </summary>
	public virtual void StartUp
	(
		Transform parent,
		Vector3 localpos,
		System.Action animaend = null,
		System.Action subeffect = null
	)
	{
		// The animation starts before reparenting, and setting Parent keeps the world position
		// until LocalPosition overwrites it.
		StartUp(animaend, subeffect);
		this.Parent = parent;
		this.LocalPosition = localpos;
	}

	/// <summary>
	/// ワールド座標を指定してアニメーション再生処理をおこなう
	/// </summary>
	public virtual void StartUp
	(
		Vector3 worldpos,
		System.Action animaend = null,
		System.Action subeffect = null
	)
	{
		StartUp(animaend, subeffect);
		this.Position = worldpos;
	}

	/// <summary>
	/// プロジェクトごとにスタートアップしたいアニメーション種類が異なる場合にオーバーライドする
	/// </summary>
	public virtual void StartUp
	(
		System.Action animaend = null,
		System.Action subeffect = null
	)
	{
		// Every overload assigns both callbacks, so passing null clears callbacks left from the
		// previous use of a reused instance.
		this.AnimaEnd = animaend;
		subevent = subeffect;

		this.anima.Play("タップ爆発");
	}

	/// <summary>
	/// 再生するアニメーション名を指定
	/// </summary>
	public virtual void StartUp
	(
		string name,
		System.Action animaend = null,
		System.Action subeffect = null
	)
	{
		this.AnimaEnd = animaend;
		subevent = subeffect;
		this.anima.Play(name);
	}

	public virtual void StartUp
	(
		string name,
		Transform target,
		System.Action animaend = null,
		System.Action subeffect = null
	)
	{
		// Only this overload sets targetinfo; the others leave whatever an earlier call stored
		// there.
		targetinfo = target;
		this.AnimaEnd = animaend;
		subevent = subeffect;
		this.anima.Play(name);
	}

	/// <summary>
	/// 演出中に行うサブイベントの実行
	/// </summary>
	protected void SubEventStart()
	{
		if (subevent != null)
		{
			subevent();
		}
	}

	/// <summary>
	/// アニメーションが終了したらプールに戻す
	/// </summary>
	protected void AnimationCompleted()
	{
		if (AnimaEnd != null)
		{
			AnimaEnd();
		}
		ObjectPool.ReleaseGameObject(this.gameObject, false);
	}
}
