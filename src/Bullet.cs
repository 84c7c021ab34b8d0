/*
 * Moves a bullet along its local right axis at 4.2 units per second and destroys it 1.2 seconds
 * after spawn, so it travels about 5 units.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{

    // how long the bullet will be on screen
    private const float range = 1.2f;

    public const float BULLET_SPEED = 4.2f;

    private void Start()
    {
        Destroy(gameObject, range);
        // This random head start is scaled by the first frame's deltaTime, so bullets spawned
        // together start slightly apart.
        transform.Translate(Vector3.right * Random.Range(0.1f, range) * Time.deltaTime);
    }

    private void Update()
    {
        transform.Translate(Vector3.right * BULLET_SPEED * Time.deltaTime);
    }
}
