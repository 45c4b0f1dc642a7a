using UnityEngine;

public class CameraMovement : MonoBehaviour
{
     public GameObject player;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        float playerHeight = player.transform.position.y;
        // Outside 0 to 12 only x follows, keeping the camera's height fixed when the player falls
        // below or climbs above that band.
        if (playerHeight < 0 || playerHeight > 12)
        {
            transform.position = new Vector3(player.transform.position.x, transform.position.y, transform.position.z);
        }
        else
        {
            // Inside the band the camera tracks both axes; z is kept so the view stays at its own
            // depth.
            transform.position = new Vector3(player.transform.position.x, player.transform.position.y, transform.position.z);
        }
    }
}
