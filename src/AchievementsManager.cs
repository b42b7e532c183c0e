/*
 * An empty MonoBehaviour component that declares no fields or methods.
 */
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class AchievementsManager : MonoBehaviour
{
}
