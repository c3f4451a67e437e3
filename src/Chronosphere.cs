/*
 * Stationary ally building that shortens the card draw delay on every CardSlot present when it
 * starts. It loses health on a two-second timer, and when the last one dies the default delay
 * comes back.
 */
using UnityEngine;

public class Chronosphere : Ally
{
    float buffedDraw;
    int degradation;

    public override void OnEnable()
    {
        base.OnEnable();
        // Set in OnEnable, before Start, so Unit.Start skips the march sound and Healer.FindTarget
        // ignores it.
        isBuilding = true;
    }

    public override void Start()
    {
        base.Start();
        maxHealth = Balancing.CHRONOSPHERE_maxHealth;
        health = maxHealth;
        attack = 0;
        attackVSbase = 0;
        attackRate = 0;
        range = 0;
        speed = 0;
        buffedDraw = Balancing.CHRONOSPHERE_buffedDraw;
        degradation = Balancing.CHRONOSPHERE_degradation;
        // Marked as buffed so that no Blacksmith picks it.
        buffed = true;
        SpeedUpCardDraw();
        Controller.Instance.SoundPlayer.Clock();
        // The first tick comes after 2 s, then one every 2 s; with health 10 and degradation 2,
        // health reaches 0 after five ticks, at 10 s.
        InvokeRepeating("Degrade", 2, 2);
    }

    void SpeedUpCardDraw()
    {
        CardSlot[] cardSlots = FindObjectsOfType<CardSlot>();
        foreach (CardSlot cardSlot in cardSlots)
        {
            cardSlot.ChangeDrawDelay(buffedDraw);
        }
    }

    void Degrade()
    {
        TakeDamage(degradation);
    }

    public override void Die()
    {
        // The dying one still counts itself, so a length of 1 means no other Chronosphere is left
        // to keep the faster draw.
        if(FindObjectsOfType<Chronosphere>().Length == 1)
        {
            foreach (CardSlot cardSlot in FindObjectsOfType<CardSlot>())
            {
                cardSlot.ChangeDrawDelay(Balancing.cardDrawDelay);
            }
        }
        base.Die();
    }

    public override void Attack() { }

    public override void TakeDamage(int damage)
    {
        health -= damage;
        Instantiate(Resources.Load("BuildingDamage"), transform.position, Quaternion.identity);
        Controller.Instance.SoundPlayer.BuildingSmash();
        transform.Find("HealthBar").GetComponent<HealthBar>().SetSize((float)health / maxHealth);
    }
}
