using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Card that instantiates the assigned MagicMissile prefab at the chosen lane's spawn point, the
/// same way unit cards do. It then clears the selection and calls Card.Play to destroy the card.
/// </summary>
public class Card_MagicMissile : Card
{
    public MagicMissile unit;

    // Use this for initialization
    void Start()
    {
        title = Texts.MAGICMISSILE_title;
        description = Texts.MAGICMISSILE_description;
    }

    // Update is called once per frame
    void Update()
    {
    }

    // Select card
    public void OnMouseDown()
    {
        Select();
    }

    // Play card in lane
    public override void Play(int lane)
    {
        // Any lane number other than 0, 1 or 2 spawns no missile, but the card is still spent.
        switch (lane)
        {
            case 0:
                Instantiate(unit, Controller.Instance.leftSpawn, Quaternion.identity);
                break;

            case 1:
                Instantiate(unit, Controller.Instance.midSpawn, Quaternion.identity);
                break;

            case 2:
                Instantiate(unit, Controller.Instance.rightSpawn, Quaternion.identity);
                break;
        }
        // Clearing happens here because base.Play only resets the cards and destroys this one.
        Controller.Instance.selectedCard = null;
        Controller.Instance.UpdateSelectedCardText();
        base.Play(lane);
    }

}
