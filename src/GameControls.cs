using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions: the action map Player, whose MousePosition reads the pointer.
/// </summary>
public class GameControls
{
    public PlayerActions Player { get; } = new PlayerActions();

    public void Enable()
    {
        Player.MousePosition.Enable();
    }

    public void Disable()
    {
        Player.MousePosition.Disable();
    }

    public class PlayerActions
    {
        public InputAction MousePosition { get; } = new InputAction("MousePosition", binding: "<Mouse>/position");
    }
}
