/*
 * Holds a level's number, a cloud-saved star count that SetStars only raises, and whether the
 * level is unlocked relative to the last completed level.
 */
using UnityEngine;
using CloudOnce;
using CloudOnce.CloudPrefs;

public class Level {
    public int level;
    public CloudInt stars;
    public bool unlocked = true;
    int lastLevelCompleted = -1;

    public Level(int level) {
        CreateLevel(level, -1);
    }

    public Level(int level, int lastLevelCompleted) {
        CreateLevel(level, lastLevelCompleted);
    }

    private void CreateLevel(int level, int lastLevelCompleted) {
        this.level = level;
        stars = new CloudInt("LevelStartQuantity" + level, CloudOnce.PersistenceType.Highest, 0);
        this.lastLevelCompleted = lastLevelCompleted;

        // A level is unlocked up to one past the last completed level, e.g. last completed 3
        // unlocks level 4; the one-argument constructor passes -1, which unlocks only level 0 and
        // below.
        if (this.level <= this.lastLevelCompleted+1) {
            unlocked = true;
        } else {
            unlocked = false;
        }
    }

    public void SetStars(int numStars) {
        if (numStars > stars.Value) {
            stars.Value = numStars;
            CloudOnce.Internal.DataManager.SaveToDisk();
        }
    }
}
