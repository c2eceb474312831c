/*
 * An empty MonoBehaviour subclass that adds no members of its own.
 */
using UnityEngine;

public class GMonoBehaviour : MonoBehaviour {

}
