/*
 * Presents one InControl input device that merges a primary "active" device, a list of other
 * devices and a keyboard. The constructor registers it with the global InputSys and associates it
 * with the controls of player index 0, and Destroy deregisters it. UpdateDeviceList supplies the
 * devices: it separates out a keyboard, then caches which device provides each stick and d-pad.
 * Button lookups try the other devices when the active one is a wheel, then the active device,
 * then the keyboard, and move on only while the current pick is neither pressed nor changed.
 * Status and force-feedback members forward to the active device.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using InControl;

using DORNEMEX;


public class DORNEMEXAdditiveInputDevice : InputDevice
{
    public DORNEMEXAdditiveInputDevice()
        : base("DORNEMEXAdditiveInputDevice")
    {
        // Registration happens in the constructor, so creating an instance is enough to make it
        // known to InputSys and to player 0's controls.
        InputSys.Global().RegisterDevice(this);
        InputSys.Global().GetPlayerControls(0).AssociateDevice(this);
        return;
    }

    public override void Destroy()
    {
        InputSys.Global().DeregisterDevice(this);
    }

    public void UpdateDeviceList(InputDevice activeDevice, InputDevice[] otherDevices)
    {
        m_active_device = activeDevice;
        // The array is copied into a new list so the keyboard can be removed without touching the
        // caller's array.
        m_device_list = new List<InputDevice>(otherDevices);

        // Only the first keyboard found is moved into m_kb_device, and the break stops the loop
        // right after the removal. Any further keyboards stay in the list. If there is no
        // keyboard, m_kb_device keeps whatever it held before this call.
        for (int i = 0; i < m_device_list.Count; ++i)
        {
            if (m_device_list[i].IsKeyboard == true)
            {
                m_kb_device = m_device_list[i];
                m_device_list.Remove(m_device_list[i]);
                break;
            }
        }

        // Cache the x axis device
        left_stick_x_device = get_stick_device_with_controls(new InputControlType[] { InputControlType.LeftStickLeft });
        if (left_stick_x_device != InputDevice.Null)
        {
        }

        left_stick_y_device = get_stick_device_with_controls(new InputControlType[] { InputControlType.LeftStickUp });
        if (left_stick_y_device != InputDevice.Null)
        {
        }

        // Two-axis lookups need a device that has both control types, such as LeftStickLeft and
        // LeftStickUp. Every lookup reads m_active_device.IsWheel, which is why the active device
        // is assigned before these calls.
        left_stick_device = get_stick_device_with_controls(new InputControlType[] { InputControlType.LeftStickLeft, InputControlType.LeftStickUp });
        if (left_stick_device != InputDevice.Null)
        {
        }

        right_stick_x_device = get_stick_device_with_controls(new InputControlType[] { InputControlType.RightStickLeft });
        if (right_stick_x_device != InputDevice.Null)
        {
        }

        right_stick_y_device = get_stick_device_with_controls(new InputControlType[] { InputControlType.RightStickUp });
        if (right_stick_y_device != InputDevice.Null)
        {
        }

        right_stick_device = get_stick_device_with_controls(new InputControlType[] { InputControlType.RightStickLeft, InputControlType.RightStickUp });
        if (right_stick_device != InputDevice.Null)
        {
        }

        dpad_x_device = get_stick_device_with_controls(new InputControlType[] { InputControlType.DPadLeft });
        if (dpad_x_device != InputDevice.Null)
        {
        }

        dpad_y_device = get_stick_device_with_controls(new InputControlType[] { InputControlType.DPadUp });
        if (dpad_y_device != InputDevice.Null)
        {
        }

        dpad_device = get_stick_device_with_controls(new InputControlType[] { InputControlType.DPadLeft, InputControlType.DPadUp });
        if (dpad_device != InputDevice.Null)
        {
        }
    }

    public override void Reset()
    {
        // Only the wheel hint is cleared. The cached devices and the device list stay as they are.
        m_is_wheel_hint = false;
    }

    public override void SetIsWheelHint(bool is_wheel)
    {
        m_is_wheel_hint = is_wheel;
    }

    public override void SetConstantForceFeedback(float force)
    {
        // Forwards to the active device, which is InputDevice.Null until UpdateDeviceList supplies
        // one.
        m_active_device.SetConstantForceFeedback(force);
    }

    public override void Vibrate(float leftMotor, float rightMotor)
    {
        m_active_device.Vibrate(leftMotor, rightMotor);
    }

    public override bool IsAttached
    {
        get
        {
            return m_active_device.IsAttached;
        }
    }

    public override bool IsKnown
    {
        get
        {
            return m_active_device.IsKnown;
        }
    }

    public override bool IsSupportedOnThisPlatform
    {
        get
        {
            return m_active_device.IsSupportedOnThisPlatform;
        }
    }

    public override bool IsKeyboard
    {
        get
        {
            return m_active_device.IsKeyboard;
        }
    }

    public override bool IsWheel
    {
        get
        {
            // When there is no active device, this reports the value last given to SetIsWheelHint.
            // Otherwise the hint is ignored.
            return (m_active_device == InputDevice.Null == true) ? m_is_wheel_hint : m_active_device.IsWheel;
        }
    }

    public override bool HasForceFeedback
    {
        get
        {
            return m_active_device.HasForceFeedback;
        }
    }

    public override bool HasPrimaryDevice
    {
        get
        {
            return m_active_device != InputDevice.Null;
        }
    }

    public override InputControl GetControl(InputControlType inputControlType)
    {
        return get_control_from_mapped_device(inputControlType);
    }

    public override InputControl AnyButton
    {
        get
        {
            // Walks every InputControlType value in enum order through the merged lookup. It
            // returns the first control that is a pressed button, or InputControl.Null if there is
            // none.
            var inputControlTypeList = Enum.GetValues(typeof(InputControlType));
            foreach (InputControlType type in inputControlTypeList)
            {
                var control = GetControl(type);
                if (control != null && control.IsButton == true && control.IsPressed == true)
                {
                    return control;
                }
            }
            return InputControl.Null;
        }
    }

    public override OneAxisInputControl LeftStickX
    {
        get
        {
            // Reads from the device cached by UpdateDeviceList. If no device had the control, this
            // reads from InputDevice.Null.
            return left_stick_x_device.LeftStickX;
        }
    }

    public override OneAxisInputControl LeftStickY
    {
        get
        {
            return left_stick_y_device.LeftStickY;
        }
    }

    public override TwoAxisInputControl LeftStick
    {
        get
        {
            return left_stick_device.LeftStick;
        }
    }

    public override OneAxisInputControl RightStickX
    {
        get
        {
            return right_stick_x_device.RightStickX;
        }
    }

    public override OneAxisInputControl RightStickY
    {
        get
        {
            return right_stick_y_device.RightStickY;
        }
    }

    public override TwoAxisInputControl RightStick
    {
        get
        {
            return right_stick_device.RightStick;
        }
    }

    public override OneAxisInputControl DPadX
    {
        get
        {
            // The cached device's d-pad wins only while it is pressed or changed. For example, an
            // idle gamepad d-pad gives way to the keyboard's DPadX.
            var input_device = (dpad_x_device.DPadX.IsPressed == true || dpad_x_device.DPadX.HasChanged == true) ? dpad_x_device : m_kb_device;
            return input_device.DPadX;
        }
    }

    public override OneAxisInputControl DPadY
    {
        get
        {
            var input_device = (dpad_y_device.DPadY.IsPressed == true || dpad_y_device.DPadY.HasChanged == true) ? dpad_y_device : m_kb_device;
            return input_device.DPadY;
        }
    }

    public override TwoAxisInputControl DPad
    {
        get
        {
            var input_device = (dpad_device.DPad.IsPressed == true || dpad_device.DPad.HasChanged == true) ? dpad_device : m_kb_device;

            return input_device.DPad;
        }
    }

    public override InputControl Command
    {
        get
        {
            // Goes through the same merged lookup as every other GetControl call.
            return GetControl(InputControlType.Command);
        }
    }

    // The input system has been fairly abstracted - a control is ok - but how do you do that in a system
    //  where controls don't exist
    private InputControl get_control_from_mapped_device(InputControlType control)
    {
        // The result starts as InputControl.Null, so the pressed and changed checks below are
        // false until a device supplies the control.
        InputControl ret_control = InputControl.Null;

        // If it is a wheel
        if (m_active_device.IsWheel == true)
        {
            // Then run through the other devices until you find it
            for (int i = 0; i < m_device_list.Count; ++i)
            {
                // The loop does not stop at a match, so the last device in list order that has the
                // control is the one kept.
                if (m_device_list[i].HasControl(control) == true)
                {
                    ret_control = m_device_list[i].GetControl(control);
                }
            }
        }

        // Otherwise check the device and see if it has the control we want
        if (ret_control.IsPressed == false && ret_control.HasChanged == false && m_active_device.HasControl(control) == true)
        {
            ret_control = m_active_device.GetControl(control);
        }

        // Or maybe its on the KB
        if (ret_control.IsPressed == false && ret_control.HasChanged == false && m_kb_device.HasControl(control) == true)
        {
            // Worked case: the active device is a wheel, a gamepad in the list has an idle
            // Action1, and the wheel's own Action1 is also idle. Each stage finds nothing pressed
            // or changed, so a pressed keyboard Action1 is returned.
            ret_control = m_kb_device.GetControl(control);
        }

        return ret_control;
    }

    /// <summary>
    /// Returns a device that has every control in types. When the active device is a wheel, the
    /// first list device that matches is returned at once. Otherwise, or when no list device
    /// matches, the active device is returned if it matches. If nothing matches, the result is
    /// InputDevice.Null.
    /// </summary>
    private InputDevice get_stick_device_with_controls(InputControlType[] types)
    {
        // If it is a wheel
        if (m_active_device.IsWheel == true)
        {
            // Then run through the other devices until you find it
            for (int i = 0; i < m_device_list.Count; ++i)
            {
                bool found = true;
                for (int j = 0; j < types.Length; ++j)
                {
                    if (m_device_list[i].HasControl(types[j]) == false)
                    {
                        found = false;
                        break;
                    }
                }

                if (found == true)
                {
                    return m_device_list[i];
                }
            }
        }

        // Otherwise check the device and see if it has the control we want
        bool foundLeft = true;
        for (int j = 0; j < types.Length; ++j)
        {
            if (m_active_device.HasControl(types[j]) == false)
            {
                foundLeft = false;
                break;
            }
        }

        if (foundLeft == true)
        {
            return m_active_device;
        }

        return InputDevice.Null;
    }

    /// <summary>
    /// Used only while no active device has been supplied.
    /// </summary>
    private bool m_is_wheel_hint = false;
    private InputDevice m_active_device = InputDevice.Null;
    private List<InputDevice> m_device_list = new List<InputDevice>();
    /// <summary>
    /// Kept apart from m_device_list so the keyboard is always the last fallback for buttons and
    /// the d-pad.
    /// </summary>
    private InputDevice m_kb_device = InputDevice.Null;


    /// <summary>
    /// These caches are filled by UpdateDeviceList and stay InputDevice.Null until then, or when no
    /// device offers the controls.
    /// </summary>
    private InputDevice left_stick_x_device = InputDevice.Null;
    private InputDevice left_stick_y_device = InputDevice.Null;
    private InputDevice left_stick_device = InputDevice.Null;

    private InputDevice right_stick_x_device = InputDevice.Null;
    private InputDevice right_stick_y_device = InputDevice.Null;
    private InputDevice right_stick_device = InputDevice.Null;

    private InputDevice dpad_x_device = InputDevice.Null;
    private InputDevice dpad_y_device = InputDevice.Null;
    private InputDevice dpad_device = InputDevice.Null;
}
