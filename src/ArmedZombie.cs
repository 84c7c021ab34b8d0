/*
 * A shooting enemy. It sets its animation names, speeds, range and life for the shared Enemy
 * startup. Each frame it either walks toward the player or, once in range, plays its attack
 * animation and fires bursts on a timer.
 */
using UnityEngine;

public class ArmedZombie : Enemy 
{
    public AudioClip shootSound;
    public Transform fire_position;
    public GameObject bullet;

    private float shootTime;

    public override void initAnimationValues()
    {
        ANIM_WALK = "ARMED_ZOM_WALK";
        ANIM_ATTACK = "ARMED_ZOM_SHOOT";
        ANIM_WALK_SPEED = 2.6f;
        ANIM_ATTACK_SPEED = 0.6f;
        WALK_SPEED = 1.5f;
        attackRange = 2.4f;

        life = 30;
        damageToPlayer = 2;
    }
    
    void Update()
    {
        if (!dead)
        {
            // Horizontal offset between this and the player
            float diff = transform.position.x - MPlayer.getPlayer().transform.position.x;

            // Get distance between this and the player
            float distanceToPlayer = Vector3.Distance(MPlayer.getPlayer().transform.position, transform.position);

            bool right = diff < 0;
            // Check if player is attackable
            if(distanceToPlayer > attackRange)
            {
                walk(right);
                // Walking resets the timer to 1.2, so the first burst comes just over 0.6 seconds
                // after the player enters range.
                shootTime = 1.2f;
            }
            else
            {
                shootTime += Time.deltaTime;

                model.animation.Play(ANIM_ATTACK);
                // Each burst spawns three bullets at once from the same point and rotation. The
                // timer then restarts at zero, so later bursts come about every 1.8 seconds while
                // the player stays in range.
                if (shootTime > 1.8f)
                {
                    shoot();
                    shoot();
                    shoot();
                    shootTime = 0;
                }
            }
        }
    }

    public void shoot()
    {
        if (!audio.isPlaying)
        {
            audio.Play();
        }
        
        Quaternion bulletRotation = Quaternion.AngleAxis(fire_position.rotation.eulerAngles.y, Vector3.up);
        // A Slerp factor of 2.5 exceeds 1; the prefab asset itself is left as it is.
        bulletRotation = Quaternion.Slerp(bullet.transform.rotation, bulletRotation, 0.1f * 25f);
        
        Instantiate(bullet, fire_position.position, bulletRotation);
    }
}
