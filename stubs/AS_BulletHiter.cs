// Stand-in for the shooting kit's marker on what bullets hit; the game only asks whether an object has it.
using UnityEngine;

public class AS_BulletHiter : MonoBehaviour { }
