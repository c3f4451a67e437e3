/*
 * Projectile that flies straight up whatever its target is. It damages the first Enemy-tagged
 * collider it touches and removes itself, or removes itself once above y 3.5.
 */
using UnityEngine;

public class MagicMissile : Projectile
{
    public override void Start()
    {
        base.Start();
        attack = Balancing.MAGICMISSILE_attack;
        range = Balancing.MAGICMISSILE_range;
        speed = Balancing.MAGICMISSILE_speed;
        Controller.Instance.SoundPlayer.MagicMissile();
    }

    public override void Update()
    {
        // It moves up at speed units per second; the far point only sets the direction.
        transform.position = Vector3.MoveTowards(transform.position, transform.position + new Vector3(0, 100), speed * Time.deltaTime);
        if (transform.position.y > 3.5f)
        {
            Die();
        }
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag == "Enemy")
        {
            c.GetComponent<Unit>().TakeDamage(attack);
            Die();
        }
    }
}
