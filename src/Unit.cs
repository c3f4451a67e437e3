/*
 * Base for all fighters. It assigns a lane from the spawn x and walks along direction until
 * FindTarget supplies a target, then hands control to Attack, whose subclasses loop through their
 * own delays and clear target and fighting when done. The damage and heal methods keep the health
 * bar in step with health.
 */
using UnityEngine;

public class Unit : MonoBehaviour
{
    public int lane;

    public int maxHealth;
    public int health;

    public int attack;
    public int attackVSbase;
    public float attackRate;

    public float range;

    public float speed;

    public Vector3 direction;

    public Unit target;

    public bool fighting;
    public bool buffed;
    public bool invisible;

    public bool isBuilding;
    public bool isCavalry;

    private HealthBar healthBar;


    public virtual void OnEnable()
    {
        // Lanes come from an exact x match with the spawn points: left is 0, middle is 1, and any
        // other x is 2.
        if (transform.position.x == Controller.Instance.leftSpawn.x)
        {
            lane = 0;
        }
        else if (transform.position.x == Controller.Instance.midSpawn.x)
        {
            lane = 1;
        }
        else
        {
            lane = 2;
        }
    }

    public virtual void Start()
    {
        healthBar = transform.Find("HealthBar").GetComponent<HealthBar>();
        healthBar.SetSize(1f);
        fighting = false;
        // Buildings and cavalry set these flags in OnEnable, which runs first, so they skip the
        // march sound.
        if(!isBuilding && !isCavalry)
        {
            Controller.Instance.SoundPlayer.March();
        }
    }

    public virtual void Update()
    {
        // A destroyed target compares equal to null, which ends the fight and lets the unit walk
        // and search again.
        if (fighting && target == null)
        {
            fighting = false;
        }

        if (!fighting)
        {
            if(target == null)
            {
                transform.position = Vector3.MoveTowards(transform.position, transform.position + direction, speed * Time.deltaTime);
                FindTarget();
            }
            else if(!fighting)
            {
                Attack();
                // Set after Attack, so an Attack that drops its target leaves fighting true until
                // the check above clears it on the next frame.
                fighting = true;
            }
        }

        // Death is checked only here, so a unit at zero health lingers until its next Update.
        if(health <= 0)
        {
            Die();
        }
    }

    public virtual void FindTarget() { }

    public virtual void Attack() { }

    public void Freeze()
    {
        speed = 0;
    }

    public virtual void TakeDamage(int damage)
    {
        health -= damage;
        Instantiate(Resources.Load("Blood"), transform.position, Quaternion.identity);
        Controller.Instance.SoundPlayer.Hit();
        healthBar.SetSize((float)health / maxHealth);
    }

    public virtual void TakeDamageNoSound(int damage)
    {
        health -= damage;
        Instantiate(Resources.Load("Blood"), transform.position, Quaternion.identity);
        healthBar.SetSize((float)health / maxHealth);
    }

    public bool TargetInRange()
    {
        // Callers must check target first, because it is read here without a null test.
        return Vector3.Distance(target.transform.position, transform.position) <= range;
    }

    public virtual void Die()
    {
        Destroy(gameObject);
    }

    public void GainHealth(int amount)
    {
        health += amount;
        // For example, health 8 with max 10 gaining 5 gives 13, which is clamped to 10.
        if (health > maxHealth)
        {
            health = maxHealth;
        }
        Instantiate(Resources.Load("Healing"), transform.position, Quaternion.identity);
        healthBar.SetSize((float)health / maxHealth);
    }

    public void GainHealthNoEffect(int amount)
    {
        health += amount;
        if (health > maxHealth)
        {
            health = maxHealth;
        }
        healthBar.SetSize((float)health / maxHealth);
    }
}
