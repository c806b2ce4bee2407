/*
 * Each physics step casts a ray forward from this object. The crosshair turns red when the first
 * collider hit has an AS_BulletHiter component, and white otherwise. If the ray hits nothing, the
 * colour is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class FindTarget : MonoBehaviour {

    public Image crossHair;

    private void FixedUpdate()
    {

        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit))
        {
            if (hit.collider)
            {
                Debug.DrawRay(transform.position, transform.forward * 5000, Color.red);
                if (hit.collider.gameObject.GetComponent<AS_BulletHiter>())
                    crossHair.color = Color.red;
                else
                    crossHair.color = Color.white;

            }
        }
    }
}
