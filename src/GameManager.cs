/*
 * Holds the shared match state behind the static singleton: the list of props still in play, every
 * Stats object found at Start, the countdown and the spawn point. Player name, level, level boost
 * and game count are read from PlayerPrefs under keys prefixed by SaveManager.GetKeyProject(), and
 * their property setters write them back. Start colours the player's three particle systems, fills
 * both lists, names the bots over one or more frames and moves everyone to one random spawn point.
 * When the countdown reaches zero, the level ends and players are ranked by countItems.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Filled with every object tagged Prop at Start; EnemyDestroyer.DestroyEnemy removes entries
    /// as props are consumed.
    /// </summary>
    public List<GameObject> allObjectOnScene = new List<GameObject>();

    /// <summary>
    /// Every Stats component present at Start, player and bots alike; SetTableLeader reorders it in
    /// place.
    /// </summary>
    public List<Stats> playersOnScene = new List<Stats>();

    public PlayerController playerController;

    public bool levelComplite { get; set; }

    public dreamloLeaderBoard dl;

    public List<Transform> spawnPoints;

    Transform spawn;
    public static GameManager singleton;
    string playerName;
    int playerLvl;
    int addLvlBoost;
    int gameCount;
    public ParticleSystem outsideTornado;
    public ParticleSystem insideTornado;
    public ParticleSystem groundTornado;
    public List<string> names = new List<string>() {
        "Jeepe",
        "Jan" ,
        "Qurmban",
        "Mazila",
        "Cixiff" ,
        "Erorleea",
        "Zit" ,
        "Lentjo" ,
        "Alidrnand" ,
        "Freseseth" ,
        "Helma" ,
        "Qicedien" ,
        "Fringav" ,
        "Kelennahe" ,
        "Etthie" ,
        "Pafitesia" ,
        "Olylli" ,
        "Leviak" ,
        "Mahevied" ,
        "Querowyn" ,
        "Umispalen" ,
        "Are" ,
        "Ndallyae" ,
        "Seriles" ,
        "Zisste87",
        "Ylon54",
        "Tenjous65",
        "Kitala45",
        "Gihisa78",
    };

    public float timerSeconds, timerMinuts;
    float timerStart;

    /// <summary>
    /// Setters write straight to PlayerPrefs, while Awake and Start load into the backing fields,
    /// so loading does not write back.
    /// </summary>
    public string PlayerName
    {
        get
        {
            return playerName;
        }
        set
        {
            playerName = value;
            PlayerPrefs.SetString(SaveManager.GetKeyProject() + "PlayerNamer", playerName);
        }
    }
    public int PlayerLvl
    {
        get
        {
            return playerLvl;
        }
        set
        {
            playerLvl = value;
            PlayerPrefs.SetInt(SaveManager.GetKeyProject() + "PlayerLvl", playerLvl);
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

    public int GameCount
    {
        get
        {
            return gameCount;
        }
        set
        {
            gameCount = value;
            PlayerPrefs.SetInt(SaveManager.GetKeyProject() + "GameCount", gameCount);
        }
    }

    private void Awake()
    {
        // Only the first instance becomes the singleton; a later one keeps running but is never
        // reached through it.
        if (singleton == null)
        {
            singleton = this;
        }
        playerName = PlayerPrefs.GetString(SaveManager.GetKeyProject() + "PlayerNamer", "Player");
        
    }

    // Start is called before the first frame update
    void Start()
    {
        playerLvl = PlayerPrefs.GetInt(SaveManager.GetKeyProject() + "PlayerLvl", 1);
        // Unsaved channels fall back to 1, 0.5568 and 0, an orange tone, with alpha fixed at 1.
        Color playColor = new Color(PlayerPrefs.GetFloat(SaveManager.GetKeyProject() + "RColor", 1f), PlayerPrefs.GetFloat(SaveManager.GetKeyProject() + "GColor", 0.5568f), PlayerPrefs.GetFloat(SaveManager.GetKeyProject() + "BColor", 0), 1);

        addLvlBoost = PlayerPrefs.GetInt(SaveManager.GetKeyProject() + "LvlBoost", 0);

        var outsideMain = outsideTornado.main;
        outsideMain.startColor = playColor;
        outsideTornado.Clear();

        var insideMain = insideTornado.main;
        insideMain.startColor = playColor;
        insideTornado.Clear();

        var groundMain = groundTornado.main;
        groundMain.startColor = playColor;
        groundTornado.Clear();

        allObjectOnScene.AddRange(GameObject.FindGameObjectsWithTag("Prop"));
        playersOnScene.AddRange(FindObjectsOfType<Stats>());

        gameCount = PlayerPrefs.GetInt(SaveManager.GetKeyProject() + "GameCount", 0);

        // RiseLvl is a one-shot flag: it is reset right after use, so the boost applies only to
        // the next Start that sees it.
        if(PlayerPrefs.GetInt(SaveManager.GetKeyProject() + "RiseLvl", 0) == 1)
        {
            CheckBusterLvl();
            PlayerPrefs.SetInt(SaveManager.GetKeyProject() + "RiseLvl", 0);
        }

        StartCoroutine(SetNames());
        RandSpawnPoint();
        SpawnAtRandPoint();
    }
    void CheckBusterLvl()
    {
        playerController.lvl = 3;
        for (int i = 0; i < 3; i++)
        {
            playerController.UpdateSize();
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (!levelComplite)
        {
            Timer();
        }
    }

    public void DestroyEnemy(Stats _destStat)
    {
        // Destroy is deferred to the end of the frame in Unity, so childCount stays stable while
        // each child prop is credited and removed.
        for (int b = 0; b < _destStat.GetChildPropsTransform().childCount; b++)
        {
            _destStat.GetChildPropsTransform().GetChild(b).GetComponent<EnemyDestroyer>().DestroyEnemy();
        }
        _destStat.gameObject.SetActive(false);
    }

    void Timer()
    {
        // Rolls a minute into 59 seconds and skips the rest of this frame; for example, 1:00
        // becomes 0:59.
        if(timerMinuts > 0 && timerSeconds <= 0)
        {
            timerMinuts-=1;
            timerSeconds = 59;

            return;
       }

        // Update stops calling Timer once levelComplite is set, so the dl.AddScore call, the game
        // count increment and the ranking happen once.
        if(timerSeconds <= 0 && timerMinuts <= 0)
        {
            dl.AddScore(playerController.playerName, PlayerLvl);
            levelComplite = true;
            GameCount++;
            SetTableLeader();

        }

        if (timerSeconds > 0)
        {
            timerSeconds -= Time.deltaTime;
            UIManager.singleton.UpdateTimerText();
        }
    }

    public void SetTableLeader()
    {
        // Swaps whenever entry i has more items than entry s, across all pairs, which leaves the
        // list in descending countItems order; counts 1, 3, 2 end as 3, 2, 1.
        for (int i = 0; i < singleton.playersOnScene.Count; i++)
        {
            for (int s = 0; s < singleton.playersOnScene.Count; s++)
            {
                if (singleton.playersOnScene[i].countItems > singleton.playersOnScene[s].countItems)
                {
                    var temp = singleton.playersOnScene[s];
                    singleton.playersOnScene[s] = singleton.playersOnScene[i];
                        singleton.playersOnScene[i] = temp;

                }
            }
        }
        // The panels are shown only after the list is sorted.
        UIManager.singleton.ComplitePanelShow();
        ComplitePanel.singleton.SetLeader();
    }

    IEnumerator SetNames()
    {
        List<int> useIndex = new List<int>();
        for (int i = 0; i < playersOnScene.Count; i++)
        {
            // The PlayerController object keeps its saved name; each other entry gets a name index
            // not used before in this call.
            if (!playersOnScene[i].GetComponent<PlayerController>())
            {
                int rName;
                while (true)
                {
                    rName = Random.Range(0, names.Count);

                    int errors = 0;
                    for (int a = 0; a < useIndex.Count; a++)
                    {
                        if (useIndex[a] == rName)
                        {
                            errors++;
                            break;
                        }
                    }

                    if (errors == 0)
                    {
                        break;
                    }
                    // After a collision, the loop waits a frame and draws again, so naming can
                    // span several frames.
                    yield return null;
                }
                useIndex.Add(rName);
                playersOnScene[i].playerName = names[rName];
                playersOnScene[i].SetNameText();
            }
        }
    }

    void RandSpawnPoint()
    {
        int rand = Random.Range(0, spawnPoints.Count);
        spawn = spawnPoints[rand];
    }
    /// <summary>
    /// Must run after RandSpawnPoint, which sets spawn; all players start at the same point.
    /// </summary>
    void SpawnAtRandPoint()
    {
        for (int i = 0; i < playersOnScene.Count; i++)
        {
            playersOnScene[i].transform.position = spawn.position;
        }
    }
}
