/*
 * Rebuilds the stats cards whenever the in-scene menu becomes visible, one per finished world, and
 * shows the lock card only when there are none.
 */
using System.Collections.Generic;
using UnityEngine;

public class StatsSpawner : MonoBehaviour {

	[Header("Assets")]
	public GameObject statsCardPrefab;
	
	[Header("References")]
	public Transform parentTransform;
	public GameObject lockCard;

	private List<StatsCard> _statsCards = new List<StatsCard>();

	private void Awake() {
		// Unsubscribed in OnDestroy so the static event drops this instance.
		InSceneMenu.OnSetVisible += Draw;
	}

	private void OnDestroy() {
		InSceneMenu.OnSetVisible -= Draw;
	}

	private void Draw() {
		foreach (var statsCard in _statsCards) {
			Destroy(statsCard.gameObject);
		}
		_statsCards.Clear();
		// World 0 is skipped and worlds past lastWorld are left out; a world counts as finished
		// once levelsCompleted reaches its levelCount.
		for (var i = 1; i < BlueprintHolder.worldCount; i++) {
			if(i > FeaturesManager.instance.lastWorld) continue;
			var worldProgress = ProgressLoaderSaver.GetWorldProgress(i);
			if (worldProgress.levelsCompleted >= BlueprintHolder.levelCount[i]) {
				var statsCard = Instantiate(statsCardPrefab, parentTransform).GetComponent<StatsCard>();
				statsCard.Init(worldProgress);
				_statsCards.Add(statsCard);
			}
		}
		lockCard.SetActive(_statsCards.Count==0);
	}
}
