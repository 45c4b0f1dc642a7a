using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerController_Script : MonoBehaviour
{
    
    
    public float Health = 100f;
    private float dmg = 20f;
   

    private void Update()
    {
        //respawns player at respawn point instantly because ive been to lazy to implement a death screen
        if(Health <= 0)
        {
        
            GameManager.instance.Respawn();
            // Restores full health of 100.
            Health = 100;

        }
    }
    //get hit by enemy
    private void OnCollisionEnter2D(Collision2D _collision)
    {
        if(_collision.gameObject.tag == "enemy")
        {
            //ouch
            Health -= dmg;
        }
    }
}
