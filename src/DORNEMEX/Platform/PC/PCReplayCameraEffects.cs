/*
 * Applies depth of field to race camera 0 during replays when the player's settings enable it.
 * Startup reads the setting and, only if it is on, subscribes to replay status and camera changes
 * and caches the camera's Beautify component. While a replay runs, a per-frame handler either
 * focuses the blur on the rigidbody of viewport 0's focus car or clears the focus target,
 * depending on the TV camera's ignore_frame flag. When a replay ends, shutdown drops every
 * subscription and cached reference, so Startup must run again before the next replay is tracked.
 */
using DORNEMEX.GameState;
using DORNEMEX.Globals;
using DORNEMEX.Types;
using UnityEngine;

namespace DORNEMEX.Platform.PC
{
	public class PCReplayCameraEffects : IPlatformReplayCameraEffects
	{
		private enum FOCUS_MODE
		{
			TARGET,
			NOTARGET,
		};

		private DORNEMEXReplayController m_rc;
		private DORNEMEXPhysXProvider m_pxp;
		private Camera m_phys_cam;
		private BeautifyEffect.Beautify m_phys_cam_beautify;
		private FOCUS_MODE m_focus_mode = FOCUS_MODE.NOTARGET;
		private bool m_is_replay = false;
		private const int VIEWPORT_IDX = 0;
		private bool m_enable_depth_of_field = false;

		private void enable_depth_of_field(bool b)
		{
			if (m_phys_cam_beautify != null)
			{
				m_phys_cam_beautify.depthOfField = b;
			}
		}

		void IPlatformReplayCameraEffects.Startup()
		{
			m_enable_depth_of_field = false;
			GameState.Settings.Data d = GSProxy.playerState.GetSettingsData();
			// Any non-zero setting counts as enabled. With zero, no handlers are attached and the
			// class does nothing.
			m_enable_depth_of_field = d.replayDepthOfFieldEnabled != 0;
			if (m_enable_depth_of_field)
			{
				m_rc = DORNEMEXReplayController.GetGlobal();
				m_rc.StatusListener += cb_replay_status;
				m_pxp = DORNEMEXPhysXProvider.GetGlobal();
				var gm = DORNEMEXGameMaster.GetGlobal();
				gm.CameraChangedEvent += cb_cam_change_event;
				m_phys_cam = get_camera();
				m_phys_cam_beautify = m_phys_cam.GetComponent<BeautifyEffect.Beautify>();
			}
		}

		void IPlatformReplayCameraEffects.Shutdown()
		{
			shutdown();
		}

		private void cb_replay_status(bool is_replay)
		{
			m_is_replay = is_replay;
			if (m_is_replay)
			{
				enable_depth_of_field(m_enable_depth_of_field);
				MessageRelay.Instance.e_OnUpdate += cb_update_camera_state;
			}
			else
			{
				enable_depth_of_field(false);
				shutdown();
			}
		}

		private void cb_cam_change_event(int viewport, PhysType.CameraTypeEnum cam_type)
		{
			// The viewport argument is ignored. Depth of field appears only under the TV camera,
			// and only if the setting allowed it.
			if (cam_type == PhysType.CameraTypeEnum.CAMERA_TV)
			{
				enable_depth_of_field(m_enable_depth_of_field);
			}
			else
			{
				enable_depth_of_field(false);
			}
		}

		private void cb_update_camera_state()
		{
			if (!m_is_replay)
			{
				return;
			}

			PhysType.TVCamInfo tv_info;
			PhysDLL.CameraGetTVCamInfo(out tv_info, VIEWPORT_IDX);

			if (tv_info.ignore_frame)
			{
				set_focus_mode(FOCUS_MODE.NOTARGET);
			}
			else
			{
				set_focus_mode(FOCUS_MODE.TARGET);
			}
		}

		private void shutdown()
		{
			MessageRelay.Instance.e_OnUpdate -= cb_update_camera_state;
			// TryGlobal lets teardown proceed even when the game master no longer exists.
			var gm = DORNEMEXGameMaster.TryGlobal();
			if (gm != null)
			{
				gm.CameraChangedEvent -= cb_cam_change_event;
			}
			if (m_rc != null)
			{
				m_rc.StatusListener -= cb_replay_status;
			}
			m_rc = null;
			m_pxp = null;
			m_phys_cam = null;
			m_phys_cam_beautify = null;
			m_focus_mode = FOCUS_MODE.NOTARGET;
			m_is_replay = false;
		}

		private void set_focus_mode(FOCUS_MODE m)
		{
			// The early return means the Beautify target is written only when the mode changes,
			// not every frame. shutdown resets the mode to NOTARGET, so the first TARGET frame of
			// the next replay applies the focus again.
			if (m_focus_mode == m)
			{
				return;
			}
			m_focus_mode = m;
			if (m_focus_mode == FOCUS_MODE.NOTARGET)
			{
				configure_no_target_mode();
			}
			else
			{
				configure_target_mode();
			}
		}

		private void configure_no_target_mode()
		{
			if (m_phys_cam_beautify != null)
			{
				m_phys_cam_beautify.depthOfFieldTargetFocus = null;
			}
		}

		private void configure_target_mode()
		{
			var gm = DORNEMEXGameMaster.TryGlobal();
			if (gm == null)
			{
				return;
			}
			int focus_car = gm.GetFocusCar(VIEWPORT_IDX);
			Rigidbody rb = m_pxp.GetRigidBody(focus_car);
			if (m_phys_cam_beautify != null)
			{
				m_phys_cam_beautify.depthOfFieldTargetFocus = rb.transform;
			}
		}

		private Camera get_camera()
		{
			return RaceCameras.RaceCameraPackage.Instance.GetCamera(0);
		}
	}
}
