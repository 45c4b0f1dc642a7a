/*
 * Collectible that, on a Player-tagged trigger entry, adds one to the shared gem count, plays its
 * sound and removes itself.
 */
using UnityEngine;

public class Gem : MonoBehaviour
{
    public AudioClip gemSound;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        //Add a collision with the player
        if(collision.transform.tag == "Player")
        {
            GameManager.gemCounter += 1;
            AudioSource.PlayClipAtPoint(gemSound, transform.position, 1f);
            Destroy(gameObject);
        }
    }
}
