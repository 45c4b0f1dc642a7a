/*
 * Holds a scene-wide instance and a static gem count that Gem adds to. Each frame it shows the
 * count, and Respawn moves the player to respawnPoint.
 */
using UnityEngine;
using TMPro;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
   

    public Transform respawnPoint;
    public GameObject player;

    public static int gemCounter;
    public TextMeshProUGUI gemsText; //just text at start (bad naming convention)

    [SerializeField] private GameObject WinPanel;

   

    private void Awake()
    {
        instance = this;
    }

    public void Respawn()
    {
        player.transform.position = respawnPoint.position;
    }


    private void Update() 
    {
        gemsText.text = gemCounter.ToString(); //gem counter is static

        if(gemCounter >= 14) 
        {
            WinPanel.SetActive(true);
            // Zeroing the time scale freezes physics at 14 gems, and since the check runs every
            // frame, the panel stays shown.
            Time.timeScale = 0;
        }

        if (Input.GetKey (KeyCode.Escape)) //close window
        {
            Application.Quit();
        }
    }

     public void ExitGame()
    {
        Application.Quit();
    }

    
    
}
