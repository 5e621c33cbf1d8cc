/*
 * Waits a set number of seconds, checked against Time.time each frame, as one step of an animation
 * sequence. Init clears the skip flag, Animate runs the wait through the shared coroutine runner
 * and yields until it ends, and SkipToEnd stops the wait at its next check.
 */
using System.Collections;
using UnityEngine;

class DORNEMEXAnimSequenceWait: IAnimatableSequenceBlock
{
	#region Public API

	public DORNEMEXAnimSequenceWait( float seconds_to_wait )
	{
		wait_time = seconds_to_wait;
	}

	#endregion Public API

	#region Private Methods

	private float get_time_passed(float start_time)
    {
        return Time.time - start_time;
    }

    private IEnumerator wait_for_seconds()
    {
        float start_time = Time.time;
        // The loop yields at least one frame even for a zero wait, unless a skip was already
        // requested.
        do
        {
            if (m_skip_to_end) break;
            yield return null;
        } while (get_time_passed(start_time) < wait_time);
    }

	#endregion Private Methods

	#region Public Methods

	public void Init()
	{
		m_skip_to_end = false;
	}

	public IEnumerator Animate()
	{
		yield return DORNEMEX.Utility.Coroutines.DORNEMEXCoroutine.StartCoroutine(wait_for_seconds() );
	}

	public void SkipToEnd()
	{
		m_skip_to_end = true;
	}

	#endregion Public Methods

	#region Member Varaibles
	private DORNEMEXAnimator m_anim;
	private bool launch_as_a_coroutine;
	private float wait_time;
	private bool m_skip_to_end = false;
	#endregion Member Varaibles
}
