// Stand-in for Unity's packages that the game uses: the Input System's InputAction, read from the
// stand-in mouse that Engine holds, and TextMeshPro's UI text.
using UnityEngine;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        private readonly string _binding;
        private bool _enabled;

        public InputAction(string name = null, string binding = null) => _binding = binding;

        public void Enable() => _enabled = true;
        public void Disable() => _enabled = false;

        // Only the mouse position has a device behind it; a disabled action reads nothing.
        public TValue ReadValue<TValue>() where TValue : struct =>
            _enabled && _binding == "<Mouse>/position" && Engine.mousePosition is TValue value ? value : default;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}
