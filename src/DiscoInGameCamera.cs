/*
 * A component with only a target Transform field and no behaviour.
 */
using UnityEngine;

public class DiscoInGameCamera : MonoBehaviour
{
    public Transform target;
}
