/*
 * Turns a small line-based text description of one control into an InputControlMapping and
 * registers it on a CustomDORNEMEXUnityInputDeviceProfile, and writes such descriptions back out
 * as template text. A subclass's DoProc calls make_map, which parses the text with
 * parse_mapping_desc and then stamps the spec's own name, target and target range onto the result.
 * The mapping is added to the profile's button or analog list only when a Source was found.
 * BidirectionalAnalogProc splits one description into two analog mappings for opposite directions.
 * GetDeviceProfileTemplateText writes the same key names that parse_mapping_desc reads, between a
 * Control line and an End Control line.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;

namespace InControl {
	/// <summary>
	/// Each instance describes one target control; its fields are readonly and set once in the
	/// constructor, so the same spec can build mappings from many texts.
	/// </summary>
	public abstract class CustomDORNEMEXInputControlSpecification {
		public enum InputType {
			BUTTON,
			ANALOG,
			STEERING,
			LOOK,
			DPAD_LEFT_RIGHT,
			DPAD_UP_DOWN
		}

		public readonly string name;
		public readonly InputType type;
		public readonly InputControlType targetInput;
		public readonly InputRange targetRange;
		public readonly InputControlType targetInputKey;
		
		public abstract bool DoProc(string spec_text, CustomDORNEMEXUnityInputDeviceProfile profile);
		public abstract string GetDeviceProfileTemplateText(InputControlMapping map);

		/// <summary>
		/// The target range arrives as an enum and is wrapped in an InputRange here, so
		/// apply_to_map can assign it directly.
		/// </summary>
		public CustomDORNEMEXInputControlSpecification(string name = "", InputControlType targetInput = InputControlType.None, InputRangeType targetRange = InputRangeType.None, InputType type = InputType.BUTTON, InputControlType targetInputKey = InputControlType.None) {
			this.name = name;
			this.targetInput = targetInput;
			this.targetRange = new InputRange(targetRange);
			this.type = type;
			this.targetInputKey = targetInputKey;
		}

		/// <summary>
		/// Parsing comes first and the spec's fields are applied afterwards, so Target, TargetRange
		/// and Handle always come from the spec and never from the text.
		/// </summary>
		protected InputControlMapping make_map(string desc) {
			InputControlMapping map = parse_mapping_desc(desc);		
			apply_to_map(map);
			return map;
		}
		
		protected void apply_to_map(InputControlMapping map) {
			map.Target = this.targetInput;
			map.TargetRange = targetRange;
			map.Handle = name;	
		}
		


		/// <summary>
		/// Maps the names that get_input_range_name produces back to ranges; any other text,
		/// including a different letter case, gives a range of type None rather than failing.
		/// </summary>
		protected InputRange get_input_range_from_text(string text) {
			
			switch(text) {
				case "None" : return InputRange.None;
				case "MinusOneToOne" : return InputRange.MinusOneToOne;
				case "OneToMinusOne" : return InputRange.OneToMinusOne;
				case "ZeroToOne" : return InputRange.ZeroToOne;
				case "ZeroToMinusOne" : return InputRange.ZeroToMinusOne;
				case "OneToZero" : return InputRange.OneToZero;
				case "MinusOneToZero" : return InputRange.MinusOneToZero;
				default : return new InputRange(InputRangeType.None);
			}
		}
		
		/// <summary>
		/// Inverse of get_input_range_from_text, used when writing template text; types not listed
		/// print as None.
		/// </summary>
		protected string get_input_range_name(InputRange r) {
			switch(r.Type) {
				case InputRangeType.None : return "None";
				case InputRangeType.MinusOneToOne : return "MinusOneToOne";
				case InputRangeType.OneToMinusOne : return "OneToMinusOne";
				case InputRangeType.ZeroToOne : return "ZeroToOne";
				case InputRangeType.ZeroToMinusOne : return "ZeroToMinusOne";
				case InputRangeType.OneToZero : return "OneToZero";
				case InputRangeType.MinusOneToZero : return "MinusOneToZero";	
				default : return "None";
			}
		}

		private static Dictionary<string, int> bpn;
		
		/// <summary>
		/// Reads one key: value pair per line. Blank lines, lines without exactly one non-empty
		/// value, and unknown keys are ignored, and a later line with the same key overwrites an
		/// earlier one. For example, 'LowerDeadZone: 0.2' splits into 'LowerDeadZone' and '0.2' and
		/// sets LowerDeadZone to 0.2.
		/// </summary>
		protected InputControlMapping parse_mapping_desc(string desc) {
			InputControlMapping mapping = new InputControlMapping();
			StringReader stringReader = new StringReader(desc);
			string line = null;
			while( (line = stringReader.ReadLine()) != null) {
				line = line.Trim();
				if(line.Length == 0) continue;
				
				// Empty pieces are dropped, so 'Source:' yields one part and is skipped below,
				// while a value holding another colon yields three parts and the whole line is
				// skipped.
				string[] parts = line.Split(new char[]{':'}, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < parts.Length; i++) {
					parts[i] = parts[i].Trim();
				}
				
				if(parts.Length != 2 || parts[1].Length == 0) continue;
				
				switch(parts[0]) {
					case "Source" : 
						mapping.Source = UnityInputDeviceProfile.m_sources[parts[1]];
						break;
					case "LowerDeadZone" :
						{
							float v;
							// A value that does not parse as a float (TryParse follows the current
							// culture) leaves the mapping's existing dead zone in place.
							bool r = float.TryParse(parts[1], out v);
							if(r == true) {
								mapping.LowerDeadZone = v;
							}			 
						}
						break;
					case "UpperDeadZone" :
						{
							float v;
							bool r = float.TryParse(parts[1], out v);
							if(r == true) {
								mapping.UpperDeadZone = v;
							}			 
						}
						break;
					case "SourceRange" :
						mapping.SourceRange = this.get_input_range_from_text(parts[1]);
						break;
				}	
			}
			return mapping;
		}
		/// <summary>
		/// Both mappings are built from the same text but with their own name, target and target
		/// range. The given source ranges replace any SourceRange line in the text, so one axis can
		/// drive two opposite directions. Each mapping is added only if it has a Source, and the
		/// result is true only when both were added.
		/// </summary>
		protected bool BidirectionalAnalogProc(string spec_text, CustomDORNEMEXUnityInputDeviceProfile profile, string dir1Name, InputControlType dir1TargetInput, InputRangeType dir1TargetRange, InputRange dir1SourceRange, 
																										  string dir2Name, InputControlType dir2TargetInput, InputRangeType dir2TargetRange, InputRange dir2SourceRange) {
			CustomDORNEMEXInputControlSpecification dir1Spec = new DORNEMEXAnalogInputControlSpecification(dir1Name, dir1TargetInput, dir1TargetRange);
			CustomDORNEMEXInputControlSpecification dir2Spec = new DORNEMEXAnalogInputControlSpecification(dir2Name, dir2TargetInput, dir2TargetRange);
			
			InputControlMapping dir1Map = dir1Spec.make_map(spec_text);
			InputControlMapping dir2Map = dir2Spec.make_map(spec_text); 

			dir1Map.SourceRange = dir1SourceRange;
			dir2Map.SourceRange = dir2SourceRange;
			
			bool valid = true;
			if(dir1Map.Source != null) {
				profile.MutableAnalogMappings.Add(dir1Map);
			} else {
				valid = false;
			}
			if(dir2Map.Source != null) {
				profile.MutableAnalogMappings.Add(dir2Map);
			} else {
				valid = false;
			}
						
			return valid;
		}
	}

	public class DORNEMEXButtonInputControlSpecification : CustomDORNEMEXInputControlSpecification {

		public DORNEMEXButtonInputControlSpecification(string name = "", InputControlType targetInput = InputControlType.None, InputRangeType targetRange = InputRangeType.None) :
			base(name, targetInput, targetRange, CustomDORNEMEXInputControlSpecification.InputType.BUTTON) {
		}

		/// <summary>
		/// Returns false and leaves the profile unchanged when the text named no Source.
		/// </summary>
		public override bool DoProc(string spec_text, CustomDORNEMEXUnityInputDeviceProfile profile) {
			InputControlMapping map = make_map(spec_text);

			if(map.Source != null) {
				profile.MutableButtonMappings.Add(map);
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// A null map, or a Source with no known name, writes an empty Source value, which
		/// parse_mapping_desc skips when reading it back.
		/// </summary>
		public override string GetDeviceProfileTemplateText(InputControlMapping map) {
			StringBuilder sb = new StringBuilder(512);
			sb.Append("Control: " + name + "\r\n");
			if(map == null || !UnityInputDeviceProfile.m_source_names.ContainsKey(map.Source)) {
				sb.AppendFormat("\tSource: \r\n");
			} else {
				sb.AppendFormat("\tSource: {0}\r\n", UnityInputDeviceProfile.m_source_names[map.Source]);			
			}
			sb.Append("End Control\r\n");
			return sb.ToString();
		}
	}

	public class DORNEMEXAnalogInputControlSpecification : CustomDORNEMEXInputControlSpecification {
			
		public DORNEMEXAnalogInputControlSpecification(string name = "", InputControlType targetInput = InputControlType.None, InputRangeType targetRange = InputRangeType.None) :
			base(name, targetInput, targetRange, CustomDORNEMEXInputControlSpecification.InputType.ANALOG) {
			
		}

		public override bool DoProc(string spec_text, CustomDORNEMEXUnityInputDeviceProfile profile) {
			InputControlMapping map = make_map(spec_text);

			if(map.Source != null) {
				profile.MutableAnalogMappings.Add(map);
				return true;
			}
			
			return false;
		}

		
		/// <summary>
		/// Adds the analog keys after Source. With a null map the dead zones default to 0.00 and
		/// 1.00 and SourceRange is left blank. Dead zones print with two decimals, so 0.2 is
		/// written as '0.20'.
		/// </summary>
		public override string GetDeviceProfileTemplateText(InputControlMapping map) {
			StringBuilder sb = new StringBuilder(512);
			sb.Append("Control: " + name + "\r\n");
			if(map == null || !UnityInputDeviceProfile.m_source_names.ContainsKey(map.Source)) {
				sb.AppendFormat("\tSource: \r\n");
			} else {
				sb.AppendFormat("\tSource: {0}\r\n", UnityInputDeviceProfile.m_source_names[map.Source]);			
			}
			sb.AppendFormat("\tSourceRange: {0}\r\n", map == null ? string.Empty : this.get_input_range_name(map.SourceRange));
			sb.AppendFormat("\tLowerDeadZone: {0:0.00}\r\n", map == null ? 0.0f : map.LowerDeadZone);
			sb.AppendFormat("\tUpperDeadZone: {0:0.00}\r\n", map == null ? 1.0f : map.UpperDeadZone);

			sb.Append("End Control\r\n");
			return sb.ToString();
		}	
	}
}
