/*
 * Runs the tutorial for a level. Awake indexes tutorial prefabs by their LevelInfo. StartTutorial
 * spawns the matching prefab, hands it this manager and starts it once the camera stops zooming.
 * EndTutorial stops, clears and destroys it. Tutorials call SendMessage to spawn message bubbles,
 * which are tracked so that ClearMessages can close them all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    [Header("References")]
    public Transform messageParent;
    
    [Header("Assets")]
   public GameObject[] tutorialPrefabs;
    public GameObject messagePrefab;

    private Dictionary<LevelInfo, GameObject> _tutorialPrefabDictionary = new Dictionary<LevelInfo, GameObject>();
    
    private LevelTutorial _currentLevelTutorial;
    private List<TutorialMessage> _messages = new List<TutorialMessage>(); // for clearing

    private void Awake()
    {
        foreach (GameObject prefab in tutorialPrefabs)
        {
            if (prefab)
                _tutorialPrefabDictionary.Add(prefab.GetComponent<LevelTutorial>().levelInfo, prefab);
        }
    }

    public void StartTutorial(LevelInfo levelInfo)
    {
        GameObject prefab;
        // For a level with no tutorial, prefab stays null and nothing is spawned.
        _tutorialPrefabDictionary.TryGetValue(levelInfo, out prefab);

        if (prefab)
        {
            ShowTutorial(); 
            _currentLevelTutorial = Instantiate(prefab, transform).GetComponent<LevelTutorial>();
            _currentLevelTutorial.Init(this);
            StartCoroutine(StartTutorialOnEndZoom());
        }
    }

    IEnumerator StartTutorialOnEndZoom()
    {
        // Checked each frame until the camera manager reports that it is no longer zooming.
        yield return new WaitUntil(() => !CameraManager.instance.isZooming);
        _currentLevelTutorial.StartTutorial();
    }
    
    public void EndTutorial()
    {
        if (_currentLevelTutorial)
        {
            // A start still waiting for the zoom is stopped. Messages are closed before the
            // tutorial object is destroyed.
            StopAllCoroutines();
            ClearMessages();
            _currentLevelTutorial.EndTutorial();
            _currentLevelTutorial = null;
        }
    }

    public void SendMessage(TutorialMessageSO message)
    {
        TutorialMessage temp = Instantiate(messagePrefab, messageParent).GetComponent<TutorialMessage>();
        temp.Initialize(message);
        _messages.Add(temp);
    }

    public void ClearMessages()
    {
        foreach (TutorialMessage message in _messages)
        {
           message.Close();
        }
        
        // Emptying the list after closing keeps destroyed messages from being closed again.
        _messages.Clear();
    }

    public void ShowTutorial()
    {
    }

    public void HideTutorial()
    {
        
    }
    
    
}
