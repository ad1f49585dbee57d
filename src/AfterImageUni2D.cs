/*
 * Fades a sprite out and then hands its GameObject back to ObjectPool. StartUp places the object,
 * either locally under a parent with unit scale or at a world position. It then enables the
 * sprite, passes 1 to SetColor and starts SubAlpha, which lowers the value to 0 over the interval
 * and then releases CacheGameObject, which is set in BaseObject.Awake.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 残像処理
/// </summary>
public class AfterImageUni2D : BaseObject
{
	[SerializeField]
	SpriteRenderer sprite;

	public AfterImageUni2D()
	{

	}

	/// <summary>
	/// 残像スプライト
	/// </summary>
	public SpriteRenderer AfterImage
	{
		get
		{
			return this.sprite;
		}
	}

	/// <summary>
	/// 残像演出開始
	/// </summary>
	public void StartUp
	(
		Vector3 pos,
		float interval = 1.0f,
		Transform parent = null
	)
	{
		// Without a sprite nothing is placed or faded, and the object is never released.
		if (this.sprite == null)
		{
			return;
		}

		if (parent != null)
		{
			if (this.Parent != parent)
			{
				this.Parent = parent;
			}
			this.LocalPosition = pos;
			this.LocalScale = Vector3.one;
		}
		else
		{
			this.Position = pos;
		}
		this.sprite.enabled = true;
		this.sprite.SetColor(1.0f);

		StartCoroutine(SubAlpha(interval));
	}

	private IEnumerator SubAlpha(float interval)
	{
		var starttime = Time.timeSinceLevelLoad;
		var diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;

			// Lerp clamps t, so with interval 1 alpha is 0.5 after 0.5 s and 0 once diff passes 1;
			// timeSinceLevelLoad is scaled time, so the fade stalls while timeScale is 0.
			var alpha = Mathf.Lerp(1, 0, diff / interval);
			this.sprite.SetColor(alpha);
			yield return null;
		}

		this.sprite.SetColor(0.0f);
		ObjectPool.ReleaseGameObject(CacheGameObject, false);
		yield return null;
	}
}
