/*
 * Drives timed production for furnaces, collectors and crafters on each physics step, and has the
 * miners set their collectors at Start. Each FactoryData has its currentFill drained by
 * processSpeed per second, and when it reaches zero the data's own craft or mine method is called.
 * The object survives scene loads, and the static instance is kept only for the first one.
 */
using UnityEngine;


public class Furnaces : MonoBehaviour
{
        [SerializeField] private FactoryData[] furnacesData;
        [SerializeField] private FactoryData[] collectors;
        [SerializeField] FactoryData[] crafters;
        [SerializeField] private MinerData[] miners;
        public static Furnaces instance;
        private void Start() {
                DontDestroyOnLoad(gameObject);
                if(instance == null) {
                        instance = this;
                }
                SetCollectors();
        }
        private void FixedUpdate() {
                RunFurnaces();
                RunCollectors();
                RunCrafters();
        }
        private void Update() {
                
        }

        private void RunFurnaces() {
                foreach(var data in furnacesData) {
                        if(!data.unlocked || data.paused || data.substanceCreated.amountToCreate <= 0)
                                continue;
                        // Inside FixedUpdate, Time.deltaTime is the fixed step. For example,
                        // processSpeed 2 with a 0.02 s step drains 0.04 per step, so a fill of 1
                        // lasts about 25 steps.
                        data.currentFill -= data.processSpeed * Time.deltaTime;
                        if(data.currentFill <= 0f) {
                                data.FurnaceCraft();
                        }
                }
        }
        private void RunCollectors() {
                foreach(var data in collectors) {
                        if(!data.unlocked)
                                continue;
                        data.currentFill -= data.processSpeed * Time.deltaTime;
                        // Collectors trigger only below zero and ignore the paused flag and
                        // amountToCreate, unlike furnaces and crafters.
                        if(data.currentFill < 0f) {
                                data.MineOre();
                        }
                }
                
        }
        public void SetCollectors() {
                foreach(var miner in miners) {
                        miner.SetCollector();
                }
        }
        private void RunCrafters() {
                foreach(var data in crafters) {
                        // Crafters skip the paused check that furnaces use.
                        if(!data.unlocked || data.substanceCreated.amountToCreate <= 0)
                                continue;
                        data.currentFill -= data.processSpeed * Time.deltaTime;
                        if(data.currentFill <= 0f) {
                                data.FurnaceCraft();
                        }
                }
        }
}
