public static class InControlHelper
{
	public static bool IsEscPressed { get { return false; } }
	public static bool IsLeftClicked { get { return false; } }
	public static bool IsRightClicked { get { return false; } }
	public static bool IsUpClicked { get { return false; } }
	public static bool IsDownClicked { get { return false; } }
}
