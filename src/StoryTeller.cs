/*
 * Drives a dialogue panel that shows a speaker's portrait, name and line of text. It also has a
 * clickable listener object whose clicks go to a subscribed callback. Start hooks the listener's
 * EventTrigger to ListenerClick. MostrarPersonaje shows the listener and panel, then sets the
 * character and text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StoryTeller : MonoBehaviour
{
    [SerializeField]
    public enum Character
    {
        COMMANDER = 0,
        PHONE = 1,
        ENEMY_COMMANDER = 2,

        NARRATOR = 3,
        DEVELOPER = 4,
    };
    /// <summary>
    /// These are integer copies of the enum values, so the switch in SetCharacter can match the int
    /// that MostrarPersonaje casts from Character.
    /// </summary>
    public const int COMMANDER = 0;
    public const int PHONE = 1;
    public const int ENEMY_COMMANDER = 2;

    public const int NARRATOR = 3;

    public const int DEVELOPER = 4;

    public GameObject listenerGO;

    public GameObject narratorGO;

    public Image characterImage;
    public Text texto;
    public Text narratorText;
    public Text characterName;

    public Sprite commanderSprite;
    public Sprite phoneSprite;
    public Sprite enemyCommanderSprite;
    public Sprite developerSprite;

    public bool startWithListenerON;

    public Action OnListenerClicked;

    void Start()
    {
        // Needs listenerGO to be set and to already carry an EventTrigger; the new entry is added
        // after any existing triggers.
        UnityEngine.EventSystems.EventTrigger eventTrigger = listenerGO.GetComponent<UnityEngine.EventSystems.EventTrigger>();

        UnityEngine.EventSystems.EventTrigger.Entry entry = new UnityEngine.EventSystems.EventTrigger.Entry();

        entry.eventID = UnityEngine.EventSystems.EventTriggerType.PointerClick;



        entry.callback.AddListener((eventData) => { ListenerClick(); } );

        eventTrigger.triggers.Add(entry);

        if (this.startWithListenerON && this.listenerGO!=null) { this.listenerGO.SetActive(true); }

    }

    public void MostrarPersonaje(Character character, string texto)
    {

        listenerGO.SetActive(true);

        this.gameObject.SetActive(true);

        SetCharacter((int)character);

        SetText(texto);
    }

    public void SetActive(bool isActive)
    {
        this.gameObject.SetActive(isActive);
    }

    public void SetText(string text)
    {
        texto.text = text;
        // The same text also goes to the narrator label when one is assigned, so either layout
        // shows it.
        if (narratorText != null) { narratorText.text = text; }
    }

    public void SetCharacter(int character)
    {
        // The narrator panel is hidden first so that only the NARRATOR case turns it back on.
        if (narratorGO != null) { narratorGO.SetActive(false); }
        // Values outside 0 to 4 match no case, which leaves the name and sprite as they were.
        switch (character)
        {
            case COMMANDER:
                if (characterName != null) { characterName.text = "Commander"; }
                this.characterImage.sprite = commanderSprite;
                break;
            case PHONE:
                if (characterName != null) { characterName.text = "Phone"; }
                this.characterImage.sprite = phoneSprite;
                break;
            case ENEMY_COMMANDER:
                if (characterName != null) { characterName.text = "Enemy commander"; }
                this.characterImage.sprite = enemyCommanderSprite;
                break;
            // The portrait sprite is left unchanged, and the narrator panel is shown instead.
            case NARRATOR:
                
                if (characterName != null) { characterName.text = "Narrator"; }
                this.narratorGO.SetActive(true);
                break;
            case DEVELOPER:
                if (characterName != null) { characterName.text = "Developer"; }
                this.characterImage.sprite = developerSprite;
                break;
        }
    }

    public void ListenerClick()
    {
        // A click with no subscriber is ignored.
        if (OnListenerClicked != null)
        {
            OnListenerClicked();
        }
    }
}
