using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
	public class CustomDORNEMEXUnityInputDeviceProfile : UnityInputDeviceProfile
	{
		private List<InputControlMapping> m_analog_mappings = new List<InputControlMapping>();
		private List<InputControlMapping> m_button_mappings = new List<InputControlMapping>();

		public CustomDORNEMEXUnityInputDeviceProfile()
		{
			init();
		}
		public CustomDORNEMEXUnityInputDeviceProfile(string name)
		{
			Name = name;
			JoystickNames = new string[] { name };
			init();
		}
		public bool MutableIsWheel { private get; set; }
		public bool MutableHasForceFeedback { private get; set; }
		public bool MutableIsAddOnDevice { private get; set; }

		public List<InputControlMapping> MutableAnalogMappings { get { return m_analog_mappings; } set { m_analog_mappings = value; } }
		public List<InputControlMapping> MutableButtonMappings { get { return m_button_mappings; } set { m_button_mappings = value; } }

		public string[] MutableJoystickNames { set { JoystickNames = value; } }
		public string MutableName { set { Name = value; } }
		public float MutableLowerDeadZone { set { LowerDeadZone = value; } }
		public float MutableUpperDeadZone { set { UpperDeadZone = value; } }
		public override bool IsWheel { get { return MutableIsWheel; } }
		public override bool HasForceFeedback { get { return MutableHasForceFeedback; } }
		public override bool IsAddOnDevice { get { return MutableIsAddOnDevice; } }
		private CustomDORNEMEXInputControlSpecification find_input_spec(string name)
		{
			return Array.Find(m_input_specs, x => x.name == name);
		}
		private CustomDORNEMEXInputControlSpecification get_input_control_specification_from_name(string name)
		{
			return Array.Find(m_input_specs, x => x.name == name);
		}
		private string[] parse_line(string line)
		{
			//Should just be Key: value
			line = line.Trim();
			string[] parts = line.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < parts.Length; ++i)
			{
				parts[i] = parts[i].Trim();
			}
			return parts;
		}
		private void init()
		{
			LowerDeadZone = 0.0f;
			UpperDeadZone = 1.0f;
		}
		public void ProcessControlDesc(string name, string desc)
		{
			CustomDORNEMEXInputControlSpecification spec = find_input_spec(name);
			if (spec != null)
			{
				spec.DoProc(desc, this);
			}
		}
		public void ApplyMappings()
		{
			AnalogMappings = m_analog_mappings.ToArray();
			ButtonMappings = m_button_mappings.ToArray();
		}

		private static CustomDORNEMEXInputControlSpecification[] m_input_specs = new CustomDORNEMEXInputControlSpecification[] {
			new DORNEMEXButtonInputControlSpecification("Accept/Race Info (A)", InputControlType.Action1, InputRangeType.None),
			new DORNEMEXButtonInputControlSpecification("Cancel/Car Info (B)", InputControlType.Action2, InputRangeType.None),
			new DORNEMEXButtonInputControlSpecification("Change View (X)", InputControlType.Action3, InputRangeType.None),
			new DORNEMEXButtonInputControlSpecification("Toggle Mirror (Y)", InputControlType.Action4, InputRangeType.None),
            new DORNEMEXButtonInputControlSpecification("Shift Down (Left Bumper)", InputControlType.LeftBumper, InputRangeType.None),
			new DORNEMEXButtonInputControlSpecification("Shift Up (Right Bumper)", InputControlType.RightBumper, InputRangeType.None),
			new DORNEMEXButtonInputControlSpecification("Pause (Start)", InputControlType.Start, InputRangeType.None),
            new DORNEMEXButtonInputControlSpecification("Gear 1", InputControlType.Button14, InputRangeType.None),
            new DORNEMEXButtonInputControlSpecification("Gear 2", InputControlType.Button15, InputRangeType.None),
            new DORNEMEXButtonInputControlSpecification("Gear 3", InputControlType.Button16, InputRangeType.None),
            new DORNEMEXButtonInputControlSpecification("Gear 4", InputControlType.Button17, InputRangeType.None),
            new DORNEMEXButtonInputControlSpecification("Gear Reverse", InputControlType.Button19, InputRangeType.None),
            new DORNEMEXDpadLeftRightInputControlSpecification("DPad Left/Right", InputControlType.None, InputRangeType.None),
            new DORNEMEXDpadUpDownInputControlSpecification("DPad Up/Down", InputControlType.None, InputRangeType.None),
            new DORNEMEXSteeringInputControlSpecification("Steering (Left stick)", InputControlType.None, InputRangeType.None),
			new DORNEMEXLookLeftRightInputControlSpecification("Look/Replay Shuttle (Right stick)", InputControlType.None, InputRangeType.None),
			new DORNEMEXAnalogInputControlSpecification("Throttle (Right trigger)", InputControlType.RightTrigger, InputRangeType.OneToZero),
			new DORNEMEXAnalogInputControlSpecification("Brake (Left trigger)", InputControlType.LeftTrigger, InputRangeType.OneToZero),
			new DORNEMEXAnalogInputControlSpecification("Clutch", InputControlType.Analog10, InputRangeType.OneToZero)
		};
		public static CustomDORNEMEXInputControlSpecification[] GetSpecs()
		{
			return m_input_specs;
		}
	}

	//Creates a UnityInputDeviceProfile from a device profile specification file.
	public static class CustomDORNEMEXUnityInputDeviceProfileLoader
	{
		private static string remove_comments(string line)
		{
			int comment_index = line.IndexOf(';');
			if (comment_index >= 0)
			{
				line = line.Remove(comment_index);
			}
			return line;
		}
		private static string[] parse_line(string line)
		{
			//Should just be Key: value
			line = line.Trim();
			string[] parts = line.Split(new char[]{':'}, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < parts.Length; ++i)
			{
				parts[i] = parts[i].Trim();
			}
			return parts;
		}
		//Generates a profile object given the contents of a device profile specification file.
		private static CustomDORNEMEXUnityInputDeviceProfile generate_profile_from_text(string filePath, string text)
		{
			StringReader stringReader = new StringReader(text);
			CustomDORNEMEXUnityInputDeviceProfile profile = new CustomDORNEMEXUnityInputDeviceProfile();
			StringBuilder control_text_builder = new StringBuilder(256);
			//Read each line of the file.
			string line = null;
			while ((line = stringReader.ReadLine()) != null)
			{
				//Remove any comments from the line.
				line = remove_comments(line);
				line = line.Trim();

				//Skip empty lines.
				if (line.Length == 0)
				{
					continue;
				}

				//Split the line.
				string[] parts = parse_line(line);
				if (parts.Length == 2)
				{
					switch (parts[0].ToLowerInvariant())
					{
						case "name":
							{
								profile.MutableName = parts[1];
							}
							break;
						case "deviceid":
							{
								profile.MutableJoystickNames = new string[]{parts[1]};
							}
							break;
						case "lowerdeadzone":
							{
								float value;
								bool worked = float.TryParse(parts[1], out value);
								if (worked)
								{
									profile.MutableLowerDeadZone = value;
								}
							}
							break;
						case "upperdeadzone":
							{
								float value;
								bool worked = float.TryParse(parts[1], out value);
								if (worked)
								{
									profile.MutableUpperDeadZone = value;
								}
							}
							break;
						case "iswheel":
							{
								profile.MutableIsWheel = parts[1].ToLower() == "yes";
							}
							break;
						case "hasforcefeedback":
							{
								profile.MutableHasForceFeedback = parts[1].ToLower() == "yes";
							}
							break;
						case "isaddon":
							{
								profile.MutableIsAddOnDevice = parts[1].ToLower() == "yes";
							}
							break;
						case "control":
							{
								//Grab all of the text within this control and send it to the profile.
								string name = parts[1];
								control_text_builder.Length = 0;
								while ((line = stringReader.ReadLine()) != null)
								{
									line = remove_comments(line);
									line = line.Trim();
									if(line.ToLower() == "end control")
									{
										break; //We're done.
									}
									control_text_builder.Append(line);
									control_text_builder.Append("\r\n");
								}
								//Give the text to the profile.
								string all_text = control_text_builder.ToString();
								profile.ProcessControlDesc(name, all_text);
							}
							break;
						default:
							{
								//Ignore it.
							}
							break;
					}
				}
				else
				{
					//Ignore the line.
				}
			}
			profile.ApplyMappings();

			//If no inputs exist in the device then it's not a usable profile.
			if (profile.AnalogMappings.Length == 0 && profile.ButtonMappings.Length == 0)
			{
				return null;
			}
			return profile;
		}
		public static UnityInputDeviceProfile LoadDeviceProfileFromFile(string filePath)
		{
			var content = Utility.ReadFromFile(filePath); //Read in the device profile spec.
			return generate_profile_from_text(filePath, content);
		}
	}

	public class CustomDORNEMEXUnityInputDeviceProfileWriter
	{
		string m_filepath;
		public CustomDORNEMEXUnityInputDeviceProfileWriter(string filepath)
		{
			m_filepath = filepath;
		}
		private string get_header_text()
		{
			StringBuilder builder = new StringBuilder(256);
			builder.Append("; This is a device profile for NASCAR Heat Evolution.\r\n");
			builder.Append("; Any text following a semicolon (;) is ignored. Edit this file as needed to make your device work with the game.\r\n");
			return builder.ToString();
		}
		private string get_name_id_text(InputDeviceProfile profile, string id)
		{
			StringBuilder builder = new StringBuilder(256);
			builder.AppendFormat("Name: {0}\t; The name of the device\r\n", profile == null ? id : profile.Name);
			builder.AppendFormat("DeviceId: {0}\t; The device id. Do not edit this.\r\n", id);
			return builder.ToString();
		}
		private string get_features_text(InputDeviceProfile profile)
		{
			StringBuilder builder = new StringBuilder(256);
			builder.Append(";\r\n");
			builder.Append("; Specify features of your device\r\n");
			builder.Append(";\r\n\r\n");

			builder.AppendFormat("IsWheel: {0}\t\t\t; Is the device a wheel? Yes or No\r\n", profile != null && profile.IsWheel ? "Yes" : "No");
			builder.AppendFormat("HasForceFeedback: {0}\t\t\t; Does the device support force feedback? Yes or No\r\n", profile != null && profile.HasForceFeedback ? "Yes" : "No");
			builder.AppendFormat("IsAddOn: {0}\t\t\t; Is the device an add-on device, such as a standalone shifter or pedals? Yes or No\r\n", profile != null && profile.IsAddOnDevice ? "Yes" : "No");

			return builder.ToString();
		}
		private string get_deadzone_text(InputDeviceProfile profile)
		{
			StringBuilder builder = new StringBuilder(512);
			builder.Append(";\r\n");
			builder.Append("; The global deadzone for the device. Analog inputs below LowerDeadZone are ignored.\r\n");
			builder.Append("; Analog inputs greater than UpperDeadZone are treated as the maximum.\r\n");
			builder.Append("; Acceptable values are 0.0 to 1.0\r\n");
			builder.Append(";\r\n\r\n");

			builder.AppendFormat("LowerDeadZone: {0:0.00}\r\n", profile == null ? 0.0f : profile.LowerDeadZone);
			builder.AppendFormat("UpperDeadZone: {0:0.00}\r\n", profile == null ? 1.0f : profile.UpperDeadZone);

			return builder.ToString();
		}
		private string get_button_header_template_text()
		{
			StringBuilder builder = new StringBuilder(512);
			builder.Append(";\r\n");
			builder.Append("; Specify what device buttons to use for each game control.\r\n");
			builder.Append(";\r\n");
			builder.Append(";\t Source: Valid values are Button0 - Button19.\r\n");
			builder.Append(";\r\n");
			builder.Append("; Leave a control's specification blank if it does not exist on this device.\r\n");
			builder.Append(";\r\n");
			return builder.ToString();
		}
		private string get_analog_header_template_text()
		{
			StringBuilder builder = new StringBuilder(512);
			builder.Append(";\r\n");
			builder.Append("; Specify what device axis to use for each game control.\r\n");
			builder.Append(";\r\n");
			builder.Append(";\t Source: Valid values are Analog0 - Analog19.\r\n");
			builder.Append(";\t SourceRange: valid values are: MinusOneToOne, OneToMinusOne, ZeroToOne, ZeroToMinusOne, OneToZero, MinusOneToZero.\r\n");
			builder.Append(";\r\n");
			builder.Append(";\t LowerDeadzone: Analog inputs less than LowerDeadzone are ignored.\r\n");
			builder.Append(";\t UpperDeadzone: Analog inputs greater than UpperDeadzone are treated as the maximum.\r\n");
			builder.Append(";\r\n");
			builder.Append("; Leave a control's specification blank if it does not exist on this device.\r\n");
			builder.Append(";\r\n");
			return builder.ToString();
		}
		private string get_dpad_header_template_text()
		{
			StringBuilder builder = new StringBuilder(512);
			builder.Append(";\r\n");
			builder.Append("; Specify what device axes to use for dpad control.\r\n");
			builder.Append(";\r\n");
			builder.Append(";\t Source: Valid values are Analog0 - Analog19.\r\n");
			builder.Append(";\r\n");
			builder.Append(";\t LowerDeadzone: Analog inputs less than LowerDeadzone are ignored.\r\n");
			builder.Append(";\t UpperDeadzone: Analog inputs greater than UpperDeadzone are treated as the maximum.\r\n");
			builder.Append(";\r\n");
			builder.Append("; Leave a control's specification blank if it does not exist on this device.\r\n");
			builder.Append(";\r\n");
			return builder.ToString();
		}
		private string get_steering_look_header_template_text()
		{
			StringBuilder builder = new StringBuilder(512);
			builder.Append(";\r\n");
			builder.Append("; Specify what device axis to use for each game control.\r\n");
			builder.Append(";\r\n");
			builder.Append(";\t Source: Valid values are Analog0 - Analog19.\r\n");
			builder.Append(";\r\n");
			builder.Append(";\t LowerDeadzone: Analog inputs less than LowerDeadzone are ignored.\r\n");
			builder.Append(";\t UpperDeadzone: Analog inputs greater than UpperDeadzone are treated as the maximum.\r\n");
			builder.Append(";\r\n");
			builder.Append("; Leave a control's specification blank if it does not exist on this device.\r\n");
			builder.Append(";\r\n");
			return builder.ToString();
		}
		private InputControlMapping find_mapping(InputControlMapping[] maps, InputControlType target)
		{
			return Array.Find(maps, x => x.Target == target);
		}
		private InputControlMapping find_analog_mapping(InputDeviceProfile profile, CustomDORNEMEXInputControlSpecification spec)
		{
			if (profile != null)
			{
				return find_mapping(profile.AnalogMappings, spec.targetInputKey != InputControlType.None ? spec.targetInputKey : spec.targetInput);
			}
			return null;
		}
		private InputControlMapping find_button_mapping(InputDeviceProfile profile, CustomDORNEMEXInputControlSpecification spec)
		{
			if (profile != null)
			{
				return find_mapping(profile.ButtonMappings, spec.targetInputKey != InputControlType.None ? spec.targetInputKey : spec.targetInput);
			}
			return null;
		}

		public string MakeDeviceProfileTemplate(InputDeviceProfile profile, string name)
		{
			CustomDORNEMEXInputControlSpecification[] specs = CustomDORNEMEXUnityInputDeviceProfile.GetSpecs();
			StringBuilder builder = new StringBuilder(4096);
			builder.Append(get_header_text());
			builder.Append("\r\n");
			builder.Append(get_name_id_text(profile, name));
			builder.Append("\r\n\r\n");
			builder.Append(get_features_text(profile));
			builder.Append("\r\n\r\n");


			CustomDORNEMEXInputControlSpecification[] buttons = Array.FindAll(specs, x => x.type == CustomDORNEMEXInputControlSpecification.InputType.BUTTON);
			builder.Append(get_button_header_template_text());
			builder.Append("\r\n");
			for (int i = 0; i < buttons.Length; ++i)
			{
				var map = find_button_mapping(profile, buttons[i]);
				builder.Append(buttons[i].GetDeviceProfileTemplateText(map));
				builder.Append("\r\n");
			}
			builder.Append("\r\n");


			CustomDORNEMEXInputControlSpecification[] dpads = Array.FindAll(specs, x => x.type == CustomDORNEMEXInputControlSpecification.InputType.DPAD_LEFT_RIGHT || x.type == CustomDORNEMEXInputControlSpecification.InputType.DPAD_UP_DOWN);
			builder.Append(get_dpad_header_template_text());
			builder.Append("\r\n");
			for (int i = 0; i < dpads.Length; ++i)
			{
				var map = find_analog_mapping(profile, dpads[i]);
				builder.Append(dpads[i].GetDeviceProfileTemplateText(map));
				builder.Append("\r\n");
			}
			builder.Append("\r\n");


			CustomDORNEMEXInputControlSpecification[] steering_looks = Array.FindAll(specs, x => x.type == CustomDORNEMEXInputControlSpecification.InputType.STEERING || x.type == CustomDORNEMEXInputControlSpecification.InputType.LOOK);
			builder.Append(get_steering_look_header_template_text());
			builder.Append("\r\n");
			for (int i = 0; i < steering_looks.Length; ++i)
			{
				var map = find_analog_mapping(profile, steering_looks[i]);
				builder.Append(steering_looks[i].GetDeviceProfileTemplateText(map));
				builder.Append("\r\n");
			}
			builder.Append("\r\n");


			CustomDORNEMEXInputControlSpecification[] analogs = Array.FindAll(specs, x => x.type == CustomDORNEMEXInputControlSpecification.InputType.ANALOG);
			builder.Append(get_analog_header_template_text());
			builder.Append("\r\n");
			for (int i = 0; i < analogs.Length; ++i)
			{
				var map = find_analog_mapping(profile, analogs[i]);
				builder.Append(analogs[i].GetDeviceProfileTemplateText(map));
				builder.Append("\r\n");
			}
			builder.Append("\r\n");

			return builder.ToString();
		}
		public void WriteProfile(InputDeviceProfile profile, string name)
		{
			string content = MakeDeviceProfileTemplate(profile, name);
			Utility.WriteToFile(m_filepath, content);
		}
		public bool WriteDeviceProfileTemplateToFile(string name)
		{
			string content = MakeDeviceProfileTemplate(null, name);
			Utility.WriteToFile(m_filepath, content);
			return true;
		}
	}

	//Specs for the controls we care about
	public class DORNEMEXSteeringInputControlSpecification : CustomDORNEMEXInputControlSpecification
	{
		public DORNEMEXSteeringInputControlSpecification(string name = "", InputControlType targetInput = InputControlType.None, InputRangeType targetRange = InputRangeType.None)
			: base(name, targetInput, targetRange, CustomDORNEMEXInputControlSpecification.InputType.STEERING, InputControlType.LeftStickLeft)
		{ }
		public override bool DoProc(string spec_text, CustomDORNEMEXUnityInputDeviceProfile profile)
		{
			return BidirectionalAnalogProc(spec_text, profile, "Steer Left", InputControlType.LeftStickLeft, InputRangeType.ZeroToOne, InputRange.ZeroToMinusOne,
			                               "Steer Right", InputControlType.LeftStickRight, InputRangeType.ZeroToOne, InputRange.ZeroToOne);
		}
		public override string GetDeviceProfileTemplateText(InputControlMapping map)
		{
			StringBuilder builder = new StringBuilder(512);
			builder.Append("Control: " + name + "\r\n");
			builder.AppendFormat("\tSource: {0}\r\n", map == null || !UnityInputDeviceProfile.m_source_names.ContainsKey(map.Source) ? "" : UnityInputDeviceProfile.m_source_names[map.Source]);
			builder.AppendFormat("\tLowerDeadZone: {0:0.00}\r\n", map == null ? 0.0f : map.LowerDeadZone);
			builder.AppendFormat("\tUpperDeadZone: {0:0.00}\r\n", map == null ? 1.0f : map.UpperDeadZone);
			builder.Append("End Control\r\n");
			return builder.ToString();
		}
	}
	public class DORNEMEXLookLeftRightInputControlSpecification : CustomDORNEMEXInputControlSpecification
	{
		public DORNEMEXLookLeftRightInputControlSpecification(string name = "", InputControlType targetInput = InputControlType.None, InputRangeType targetRange = InputRangeType.None)
			: base(name, targetInput, targetRange, CustomDORNEMEXInputControlSpecification.InputType.LOOK, InputControlType.RightStickLeft)
		{ }
		public override bool DoProc(string spec_text, CustomDORNEMEXUnityInputDeviceProfile profile)
		{
			return BidirectionalAnalogProc(spec_text, profile, "Look Left/Rewind", InputControlType.RightStickLeft, InputRangeType.ZeroToOne, InputRange.ZeroToMinusOne,
			                               "Look Right/Fast Forward", InputControlType.RightStickRight, InputRangeType.ZeroToOne, InputRange.ZeroToOne);
		}
		public override string GetDeviceProfileTemplateText(InputControlMapping map)
		{
			StringBuilder builder = new StringBuilder(512);
			builder.Append("Control: " + name + "\r\n");
			builder.AppendFormat("\tSource: {0}\r\n", map == null || !UnityInputDeviceProfile.m_source_names.ContainsKey(map.Source) ? "" : UnityInputDeviceProfile.m_source_names[map.Source]);
			builder.AppendFormat("\tLowerDeadZone: {0:0.00}\r\n", map == null ? 0.0f : map.LowerDeadZone);
			builder.AppendFormat("\tUpperDeadZone: {0:0.00}\r\n", map == null ? 1.0f : map.UpperDeadZone);
			builder.Append("End Control\r\n");
			return builder.ToString();
		}
	}
	public class DORNEMEXDpadLeftRightInputControlSpecification : CustomDORNEMEXInputControlSpecification
	{
		public DORNEMEXDpadLeftRightInputControlSpecification(string name = "", InputControlType targetInput = InputControlType.None, InputRangeType targetRange = InputRangeType.None)
			: base(name, targetInput, targetRange, CustomDORNEMEXInputControlSpecification.InputType.DPAD_LEFT_RIGHT, InputControlType.DPadLeft)
		{ }
		public override bool DoProc(string spec_text, CustomDORNEMEXUnityInputDeviceProfile profile)
		{
			return BidirectionalAnalogProc(spec_text, profile, "DPad Left", InputControlType.DPadLeft, InputRangeType.ZeroToOne, InputRange.ZeroToMinusOne,
			                               "DPad Right", InputControlType.DPadRight, InputRangeType.ZeroToOne, InputRange.ZeroToOne);
		}
		public override string GetDeviceProfileTemplateText(InputControlMapping map)
		{
			StringBuilder builder = new StringBuilder(512);
			builder.Append("Control: " + name + "\r\n");
			builder.AppendFormat("\tSource: {0}\r\n", map == null || !UnityInputDeviceProfile.m_source_names.ContainsKey(map.Source) ? "" : UnityInputDeviceProfile.m_source_names[map.Source]);
			builder.AppendFormat("\tLowerDeadZone: {0:0.00}\r\n", map == null ? 0.2f : map.LowerDeadZone);
			builder.AppendFormat("\tUpperDeadZone: {0:0.00}\r\n", map == null ? 0.9f : map.UpperDeadZone);
			builder.Append("End Control\r\n");
			return builder.ToString();
		}
	}
	public class DORNEMEXDpadUpDownInputControlSpecification : CustomDORNEMEXInputControlSpecification
	{
		public DORNEMEXDpadUpDownInputControlSpecification(string name = "", InputControlType targetInput = InputControlType.None, InputRangeType targetRange = InputRangeType.None)
			: base(name, targetInput, targetRange, CustomDORNEMEXInputControlSpecification.InputType.DPAD_UP_DOWN, InputControlType.DPadUp)
		{ }
		public override bool DoProc(string spec_text, CustomDORNEMEXUnityInputDeviceProfile profile)
		{
			return BidirectionalAnalogProc(spec_text, profile, "DPad Up", InputControlType.DPadUp, InputRangeType.ZeroToOne, InputRange.ZeroToOne,
			                               "DPad Down", InputControlType.DPadDown, InputRangeType.ZeroToOne, InputRange.ZeroToMinusOne);
		}
		public override string GetDeviceProfileTemplateText(InputControlMapping map)
		{
			StringBuilder builder = new StringBuilder(512);
			builder.Append("Control: " + name + "\r\n");
			builder.AppendFormat("\tSource: {0}\r\n", map == null || !UnityInputDeviceProfile.m_source_names.ContainsKey(map.Source) ? "" : UnityInputDeviceProfile.m_source_names[map.Source]);
			builder.AppendFormat("\tLowerDeadZone: {0:0.00}\r\n", map == null ? 0.2f : map.LowerDeadZone);
			builder.AppendFormat("\tUpperDeadZone: {0:0.00}\r\n", map == null ? 0.9f : map.UpperDeadZone);
			builder.Append("End Control\r\n");
			return builder.ToString();
		}
	}
}
