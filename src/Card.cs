/*
 * Base behaviour for a hand card that can be selected and dragged, sharing the selection and drag
 * flag through Controller.Instance. Selecting a card records it in the Controller, tints it, and
 * resets the tint of the other cards and the drop-zone alpha. Starting a drag selects the card if
 * needed and turns off the colliders of every card. Ending a drag snaps the card back to its
 * parent and turns the colliders back on. Subclasses override Play to spawn their effect in a
 * lane, clear the selection, and then call this Play, which resets every card and destroys this
 * one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Card : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public bool draggable = true;

    public string title;
    public string description;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    // Select card
    public virtual void Select()
    {
        // This uses Unity's overloaded comparison, so it is false once the object has been
        // destroyed, and the Controller never receives a destroyed card.
        if (this != null)
        {
            Controller.Instance.selectedCard = this;
            Controller.Instance.UpdateSelectedCardText();
            Controller.Instance.SoundPlayer.Card();

            // Highlight card
            GetComponent<SpriteRenderer>().color = Controller.Instance.selectionColor;

            // Unhighlight other cards
            GameObject[] cards = GameObject.FindGameObjectsWithTag("Card");
            foreach (GameObject card in cards)
            {
                // Every other card gets its tint reset to white, so only one card stays
                // highlighted.
                if (card != null && card.GetComponent<Card>() != this)
                {
                    card.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
                }
            }

            // Unhighlight drop zones
            DropZone[] dropZones = FindObjectsOfType<DropZone>();
            foreach (DropZone dropZone in dropZones)
            {
                Image tempImage = dropZone.GetComponent<Image>();
                // Only the alpha changes, to 0.15; the zone's own RGB colour is kept.
                tempImage.color = new Color(tempImage.color.r, tempImage.color.g, tempImage.color.b, 0.15f);
            }
        }
    }

    /// <summary>
    /// Subclasses call this last, after clearing the Controller's selection. Each card gets
    /// OnEndDrag with a null argument, which is fine because that method never reads it. This puts
    /// the cards back under their parents and turns their colliders back on before this card is
    /// destroyed.
    /// </summary>
    public virtual void Play(int lane)
    {

        // Reset cards
        Card[] cards = FindObjectsOfType<Card>();
        foreach (Card card in cards)
            card.OnEndDrag(null);

        Destroy(gameObject);

    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Dragging a card that is already selected skips Select, so the selection sound does not
        // play again.
        if (this != Controller.Instance.selectedCard)
        {
            Select();
        }
        Controller.Instance.isDragging = true;
        GetComponent<SpriteRenderer>().sortingLayerName = "Forefront";
        Card[] cards = FindObjectsOfType<Card>();
        foreach (Card card in cards)
        {
            // All cards lose their colliders, this one included. OnEndDrag turns them back on only
            // while the game is not paused.
            card.GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (draggable)
            transform.position = Camera.main.ScreenToWorldPoint(eventData.position) + new Vector3(0, 0, 10);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Controller.Instance.isDragging = false;

        // The card always returns to its parent's position, whether or not it was played.
        transform.position = transform.parent.position;
        GetComponent<SpriteRenderer>().sortingLayerName = "Front";

        // While a card is still selected, the drop zones stay faintly visible at 0.15 alpha.
        // Otherwise they are hidden completely.
        if (Controller.Instance.selectedCard)
        {
            DropZone[] dropZones = FindObjectsOfType<DropZone>();
            foreach (DropZone dropZone in dropZones)
            {
                Image tempImage = dropZone.GetComponent<Image>();
                tempImage.color = new Color(tempImage.color.r, tempImage.color.g, tempImage.color.b, 0.15f);
            }
        }
        else
        {
            DropZone[] dropZones = FindObjectsOfType<DropZone>();
            foreach (DropZone dropZone in dropZones)
            {
                Image tempImage = dropZone.GetComponent<Image>();
                tempImage.color = new Color(tempImage.color.r, tempImage.color.g, tempImage.color.b, 0f);
            }
        }
        // While Time.timeScale is 0, the colliders stay off, so cards cannot be clicked or dragged
        // until a later drag end happens with time running.
        if (Time.timeScale > 0)
        {
            Card[] cards = FindObjectsOfType<Card>();
            foreach (Card card in cards)
            {
                card.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
    }
}
