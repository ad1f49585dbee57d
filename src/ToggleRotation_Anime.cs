/*
 * Steps roll_state cyclically through change_rotation and animates target_object to the new angles
 * with its TweenRotation, switching its collider off for the tween's duration so it cannot be
 * clicked mid-turn. A forward step tweens from the previous entry; wrapping to 0 tweens from the
 * current local angles instead.
 */
using System.Collections;
using UnityEngine;

public class ToggleRotation_Anime : MonoBehaviour
{
    public int roll_state { get; set; }
    public int pre_roll_state;
    public GameObject target_object;

    [SerializeField] private Vector3[] change_rotation;

    public void Change_Rotation()
    {
        // Holds the entry being left, which Rotate_Animation uses as its start angle.
        pre_roll_state = roll_state;

        if (roll_state == change_rotation.Length - 1)
        {
            roll_state = 0;
            StartCoroutine(Rotate_Animation_zero());
        }
        else
        {
            roll_state++;
            StartCoroutine(Rotate_Animation());
        }
    }

    private IEnumerator Rotate_Animation()
    {
        TweenRotation _tween = target_object.GetComponent<TweenRotation>();
        Collider _collider = target_object.GetComponent<Collider>();

        _tween.from = change_rotation[pre_roll_state];
        _tween.to = change_rotation[roll_state];
        _tween.ResetToBeginning();

        _collider.enabled = false;
        _tween.PlayForward();
        // WaitForSeconds uses scaled time, so the collider returns after the tween's duration in
        // game time.
        yield return new WaitForSeconds(_tween.duration);
        _collider.enabled = true;
    }

    private IEnumerator Rotate_Animation_zero()
    {
        TweenRotation _tween = target_object.GetComponent<TweenRotation>();
        Collider _collider = target_object.GetComponent<Collider>();

        _tween.from = target_object.transform.localEulerAngles;
        _tween.to = change_rotation[0];
        _tween.ResetToBeginning();

        _collider.enabled = false;
        _tween.PlayForward();
        yield return new WaitForSeconds(_tween.duration);
        _collider.enabled = true;
    }
}
