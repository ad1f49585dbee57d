/*
 * Toggles an item bag open and closed, sliding each item with its TweenPosition forward on open
 * and in reverse on close. The icon collider is disabled for 0.1 s around each toggle so a tap
 * during the animation can't flip the state again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemBag : MonoBehaviour
{
	public GameObject bagbase;
	public UI2DSprite bagicon;
	public BoxCollider2D bagiconcol;
	public List<TweenPosition> items = new List<TweenPosition>();//アイテムの位置が変わるオブジェ

	/// <summary>
	/// Starts false, so the first OnBag call opens the bag.
	/// </summary>
	bool bagopen;
	
    public void OnBag()
	{Debug.Log("w");
		bagopen = !bagopen;
		bagiconcol.enabled = false;
		if (bagopen)
		{
			bagicon.enabled = false;
			bagbase.SetActive(true);

			for (int i = 0; i < items.Count; i++)
			{
				items[i].PlayForward();
			}
			// Turns the icon collider back on after 0.1 s.
			StartCoroutine(IBagMoveAfter());
		}
		else
		{
			bagicon.enabled = true;

			for (int i = 0; i < items.Count; i++)
			{
				items[i].PlayReverse();
			}

			// bagbase stays active for 0.1 s so the items are seen sliding back, then it is
			// hidden.
			StartCoroutine(IItemReverse());
		}
	}

	IEnumerator IBagMoveAfter()
	{
		yield return new WaitForSeconds(0.1f);
		bagiconcol.enabled = true;
	}

	IEnumerator IItemReverse()
	{
		yield return new WaitForSeconds(0.1f);
		bagbase.SetActive(false);
		bagiconcol.enabled = true;
	}
}
