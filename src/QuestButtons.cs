/*
 * A mouse press on this collider sets the GUI manager's buttonPressed flag; the release closes or
 * opens the quest giver's flag, then clears it.
 */
using UnityEngine;

/// <summary>
/// Handles User input for quest return/close button
/// </summary>
public class QuestButtons : MonoBehaviour {

    bool pressed;

    void OnMouseUp()
    {
        // Any other object name opens the flag instead.
        if (name == "ColliderReturn")
            GameManager.Instance.QuestGiver.CloseFlag();
        else
            GameManager.Instance.QuestGiver.OpenFlag();
        GameManager.Instance.GuiMan.buttonPressed = false;
    }

    void OnMouseDown()
    {
        GameManager.Instance.GuiMan.buttonPressed = true;
    }
}
