/*
 * A melee enemy that only supplies slow walk values and a 0.4 range to Enemy, whose Update kills
 * the player inside that range.
 */
using UnityEngine;

public class Zombie : Enemy 
{  	
    public override void initAnimationValues()
    {
        // Setup monster data
        ANIM_WALK = "ZOM_WALK";
        ANIM_WALK_CLOSE = "ZOM_WALK_CLOSE";
        ANIM_ATTACK = "ZOM_ATTACK";
        ANIM_WALK_SPEED = 0.14f;
        ANIM_ATTACK_SPEED = 0.6f;
        WALK_SPEED = 0.08f;
        attackRange = 0.40f;

        damageToPlayer = 2;
    }
}
