using UnityEngine;
using System;
using DORNEMEX.Types;
using DORNEMEX.Debug;

namespace DORNEMEX.Globals
{
    /// <summary>
    /// Small class to facilitate things like OnFocus / OnDestroy. DORNEMEX games should define these
    /// at a global level if there is some need to existing outside of scenes, otherwise be sure that classes
    /// are following the correct MonoSingleton paradigm.
    /// </summary>
    public class MessageRelay : MonoPersistentSingleton<MessageRelay>
    {
        public MessageRelay ()
        {}

        public event Action e_OnTrueApplicationQuit;
        public event Action e_OnDestroy;
        public event Action e_OnApplicationQuit;
        public event Action e_OnCleanExit;
        public event Action e_OnSuspend;

        public event Action e_OnUpdate;
        public event Action e_OnFixedUpdate;
        public event Action e_OnLateUpdate;
        public event Action<bool> e_OnApplicationFocus;

        /// <summary>
        /// Events are only raised once the application manager has been initialised.
        /// </summary>
        static void raise_event<T> (Action<T> a, T p)
        {
            // Events raised before the application manager is initialised are dropped, not queued.
            if (!DORNEMEX.Globals.AppManager.IsInited ()) { return; }
            if (a != null) {
                a (p);
            }
        }

        static void raise_event (Action a)
        {
            if (!DORNEMEX.Globals.AppManager.IsInited ())  { return; }
            if (a != null) {
                a ();
            }
        }

        protected override void OnDestroy ()
        {
            // Destroy listeners run before the true-quit listeners, and logging is closed only
            // after both.
            raise_event (Instance.e_OnDestroy);
            raise_event (Instance.e_OnTrueApplicationQuit);
            Log.Instance.LogEnd ();
            base.OnDestroy ();
        }

        public void OnApplicationQuit ()
        {
            raise_event (Instance.e_OnApplicationQuit);
        }


        public void Update ()
        {
            raise_event (Instance.e_OnUpdate);
        }

        public void FixedUpdate ()
        {
            raise_event (Instance.e_OnFixedUpdate);
        }

        public void LateUpdate ()
        {
            raise_event (Instance.e_OnLateUpdate);
        }

        public static void OnCleanExit ()
        {
            raise_event (Instance.e_OnCleanExit);
        }

        public void OnSuspend ()
        {
            // Uses this object's own events rather than Instance, unlike the other handlers.
            raise_event (e_OnSuspend);
        }

        public void OnApplicationFocus (bool has_focus)
        {
            raise_event (e_OnApplicationFocus, has_focus);
        }
    }
}
