/*
 * A shop screen for choosing a tornado colour. Left and right cycle currentIndex through
 * tornadoColors with wraparound. Each colour is unlocked by storing 1 under the project prefix
 * plus its index, and a rewarded video unlocks a locked one. UpdateItems then shows or hides the
 * ad button, enables the boosters button, and repaints the preview particles. Play saves the
 * chosen colour and activates the connecting screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShopPanel : MonoBehaviour
{
	public GameObject plusPanelQuest;

	public Button plusQuest;

	private int currentIndex;

	public Button goBustersButton;

	public Button menuButton;

	public ConnectingServer connecting;

	public Button rightButton;

	public Button leftButton;

	public Button buttonAds;

	public Button playButton;

	public GameObject shopPanel;

	public GameObject bustersPanel;

	public Button busterButton;

	public Button startWithLvl;

	public Button bustersMenuButton;

	public List<Color> tornadoColors;

	private Color colorTornado;

	private int addLvlBoost;

	public static ShopPanel singleton;

	public ParticleSystem outsideParticle;

	public ParticleSystem insideParticle;

	/// <summary>
	/// Only red, green and blue are saved, so alpha is not kept across sessions.
	/// </summary>
	public Color ColorTornado
	{
		get
		{
			return colorTornado;
		}
		set
		{
			colorTornado = value;
			PlayerPrefs.SetFloat(SaveManager.GetKeyProject() + "RColor", colorTornado.r);
			PlayerPrefs.SetFloat(SaveManager.GetKeyProject() + "GColor", colorTornado.g);
			PlayerPrefs.SetFloat(SaveManager.GetKeyProject() + "BColor", colorTornado.b);
		}
	}

	public int AddLvlBoost
	{
		get
		{
			return addLvlBoost;
		}
		set
		{
			addLvlBoost = value;
			PlayerPrefs.SetInt(SaveManager.GetKeyProject() + "LvlBoost", addLvlBoost);
		}
	}

	private void Update()
	{
	}

	private void Awake()
	{
		// The first instance to wake keeps the static reference. Later instances leave it
		// unchanged.
		if (singleton == null)
		{
			singleton = this;
		}
	}

	private void Start()
	{
		// The saved colour defaults to (1, 0.5568, 0) when nothing is stored.
		colorTornado = new Color(PlayerPrefs.GetFloat(SaveManager.GetKeyProject() + "RColor", 1f), PlayerPrefs.GetFloat(SaveManager.GetKeyProject() + "GColor", 0.5568f), PlayerPrefs.GetFloat(SaveManager.GetKeyProject() + "BColor", 0f));
		goBustersButton.onClick.AddListener(GoBustersButton);
		menuButton.onClick.AddListener(MenuButton);
		plusQuest.onClick.AddListener(delegate
		{
			if (!plusPanelQuest.activeInHierarchy)
			{
				plusPanelQuest.SetActive(true);
			}
		});
		addLvlBoost = PlayerPrefs.GetInt(SaveManager.GetKeyProject() + "LvlBoost", 0);
		rightButton.onClick.AddListener(RightButton);
		leftButton.onClick.AddListener(LeftButton);
		playButton.onClick.AddListener(PlayButton);
		bustersMenuButton.onClick.AddListener(BustersMenuButton);
		// currentIndex is 0 here, so the first colour is unlocked on first run.
		if (!OpenCheck())
		{
			OpenItem();
		}
		// These particles take the saved colour first, but UpdateItems below repaints them with
		// tornadoColors[currentIndex].
		ParticleSystem.MainModule outsideMain = outsideParticle.main;
		outsideMain.startColor = singleton.ColorTornado;
		outsideParticle.Clear();
		ParticleSystem.MainModule insideMain = insideParticle.main;
		insideMain.startColor = singleton.ColorTornado;
		insideParticle.Clear();
		buttonAds.onClick.AddListener(AdsButton);
		UpdateItems();
		busterButton.onClick.AddListener(delegate
		{
			AdsManager.ShowRewardedVideo(ButtonAdsBuster, AdsManager.CloseCurrentPanelQuestion, AdsManager.CloseCurrentPanelQuestion, false);
		});
		startWithLvl.onClick.AddListener(delegate
		{
			AdsManager.ShowRewardedVideo(StartWithLvl, AdsManager.CloseCurrentPanelQuestion, AdsManager.CloseCurrentPanelQuestion, false);
		});
	}

	private void BustersMenuButton()
	{
		shopPanel.SetActive(true);
		bustersPanel.SetActive(false);
	}

	private void ButtonAdsBuster()
	{
		AddLvlBoost++;
	}

	private void GoBustersButton()
	{
		bustersPanel.SetActive(true);
		shopPanel.SetActive(false);
	}

	private void StartWithLvl()
	{
		// Stores a 1 under RiseLvl before starting play. Nothing in this class reads it back.
		PlayerPrefs.SetInt(SaveManager.GetKeyProject() + "RiseLvl", 1);
		PlayButton();
	}

	private void LeftButton()
	{
		// Wraps downward. With four colours, index 0 goes to 3.
		currentIndex--;
		if (currentIndex < 0)
		{
			currentIndex = tornadoColors.Count - 1;
		}
		UpdateItems();
	}

	private void RightButton()
	{
		currentIndex++;
		// Wraps upward. With four colours, index 3 goes back to 0.
		if (currentIndex > tornadoColors.Count - 1)
		{
			currentIndex = 0;
		}
		UpdateItems();
	}

	private void AdsButton()
	{
		// OpenItem unlocks whichever colour is current when the reward arrives.
		AdsManager.ShowRewardedVideo(OpenItem, AdsManager.CloseCurrentPanelQuestion, AdsManager.CloseCurrentPanelQuestion, false);
	}

	private void PlayButton()
	{
		// Playing saves the currently shown colour even if it is locked.
		singleton.ColorTornado = tornadoColors[currentIndex];
		shopPanel.SetActive(false);
		bustersPanel.SetActive(false);
		connecting.gameObject.SetActive(true);
		connecting.startTimer = true;
	}

	private void MenuButton()
	{
		SceneManager.LoadScene("Menu");
	}

	private void OpenItem()
	{
		// The key is the project prefix followed by the index number, so each colour has its own
		// unlock flag.
		PlayerPrefs.SetInt(SaveManager.GetKeyProject() + currentIndex, 1);
		UpdateItems();
	}

	private void SetParticleTornado()
	{
		ParticleSystem.MainModule outsideMain = outsideParticle.main;
		outsideMain.startColor = tornadoColors[currentIndex];
		outsideParticle.Clear();
		ParticleSystem.MainModule insideMain = insideParticle.main;
		// Color converts implicitly to MinMaxGradient, giving a constant start colour.
		ParticleSystem.MinMaxGradient startColor = tornadoColors[currentIndex];
		outsideMain.startColor = startColor;
		insideMain.startColor = startColor;
		insideParticle.Clear();
	}

	private bool OpenCheck()
	{
		return PlayerPrefs.GetInt(SaveManager.GetKeyProject() + currentIndex, 0) == 1;
	}

	private void UpdateItems()
	{
		// A locked colour shows the ad button and disables the boosters button, and an unlocked
		// one does the reverse.
		if (OpenCheck())
		{
			buttonAds.gameObject.SetActive(false);
			goBustersButton.interactable = true;
		}
		else
		{
			buttonAds.gameObject.SetActive(true);
			goBustersButton.interactable = false;
		}
		SetParticleTornado();
	}
}
