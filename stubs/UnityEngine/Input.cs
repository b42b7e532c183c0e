// Stand-in for Unity's legacy Input class and the Input System's InputAction and Mouse, with state that the
// host sets through Host. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<int> held = new HashSet<int>(), down = new HashSet<int>(), up = new HashSet<int>();
        internal static float scroll;
        public static Vector3 mousePosition => InputSystem.Mouse.current.position.ReadValue();
        public static bool GetMouseButtonDown(int button) => down.Contains(button);
        public static bool GetMouseButtonUp(int button) => up.Contains(button);
        /// <summary>
        /// Any other axis reads 0 here; Unity reads its configured axes and throws for an undefined
        /// name.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scroll : 0f;
        internal static void EndFrame() { down.Clear(); up.Clear(); scroll = 0; InputSystem.Mouse.current.delta.value = Vector2.zero; InputSystem.Mouse.current.scroll.value = Vector2.zero; }
    }
}

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button }

    public class Vector2Control
    {
        internal Vector2 value;
        public Vector2 ReadValue() => value;
    }

    public class Mouse
    {
        public static Mouse current { get; internal set; } = new Mouse();
        public readonly Vector2Control position = new Vector2Control(), delta = new Vector2Control(), scroll = new Vector2Control();
    }

    // An action bound to one control path, e.g. "<Mouse>/leftButton", "<Keyboard>/1" or "<Mouse>/position".
    public class InputAction
    {
        internal static readonly List<InputAction> All = new List<InputAction>();
        public string name { get; }
        public string binding { get; }
        public InputActionType type { get; }
        public bool enabled { get; private set; }
        internal object value;
        public event Action<CallbackContext> started, performed, canceled;

        public InputAction(string name = null, InputActionType type = InputActionType.Button, string binding = null)
        {
            this.name = name; this.type = type; this.binding = binding;
            All.Add(this);
        }
        public void Enable() => enabled = true;
        public void Disable() => enabled = false;
        public void Dispose() { enabled = false; All.Remove(this); } // let go: the host reaches it no more

        public T ReadValue<T>() where T : struct
        {
            if (binding == "<Mouse>/position") return (T)(object)Mouse.current.position.value;
            if (binding == "<Mouse>/scroll") return (T)(object)Mouse.current.scroll.value;
            // A value of another type gives default here; Unity throws when the type does not
            // match the control's.
            return value is T t ? t : default;
        }

        internal void Press(object v)
        {
            if (!enabled) return;
            value = v;
            var ctx = new CallbackContext(this);
            started?.Invoke(ctx);
            performed?.Invoke(ctx);
        }
        internal void Release()
        {
            if (!enabled) return;
            value = null;
            canceled?.Invoke(new CallbackContext(this));
        }

        public struct CallbackContext
        {
            readonly InputAction owner;
            internal CallbackContext(InputAction action) { owner = action; }
            public T ReadValue<T>() where T : struct => owner.ReadValue<T>();
        }
    }
}
