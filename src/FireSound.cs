/*
 * Plays fire sounds with one shared loop that runs while any fire is active. There are two
 * tracking schemes: AddFire and EndFire without arguments keep a counter, while the GameObject
 * overloads keep a set so each object counts once. OnReset clears both and stops the loop. The
 * static instance is set by the first FireSound to wake.
 */
using System.Collections.Generic;
using UnityEngine;

public class FireSound : MonoBehaviour
{
        [SerializeField] private AudioClip fireLoop,fireSound,fireStart;
        public static FireSound instance;
        private HashSet<GameObject> set;
        public int fireNumber; 
        private void Awake() {
                if(instance == null)
                        instance = this;
                set = new HashSet<GameObject>();
        }
        public void AddFire() {
                fireNumber++;
                SoundManager.instance.PlaySound(fireStart);
                SoundManager.instance.PlayLoop(fireLoop);
        }
        public void EndFire() {
                fireNumber--;
                SoundManager.instance.PlaySound(fireSound);
                if(fireNumber > 0) 
                        return;
                SoundManager.instance.StopLoop(fireLoop);
        }


        //Set version
        public void AddFire(GameObject obj) {
                // The start sound and loop are requested on every call, even for an object already
                // in the set.
                SoundManager.instance.PlaySound(fireStart);
                SoundManager.instance.PlayLoop(fireLoop);
                if(set.Contains(obj))
                        return;
                set.Add(obj);
        }
        public void EndFire(GameObject obj) {
                // The end sound plays even for an object that was never added, but only a
                // registered object can bring the set to empty and stop the loop.
                SoundManager.instance.PlaySound(fireSound);
                if(!set.Contains(obj))
                        return;
                set.Remove(obj);
                
                if(set.Count > 0)
                        return;

                SoundManager.instance.StopLoop(fireLoop);
                
        }


        public void OnReset() {
                if(set != null)
                        set.Clear();
                if(SoundManager.instance != null)
                        SoundManager.instance.StopLoop(fireLoop);
                // The end sound is played only if the counter showed active fires; the contents of
                // the set do not affect it.
                if(fireNumber > 0 && SoundManager.instance != null)
                        SoundManager.instance.PlaySound(fireSound);
                fireNumber = 0;
        }

}
