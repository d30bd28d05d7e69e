/*
 * When the object wakes, this opens the level named in nameLevel, resets the scene camera, tells
 * the game state the current level, and stores "scene" plus that name as the last level.
 */
using UnityEngine;

public class LaunchLevel : MonoBehaviour
{

    public string nameLevel;

    void Awake()
    {
        GameObject.Find("GameObjectLevelReader").GetComponent<LevelReaderMgr>().openLevel(nameLevel);
        GameObject.Find("GameObjectTransformCamera/Main Camera").GetComponent<ScriptCamera>().Reset();
        GameObject.Find("GameObjectStateGame").GetComponent<TestGame>().setCurrentLevel(nameLevel);
        RefStateGame.Instance.getRefStateGame().setLastLevel("scene" + nameLevel);
    }
}
