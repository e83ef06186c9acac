/*
 * Reports level starts and completions to Unity Analytics and counts deaths in between. Awake
 * hooks the new-level, Bubble death and level-complete events, and OnDestroy unhooks them. Each
 * level start resets the death counter and sends the play mode. Each death adds one. Completion
 * sends the mode, the death count, and the time, real time and jump stats. The event name comes
 * from CurrentLevel, not from the levelInfo argument. Screen visits are forwarded on request.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class AnalyticsManager : MonoBehaviour
{
	public static AnalyticsManager instance;

	int _deaths = 0;

	void Awake()
	{
		instance = this;
		InSceneLevel.OnStartNewLevel += HandleStartNewLevel;
		Bubble.OnDie += HandleDie;
		ProgressLoaderSaver.OnCompleteLevel += HandleComplete;
	}
	void OnDestroy()
	{
		InSceneLevel.OnStartNewLevel -= HandleStartNewLevel;
		Bubble.OnDie -= HandleDie;
		ProgressLoaderSaver.OnCompleteLevel -= HandleComplete;
	}
	void HandleStartNewLevel()
	{
		_deaths = 0;
		Dictionary<string, object> parameters = new Dictionary<string, object>()
		{
			{ "mode", CurrentLevel.playType }
		};
		AnalyticsEvent.LevelStart(CurrentLevel.levelInfo.ToString(), parameters);
		Debug.Log(CurrentLevel.levelInfo.ToString());
	}
	void HandleDie()
	{
		_deaths += 1;
	}
	void HandleComplete(LevelInfo levelInfo, LevelStats levelStats, bool isChallenge)
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>()
		{
			{ "mode", CurrentLevel.playType },
			{ "deaths", _deaths },
			{ "time", levelStats.time },
			{ "realTime", levelStats.realtime },
			{ "jumps", levelStats.jumps },
		};
		AnalyticsEvent.LevelComplete(CurrentLevel.levelInfo.ToString(), parameters);
	}
	public void ScreenEvent(string screenName)
	{
		AnalyticsEvent.ScreenVisit(screenName);
	}
}
