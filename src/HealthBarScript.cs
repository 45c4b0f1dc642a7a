using UnityEngine;
using UnityEngine.UI;

public class HealthBarScript : MonoBehaviour
{
    private float MaxHealth = 100f;
    private Image HealthBar;
    public float CurrentHealth;
    private PlayerController_Script Player;
    // Start is called before the first frame update
    void Start()
    {
        HealthBar = GetComponent<Image>();
        // Takes the first player found; if none exists, Update throws.
        Player = FindObjectOfType<PlayerController_Script>();
        
    }

    //update current health to show actual health of the player
    void Update()
    {
        CurrentHealth = Player.Health;
        // Fill runs from 0 to 1, e.g. 60 health gives 0.6; health above 100 gives a full bar.
        HealthBar.fillAmount = CurrentHealth / MaxHealth;
    }
}
