// The input actions class that Unity's Input System generates from the project's PlayerControls actions asset
// (maps WeaponController and UIController), written out by hand: each action is the Input System's
// InputAction bound to its one control.
using System;
using UnityEngine.InputSystem;

public partial class @PlayerControls : IDisposable
{
    /// <summary>
    /// Each action gets exactly one binding path. Input System actions start disabled, so none of
    /// them reads input until Enable is called.
    /// </summary>
    public @PlayerControls()
    {
        // WeaponController
        m_WeaponController_LeftMouseDown = new InputAction("LeftMouseDown", InputActionType.Button, "<Mouse>/leftButton");
        m_WeaponController_RightMouseDown = new InputAction("RightMouseDown", InputActionType.Button, "<Mouse>/rightButton");
        m_WeaponController__1 = new InputAction("1", InputActionType.Button, "<Keyboard>/1");
        m_WeaponController__2 = new InputAction("2", InputActionType.Button, "<Keyboard>/2");
        m_WeaponController__3 = new InputAction("3", InputActionType.Button, "<Keyboard>/3");
        m_WeaponController__4 = new InputAction("4", InputActionType.Button, "<Keyboard>/4");
        m_WeaponController__5 = new InputAction("5", InputActionType.Button, "<Keyboard>/5");
        // UIController
        m_UIController_MousePosition = new InputAction("MousePosition", InputActionType.Value, "<Mouse>/position");
    }

    /// <summary>
    /// A new array is built on each access, listing every action once. Dispose, Enable and Disable
    /// all go through it, so an action added to the class must also be listed here, or it will
    /// never be enabled or freed.
    /// </summary>
    private InputAction[] AllActions => new[]
    {
        m_WeaponController_LeftMouseDown, m_WeaponController_RightMouseDown,
        m_WeaponController__1, m_WeaponController__2, m_WeaponController__3, m_WeaponController__4, m_WeaponController__5,
        m_UIController_MousePosition
    };

    /// <summary>
    /// Disposing frees each action's resources, and the actions must not be used afterwards;
    /// PlayerInput.NewPlayerControls makes a fresh set.
    /// </summary>
    public void Dispose()
    {
        foreach (InputAction action in AllActions)
            action.Dispose();
    }

    public void Enable()
    {
        foreach (InputAction action in AllActions)
            action.Enable();
    }

    public void Disable()
    {
        foreach (InputAction action in AllActions)
            action.Disable();
    }

    // WeaponController
    private readonly InputAction m_WeaponController_LeftMouseDown;
    private readonly InputAction m_WeaponController_RightMouseDown;
    private readonly InputAction m_WeaponController__1;
    private readonly InputAction m_WeaponController__2;
    private readonly InputAction m_WeaponController__3;
    private readonly InputAction m_WeaponController__4;
    private readonly InputAction m_WeaponController__5;
    public struct WeaponControllerActions
    {
        private @PlayerControls m_Wrapper;
        public WeaponControllerActions(@PlayerControls wrapper) { m_Wrapper = wrapper; }
        public InputAction @LeftMouseDown => m_Wrapper.m_WeaponController_LeftMouseDown;
        public InputAction @RightMouseDown => m_Wrapper.m_WeaponController_RightMouseDown;
        public InputAction @_1 => m_Wrapper.m_WeaponController__1;
        public InputAction @_2 => m_Wrapper.m_WeaponController__2;
        public InputAction @_3 => m_Wrapper.m_WeaponController__3;
        public InputAction @_4 => m_Wrapper.m_WeaponController__4;
        public InputAction @_5 => m_Wrapper.m_WeaponController__5;
    }
    /// <summary>
    /// A new struct is made on each read, which costs little since it wraps a single reference.
    /// </summary>
    public WeaponControllerActions @WeaponController => new WeaponControllerActions(this);

    // UIController
    private readonly InputAction m_UIController_MousePosition;
    public struct UIControllerActions
    {
        private @PlayerControls m_Wrapper;
        public UIControllerActions(@PlayerControls wrapper) { m_Wrapper = wrapper; }
        /// <summary>
        /// A Value action on the mouse position; reading it as a Vector2 gives screen coordinates
        /// in pixels.
        /// </summary>
        public InputAction @MousePosition => m_Wrapper.m_UIController_MousePosition;
    }
    public UIControllerActions @UIController => new UIControllerActions(this);
}
