/*
 * Per-weapon settings asset covering movement, damage, fire, sinking, lazer, camera shake and
 * support chances, with start values kept beside many of the values. SpriteFrame pairs a sprite
 * with a float time. ClusterData, DroneData and LightningData extend this class.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TowerModuleGame
{
    [System.Serializable]
    public class SpriteFrame
    {
        public Sprite sprite;
        public float time;
    }

    [CreateAssetMenu(fileName = "WeaponPrefData", menuName = "Scriptable Objects/WeaponPrefData")]
    public class WeaponPrefData : ScriptableObject
    {

        public float damage;
        public float startDamage;
        public float speed;
        public float gravityScale;
        public float maxSpeed;
        public MoveType moveType;
        public float explosionRadius;
        public float fireRadius;
        public float startFireRadius;
        /// <summary>
        /// Range keeps the inspector value between 0 and 1.
        /// </summary>
        [Range(0, 1)] public float fireChance;
        public float startFireChance;
        public float hitRateSink;
        public float startHitRateSink;
        public float sinkSpeed;
        public int sinkDepth;
        public int startSinkDepth;
        public float sinkDamage;
        /// <summary>
        /// Serialized arrays of damage offsets; damagePoints below is a HashSet that Unity does not
        /// serialize, so it starts empty.
        /// </summary>
        [SerializeField] public Vector3Int[] StartDamagePoints;
        [SerializeField] public Vector3Int[] FullDamagePoints;
        public HashSet<Vector3Int> damagePoints = new HashSet<Vector3Int>();

        //animation info
        public AnimationClip mainAnim;
        public AnimationClip sideAnim;
        public AnimationClip blockAnim;
        public Texture mainTexture;
        public Texture sideTexture;
        public Texture blockEffect;

        //laxer info
        public float lazerRate;
        public int startLazerPenetration;
        public int lazerPenetration;

        //camera shake
        public float shakeDuration;
        public float shakeMagnitude;

        public int explodeRadius;
        public SupportBlockData supportData;
        public float supportChance;
        public float startSupportChance;
        public BulletType bulletType;
        public float tickNumber;
        public float startTickNumber;

        public enum BulletType
        {
            sniper,
            machineGun,
            pistol,
        }

        public enum MoveType
        {
            sink,
            explodeImpact,
            continuousImpact,
            bullet,

        }

        public enum FireType
        {
            none,
            blue,
            red,
            yellow,

        }

    }
}
