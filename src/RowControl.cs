/*
 * On enable, each row takes a high-to-low snapshot of the leaderboard scores and, after 0.1
 * seconds, shows the entry at its own _index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RowControl : MonoBehaviour
{
	private GameManager _gm;

	private List<dreamloLeaderBoard.Score> _scoreList;

	public int _index;

	public Text _namePlayer;

	public Text _scorePlayer;

	private void OnEnable()
	{
		_gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		_scoreList = _gm.dl.ToListHighToLow();
		Invoke("ShowRes", 0.1f);
	}

	private void ShowRes()
	{
		// A row whose index is past the end of the list hides itself.
		if (_index >= _scoreList.Count)
		{
			gameObject.SetActive(false);
			return;
		}
		_namePlayer.text = _scoreList[_index].playerName;
		_scorePlayer.text = _scoreList[_index].score.ToString();
	}
}
