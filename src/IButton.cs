/*
 * Declares a contract for clickable objects: each implementer supplies its own OnMouseDown
 * handler.
 */
using UnityEngine;

interface IButton
{
    void OnMouseDown();
}
