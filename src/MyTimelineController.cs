/*
 * Stops every listed timeline when GameController raises OnGameEnded, subscribing in Start.
 */
using UnityEngine;
using UnityEngine.Playables;

public class MyTimelineController : MonoBehaviour
{
    public PlayableDirector[] playableDirectors;
    public GameController gameController;
    private void Start()
    {
        gameController.OnGameEnded += GameOver;
    }

    void GameOver()
    {
        foreach (var item in playableDirectors)
        {
            item.Stop();
        }
    }
}
