using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DORNEMEX.Utility.Coroutines;

/// <summary>
/// Wraps one Animator state as an IAnimatable and plays it on the base layer from normalized time
/// 0.
/// </summary>
class DORNEMEXAnimator : IAnimatable
{
    //Base is the standard "state" of the animator controller, but there could be multiple layers defined with other animation animations with special mecanim logic inside them
    const int BASE_LAYER = 0;

    #region Public API
    
    public DORNEMEXAnimator(Animator animator, string state_name, bool loop = false)
    {
        m_animator = animator;
        m_anim_hash = Animator.StringToHash(state_name);
        m_loop = loop;
        m_skip_to_end_called = false;
    }

    #endregion Public API

    #region public methods

    public IEnumerator Animate()
    {
        m_skip_to_end_called = false;
        m_animator.Play(m_anim_hash, BASE_LAYER, 0.0f);
        bool are_we_done = false;
        do
        {
            // Yields before the first check so the Animator has a frame to enter the state before
            // normalizedTime is read.
            yield return null;
            if (m_skip_to_end_called)
            {
                break;
            }
            // A destroyed Animator ends the wait instead of throwing. A looping animation only
            // stops through SkipToEnd.
            are_we_done = m_animator == null || m_animator.GetCurrentAnimatorStateInfo(BASE_LAYER).normalizedTime >= 1.0f;
        }
        while (m_loop == true || are_we_done == false);
    }

    //Is(IS, not will, I promise!) Done is a QUERY function that doesn't lock in any actions. As such, if you were to call this function, and have nothing follow it to do work, you will not even know when it was true
    //Only use this function to processing things after the animation is done
    public bool IsDone()
    {
        // Always false for looping animations, so looping decorations are never cleared by
        // AnimationUpdate.
        return m_loop == false && m_animator.GetCurrentAnimatorStateInfo(BASE_LAYER).normalizedTime >= 1.0f;
    }

    public void SkipToEnd()
    {
        m_skip_to_end_called = true;
        // Jumps to normalized time 1 so the last pose shows.
        m_animator.Play(m_anim_hash, BASE_LAYER, 1.0f);
        if (m_animator.isActiveAndEnabled == true)
        {
            // A zero-length Update applies that pose in the same frame; it is only called on an
            // active, enabled Animator.
            m_animator.Update(0.0f);
        }
    }

    #endregion public methods

    #region Member variables

    private Animator m_animator;
    private int      m_anim_hash; // Just used to call play(), and is much faster and less garbage generating than calling the "play(string)" function
    private bool     m_loop; // Keeps the animation running until it is skipped.
    private bool     m_skip_to_end_called; // When this is called, we skip the ansimation to the end.

    #endregion Member variables
}
