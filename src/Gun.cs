using UnityEngine;

public class Gun : MonoBehaviour {

    /// <summary>
    /// Casts a ray forward from the gun; the first object hit is destroyed when it carries
    /// AS_BulletHiter. A disabled gun does not fire.
    /// </summary>
    public void Shoot()
    {
        RaycastHit hit;
        if (enabled && Physics.Raycast(transform.position, transform.forward, out hit))
        {
            if (hit.collider.gameObject.GetComponent<AS_BulletHiter>())
                Destroy(hit.collider.gameObject);
        }
    }
}
