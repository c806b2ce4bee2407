/*
 * Maps a tag string to a damage amount by comparing it with HitType names: ArmHit gives 20, AxeHit
 * 70, and any other tag 0.
 */
using UnityEngine;

public  class Damage : MonoBehaviour {
    private static Damage instance;


    public static Damage Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Damage();
            }
            return instance;
        }
    }

    public int CheckTag(string tag)
    {
        if (tag == HitType.ArmHit.ToString())
        {
            return 20;
        } 
        else if (tag == HitType.AxeHit.ToString())
        {

            return 70;
        }
        return 0;
    }


}
