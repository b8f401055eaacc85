/*
 * A PatrollingEnemy whose move overrides only set its facing: lookLeft gives the identity
 * rotation, otherwise a 180 degree turn about Y. Leaving patrol moves it up to its grandparent and
 * destroys the backAndForth object.
 */
using UnityEngine;

namespace QualaVik
{
    public class Dunklesteous : PatrollingEnemy
    {
        public bool lookLeft;
        
        public override void LeavePatrol()
        {
            transform.parent = transform.parent.parent;
            Destroy(backAndForth.gameObject);
        }

        public override void MoveLeft()
        {
            if(lookLeft)
            {
                this.transform.rotation = Quaternion.identity;
            } else
            {
                this.transform.rotation = Quaternion.Euler(0f,180f,0f);
            }
        }

        public override void MoveRight()
        {
            if (lookLeft)
            {
                this.transform.rotation = Quaternion.identity;
            }
            else
            {
                this.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            }
        }
        
    }
}
