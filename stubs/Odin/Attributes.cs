// Stand-in for Odin Inspector's Sirenix.OdinInspector and Sirenix.Serialization attributes (not Odin's code): plain markers that only shape the editor's inspector, which does not exist here.
using System;

namespace Sirenix.OdinInspector
{
	public enum InlineEditorModes { GUIOnly }

	public enum InlineEditorObjectFieldModes { Boxed }

	public class ShowInInspectorAttribute : Attribute { }

	public class ReadOnlyAttribute : Attribute { }

	public class HideReferenceObjectPickerAttribute : Attribute { }

	public class HideLabelAttribute : Attribute { }

	public class HideMonoScriptAttribute : Attribute { }

	public class InlinePropertyAttribute : Attribute { }

	/// <summary>
	/// Here and below, constructor arguments are dropped. Odin's attributes keep them in public
	/// members that its inspector drawers read, so nothing here can be read back.
	/// </summary>
	public class BoxGroupAttribute : Attribute { public BoxGroupAttribute(string i_Group, bool i_ShowLabel = true) { } }

	public class PropertyOrderAttribute : Attribute { public PropertyOrderAttribute(float i_Order) { } }

	public class ButtonAttribute : Attribute { public ButtonAttribute(string i_Name = null) { } }

	public class OnValueChangedAttribute : Attribute { public OnValueChangedAttribute(string i_MethodName) { } }

	public class TitleAttribute : Attribute { public TitleAttribute(string i_Title) { } }

	public class LabelTextAttribute : Attribute { public LabelTextAttribute(string i_Text) { } }

	public class InfoBoxAttribute : Attribute { public InfoBoxAttribute(string i_Message, string i_VisibleIfMemberName = null) { } }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class InlineButtonAttribute : Attribute { public InlineButtonAttribute(string i_MethodName, string i_Label = null) { } }

	public class InlineEditorAttribute : Attribute { public InlineEditorAttribute(InlineEditorModes i_Mode, InlineEditorObjectFieldModes i_ObjectFieldMode) { } }

	public class ListDrawerSettingsAttribute : Attribute { public bool ShowIndexLabels { get; set; } }

	public class ValueDropdownAttribute : Attribute { public ValueDropdownAttribute(string i_MemberName) { } }

	public class TabGroupAttribute : Attribute { public TabGroupAttribute(string i_Tab) { } }

	public class HorizontalGroupAttribute : Attribute { public HorizontalGroupAttribute(float i_Width = 0f) { } }

	public class LabelWidthAttribute : Attribute { public LabelWidthAttribute(float i_Width) { } }

	public class OnInspectorGUIAttribute : Attribute { public OnInspectorGUIAttribute(string i_MethodName, bool i_Append = true) { } }
}

namespace Sirenix.Serialization
{
	public class OdinSerializeAttribute : Attribute { }
}
