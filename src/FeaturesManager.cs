/*
 * Scene singleton exposing two inspector settings: a last world number and a challenge-mode
 * switch.
 */
using UnityEngine;


public class FeaturesManager : MonoBehaviour
{
  public static FeaturesManager instance;
  public int lastWorld;
  public bool enableChallengeMode;

  void Awake()
  {
    instance = this;
  }
}
