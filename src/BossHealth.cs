/*
 * Each frame eases a UI image's fill toward the boss's current health fraction, and does nothing
 * while no BossLife is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossHealth : MonoBehaviour
{
    public BossLife lifeDoBoss;
    public Image ImagemLifeBar;
    public int LastHealth;
    [Header("Debug")]
    public float porcentaem;
    // Use this for initialization
    void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (lifeDoBoss != null)
        {
            porcentaem = (float)lifeDoBoss.Health/(float)lifeDoBoss.MaxHealth;
            // With t = 3 × deltaTime, at 60 fps the fill closes 5% of the remaining gap per frame.
            ImagemLifeBar.fillAmount = Mathf.Lerp(ImagemLifeBar.fillAmount, porcentaem, 3* Time.deltaTime);
        }
	}
}
