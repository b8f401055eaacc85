/*
 * Shows the speech bubbles one at a time in shuffled order, each for a random stay duration
 * followed by a random hidden interval. All indices are reshuffled whenever the queue runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomSpeechBubble : MonoBehaviour {
	public GameObject[] speechBubble;
	public float stayDurationLowerLim;
	public float stayDurationUpperLim;
	public float intervalLowerLim;
	public float intervalUpperLim;

	List<int> queueList;
	float _timer;
	/// <summary>
	/// A value of -1 means no bubble is showing, so the next timeout shows one; otherwise the
	/// timeout hides the current bubble.
	/// </summary>
	int _currentDisplayIndex;
	// Use this for initialization
	void Start () {
		queueList = new List<int>();
		foreach(GameObject g in speechBubble) {
			g.SetActive(false);
		}
		AddMoreToList();
		// Zero makes the first Update show a bubble at once.
		_timer = 0;
		_currentDisplayIndex = -1;
	}

	void AddMoreToList() {
		int[] extraArr = new int[speechBubble.Length];
		for(int i=0;i<extraArr.Length;i++) {
			extraArr[i] = i;
		}
		for(int i=0;i<extraArr.Length;i++) {
			int temp = extraArr[i];
			// Swaps each slot with any random slot, yielding a permutation of every index.
			int r = UnityEngine.Random.Range(0, extraArr.Length);
			extraArr[i] = extraArr[r];
			extraArr[r] = temp;
		}
		queueList.AddRange(extraArr);
	}
	
	// Update is called once per frame
	void Update () {
		_timer -= Time.deltaTime;
		if(_timer <= 0) {
			if(_currentDisplayIndex < 0) {
				// if not busy
				if (queueList.Count <= 0) {
					AddMoreToList();
				}
				_currentDisplayIndex = queueList[0];
				queueList.RemoveAt(0);
				speechBubble[_currentDisplayIndex].SetActive(true);
				_timer = UnityEngine.Random.Range(stayDurationLowerLim, stayDurationUpperLim);
			}
			else {
				speechBubble[_currentDisplayIndex].SetActive(false);
				_timer = UnityEngine.Random.Range(intervalLowerLim, intervalUpperLim);
				_currentDisplayIndex = -1;
			}
		}
	}
}
