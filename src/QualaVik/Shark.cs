/*
 * Runs a shark that bites, then flees sideways from the target set by EscapeFrom and destroys
 * itself once it is far enough away. EscapeFrom must run before StartEscaping, because
 * StartEscaping reads the target's position. While the shark flees, Update moves it each frame and
 * CheckDistance polls the distance. Turning is split in two: MoveLeft and MoveRight play the turn
 * animation and record the side, and Turn applies the matching rotation.
 */
using UnityEngine;
using System.Collections;

namespace QualaVik
{
public class Shark : PatrollingEnemy
{
    public ParticleSystem FX_bite;
    public Transform FX_bite_spawnPosition;

    [Range(2f, 20f)]
    public float escapeSpeed = 10f;

    // escaping member variables
    bool isEscaping = false;
    Vector3 escapeDirection;
    Transform escapeTarget;
    public bool goingToLeft;
    public float autoDestruction; 
    IEnumerator CheckDistance ()
    {
        // The distance is checked only every 3 seconds, so the shark can keep moving for up to 3
        // seconds past 50 units before it is destroyed.
        while (Vector3.Distance(transform.position, escapeTarget.position)<50)
            yield return new WaitForSeconds (3);
        Destroy (gameObject); 
        
    }
    void Update ()
    {
        if (isEscaping) {
            transform.position += escapeDirection*Time.deltaTime;
        }
    }

    public void StartEscaping ()
    {
        // A target to the right makes the shark flee left, and the reverse; an equal x falls to
        // the else branch, so it flees right.
        if (escapeTarget.position.x > transform.position.x) {
            MoveLeft ();
            escapeDirection = Vector3.left*escapeSpeed;
        } else {
            MoveRight ();
            escapeDirection = Vector3.right*escapeSpeed;
        }

        isEscaping = true;
        StartCoroutine (CheckDistance ());

    }

    public void EscapeFrom (Transform other)
    {
        escapeTarget = other;
    }

    public void Bite ()
    {
        Instantiate (FX_bite, FX_bite_spawnPosition.position, Quaternion.identity);
        SFX.instance.PlayOneShot ("SFX_Splash");
        backAndForth.enabled = false;

    }

    public override void LeavePatrol ()
    {
        backAndForth.enabled = false;
    }

    public override void MoveLeft ()
    {
        GetComponent<Animator> ().Play ("Base Layer.ANIM_sharkTurn");
        goingToLeft = true;
    }
    
    public override void MoveRight ()
    {
        GetComponent<Animator> ().Play ("Base Layer.ANIM_sharkTurn");
        goingToLeft = false;
    }
    
    public void Turn ()
    {
        if (goingToLeft)
            transform.rotation = Quaternion.identity ;
        else
            transform.rotation = Quaternion.Euler (0f, 180f, 0f);
    }

    public void destroyObject ()
    {
        // Only a shark whose patrol was stopped by Bite or LeavePatrol is scheduled for
        // destruction, 5 seconds later.
        if (!backAndForth.enabled)
            Destroy (gameObject, 5f);
    }
}
}
