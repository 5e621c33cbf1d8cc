/*
 * A weekday tile in the career calendar shows a league logo and plays Animator states for the
 * open, close, past, today and future looks. SetPast, SetFuture and SetToday start their
 * transition as a coroutine on this component and return at once. Anim_Fire_Off_Open and
 * Anim_Fire_Off_Close instead return enumerators that a caller can yield on. All transitions go
 * through one shared animation system, with skipping allowed and no looping.
 */
using System;
using System.Collections;
using DORNEMEX;
using UnityEngine;
using DORNEMEX.GameState;
using UnityEngine.UI;

namespace DORNEMEX.UI.Screens.Career_Event
{
public class WeekdayTile : MonoBehaviour
{
	[SerializeField]
    private CanvasGroup m_main_canvas;
	
	[SerializeField]
	private Text m_weekday_title;
	
	[SerializeField]
	private Image m_league_logo;

	[SerializeField]
	private GameObject m_darkener;
	
	[SerializeField]
	private GameObject m_hot_seat_logo;
	
	[SerializeField]
	private Animator m_anim;

	private const string OPEN = "Weekday_Open";
	private const string CLOSE = "Weekday_Close";
	private const string FADE = "Weekday_Fade";
	private const string TODAY = "Weekday_Today";
	private const string FUTURE = "Weekday_Future";


	DORNEMEXAnimationSystem m_anim_system = new DORNEMEXAnimationSystem();
	private bool ALLOWS_SKIPPING = true;
	private bool IS_NOT_LOOPING = false;

	public void SetData(DORNEMEX.GameState.DayOfWeek weekday, Sprite logo, bool isHotSeat)
	{
		// With no sprite, the logo object is hidden rather than cleared, so any earlier sprite
		// stays on it while hidden.
		if(logo!=null)
		{
			m_league_logo.sprite = logo;
			m_league_logo.gameObject.SetActive (true);
		}
		else
		{
			m_league_logo.gameObject.SetActive (false);
		}
		
		// This is hidden on every call.
		m_hot_seat_logo.SetActive (false);
	}
	
	public void SetPast()
	{
		StartCoroutine ( this.m_anim_system.PlayTransition(Anim_FadeToPast(), ALLOWS_SKIPPING));
	}

	public void SetFuture()
	{
		StartCoroutine ( this.m_anim_system.PlayTransition(Anim_Future(), ALLOWS_SKIPPING));
	}

	public void SetToday()
	{
		StartCoroutine ( this.m_anim_system.PlayTransition(Anim_SwitchToToday(), ALLOWS_SKIPPING));
	}
	
	/// <summary>
	/// Each call builds a new animator that plays its named state once.
	/// </summary>
	public IAnimatable Anim_SwitchToToday()
	{
		return new DORNEMEXAnimator (this.m_anim, TODAY, IS_NOT_LOOPING);
	}
	
	public IAnimatable Anim_FadeToPast()
	{
		return new DORNEMEXAnimator (this.m_anim, FADE, IS_NOT_LOOPING);
	}	
	
	public IAnimatable Anim_Close()
	{
		return new DORNEMEXAnimator (this.m_anim, CLOSE, IS_NOT_LOOPING);
	}
	
	public IAnimatable Anim_Open()
	{
		return new DORNEMEXAnimator (this.m_anim, OPEN, IS_NOT_LOOPING);
	}
	
	public IAnimatable Anim_Future()
	{
		return new DORNEMEXAnimator (this.m_anim, FUTURE, IS_NOT_LOOPING);
	}
	
	public IEnumerator Anim_Fire_Off_Close()
	{
		// This yields, so the caller can wait for the close animation to finish.
		yield return m_anim_system.PlayTransition ( this.Anim_Close() , ALLOWS_SKIPPING);
	}
	
	public IEnumerator Anim_Fire_Off_Open()
	{
		yield return m_anim_system.PlayTransition ( this.Anim_Open() , ALLOWS_SKIPPING);
	}
}
}
