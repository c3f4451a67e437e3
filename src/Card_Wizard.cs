using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Card that spawns the assigned Wizard prefab at the chosen lane's spawn point. It then clears the
/// selection and calls Card.Play, which resets every card and destroys this one.
/// </summary>
public class Card_Wizard : Card
{
    public Wizard unit;

    // Use this for initialization
    void Start()
    {
        title = Texts.WIZARD_title;
        description = Texts.WIZARD_description;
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
        // Any lane other than 0, 1 or 2 skips the spawn, but the card is still consumed.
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
        // base.Play destroys the card, so the Controller's selection is cleared first.
        Controller.Instance.selectedCard = null;
        Controller.Instance.UpdateSelectedCardText();
        base.Play(lane);
    }

}
