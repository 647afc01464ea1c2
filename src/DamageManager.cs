/*
 * Empty behaviour; Program attaches one to the enemy object.
 */
using UnityEngine;

public class DamageManager : MonoBehaviour {
}
