using UnityEngine;

/// <summary>
/// The spawn manager object's script, which GameManager looks up.
/// </summary>
public class SpawnManager : MonoBehaviour {

}
