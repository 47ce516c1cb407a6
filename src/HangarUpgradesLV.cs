/*
 * Builds the hangar upgrade list each time the object is enabled. Awake takes the upgrade array
 * from DataContainer and finds the scene's MenuAudioManager. Each refresh removes the panel's
 * children, then takes one pooled row per upgrade, parents it under contentPanel and gives it the
 * managers before SetContent.
 */
using UnityEngine;
using UnityEngine.UI;
using CloudOnce;
using CloudOnce.Internal;

public class HangarUpgradesLV : MonoBehaviour {

    public Transform contentPanel;
    public SimpleObjectPool buttonObjectPool;
    public ToastManager toastManager;

    private MenuAudioManager menuAudioManager;

    private HangarUpgrade[] itemList;

    /// <summary>
    /// Awake runs before the first OnEnable, so itemList and the audio manager are ready for the
    /// first refresh.
    /// </summary>
    private void Awake()
    {
        menuAudioManager = FindObjectOfType<MenuAudioManager>();
        itemList = DataContainer.Instance.hangarUpgrades;
    }
   
    public void RefreshDisplay()
    {
        RemoveButtons();
        AddButtons();
    }

    private void OnEnable()
    {
        RefreshDisplay();
    }

    private void RemoveButtons()
    {
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Length; i++)
            {
                // Destroy is deferred to the end of the frame, so children keep their indices
                // while this loop runs.
                if (contentPanel.transform.childCount > 0)
                {
                    GameObject oldButton = contentPanel.transform.GetChild(i).gameObject;
                    DestroyObject(oldButton);
                }
            }
        }
    }

    private void AddButtons()
    {

        // Chequeamos que exista itemList.
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Length; i++)
            {
                HangarUpgrade item = itemList[i];

                GameObject newButton = buttonObjectPool.GetObject();
                // Passing false keeps the row's local layout instead of its world position.
                newButton.transform.SetParent(contentPanel, false);

                HangarUpgradesAdapter buttonHangarAdapter = newButton.GetComponent<HangarUpgradesAdapter>();
                // The managers are set before SetContent and before any click can reach the row's
                // purchase method.
                buttonHangarAdapter.toastManager = toastManager;
                buttonHangarAdapter.menuAudioManager = menuAudioManager;
                buttonHangarAdapter.SetContent(item);

            }
        }
    }
}
