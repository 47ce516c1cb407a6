/*
 * Tracks the ultimate meter on a UI slider and times the ultimate once it is used.
 * AumentarUltimate fills the slider while the ultimate is neither ready nor active and filling is
 * allowed. Reaching maxValue marks it ready, and ActivarUltimate starts it when canUltimate
 * permits. Update then switches it off after msUltimateDuration and empties the slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class UltimateController : MonoBehaviour
{
    private bool isReady;
    private bool isActive;
    
    private float nextTimeDesactivate;
    
    private PlayerController playerController;
    private float multiplier = 1;
    private bool isAllowed= true;
    private bool canUltimate = true;

    public UnityEngine.UI.Slider ultimateSlider;
    public StatsController motor;
    public int msUltimateDuration = 2000;

    public GameplayFXUpgrade gameplayUiFxUpgrade;
    public AudioSource ultimateReadyAS;
    public AudioSource ultimateUseAS;


    // Start is called before the first frame update
    private void Start()
    {
        playerController = FindObjectOfType<PlayerController>();
        // motor must have run its Awake first. Example: an ultimateCharge of 0.5 gives a
        // multiplier of 1.5.
        multiplier += motor.ultimateCharge;
    }

    // Update is called once per frame
    void Update()
    {
        if (isActive)
        {
            if (Time.timeSinceLevelLoad > nextTimeDesactivate)
            {
                DesactivarUltimate();
            }
        }
    }

    public void SetCanUltimate(bool can) 
    {
        canUltimate = can;
    }

    public void SetAllowed(bool allowed)
    {
        isAllowed = allowed;
    }

    public void AumentarUltimate(float amount)
    {
        if (!isActive && !isReady && isAllowed)
        {
            // Example: amount 10 with multiplier 1.5 adds 15 to the slider.
            float ultimateAAplicar = amount * multiplier;

            ultimateSlider.value += ultimateAAplicar;
            if(ultimateSlider.value >= ultimateSlider.maxValue)
            {
                UltimateReady();
            }
        }
    }
    
    public void DesactivarUltimate()
    {
        ultimateSlider.value = 0;
        isActive = false;
        playerController.DesActivarUltimate();
    }

    [ContextMenu("TestUltimate")]
    public void TestUltimate()
    {
        // Skips charging by marking the ultimate ready; canUltimate must still be true for it to
        // start.
        isReady = true;
        ActivarUltimate();
    }
    
    [ContextMenu("Test Llenar ultimate")]
    public void TestFillUpltimate()
    {
        AumentarUltimate(99999f);
    }

    public void ActivarUltimate()
    {
        if (isReady && canUltimate)
        {
            ultimateUseAS.Play();
            // Dividing by 1000f keeps fractions: 2500 ms gives 2.5 s, where integer division would
            // give 2.
            nextTimeDesactivate = Time.timeSinceLevelLoad + msUltimateDuration / 1000f;
            gameplayUiFxUpgrade.UltimateUsado();
            playerController.ActivarUltimate();
            isActive = true;
            isReady = false;
        }
    }

    private void UltimateReady()
    {
        ultimateReadyAS.Play();
        isReady = true;
        gameplayUiFxUpgrade.UltimateCargada();
    }
}
