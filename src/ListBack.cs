/*
 * Unless the parent is named EndBattleScreen, drag panel contents are disabled on wake and
 * hovering mirrors into GameManager's overHunterList flag. Under that parent, dragging stays on
 * and hover is ignored.
 */
using UnityEngine;

public class ListBack : MonoBehaviour
{
    UIDragPanelContents dragPanelContents;

    void Awake()
    {
        dragPanelContents = GetComponent<UIDragPanelContents>();

        if (transform.parent.name != "EndBattleScreen")
        {
            dragPanelContents.enabled = false;
        }
    }

    void OnPress(bool isPressed)
    {
    }

    void OnHover(bool isOver)
    {
        if (transform.parent.name != "EndBattleScreen")
        {
            if (isOver)
            {
                GameManager.Instance.overHunterList = true;
            }
            else
            {
                GameManager.Instance.overHunterList = false;
            }
        }
    }
}
