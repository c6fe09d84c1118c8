/*
 * A single static Vector3 holding the current movement direction, shared between scripts.
 */
using UnityEngine;

public static class MovementGlobal 
{
    public static Vector3 movementDirection;
}
