using UnityEngine;

public class ShakeScript : MonoBehaviour
{
    // handles shaking between any map panel descriptions

    [SerializeField] private Transform trans; // transform component of gameobject
    /// <summary>
    /// shakeOffset is degrees of Z rotation. shakeSpeed has no initialiser, and at 0 the sine stays
    /// 0, so there is no visible shake.
    /// </summary>
    [SerializeField] private float shakeSpeed, shakeOffset = 15; // speed and offset of shake
    [Range(0f,1f)]
    [SerializeField] private float shakeDecrease = 0.5f; // decrease in shake as time goes on
    [SerializeField] private float shakeTime = 0.4f; // time shake goes for
    private float shakeMultiplier = 1f;
    private float time;
    private bool shake;

    private void Start()
    {
        ResetValues();
    }
    
    void Update()
    {
        if(!shake)
        {//if we're not shaking, no need to run this code
            return;
        }
        time = time + Time.deltaTime; //time
        // Raising decrease to deltaTime makes decay frame-rate independent: after one second the
        // amplitude is multiplied by shakeDecrease, so 0.5 halves it.
        shakeMultiplier = shakeMultiplier * Mathf.Pow(shakeDecrease, Time.deltaTime); // shake decrease, per second
        // shakeTime also scales the sine frequency, so changing the duration changes the speed.
        trans.transform.rotation = Quaternion.Euler(0, 0, shakeOffset * shakeMultiplier * Mathf.Sin(time * shakeTime * shakeSpeed)); // shake motion based on rotation
        if(time < shakeTime)
        {
            return;
        }
        ResetValues(); // if shake time finished it will reset
    }

    public void StartShake()
    {
        // Calling again mid-shake does not restart the timer.
        shake = true;
    }
    public void EndShake()
    {
        ResetValues();
    }

    private void ResetValues()
    {// sets defults
        trans.transform.rotation = Quaternion.Euler(0, 0, 0);
        shakeMultiplier = 1f;
        time = 0f;
        shake = false;
    }
}
