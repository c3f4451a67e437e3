/*
 * Keeps one card in a slot of the hand. A card is drawn from the Controller's shared deck at
 * start, and whenever the held card becomes null, Update starts a single Redraw coroutine. Redraw
 * picks the next card at once and shows its sprite on the preview renderer. It fills the draw bar
 * over drawDelay seconds, then instantiates the card as a child of the slot. RandomCard consumes
 * the deck and maps its integer ids to the prefab fields. RandomBuilding and the Controller's
 * drawingChronosphere flag keep a chronosphere from being chosen while one exists, sits in a slot,
 * or is being drawn by any slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardSlot : MonoBehaviour
{
    /// <summary>
    /// The card currently held. Unity reports it as null once the card object is destroyed, and
    /// that is what triggers a redraw in Update.
    /// </summary>
    public Card card;
    public Card swordsmanCard;
    public Card archerCard;
    public Card beamCard;
    public Card healerCard;
    public Card wizardCard;
    public Card trapperCard;
    public Card guardsCard;
    public Card tricksterCard;
    public Card magicMissileCard;
    public Card blacksmithCard;
    public Card chronosphereCard;
    public Card turretCard;
    public Card knightCard;

    /// <summary>
    /// Seconds between the slot emptying and the next card appearing. It is also the divisor for
    /// the draw bar's fill.
    /// </summary>
    public float drawDelay;
    private bool redrawing;
    private float emptyTime;

    /// <summary>
    /// A delay change requested during a redraw is parked in newDrawDelay and applied only when
    /// Redraw finishes.
    /// </summary>
    private bool drawDelayChanged;
    private float newDrawDelay;
    private HealthBar drawBar;

    private SpriteRenderer previewSprite;
    
    // Start is called before the first frame update
    void Start()
    {
        // Relies on Controller.Instance and its deck already existing; the Controller sets both up
        // in its OnEnable.
        card = Instantiate(RandomCard(), transform.position, Quaternion.identity);
        card.transform.SetParent(transform);
        redrawing = false;
        drawDelay = Balancing.cardDrawDelay;

        drawBar = transform.Find("HealthBar").GetComponent<HealthBar>();
        drawBar.SetSize(0f);

        previewSprite = transform.Find("PreviewSprite").GetComponent<SpriteRenderer>();

        drawDelayChanged = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The redrawing flag makes sure only one Redraw coroutine runs per empty slot, even though
        // card stays null for the whole delay.
        if (card == null && !redrawing) {
            redrawing = true;
            StartCoroutine(Redraw());
        } else if (redrawing) {
            // Fill is elapsed time over the delay. For example, 1.5 s after emptying with a 3 s
            // delay, the bar shows 0.5.
            drawBar.SetSize((Time.time - emptyTime) / drawDelay);
        }
    }

    public void ChangeDrawDelay(float newDelay) {
        if (drawDelay != newDelay) {
            // Applying the change mid-redraw would alter the bar's divisor while the running wait
            // still uses the old delay.
            if (redrawing) {
                drawDelayChanged = true;
                newDrawDelay = newDelay;
            } else {
                drawDelay = newDelay;
            }
        }
    }

    IEnumerator Redraw() {
        // Recorded so Update can compute the bar's progress.
        emptyTime = Time.time;
        Card drawnCard = RandomCard();
        // The chronosphere is flagged before the wait so that other slots' RandomBuilding avoids a
        // second one while this one is only a preview.
        if (drawnCard is Card_Chronosphere) {
            Controller.Instance.drawingChronosphere = true;
        }
        previewSprite.sprite = drawnCard.GetComponent<SpriteRenderer>().sprite;
        // WaitForSeconds runs on scaled time, so pausing with timeScale 0 also holds the draw.
        yield return new WaitForSeconds(drawDelay);
        previewSprite.sprite = null;
        card = Instantiate(drawnCard, transform.position, Quaternion.identity);
        card.transform.SetParent(transform);
        if (drawnCard is Card_Chronosphere) {
            Controller.Instance.drawingChronosphere = false;
        }
        // If a drag is in progress, the new card's collider is switched off.
        if (Controller.Instance.isDragging) {
            card.GetComponent<BoxCollider2D>().enabled = false;
        }
        redrawing = false;
        drawBar.SetSize(0f);
        // The parked delay takes effect only now that the bar has been reset.
        if (drawDelayChanged) {
            drawDelay = newDrawDelay;
            drawDelayChanged = false;
        }
    }

    public Card RandomCardFromOccuranceValues() {
        // return randomly: 0 - swordsmanCard, 1 - archerCard, 2 - beamCard, 3 - healerCard, 4 - wizardCard, 5 - trapperCard, 6 - guardsCard or 7 - tricksterCard
        // ignoring task cards
        // occurance values are stored in the Balancing script
        int randomIndex = Random.Range(1, Balancing.cardOccuranceSum + 1);
        // randomIndex falls in 1..cardOccuranceSum because Random.Range's integer maximum is
        // exclusive. The loop picks the first index whose running total reaches it. With weights
        // 3, 2, 5, a roll of 4 passes 3, reaches 5 and picks index 1.
        int counter = 0;
        int returnIndex = 0;
        for (int i = 0; i < Balancing.cardOccurances.Length; i++) {
            counter += Balancing.cardOccurances[i];
            if (randomIndex <= counter) {
                returnIndex = i;
                break;
            }
        }
        // Any index above 7 falls through to the swordsman default.
        switch (returnIndex)
        {
            case 0: return swordsmanCard;
            case 1: return archerCard;
            case 2: return beamCard;
            case 3: return healerCard;
            case 4: return wizardCard;
            case 5: return trapperCard;
            case 6: return guardsCard;
            case 7: return tricksterCard;
            default: return swordsmanCard;
        }
    }

    // return a random card (0 - swordsmanCard, 1 - archerCard, 2 - beamCard, 3 - healerCard, 4 - wizardCard, 5 - trapperCard, 6 - guardsCard, 7 - tricksterCard, 8 - magicMissileTask, 9 - blacksmithTask, 10 - building, 11 - knight)
    public Card RandomCard() {
        // pick a random card from the deck
        int randomCardIndex = Random.Range(0, Controller.Instance.deck.Count);
        int retVal = Controller.Instance.deck[randomCardIndex];

        // Removing the drawn id makes the deck draw without replacement until it runs out.
        Controller.Instance.deck.RemoveAt(randomCardIndex);

        // refill deck if empty
        if (Controller.Instance.deck.Count == 0) {
            // The refill happens right after the last card leaves, so the next draw starts from a
            // fresh deck.
            Controller.Instance.CreateStartingDeck();
        }

        switch (retVal)
        {
            case 0: return swordsmanCard;
            case 1: return archerCard;
            case 2: return beamCard;
            case 3: return healerCard;
            case 4: return wizardCard;
            case 5: return trapperCard;
            case 6: return guardsCard;
            case 7: return tricksterCard;
            case 8: return magicMissileCard;
            case 9: return blacksmithCard;
            // The building id defers to RandomBuilding to choose between chronosphere and turret.
            case 10: return RandomBuilding();
            case 11: return knightCard;
            default: return swordsmanCard;
        }
    }

    private Card RandomBuilding() {
        int retVal;
        // Random.Range(1, 2) can only return 1, so the turret is forced while a chronosphere
        // exists, sits in a slot as a card, or is being drawn. Otherwise each is picked half the
        // time.
        if (FindObjectsOfType<Chronosphere>().Length > 0 || FindObjectsOfType<Card_Chronosphere>().Length > 0 || Controller.Instance.drawingChronosphere) {
            retVal = Random.Range(1, 2);
        } else {
            retVal = Random.Range(0, 2);
        }
        switch (retVal)
        {
            case 0: return chronosphereCard;
            case 1: return turretCard;
            default: return turretCard;
        }
    }
}
