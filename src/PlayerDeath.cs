/*
 * Sends the player back to the respawn point on any collision with an object tagged DeathBoarder.
 */
using UnityEngine;

public class PlayerDeath : MonoBehaviour
{
    
    private void OnCollisionEnter2D(Collision2D collision) 
    {
       //respawn
        if(collision.gameObject.CompareTag("DeathBoarder"))
        {
            GameManager.instance.Respawn();
        }
    }
}
