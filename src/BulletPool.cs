/*
 * Preallocates inactive bullets under GameLogic and, on each OnSpawnBullets notification,
 * activates up to two of them at the notification's two fire points with the given source and
 * damage.
 */
using UnityEngine;

public class BulletPool : MonoBehaviour 
{
    public GameObject BulletPrefab;
    public int PoolSize = 30;

    GameObject[] Bullets;

    void Start () 
    {
        Bullets = new GameObject[PoolSize];
        Transform gameLogic = GameObject.Find("GameLogic").transform;

        for (int i = 0; i < PoolSize; i++)
        {
            Bullets[i] = Instantiate (BulletPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            Bullets[i].transform.parent = gameLogic;
            Bullets[i].SetActive (false);
        }

        NotificationCenter.defaultCenter.addListener(OnPlaceBullet, NotificationType.OnSpawnBullets);
    }

    void OnDestroy()
    {
        NotificationCenter.defaultCenter.removeListener(OnPlaceBullet, NotificationType.OnSpawnBullets);    
    }

    void OnPlaceBullet (Notification note)
    {
        BulletNotification bulletInfo = note as BulletNotification;

        // Bullets travel at twice the speed given in the notification.
        float bulletSpeed = bulletInfo.speed * 2.0f;

        int next = -1;
        int next2 = -1;

        // Collects the first two inactive bullets; if only one is free only firstPoint fires, and
        // if none are free nothing fires.
        for (int i = 0; i < Bullets.Length; i++)
        {
            if (!Bullets[i].activeInHierarchy)
            {
                if (next < 0)
                {
                    next = i;
                }
                else
                {
                    next2 = i;
                    break;
                }
            }
        }

        if (next >= 0)
        {
            ConfigureBullet(next, bulletInfo.sourceOfFire, bulletSpeed, bulletInfo.damage, bulletInfo.firstPoint);
        }
        if (next2 >= 0)
        {
            ConfigureBullet(next2, bulletInfo.sourceOfFire, bulletSpeed, bulletInfo.damage, bulletInfo.secondPoint);
        }
    }

    void ConfigureBullet (int bulletIndex, string source, float bulletSpeed, float damage, Vector3 position)
    {
        // verifySource must run after source and speed are set, since it derives moveDirection
        // from them.
        Bullets[bulletIndex].SetActive (true);
        Bullets[bulletIndex].transform.position = position;

        Bullet bulletScript = Bullets[bulletIndex].GetComponent<Bullet>();
        bulletScript.SourceOfFire = source;
        bulletScript.BulletSpeed = bulletSpeed;
        bulletScript.BulletDamage = damage;
        bulletScript.verifySource();
    }  
}
