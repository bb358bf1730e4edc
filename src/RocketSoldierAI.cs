using UnityEngine;

/// <summary>
/// A soldier that fires a rocket at the player every fireInterval seconds while it lives, the level
/// is not paused and the player has health. Each rocket takes rocketDamage from GameManager.MAX_HEALTH
/// and sets isRocketFire, which GameManager reads and clears to show the explosion and shake.
/// </summary>
[System.Serializable]
public class RocketSoldierAI : MonoBehaviour
{
    [System.NonSerialized]
    public static bool isRocketFire = false;
    public float fireInterval = 5;
    public float rocketDamage = 100;
    private float nextFireTime;

    public virtual void Start()
    {
        nextFireTime = Time.time + fireInterval;
    }

    public virtual void Update()
    {
        if (GameManager.isPause || GameManager.MAX_HEALTH <= 0 || Time.time < nextFireTime)
            return;
        nextFireTime = Time.time + fireInterval;
        isRocketFire = true;
        GameManager.MAX_HEALTH -= rocketDamage;
    }
}
