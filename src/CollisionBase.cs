/*
 * Relays Unity physics callbacks from this object to 衝突送信先オブジェクト via SendMessage. Three inspector
 * settings filter them: 3D or 2D, collision or trigger, and which of the Enter, Stay and Exit
 * phases to pass on. Each handler first asks a guard that returns true only when all three
 * settings match that callback, then sends a message named after the callback with its Collision
 * or Collider argument. For example, Unity2D, トリガー and Enter|Exit forwards OnTriggerEnter2D and
 * OnTriggerExit2D but drops trigger stays and every collision and 3D callback.
 */
using UnityEngine;

/// <summary>
/// コリジョン・トリガー当たり判定検出を調査するスクリプト
/// </summary>
public class CollisionBase : MonoBehaviour
{
	/// <summary>
	/// 当たり判定の2D対応スクリプトか
	/// </summary>
	public enum Dimension
	{
		Unity3D,
		Unity2D,
	}

	/// <summary>
	/// コリジョン・トリガー指定
	/// </summary>
	public enum Type
	{
		/// <summary>
		/// None matches no guard, so no callback is forwarded.
		/// </summary>
		None,
		コリジョン,
		トリガー,
	};

	/// <summary>
	/// 衝突状態
	/// </summary>
	[System.FlagsAttribute]
	public enum CollideType
	{
		/// <summary>
		/// Bit values 1, 2 and 4 let phases combine; Enter|Stay is 3, and all three together are 7.
		/// </summary>
		Enter = 0x0001,
		Stay = 0x0002,
		Exit = 0x0004
	};

	/// <summary>
	/// 2Dか3Dか
	/// </summary>
	public Dimension 衝突検出次元;

	/// <summary>
	///  衝突種類
	/// </summary>
	public Type 衝突種類 = Type.コリジョン;
	/// <summary>
	/// 衝突条件
	/// </summary>
	[EnumFlags]
	public CollideType 衝突検出 = CollideType.Enter;

	/// <summary>
	/// Must be assigned whenever any guard can pass, because the handlers call SendMessage on it
	/// without a null check.
	/// </summary>
	public Transform 衝突送信先オブジェクト;

	/// <summary>
	/// 衝突判定事前チェック(コリジョン)
	/// </summary>
	bool IsCollisionEnter()
	{
		// Rejects the callback if any setting differs: the dimension, the collision or trigger
		// type, or the phase flag; the other eleven guards follow the same pattern with their own
		// dimension, type and phase.
		if (衝突検出次元 != Dimension.Unity3D
			|| 衝突種類 != Type.コリジョン
			|| 衝突検出.HasFlag(CollideType.Enter) == false)
		{
			return false;
		}
		return true;
	}

	bool IsCollisionStay()
	{
		if (衝突検出次元 != Dimension.Unity3D
			|| 衝突種類 != Type.コリジョン
			|| 衝突検出.HasFlag(CollideType.Stay) == false)
		{
			return false;
		}
		return true;
	}

