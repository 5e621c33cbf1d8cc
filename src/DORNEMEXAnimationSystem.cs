using System;
using System.Collections.Generic;
using UnityEngine;
using DORNEMEX.Utility.Coroutines;
using DORNEMEX.Globals;
using DORNEMEX.GameState.Settings;

public class DORNEMEXAnimationSystem
{
    #region Inner Class
    public class TransitionClass
    {
        public TransitionClass(IAnimatable anim, bool skippable, float seconds_before_skip)
        {
            m_animation = anim;
            m_skippable = skippable;
            m_time_started = Time.time;
            m_time_we_can_skip = m_time_started + seconds_before_skip;
        }

        public IAnimatable m_animation;
        //flag to check if the anim can be skippable.
        public bool m_skippable = false;
        public float m_time_we_can_skip;
        private float m_time_started;
    }
    #endregion

    // empty constructor
	public DORNEMEXAnimationSystem() { }

    private System.Collections.IEnumerator play_transition(IAnimatable anim, bool allows_skipping, float seconds_before_skip)
    {
        // The skip delay is counted from here, when the transition starts, not from its first
        // frame.
        TransitionClass new_anim = new
            TransitionClass(anim, allows_skipping, seconds_before_skip);
        // Registered before animating so a skip press during the animation can find it.
        m_transitions.Add(new_anim);
        yield return anim.Animate();
        // Removes by reference; if KillAllAnimations already removed it, Remove does nothing.
        m_transitions.Remove(new_anim);
    }

    private int get_transition_idx(IAnimatable anim)
    {
        for (int i = m_transitions.Count - 1; i >= 0; --i)
        {
            if (m_transitions[i].m_animation == anim)
            {
                return i;
            }
        }
        return -1;
    }

    private void remove_transition_idx(int idx)
    {
        m_transitions.RemoveAt(idx);
    }

    /// <summary>
    /// Replaying a decoration that is already listed skips the old run first, so the list never
    /// holds the same animation twice.
    /// </summary>
    private void play_decoration(IAnimatable anim)
    {
        if ( m_decorations.Contains(anim))
        {
            StopDecoration(anim);
        }
        m_decorations.Add(anim);
        DORNEMEXCoroutine.StartCoroutine(anim.Animate());
    }

    private bool is_decoration_playing(IAnimatable anim)
    {
        return m_decorations.Contains(anim);
    }

    private int get_decoration_idx(IAnimatable anim)
    {
        for (int i = m_decorations.Count - 1; i >= 0; --i)
        {
            if (m_decorations[i] == anim)
            {
                return i;
            }
        }
        return -1;
    }

    private void remove_decoration_idx(int idx)
    {
        m_decorations.RemoveAt(idx);
    }

    /// <summary>
    /// Skips every skippable transition whose delay has passed, not just the newest one. Uses
    /// strict greater-than, so a zero delay still needs the clock to have moved on.
    /// </summary>
    private bool press_skip_button()
    {
        bool is_skip_success = false;
        for (int i = m_transitions.Count - 1; i >= 0; --i)
        {
            if (m_transitions[i].m_skippable && (Time.time > m_transitions[i].m_time_we_can_skip))
            {
                m_transitions[i].m_animation.SkipToEnd();
                is_skip_success = true;
            }
        }
        return is_skip_success;
    }

    // Play animation, but have the state machine controlling the game wait for it to complete before moving on
    public System.Collections.IEnumerator PlayTransition(IAnimatable anim, bool allows_skipping = false)
    {
        yield return play_transition(anim, allows_skipping, 0.0f);
    }

    public System.Collections.IEnumerator PlayTransitionWithSkipDelay( IAnimatable anim, float seconds_before_skip )
    {
        yield return play_transition(anim, true, seconds_before_skip);
    }
	

    // Play animation, but have the state machine controlling the game wait for one update function to complete before moving on. Also guarantees that the animation will reflect in a single frame change.
    public System.Collections.IEnumerator PlayTransitionInstantly(IAnimatable anim)
    {
        // Started as a separate coroutine so this method can return after two steps without
        // waiting for the animation itself.
        DORNEMEXCoroutine.StartCoroutine(play_transition(anim, true, 0.0f));
        yield return null;//ideally animations should not get play here as many controller updates wont be called until animation is finished 
        yield return press_skip_button();//one controller update is called in next frame ( to get correct controller state)and based on that state player can skip animation to end. 
    }

    // Play animation, game state machine does not wait for it. Can be used to create effect or decorations
    public void PlayDecoration(IAnimatable anim)
    {
        play_decoration(anim);
    }
	
    // Check to see if a decoration is playing
    public bool IsDecorationPlaying(IAnimatable anim)
    {
        return is_decoration_playing(anim);
    }

    // To Stop the Decoration/effects with a call to anim.SkipToEnd(), usually to skip a decoration
    public void StopDecoration(IAnimatable anim)
    {
        int transitionIdx = get_decoration_idx(anim);
        if (transitionIdx >= 0)
        {
			anim.SkipToEnd();
            remove_decoration_idx(transitionIdx);
        }
    }

    // To Stop all the Decorations/effects with a call to anim.SkipToEnd() on each
    public void StopAllDecorations()
    {
        // decrement through the loop so it is safe to call StopDecorations (which erases the decoration from the list) inside the loop.
        for (int i = m_decorations.Count - 1; i >= 0; --i)
        {
            // Goes through StopDecoration so each entry gets SkipToEnd before it is removed.
            StopDecoration(m_decorations[i]); 
        }
    }

    // Immedietely terminates all decorations and animations currently playing.
    public void KillAllAnimations()
    {
        StopAllDecorations();

        //go through from end to begin so it is safe to erase from the transition list inside the loop.
        for (int i = m_transitions.Count - 1; i >= 0; --i)
        {
            IAnimatable anim = m_transitions[i].m_animation;
            int transitionIdx = get_transition_idx(anim);
            if (transitionIdx >= 0)
            {
                anim.SkipToEnd();
                remove_transition_idx(transitionIdx);
            }
        }
    }

    // Updates decorations animation, must be run every frame to properly clear out decorations and effects after completion.
    public void AnimationUpdate()
    {
        // Only decorations are checked here; finished transitions leave the list through
        // play_transition.
        for (int i = m_decorations.Count - 1; i >= 0; --i)
        {
            //If a decemoration is indicating that it completed, remove it
            if (m_decorations[i].IsDone())
            {
                remove_decoration_idx(i);
            }
        }
    }

    public bool PressSkipButton()
    {
        return press_skip_button();
    }

    #region Member Variables
    private List<IAnimatable> m_decorations = new List<IAnimatable>();
    private List<TransitionClass> m_transitions = new List<TransitionClass>();
    #endregion
}
