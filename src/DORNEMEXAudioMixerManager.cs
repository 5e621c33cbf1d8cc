/*
 * Gives static access to the audio mixer groups and volume parameters kept on a persistent
 * singleton. GetMixerGroup maps each Mixer value to its Inspector-assigned group. SetVolume turns
 * a 0 to 10 volume step into decibels through get_volume_level and writes it to the main mixer's
 * exposed parameter chosen by get_name. GetVolume reads that parameter back in decibels. Mixer
 * values that share a parameter name also share one volume.
 */
using DORNEMEX.Types;
using UnityEngine;
using UnityEngine.Audio;
#region Public API

public class DORNEMEXAudioMixerManager : MonoPersistentSingleton<DORNEMEXAudioMixerManager>
{
	public enum Mixer
	{
		UI_MASTER,
		MAIN_MASTER,
		MAIN_MUSIC,
		MAIN_EFFECTS,
		CAR_ENGINE,
		CAR_TIRE_SQUEEL,
		CAR_MISC,
		CAR_MASTER,
		TRACK_CROWD,
		TRACK_MASTER
	};

	public static AudioMixer GetMainMixer()
	{
		return DORNEMEXAudioMixerManager.Instance.m_main_mixer;
	}

	/// <summary>
	/// Returns null for a value outside the enum and for any group left unassigned in the
	/// Inspector.
	/// </summary>
	public static AudioMixerGroup GetMixerGroup( DORNEMEXAudioMixerManager.Mixer mix )
	{
		DORNEMEXAudioMixerManager mgr_instance = DORNEMEXAudioMixerManager.Instance;

		switch( mix )
		{
			case DORNEMEXAudioMixerManager.Mixer.UI_MASTER: return mgr_instance.m_ui_master;
			case DORNEMEXAudioMixerManager.Mixer.MAIN_MASTER: return mgr_instance.m_main_master;
			case DORNEMEXAudioMixerManager.Mixer.MAIN_MUSIC: return mgr_instance.m_main_music;
			case DORNEMEXAudioMixerManager.Mixer.MAIN_EFFECTS: return mgr_instance.m_main_effects;
			case DORNEMEXAudioMixerManager.Mixer.CAR_ENGINE: return mgr_instance.m_car_engine;
			case DORNEMEXAudioMixerManager.Mixer.CAR_TIRE_SQUEEL: return mgr_instance.m_car_tire_squeal;
			case DORNEMEXAudioMixerManager.Mixer.CAR_MISC: return mgr_instance.m_car_misc;
			case DORNEMEXAudioMixerManager.Mixer.CAR_MASTER: return mgr_instance.m_car_master;
			case DORNEMEXAudioMixerManager.Mixer.TRACK_CROWD: return mgr_instance.m_track_crowd;
			case DORNEMEXAudioMixerManager.Mixer.TRACK_MASTER: return mgr_instance.m_track_master;
			default: return null;
		}
	}

	/// <summary>
	/// Example: SetVolume(MAIN_MUSIC, 5) writes -12.5 to "MusicVolume", and SetVolume(CAR_ENGINE,
	/// 3) writes -20 to "EffectsVolume".
	/// </summary>
	public static void SetVolume( DORNEMEXAudioMixerManager.Mixer mix, int volume )
	{
		DORNEMEXAudioMixerManager mgr_instance = DORNEMEXAudioMixerManager.Instance;
		GetMainMixer().SetFloat(mgr_instance.get_name(mix), mgr_instance.get_volume_level(mix, volume));
	}

	/// <summary>
	/// The result is the decibel value stored in the mixer, not the 0 to 10 step passed to
	/// SetVolume. The bool returned by GetFloat is not checked.
	/// </summary>
	public static float GetVolume( DORNEMEXAudioMixerManager.Mixer mix)
	{
		float level = 0.0f;
		DORNEMEXAudioMixerManager mgr_instance = DORNEMEXAudioMixerManager.Instance;
		GetMainMixer().GetFloat( mgr_instance.get_name(mix), out level );

		return level;
	}

