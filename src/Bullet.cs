/*
 * Moves a pooled bullet along z, deactivates it when it leaves its z range, and applies damage on
 * trigger contact with the opposing side. The pool sets source, speed and damage through the
 * write-only properties and then calls verifySource, which turns them into moveDirection.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public GameObject explosion;

    Vector3 moveDirection = Vector3.zero;
    string sourceOfFire = string.Empty;

    float damage;
    float speed;

    Vector3Notification bulletHitMessage;

    void Start ()
    {
        // One notification is reused for every hit; only its position is updated before posting.
        bulletHitMessage = new Vector3Notification(NotificationType.OnEnemyReceiveDamage, transform.position);
    }

    public void verifySource ()
    {
        // Player shots move toward +z and enemy shots toward -z; any other source leaves
        // moveDirection unchanged.
        if (string.Equals(sourceOfFire, "Player"))
        {
            moveDirection = Vector3.forward * speed;
        }
        else if (string.Equals(sourceOfFire, "Enemy"))
        {
            moveDirection = Vector3.back * speed;
        }
    }

	void Update ()
    {
        transform.Translate(moveDirection * Time.deltaTime);
		
        if (string.Equals(sourceOfFire, "Player"))
        {
            // Player shots are deactivated outside z 0 to 80, enemy shots outside 0 to 200, which
            // returns them to the pool.
            if (transform.position.z > 80 || transform.position.z < 0)
            {
                gameObject.SetActive (false);
            }
        }
        else if (string.Equals(sourceOfFire, "Enemy"))
        {
            if (transform.position.z > 200 || transform.position.z < 0)
            {
                gameObject.SetActive (false);
            }
        }       
	}

    void OnTriggerEnter(Collider other)
    {
        // A bullet never hurts its own side; on a hit it is deactivated first, then damage,
        // notification and explosion follow.
        if (other.tag == "Enemy" && sourceOfFire != "Enemy")
        {
            gameObject.SetActive (false);
            EnemyBehaviour enemyScript = other.gameObject.GetComponent<EnemyBehaviour>();
            enemyScript.ReceiveDamage(damage);

            bulletHitMessage.varVector3 = transform.position;
            NotificationCenter.defaultCenter.postNotification(bulletHitMessage);

            GameObject explos = (GameObject)Instantiate(explosion, transform.position, transform.rotation);
            // The explosion takes the enemy's z velocity so it moves along with the enemy.
            explos.GetComponent<ObjectMove>().speedZ = enemyScript.GetComponent<Rigidbody>().velocity.z;
        }
        else if (other.tag == "Player" && sourceOfFire != "Player")
        {
            gameObject.SetActive (false);
            PlayerControls playerState = other.gameObject.GetComponent<PlayerControls>();
            playerState.ReceiveDamageByBullet(damage, transform.position);
            Instantiate(explosion, transform.position, transform.rotation);
        }
    }

    public string SourceOfFire
    {
        set
        {
            sourceOfFire = value;
        }
    }

    public float BulletSpeed
    {
        set
        {
            speed = value;
        }
    }

    public float BulletDamage
    {
        set
        {
            damage = value;
        }
    }
}
