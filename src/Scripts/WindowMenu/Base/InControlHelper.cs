using InControl;

// the menu keys of the active device, each true during the frame it was pressed
public static class InControlHelper
{
	public static bool IsEscPressed { get { return InputManager.ActiveDevice.Back.WasPressed; } }
	public static bool IsLeftClicked { get { return InputManager.ActiveDevice.DPadLeft.WasPressed; } }
	public static bool IsRightClicked { get { return InputManager.ActiveDevice.DPadRight.WasPressed; } }
	public static bool IsUpClicked { get { return InputManager.ActiveDevice.DPadUp.WasPressed; } }
	public static bool IsDownClicked { get { return InputManager.ActiveDevice.DPadDown.WasPressed; } }
}
