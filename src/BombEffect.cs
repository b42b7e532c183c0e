/*
 * Plays a bomb explosion by stepping the bomb's own renderer through blast frames while pooled
 * sprite animations are scattered at random points around the bomb, then destroys the object.
 * StartEffect stores the centre and starts BlowUp, which calls SpawnBlowUps once for the blast
 * wave and once for the main explosion. A spawn point is kept only if its rounded grid cell is in
 * blowPositions and not in blockPositions.
 */
using System;
using System.Collections;
using UnityEngine;

public class BombEffect : MonoBehaviour
{
    [SerializeField] private Sprite[] sprites;
    [SerializeField] private Sprite[] blowSprites;
    [SerializeField] private int blowNumber;
    [SerializeField] private int number;
    [SerializeField] private float blowMinScale;
    [SerializeField] private float blowMaxScale;
    [SerializeField] private float blowRadius;
    [SerializeField] private float blowWaitMultiplier;
    [SerializeField] private float waitMultiplier;
    [SerializeField] private float seconds;
    [SerializeField] private float blowSeconds;
    [SerializeField] private float minScale;
    [SerializeField] private float maxScale;
    [SerializeField] private HashIntVector3D blockPositions;
    [SerializeField] private HashIntVector3D blowPositions;
    [SerializeField] private ObjectPool pool;
    [SerializeField] private SpriteRenderer spr;

    private Vector3 bombPosition;
    private Coroutine coroutine;

    public void StartEffect(WeaponPrefData weaponPrefData, Vector3 position)
    {
        // Must be set before BlowUp runs, because SpawnBlowUps offsets every spawn point from it.
        bombPosition = position;
        StartCoroutine(BlowUp(weaponPrefData));
    }

    private IEnumerator BlowUp(WeaponPrefData weaponPrefData)
    {
        SpawnBlowUps(blowSprites, blowNumber, blowRadius, blowSeconds, blowWaitMultiplier, weaponPrefData, blowMinScale, blowMaxScale);
        // The spawned animations run on their own while this loop shows each blast frame for
        // blowSeconds, so 5 frames at 0.1 s take 0.5 s.
        for(int i=0; i<blowSprites.Length; i++)
        {
            spr.sprite = blowSprites[i];
            yield return new WaitForSeconds(blowSeconds);

        }
        spr.sprite = null;
        // A radius multiplier of 1 keeps this wave within explosionRadius, while the first wave is
        // scaled by blowRadius.
        SpawnBlowUps(sprites, number, 1, seconds, waitMultiplier, weaponPrefData, minScale, maxScale);
        // Waits for the delayed spawns before destroying. For example, seconds 0.1, 8 sprites and
        // radius 2 give 0.8 + 12 + 1 = 13.8 s.
        yield return new WaitForSeconds((seconds * sprites.Length) + 3 * Mathf.Pow(weaponPrefData.explosionRadius, 2) + 1);
        Destroy(gameObject);
    }

    private void SpawnBlowUps(Sprite[] sprites, int number, float radiusMultiplier, float seconds, float waitMultiplier, WeaponPrefData weaponPrefData, float minScale, float maxScale)
    {
        // The number of attempts grows with the square of the radius, so number 4 and radius 3
        // give 36 attempts. Points rejected by the position checks below lower the count actually
        // spawned.
        for (int i = 0; i < number * Mathf.Pow(weaponPrefData.explosionRadius, 2); i++)
        {
            //instantiating sprite effects
            //generating a random point in a sphere "a ball overlapping the screen" - pointing towards centre
            Vector3 posInSphere = UnityEngine.Random.insideUnitSphere * weaponPrefData.explosionRadius * radiusMultiplier;
            float sqrDistanceFromCenter = posInSphere.sqrMagnitude;
            // The delay grows with squared distance, so points farther out start later. For
            // example, squared distance 4, waitMultiplier 2 and radius 2 give a delay of 1.
            float delTiming = sqrDistanceFromCenter / waitMultiplier / weaponPrefData.explosionRadius;

            //get the new position of the animated explosion relative to its parent pos
            Vector3 pos = bombPosition + posInSphere;

            float scale = UnityEngine.Random.Range(minScale, maxScale);
            if (!DoesContain(pos, blockPositions) && DoesContain(pos, blowPositions))
            {
                pool.CreateObject(pos, scale).StartAnimation(sprites, seconds, delTiming);
            }
        }
    }

    private bool DoesContain(Vector3 position, HashIntVector3D hashes)
    {
        // Rounds each axis to the nearest integer with halves going away from zero (2.5 becomes 3,
        // -2.5 becomes -3), then looks the result up as a grid cell.
        return hashes.Value.Contains(new Vector3Int((int)System.Math.Round(position.x, MidpointRounding.AwayFromZero), (int)System.Math.Round(position.y, MidpointRounding.AwayFromZero), (int)System.Math.Round(position.z, MidpointRounding.AwayFromZero)));
    }

    private void OnDestroy()
    {
        if(coroutine == null)
        {
            return;
        }
        StopCoroutine(coroutine);
    }
}
