/*
 * Lets UI events show or hide whatever GameObject is passed to Active or InActive.
 */
using UnityEngine;

public class UIButtonActive : MonoBehaviour {
    public void Active(GameObject button)
    {
        button.SetActive(true);
    }

    public void InActive(GameObject button)
    {
         button.SetActive(false);
    }
}
