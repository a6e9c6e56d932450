// Stand-in for the InControl input plug-in, written from the game's callers because the plug-in is not available.
namespace InControl
{
    public class InputManager
    {
        public static InputDevice ActiveDevice { get; } = new InputDevice();
    }

    /// <summary>The active pad; the keyboard's Esc and arrow keys reach it as Back and the D-pad.</summary>
    public class InputDevice
    {
        public InputControl Command { get; } = new InputControl();
        public InputControl Back { get; } = new InputControl();
        public InputControl DPadLeft { get; } = new InputControl();
        public InputControl DPadRight { get; } = new InputControl();
        public InputControl DPadUp { get; } = new InputControl();
        public InputControl DPadDown { get; } = new InputControl();
    }

    public class InputControl
    {
        /// <summary>True during the frame the control was pressed; the host sets it and clears it after the frame.</summary>
        public bool WasPressed { get; set; }
    }
}
