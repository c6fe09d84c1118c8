/*
 * Empty component that has no members or behaviour of its own.
 */
using UnityEngine;

public class HorizontalScrollableItem : MonoBehaviour {
}
