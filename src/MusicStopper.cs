using UnityEngine;
using DORNEMEX;
using DORNEMEX.Globals;
using DORNEMEX.GameState;

public class MusicStopper : MonoBehaviour
{
    public void StopMusic()
    {
        // Fades the music out over 6 seconds rather than cutting it off.
        MusicPlayer.StopMusic( 6.0f );
    } // public void StopMusic()
} // public class MusicStopper : MonoBehaviour
