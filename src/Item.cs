/*
 * Tags a scene object with an ItemType value and a Name.
 */
using UnityEngine;

public class Item : MonoBehaviour {

    public ItemType ItemType;
    public string Name;
}
