// Stand-in for NGUI's NGUIMath (not NGUI's code): only the integer angle wrap the scripts call.
public static class NGUIMath
{
	/// <summary>The angle brought into 0..359.</summary>
	public static int WrapAngle360(int i_Angle)
	{
		int angle = i_Angle % 360;
		return angle < 0 ? angle + 360 : angle;
	}
}
