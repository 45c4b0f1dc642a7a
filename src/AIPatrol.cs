/*
 * Drives a Rigidbody2D back and forth, turning whenever a small circle at groundCheckPos stops
 * overlapping the ground layer. FixedUpdate raises the turn flag from that physics check, and
 * Patrol, called from Update, clears it and flips once.
 */
using UnityEngine;

public class AIPatrol : MonoBehaviour
{
    public float walkSpeed;

    [HideInInspector]
    public bool mustPatrol;
    private bool mustTurn;
    public Rigidbody2D rb;
    public Transform groundCheckPos;
    public LayerMask groundlayer;

    void Start()
    {
        mustPatrol = true;
    }

    void Update()
    {
        if(mustPatrol)
        {
            Patrol();
        }
    }

    private void FixedUpdate()
    {
        if(mustPatrol)
        {
            mustTurn = !Physics2D.OverlapCircle(groundCheckPos.position, 0.1f, groundlayer);
        }
    }

    void Patrol()
    {
        if(mustTurn)
        {
            mustTurn = false;
            Flip();
        }
        // Speed is scaled by the fixed step, so walkSpeed 50 with a 0.02 s step moves 1 unit per
        // second.
        rb.velocity = new Vector2(walkSpeed * Time.fixedDeltaTime, rb.velocity.y);
    }

    void Flip()
    {
        //Stop from running side to side
        mustPatrol = false; 
        //mirror charater sprite
        transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);
        //move character back and forth
        walkSpeed *= -1;
        //start to patrol side to side again
        mustPatrol = true;
    }

}
