using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField] private float runspeed; //horizontal movement
    [SerializeField] private float jumpspeed; //vertical movement
    public float groundLength = 0.3f; //how far down player checks for ground
    private Rigidbody2D body; //player
     public Animator animatior; //running animations

    [Header("Components")]
    public LayerMask groundlayer; //ground
    public bool onGround;


    private void Awake()
    {
        body = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        float hor = Input.GetAxis("Horizontal");
        // Grounded only when a ray from the pivot hits groundlayer within groundLength, so the
        // pivot must sit close enough above the feet.
        onGround = Physics2D.Raycast(transform.position, Vector2.down, groundLength, groundlayer);

        animatior.SetBool("IsJumping", !onGround); //animate jump
        animatior.SetFloat("Speed", Mathf.Abs(hor)); //animate running

        //player faces left or right
        if(hor > 0.01f) 
        {
            // Scale 5 matches the sprite's size; the negative x mirrors it to face left, and
            // inputs within 0.01 of zero keep the last facing.
            transform.localScale = new Vector3(5f, 5f, 5f);
        }
        else if(hor < -0.01f)
        {
            transform.localScale = new Vector3(-5f, 5f, 5f);
        }
        
        //horizontal movement
        body.velocity = new Vector2(hor * runspeed, body.velocity.y);

        //jump movement & jump sound
        if(Input.GetKey(KeyCode.Space) && onGround) 
        {
            GetComponent<AudioSource>().Play();
            // Sets vertical speed directly instead of adding force, so every jump reaches the same
            // height whatever the fall speed.
            body.velocity = new Vector2(body.velocity.x, jumpspeed);
            animatior.SetBool("IsJumping", true);
        }

        
       
    }

    private void OnDrawGizmos() 
    {
        Gizmos.color = Color.red; //for raycast check

        // Draws the ground ray's length so groundLength can be tuned in the editor.
        Gizmos.DrawLine(transform.position, transform.position + Vector3.down * groundLength);
    }

}
