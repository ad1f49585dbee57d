/*
 * Plays the named Animator state once in Start when auto is set; otherwise the Animator is left
 * alone.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AnimatorAutoLayer : MonoBehaviour
{
    [SerializeField] Animator animator;
    [SerializeField] string state;
    [SerializeField] bool auto = true;

    void Start ()
    {
        if (this.auto)
        {
            this.animator.Play(this.state);
        }
	}
}