	bool IsCollisionExit()
	{
		if (衝突検出次元 != Dimension.Unity3D
			|| 衝突種類 != Type.コリジョン
			|| 衝突検出.HasFlag(CollideType.Exit) == false)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// 衝突判定事前チェック(トリガー)
	/// </summary>
	bool IsTriggerEnter()
	{
		if (衝突検出次元 != Dimension.Unity3D
			|| 衝突種類 != Type.トリガー
			|| 衝突検出.HasFlag(CollideType.Enter) == false)
		{
			return false;
		}
		return true;
	}

	bool IsTriggerStay()
	{
		if (衝突検出次元 != Dimension.Unity3D
			|| 衝突種類 != Type.トリガー
			|| 衝突検出.HasFlag(CollideType.Stay) == false)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Protected, unlike the other guards, so subclasses overriding a handler can reuse it.
	/// </summary>
	protected bool IsTriggerExit()
	{
		if (衝突検出次元 != Dimension.Unity3D
			|| 衝突種類 != Type.トリガー
			|| 衝突検出.HasFlag(CollideType.Exit) == false)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// 2D
	/// </summary>
	bool IsCollisionEnter2D()
	{
		if (衝突検出次元 != Dimension.Unity2D
			|| 衝突種類 != Type.コリジョン
			|| 衝突検出.HasFlag(CollideType.Enter) == false)
		{
			return false;
		}
		return true;
	}

	bool IsCollisionStay2D()
	{
		if (衝突検出次元 != Dimension.Unity2D
			|| 衝突種類 != Type.コリジョン
			|| 衝突検出.HasFlag(CollideType.Stay) == false)
		{
			return false;
		}
		return true;
	}

	bool IsCollisionExit2D()
	{
		if (衝突検出次元 != Dimension.Unity2D
			|| 衝突種類 != Type.コリジョン
			|| 衝突検出.HasFlag(CollideType.Exit) == false)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// 衝突判定事前チェック(トリガー)
	/// </summary>
	bool IsTriggerEnter2D()
	{
		if (衝突検出次元 != Dimension.Unity2D
			|| 衝突種類 != Type.トリガー
			|| 衝突検出.HasFlag(CollideType.Enter) == false)
		{
			return false;
		}
		return true;
	}

	bool IsTriggerStay2D()
	{
		if (衝突検出次元 != Dimension.Unity2D
			|| 衝突種類 != Type.トリガー
			|| 衝突検出.HasFlag(CollideType.Stay) == false)
		{
			return false;
		}
		return true;
	}

	bool IsTriggerExit2D()
	{
		if (衝突検出次元 != Dimension.Unity2D
			|| 衝突種類 != Type.トリガー
			|| 衝突検出.HasFlag(CollideType.Exit) == false)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// 確認用テスト
	/// </summary>
	protected void DebugLog()
	{
		Debug.Log("衝突検出次元 = " + 衝突検出次元.ToString());
		Debug.Log("衝突種類 = " + 衝突種類.ToString());
		// A combined flag value prints its names joined by commas, such as Enter, Exit.
		Debug.Log("衝突検出 = " + 衝突検出);
	}

	/// <summary>
	/// 衝突判定用：コリジョンしたらEnterタグを送信
	/// </summary>
	protected virtual void OnCollisionEnter(Collision collision)
	{
		if (!IsCollisionEnter())
		{
			return;
		}
        // SendMessage calls this method on every MonoBehaviour of the target GameObject that
        // declares it, and DontRequireReceiver lets the send pass silently when none does.
        衝突送信先オブジェクト.SendMessage("CollisonEnterReceiver", collision, SendMessageOptions.DontRequireReceiver);
    }

	/// <summary>
	/// 衝突判定用：コリジョン中ならStayタグを送信
	/// </summary>
	protected virtual void OnCollisionStay(Collision collision)
	{
		if (!IsCollisionStay())
		{
			return;
		}
        // Stay fires on each physics step while contact lasts, so the receiver runs that often.
        衝突送信先オブジェクト.SendMessage("CollisonStayReceiver", collision, SendMessageOptions.DontRequireReceiver);
    }

	/// <summary>
	/// 衝突判定用：コリジョンが離れたらExitタグを送信
	/// </summary>
	protected virtual void OnCollisionExit(Collision collision)
	{
		if (!IsCollisionExit())
		{
			return;
		}
        衝突送信先オブジェクト.SendMessage("CollisonExitReceiver", collision, SendMessageOptions.DontRequireReceiver);
    }

	/// <summary>
	/// 衝突判定用：トリガーに入ったらEnterタグを送信
	/// </summary>
	protected virtual void OnTriggerEnter(Collider other)
	{
		if (!IsTriggerEnter())
		{
			return;
		}
        衝突送信先オブジェクト.SendMessage("TriggerEnterReceiver", other, SendMessageOptions.DontRequireReceiver);
    }

	/// <summary>
	/// 衝突判定用：トリガー中ならStayタグを送信
	/// </summary>
	protected virtual void OnTriggerStay(Collider other)
	{
		if (!IsTriggerStay())
		{
			return;
		}
        衝突送信先オブジェクト.SendMessage("TriggerStayReceiver", other, SendMessageOptions.DontRequireReceiver);
    }

	/// <summary>
	/// 衝突判定用：トリガーから離れたらExitタグを送信
	/// </summary>
	protected virtual void OnTriggerExit(Collider other)
	{
		if (!IsTriggerExit())
		{
			return;
		}
        衝突送信先オブジェクト.SendMessage("TriggerExitReceiver", other, SendMessageOptions.DontRequireReceiver);
    }

/////////////////////////////////////////////////////////
// 2Dバージョン
//////////------------------------------------------
	/// <summary>
    /// 衝突判定用：コリジョンしたらEnterタグを送信
    /// </summary>
    protected virtual void OnCollisionEnter2D(Collision2D collision2D)
    {
        if (!IsCollisionEnter2D())
        {
            return;
        }
        // 2D messages carry a Collision2D or Collider2D and use names ending in 2D, so one
        // receiver can tell them apart from the 3D messages.
        衝突送信先オブジェクト.SendMessage("CollisonEnterReceiver2D", collision2D, SendMessageOptions.DontRequireReceiver);
    }

	/// <summary>
    /// 衝突判定用：コリジョン中ならStayタグを送信
    /// </summary>
    void OnCollisionStay2D(Collision2D collision2D)
	{
		// This handler, unlike the others, is private and not virtual, so a subclass cannot
		// override it.
		if (!IsCollisionStay2D())
		{
			return;
		}
        衝突送信先オブジェクト.SendMessage("CollisonStayReceiver2D", collision2D, SendMessageOptions.DontRequireReceiver);
    }

	/// <summary>
    /// 衝突判定用：コリジョンが離れたらExitタグを送信
    /// </summary>
    protected virtual void OnCollisionExit2D(Collision2D collision2D)
    {
        if (!IsCollisionExit2D())
        {
            return;
        }
        衝突送信先オブジェクト.SendMessage("CollisonExitReceiver2D", collision2D, SendMessageOptions.DontRequireReceiver);
    }

	/// <summary>
    /// 衝突判定用：トリガーに入ったらEnterタグを送信
    /// </summary>
    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (!IsTriggerEnter2D())
        {
            return;
        }
        衝突送信先オブジェクト.SendMessage("TriggerEnterReceiver2D", other, SendMessageOptions.DontRequireReceiver);
    }

	/// <summary>
    /// 衝突判定用：トリガー中ならStayタグを送信
    /// </summary>
    protected virtual void OnTriggerStay2D(Collider2D other)
    {
        if (!IsTriggerStay2D())
        {
            return;
        }
        衝突送信先オブジェクト.SendMessage("TriggerStayReceiver2D", other, SendMessageOptions.DontRequireReceiver);
    }

	/// <summary>
    /// 衝突判定用：トリガーから離れたらExitタグを送信
    /// </summary>
    protected virtual void OnTriggerExit2D(Collider2D other)
    {
        if (!IsTriggerExit2D())
        {
            return;
        }
        // Exit messages are sent only when the Exit flag is set, so a receiver tracking contacts
        // needs both Enter and Exit enabled.
        衝突送信先オブジェクト.SendMessage("TriggerExitReceiver2D", other, SendMessageOptions.DontRequireReceiver);
    }
}
