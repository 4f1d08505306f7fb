/*
 * An empty component that adds no fields and no behaviour to its object.
 */
using UnityEngine;

public class CharacterColorer : MonoBehaviour
{
}
