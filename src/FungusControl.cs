/*
 * Declares an empty MonoBehaviour component with no fields or behaviour of its own.
 */
using UnityEngine;
using UnityEngine.Events;

public class FungusControl : MonoBehaviour {

}
