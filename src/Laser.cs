/*
 * Player projectile that, on touching an object named C_ENEMY or a child of one, applies
 * BULLET_DAMAGE to its Enemy component and destroys itself. Any contact outside the player's
 * hierarchy destroys its root object as well.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{

    public int BULLET_DAMAGE = 5;
    private void OnTriggerEnter(Collider other)
    {
        GameObject e = null;

        if (other.gameObject.name == "C_ENEMY")
        {
            e = other.gameObject;
        }

        if (other.transform.root.gameObject.name == "C_ENEMY")
        {
            e = other.transform.root.gameObject;
        }

        if (e != null)
        {
            Enemy p = e.GetComponent<Enemy>();

            p.damage(BULLET_DAMAGE);

            Destroy(gameObject);
        }

        if (other.gameObject.name != "C_PLAYER" && other.transform.root.gameObject.name != "C_PLAYER")
        {
            Destroy(transform.root.gameObject);
        }
    }
}
