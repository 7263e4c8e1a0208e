using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shown after Play: once startTimer is set it counts down timer seconds, then loads the Game scene.
/// </summary>
public class ConnectingServer : MonoBehaviour
{
	public bool startTimer;

	public float timer = 3f;

	private void Update()
	{
		if (startTimer)
		{
			timer -= Time.deltaTime;
			if (timer <= 0f)
			{
				startTimer = false;
				SceneManager.LoadScene("Game");
			}
		}
	}
}
