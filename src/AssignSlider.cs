/*
 * Keeps a slider and a SettingsHolder value in step: the holder seeds the slider once on Awake,
 * and every slide writes back.
 */
using UnityEngine;
using UnityEngine.UI;

public class AssignSlider : MonoBehaviour
{
    [SerializeField] private Slider slider;
    [SerializeField] private SettingsHolder settingsHolder;
    private void Awake() {
        slider.value = settingsHolder.Value;
    }

    public void OnSlide()
    {
        settingsHolder.Value = slider.value;
    }
}
