/*
 * Builds the special attack list each time the object is enabled, using the array held by
 * DataContainer. Each refresh destroys the old rows, then takes one pooled row per attack, parents
 * it under contentPanel and gives it the toast and audio managers before SetContent.
 */
using UnityEngine;
using UnityEngine.UI;
using CloudOnce;
using CloudOnce.Internal;

public class SpecialAttacksLV : MonoBehaviour
{

    public Transform contentPanel;
    public SimpleObjectPool buttonObjectPool;
    public ToastManager toastManager;

    private MenuAudioManager menuAudioManager;
    private SpecialAttack[] itemList;

    /// <summary>
    /// Runs before the first OnEnable, so the list and audio manager exist for the first refresh.
    /// </summary>
    private void Awake()
    {
        menuAudioManager = FindObjectOfType<MenuAudioManager>();
        itemList = DataContainer.Instance.specialAttacks;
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
                // Destroy is deferred to the end of the frame, so GetChild(i) still finds each
                // child by its original index.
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

        // Checck itemList existe.
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Length; i++)
            {
                SpecialAttack item = itemList[i];

                GameObject newButton = buttonObjectPool.GetObject();
                newButton.transform.SetParent(contentPanel, false);

                SpecialAttacksAdapter buttonSpecialAttackAdapter = newButton.GetComponent<SpecialAttacksAdapter>();
                // The managers are set before SetContent, since the row's purchase method uses
                // them on click.
                buttonSpecialAttackAdapter.toastManager = toastManager;
                buttonSpecialAttackAdapter.menuAudioManager = menuAudioManager;
                buttonSpecialAttackAdapter.SetContent(item);

            }
        }
    }
}
