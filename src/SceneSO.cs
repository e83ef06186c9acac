using UnityEngine;

/// <summary>
/// One scene of the build: its name and how the loader shows it.
/// </summary>
[CreateAssetMenu(fileName = "Scene", menuName = "SO/SceneSO")]
public class SceneSO : ScriptableObject
{
    public string buildName;

    [Header("Loading")]
    public SubsceneStrategy subsceneStrategy;
    public TransitionType transitionType;
    public ZoomType zoomType;
}
