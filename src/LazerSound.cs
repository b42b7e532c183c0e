using UnityEngine;

public class LazerSound : MonoBehaviour
{
        [SerializeField] private AudioClip lazerLoop, lazerStart, lazerEnd;
        public static LazerSound instance;
        //lasers that fired this frame
        public int lazerNumber;
        private bool lazerStarted;
        private bool isLooping;
        private void Awake() {
                if(instance == null)
                        instance = this;
        }
        //A laser came on: the start sound, once for each time the lasers start firing
        public void StartLazer() {
                if(lazerStarted)
                        return;
                lazerStarted = true;
                SoundManager.instance.PlaySound(lazerStart);
        }
        //A laser fired this frame: the loop plays while any laser fires
        public void AddLazer() {
                lazerNumber++;
                isLooping = true;
                SoundManager.instance.PlayLoop(lazerLoop);
        }
        //No laser fired this frame (out of ammo, off the cube, paused): the lasers have stopped
        private void LateUpdate() {
                if(lazerNumber == 0 && (lazerStarted || isLooping))
                        StopLazers();
                lazerNumber = 0;
        }
        public void StopLazers() {
                lazerNumber = 0;
                lazerStarted = false;
                if(!isLooping)
                        return;
                isLooping = false;
                SoundManager.instance.PlaySound(lazerEnd);
                SoundManager.instance.StopLoop(lazerLoop);
        }
}