	/// <summary>
	/// Every value except MAIN_MUSIC maps to the effects parameter, so setting any of them changes
	/// the level of all the others. A value outside the enum gives an empty name.
	/// </summary>
	private string get_name( DORNEMEXAudioMixerManager.Mixer mix )
	{
		switch( mix )
		{
			case DORNEMEXAudioMixerManager.Mixer.UI_MASTER:
			case DORNEMEXAudioMixerManager.Mixer.MAIN_MASTER:
			case DORNEMEXAudioMixerManager.Mixer.MAIN_EFFECTS: 
			case DORNEMEXAudioMixerManager.Mixer.CAR_ENGINE:
			case DORNEMEXAudioMixerManager.Mixer.CAR_TIRE_SQUEEL:
			case DORNEMEXAudioMixerManager.Mixer.CAR_MISC: 
			case DORNEMEXAudioMixerManager.Mixer.CAR_MASTER: 
			case DORNEMEXAudioMixerManager.Mixer.TRACK_CROWD: 
			case DORNEMEXAudioMixerManager.Mixer.TRACK_MASTER: return effects_volume;
			case DORNEMEXAudioMixerManager.Mixer.MAIN_MUSIC: return music_volume;
			default: return string.Empty;
		}
	}

	/// <summary>
	/// UI_MASTER and MAIN_MASTER use the music table and all other values use the sfx table. The
	/// two tables hold the same numbers, so the choice only matters if they differ later.
	/// </summary>
	private float get_volume_level( DORNEMEXAudioMixerManager.Mixer mix, int volume )
	{
		switch( mix )
		{
			case DORNEMEXAudioMixerManager.Mixer.UI_MASTER:
			case DORNEMEXAudioMixerManager.Mixer.MAIN_MASTER:
			case DORNEMEXAudioMixerManager.Mixer.MAIN_MUSIC: return get_music_level( volume );
			case DORNEMEXAudioMixerManager.Mixer.MAIN_EFFECTS: return get_sfx_level( volume );
			case DORNEMEXAudioMixerManager.Mixer.CAR_ENGINE: 
			case DORNEMEXAudioMixerManager.Mixer.CAR_TIRE_SQUEEL: 
			case DORNEMEXAudioMixerManager.Mixer.CAR_MISC: 
			case DORNEMEXAudioMixerManager.Mixer.CAR_MASTER: 
			case DORNEMEXAudioMixerManager.Mixer.TRACK_CROWD: 
			case DORNEMEXAudioMixerManager.Mixer.TRACK_MASTER: 
			default: return get_sfx_level( volume );
		}
	}

	/// <summary>
	/// Step 0 gives min (-80 dB), and steps 1 to 10 climb to 0 dB. Any other int, whether negative
	/// or above 10, falls to the default and plays at full level (0 dB).
	/// </summary>
	private float get_music_level( int volume )
	{
		switch( volume )
		{
			case 0: return min;
			case 1: return -35.0f;
			case 2: return -25.0f;
			case 3: return -20.0f;
			case 4: return -15.0f;
			case 5: return -12.5f;
			case 6: return -10.0f;
			case 7: return -7.5f;
			case 8: return -5.0f;
			case 9: return -2.5f;
			case 10: return 0.0f;
			default: return 0.0f;
		}
	}

	private float get_sfx_level( int volume )
	{
		switch( volume )
		{
			case 0: return min;
			case 1: return -35.0f;
			case 2: return -25.0f;
			case 3: return -20.0f;
			case 4: return -15.0f;
			case 5: return -12.5f;
			case 6: return -10.0f;
			case 7: return -7.5f;
			case 8: return -5.0f;
			case 9: return -2.5f;
			case 10: return 0.0f;
			default: return 0.0f;
		}
	}

	#endregion Public API
	#region Member Variables

	[Header( "Mixers" )]
	[SerializeField] private AudioMixer m_car_mixer = null;
	[SerializeField] private AudioMixer m_main_mixer = null;
	[SerializeField] private AudioMixer m_track_mixer = null;
	[SerializeField] private AudioMixer m_ui_mixer = null;

	[Header( "Mixer Groups" )]
	[SerializeField] private AudioMixerGroup m_ui_master = null;
	[SerializeField] private AudioMixerGroup m_main_master = null;
	[SerializeField] private AudioMixerGroup m_main_music = null;
	[SerializeField] private AudioMixerGroup m_main_effects = null;
	[SerializeField] private AudioMixerGroup m_car_engine = null;
	[SerializeField] private AudioMixerGroup m_car_tire_squeal = null;
	[SerializeField] private AudioMixerGroup m_car_misc = null;
	[SerializeField] private AudioMixerGroup m_car_master = null;
	[SerializeField] private AudioMixerGroup m_track_crowd = null;
	[SerializeField] private AudioMixerGroup m_track_master = null;

	/// <summary>
	/// These strings must match the names of the parameters exposed on the main mixer, or SetFloat
	/// and GetFloat find nothing.
	/// </summary>
	private const string music_volume = "MusicVolume";
	private const string effects_volume = "EffectsVolume";

	private const float min = -80.0f;
	private const float max = 0.0f;

	#endregion Member Variables
}
