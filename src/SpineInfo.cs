/*
 * Component that exposes a head Transform, assigned in the Inspector, for other scripts to reach.
 */
using UnityEngine;

public class SpineInfo : MonoBehaviour {

	public Transform head;
	
}
