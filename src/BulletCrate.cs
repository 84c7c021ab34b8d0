/*
 * Pickup that destroys itself when a collider on an object named C_PLAYER enters its trigger.
 */
using UnityEngine;

public class BulletCrate : MonoBehaviour
{

    public int bullets = 200;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "C_PLAYER")
        {
            Destroy(gameObject);
        }


    }
}
