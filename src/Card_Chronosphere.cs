/*
 * Card that places the assigned Chronosphere prefab at the chosen lane's spawn point shifted by
 * the Controller's buildingOffset. It then clears the selection and lets Card.Play destroy the
 * card.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Card_Chronosphere : Card
{
    public Chronosphere unit;

    // Use this for initialization
    void Start()
    {
        title = Texts.CHRONOSPHERE_title;
        description = Texts.CHRONOSPHERE_description;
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

        switch (lane)
        {
            case 0:
                // Adding buildingOffset places the structure away from the point where units
                // spawn. Card_Turret uses the same offset.
                Instantiate(unit, Controller.Instance.leftSpawn + Controller.Instance.buildingOffset, Quaternion.identity);
                break;

            case 1:
                Instantiate(unit, Controller.Instance.midSpawn + Controller.Instance.buildingOffset, Quaternion.identity);
                break;

            case 2:
                Instantiate(unit, Controller.Instance.rightSpawn + Controller.Instance.buildingOffset, Quaternion.identity);
                break;
        }
        // Clearing the selection here matters because base.Play only resets the cards and destroys
        // this one.
        Controller.Instance.selectedCard = null;
        Controller.Instance.UpdateSelectedCardText();
        base.Play(lane);
    }

}
