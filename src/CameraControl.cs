/*
 * Pans and zooms an orthographic camera over a canvas-sized area. Each frame, Update tracks the
 * right mouse button, reads the legacy scroll axis and then applies a drag. The drag runs only
 * while the button is held and the pointer is not over a UI button, which two shared events
 * report. Zoom runs only in the Upgrade section. After every pan or zoom the camera is clamped, so
 * its view stays inside the canvas rectangle.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class CameraControl : MonoBehaviour
{
    [SerializeField] private float speed;
    [SerializeField] private Camera cam;
    [SerializeField] private float scrollSpeed;
    [SerializeField] public float maxZoom;
    [SerializeField] private float minZoom;
    [SerializeField] private PlayerInput playerControls;
    [SerializeField] private float dragSpeed;
    [SerializeField] public RectTransform canvas;
    
  [SerializeField] private EmptyEvent onMouseEnterButton;
  [SerializeField] private EmptyEvent onMouseLeaveButton;

  [SerializeField] public SectionManager sectionManager;
    float zoom;
    /// <summary>
    /// Set and cleared by the enter and leave button events, so dragging stops while the pointer is
    /// over a button.
    /// </summary>
    bool mouseInButton;
    bool isMouseDown;
    float scroll;
    void Awake()
    {
        // These subscriptions are paired with the removals in OnDestroy, so the shared events keep
        // no handlers on a destroyed camera.
        onMouseEnterButton.Value +=MouseInButton;
        onMouseLeaveButton.Value +=MouseExitButton;
    }

    void Update()
    {
        // Button 1 is the right mouse button, and holding it is the only thing that enables
        // dragging.
        if(Input.GetMouseButtonDown(1))
        {
            MouseClicked();
        }
        if(Input.GetMouseButtonUp(1))
        {
            MouseUnClicked();
        }
        // Zoom is fed every frame, including frames with zero scroll, which leave the size
        // unchanged but still re-clamp the position.
        CameraScroller(Input.GetAxis("Mouse ScrollWheel"));

         MouseMoved();
    }

    void MouseUnClicked()
    {
        isMouseDown = false;
    }
    void MouseClicked()
    {
        isMouseDown = true;
    }
    void MouseInButton()
    {
        mouseInButton = true;
    }

    void MouseExitButton()
    {
        mouseInButton = false;
    }

    public void MouseMoved()
    {
        Vector2 mousePosition = playerControls.Value.UIController.MousePosition.ReadValue<Vector2>();
        Vector2 moveTo = Vector2.zero;
       
        Vector2 mouseDelta = Mouse.current.delta.ReadValue();
        
        // Drag speed grows with zoom-out, so a pan covers a similar share of the screen; for
        // example, size 5, maxZoom 10 and dragSpeed 2 give 5/10*2 = 1.
        float ratio = cam.orthographicSize/maxZoom * dragSpeed;
        
        // The mouse delta is negated so the view moves against the pointer, which makes the scene
        // appear to follow the drag.
        moveTo = new Vector2(-mouseDelta.x , -mouseDelta.y) * ratio;

        // The move is worked out before these checks, but it is only applied when the button is
        // held and the pointer is off any button.
        if(!isMouseDown)
            return;

        if(mouseInButton)
            return;

        Move(moveTo);
        
        
    }
    void Move(Vector2 direction)
    {

        transform.position = transform.position + new Vector3(direction.x , direction.y , 0) * Time.deltaTime;
        ClampCameraToGrid();
    }
   
    /// <summary>
    /// The half-extents of the view are orthographicSize vertically and orthographicSize times
    /// aspect horizontally; CheckIfIn.ClampInRectangle receives them with the canvas size and
    /// position and returns the x and y to use.
    /// </summary>
    void ClampCameraToGrid()
    {

        float distanceToSideX = cam.orthographicSize * cam.aspect;
        float distanceToSideY = cam.orthographicSize;

        Vector3 currentPos = transform.position;
        
       Vector2 moveTo =  CheckIfIn.ClampInRectangle(currentPos , new Vector2(distanceToSideX , distanceToSideY) ,new Vector2(canvas.rect.width , canvas.rect.height) ,canvas.transform.position);
        
        // The depth is kept from the current position, so clamping only moves x and y.
        cam.transform.position = new Vector3(moveTo.x , moveTo.y , currentPos.z);
    }

    void ScrollCamera()
    {
        if(sectionManager.currentSection != SectionManager.Sections.Upgrade)
            return;

        // Positive scroll lowers orthographicSize, which zooms in; the clamp keeps it between
        // minZoom and maxZoom.
        cam.orthographicSize -= scroll * scrollSpeed * (Time.deltaTime);
        cam.orthographicSize = Mathf.Clamp(cam.orthographicSize , minZoom , maxZoom);
        // A new size changes the view extents, so the position is clamped again.
        ClampCameraToGrid();
    }

    /// <summary>
    /// This overload takes an input-action callback and reads the value as a float; the float
    /// overload below is the one Update calls.
    /// </summary>
    void CameraScroller(InputAction.CallbackContext context)
    {
        scroll = context.ReadValue<float>();
        ScrollCamera();
    }
    void CameraScroller(float scroll)
    {
        this.scroll = scroll;
        ScrollCamera();
    }

    void OnDestroy() {
        onMouseEnterButton.Value -= MouseInButton;
        onMouseLeaveButton.Value -=MouseExitButton;
    }
  
}
