/*
 * Shows one entry of a shared object list at a time, picked by casting a door state or a door
 * object to its index, so both enums address the same list. Each setter hides every entry before
 * choosing, and enabling always returns to the closed view.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoorWindowHandler : MonoBehaviour
{
    public int doorNum;
    public DoorStates currentDoorState;
    public DoorObj currentDoorObj = DoorObj.NONE;
    public List<GameObject> allStates = new List<GameObject>();

    private void OnEnable()
    {
        SetDoorState(DoorStates.CLOSE);
    }

    public void SetDoorState(DoorStates state)
    {
        DisableAll();

        currentDoorState = state;
        allStates[(int)state].SetActive(true);   

        switch (state)
        {
            case DoorStates.CLOSE:
                // Closing also clears the held object so the two fields agree.
                currentDoorObj = DoorObj.NONE;
                break;

            case DoorStates.OPEN:
                break;

            default:
                break;
        }
    }

    public void SetDoorObj(DoorObj state)
    {
        DisableAll();

        currentDoorObj = state;

        if (!state.Equals(DoorObj.NONE))
        {
            allStates[(int)state].SetActive(true);
        }
    }

    public void DisableAll()
    {
        for (int i = 0; i < allStates.Count; i++)
        {
            if (allStates[i].activeSelf)
            {
                allStates[i].SetActive(false);
            }
        }
    }
}
