/*
 * Enums for door open or closed state and the occupant kind.
 */
using UnityEngine;

public enum DoorStates {CLOSE = 0,OPEN = 1}
public enum DoorObj{NONE = 4, GIRL = 2, BRO = 3 }
