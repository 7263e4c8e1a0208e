/*
 * Stores a public integer index on a GameObject; it has no behaviour.
 */
using UnityEngine;

public class ItemColor : MonoBehaviour
{
    public int index;
}
