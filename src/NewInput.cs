/*
 * Builds the player controls once, keeps this object alive across scene loads and enables them. On
 * destroy it disables the controls and releases them.
 */
using UnityEngine;

public class NewInput : MonoBehaviour
{
    [SerializeField] private PlayerInput input;
    void Awake()
    {
        
        // The controls are created before Value is enabled below.
        input.NewPlayerControls();
        
        DontDestroyOnLoad(gameObject);
        input.Value.Enable();
        
    }

  private void OnDestroy() {
    input.Value.Disable();
    input.DisableControls();
  }
}
