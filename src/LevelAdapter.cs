using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// List row for a story level: number, stars and lock; a tap on an unlocked level plays it.
/// </summary>
public class LevelAdapter : MonoBehaviour
{
    public Text levelTxt;
    public Image backgroundImg;
    public Image bloqueadoImg;
    public Image[] estrellas;

    private Level level;

    //Setting content of each list element
    public void SetContent(Level level)
    {
        this.level = level;
        levelTxt.text = level.level.ToString();
        // One image per star earned, so a level with 2 stars shows the first two.
        for (int i = 0; i < estrellas.Length; i++)
        {
            estrellas[i].gameObject.SetActive(i < level.stars.Value);
        }
        bloqueadoImg.gameObject.SetActive(!level.unlocked);
    }

    public void SetBackground(Sprite sprite)
    {
        backgroundImg.sprite = sprite;
    }

    public void SetStarsColor(Color color)
    {
        foreach (Image estrella in estrellas)
        {
            estrella.color = color;
        }
    }

    public void SetLockedImg(Sprite sprite)
    {
        bloqueadoImg.sprite = sprite;
    }

    public void JugarNivel()
    {
        if (level.unlocked)
        {
            FindObjectOfType<MenuManager>().PlayHistoryMode(level.level);
        }
    }
}
