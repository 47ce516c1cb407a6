using UnityEngine;
using UnityEngine.UI;

public class HPCanvasManager : MonoBehaviour {

    public Image[] shipsImages;

    private PlayerController playerController;
    private Sprite destroyedShip;

    private int shipsDestroyed;

    private void Start()
    {
        playerController = FindObjectOfType<PlayerController>();
        playerController.OnAllyShipDeath += OnShipDestroy;

        destroyedShip = FindObjectOfType<GamePlayUIManager>().GetShipDestroyedSprite();
    }

    /// <summary>
    /// Each death marks the slot of the ship being lost, the last living one, so navesVivas still
    /// counts that ship when this event fires.
    /// </summary>
    public void OnShipDestroy()
    {
        // At most five marks are made, which matches the five ship images.
        if (shipsDestroyed < 5)
        {
            int index = playerController.navesVivas - 1;
            shipsImages[index].sprite = destroyedShip;
            shipsDestroyed++;
        }
        
    }

    public void RestartHPCanvas()
    {
        shipsDestroyed = 0;
    }

}
