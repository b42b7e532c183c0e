using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

// a toggle button is one where it only has one state it can emmanate from the player being required to press it twice to undo something. Examples include the toggles of various ores, they can act as off or on
public class ToggleBoolean : MonoBehaviour
{
    // this is the boolean at the heart of the toggle which stores the data on and off between saves and state names for inspector reasons
    [SerializeField] private BoolHolder holder;
    // actual toggle gameobject components
    [SerializeField] private Toggle toggle;
    // if an event from this toggle needs to immediately do something then the eventBool (shown below) is invoked whenever the toggle is pressed with the listeners assigned in inspector
    [SerializeField] private EventBool onChanged; // EventBool is a custom UnityEvent of bool types




    void OnEnable()
    {
        // sets toggle state to whatever bool is stored in the scriptable object class
        toggle.isOn = holder.Value;
        if(onChanged != null)
        {// if there needs to be something that happens (ore toggle does something) then the listener subscribes to the changed automatically when needed
        // Added on every enable and removed in OnDisable; the pairing stops listeners from
        // stacking into repeated invocations.
        toggle.onValueChanged.AddListener(CarryOutEvent); 
        }
    }
    // occurs on the UI button whenever the toggle is pressed
    public void UpdateBool()
    {
        // changes the boolean stored in the scriptable object 
        holder.Value = toggle.isOn;
    }

   
    private void CarryOutEvent(bool value)
    {// when the button is pressed a listener will get invoked along with its listeners with the OnChange event. When this function is called it invokes the boolean change with the inspector assigned listeners
        onChanged.Invoke(value);
    }


    private void OnDisable()
    {
        if(onChanged != null)
        {
            toggle.onValueChanged.RemoveListener(CarryOutEvent); 
        }
    }
}

/// <summary>
/// A non-generic subclass lets Unity serialize the event and show it in the inspector.
/// </summary>
[System.Serializable] public class EventBool : UnityEvent<bool>{
    // custom event used for UI buttons that require a bool to be sent through the event button
}
