/*
 * Caps the application's target frame rate at 60 on Awake.
 */
using UnityEngine;

public class ApplicationManager : MonoBehaviour
{
    void Awake()
    {
        Application.targetFrameRate = 60;
    }
}
