/*
 * Enemy projectile that acts when its trigger touches an object named C_PLAYER or a child of one.
 * It then calls die(true, GameOver.BLOOD) on that object's MPlayer and destroys itself. Touching
 * anything outside an object named C_ENEMY also destroys its root after three seconds.
 */
using UnityEngine;

public class EnemyLaser : MonoBehaviour
{

    public int BULLET_DAMAGE = 5;
    private void OnTriggerEnter(Collider other)
    {
        GameObject e = null;

        if (other.gameObject.name == "C_PLAYER" || other.transform.root.gameObject.name == "C_PLAYER")
        {
            Debug.Log("HIT_PLAYER");
        }
        if (other.gameObject.name == "C_PLAYER")
        {
            e = other.gameObject;

        }
        // This is checked after the direct match, so a hit on a child resolves to the root player
        // object.
        if (other.transform.root.gameObject.name == "C_PLAYER")
        {
            e = other.transform.root.gameObject;

        }



        if (e != null)
        {
            MPlayer mp = e.GetComponent<MPlayer>();

            mp.die(true,GameOver.BLOOD);

            Destroy(gameObject);
        }

        if (other.gameObject.name != "C_ENEMY" && other.transform.root.gameObject.name != "C_ENEMY")
        {
            Destroy(transform.root.gameObject,3f);
        }
    }
}
