/*
 * Melee blade that, on trigger contact with an object named C_ENEMY or a child of one, passes
 * DAMAGE to that enemy's Enemy.damage. The blade itself is not removed.
 */
using UnityEngine;

public class Katana : MonoBehaviour
{

    public int DAMAGE = 2;
    private void OnTriggerEnter(Collider other)
    {
        GameObject e = null;


        if (other.gameObject.name == "C_ENEMY")
        {
            e = other.gameObject;
        }

        else
            if (other.transform.root.gameObject.name == "C_ENEMY")
            {
                e = other.transform.root.gameObject;
            }

        if (e != null)
        {
            Enemy p = e.GetComponent<Enemy>();

            p.damage(DAMAGE);
        }


    }
}
