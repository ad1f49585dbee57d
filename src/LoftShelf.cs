/*
 * Toggles three drawers independently. Each handler flips its flag, plays the drawer sound, and
 * shows or hides the matching open-state object; LoftShelfInit closes all three silently.
 */
using UnityEngine;

/// <summary>
/// 仕掛け:引き出し棚
/// </summary>
public class LoftShelf : MonoBehaviour
{
    public GameObject shelftopopen;
    public GameObject shelfleftopen;
    public GameObject shelfrightopen;
    /// <summary>
    /// These flags, not the objects' active state, decide whether the next tap opens or closes a
    /// drawer. LoftShelfInit resets them together with the objects.
    /// </summary>
    bool istop;
    bool isleft;
    bool isright;

    /// <summary>
    /// Sets every flag to false and hides every open object without playing a sound, so the next
    /// tap on any shelf opens it.
    /// </summary>
    public void LoftShelfInit()
    {
        this.istop = false;
        shelftopopen.SetActive(false);

        this.isleft = false;
        shelfleftopen.SetActive(false);

        this.isright = false;
        shelfrightopen.SetActive(false);
    }

    /// <summary>
    /// 上棚
    /// </summary>
    public void OnTopShelf()
    {
        // The drawer sound plays in both branches; only the flag and the visibility change
        // direction.
        if(!this.istop)
        {
            AudioController.Play("drawer");
            this.istop = true;
            shelftopopen.SetActive(true);
        }
        else
        {
            AudioController.Play("drawer");
            this.istop = false;
            shelftopopen.SetActive(false);
        }
    }

    /// <summary>
    /// 左棚
    /// </summary>
    public void OnLeftShelf()
    {
        if (!this.isleft)
        {
            AudioController.Play("drawer");
            this.isleft = true;
            shelfleftopen.SetActive(true);
        }
        else
        {
            AudioController.Play("drawer");
            this.isleft = false;
            shelfleftopen.SetActive(false);
        }
    }

    /// <summary>
    /// 右棚
    /// </summary>
    public void OnRightShelf()
    {
        if (!this.isright)
        {
            AudioController.Play("drawer");
            this.isright = true;
            shelfrightopen.SetActive(true);
        }
        else
        {
            AudioController.Play("drawer");
            this.isright = false;
            shelfrightopen.SetActive(false);
        }
    }
}
