/*
 * Spawns the rising stack of traps during play. While the in-game state is Playing, Update
 * accumulates time and, each time the current delay passes, may draw a new random delay and run
 * length, looks up the difficulty row for the current score, and creates one trap above the
 * previous top trap. Each spawn also tweens the game-over zone up to the old top trap, and every
 * fifth trap adds a gold pickup. Start registers this manager with InGameManager, then Reset
 * clears spawned traps and rewinds the counters and the zone.
 */
using System.Collections.Generic;
using System.Linq;
using Custom;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TrapManager : MonoBehaviour
{
    public GameObject _gold;
    public GameObject[] _trapPrefabs;
    public GameObject _trapParent;
    public GameObject _startTrap;
    public GameObject _gameOverZone;
    /// <summary>
    /// Vertical gap between consecutive traps, in world units.
    /// </summary>
    private const float _trapDistance = 2.3f;
    /// <summary>
    /// Most recently created trap; the next trap is placed above it and the game-over zone moves to
    /// it.
    /// </summary>
    private GameObject _topTrap;

    private float _createDelay = 1.0f;
    /// <summary>
    /// Candidate spawn intervals in seconds, picked at random whenever a run of spawns ends.
    /// </summary>
    private static float[] _createDelays = { 1.2f, 1.5f, 2.0f };
    /// <summary>
    /// Traps created since Reset; drives the gold drop on every fifth trap.
    /// </summary>
    private int _trapCount = 0;
    /// <summary>
    /// Spawns made since the last delay draw, compared with _createDelayMaxCount to decide when to
    /// draw again.
    /// </summary>
    private int _createDelayCount;
    private int _createDelayMaxCount;
    private float _delayTime = 0f;

    private const float _trapDefaultSpeed = 0.7f;

    // Difficulty
    private GameLevelData _currentGameLevel;

    private void Start()
    {
        MonoSingleton<InGameManager>.Instance._trapManager = this;
        Reset();
    }
    
    private void Update()
    {
        // Time accumulates only in the Playing state, so any other state freezes the spawn timer.
        if(MonoSingleton<InGameManager>.Instance._inGameState != INGAME_STATE.Playing ) return;
        
        _delayTime += Time.deltaTime;
        if (_delayTime > _createDelay)
        {
            _delayTime = 0f;
            
            // Reset sets both counters to 0, so the first spawn after a reset always draws a fresh
            // delay and run length.
            if (_createDelayCount >= _createDelayMaxCount)
            {
                _createDelay = _createDelays[Random.Range(0, _createDelays.Length)];
                _createDelayCount = 0;
                // Integer Random.Range excludes its upper bound. At score 0 the run length is 1 to
                // 3; at score 25, 4 + 25/10 = 6 gives 1 to 5. The range widens by one every 10
                // points.
                _createDelayMaxCount = Random.Range(1, 4 + MonoSingleton<InGameManager>.Instance.GetPlayScore() / 10);
                Custom.Debug.Log("delay reset : " + _createDelay + " / count : " + _createDelayMaxCount, Color.green);
            }
            else
                _createDelayCount++;

            // Re-evaluated on every spawn, so difficulty follows the score as it changes.
            RefreshGameLevelData();
            
            CreateTrap();
        }
    }

    public void Reset()
    {
        // Destroys every spawned trap under the parent; the start trap becomes the top of the
        // stack again.
        NGUITools.DestroyChildren(_trapParent.transform);
        
        _topTrap = _startTrap; 
        _delayTime = 0f;
        _trapCount = 0;
        _createDelayCount = 0;
        _createDelayMaxCount = 0;

        // Removing the running iTween before snapping the zone back keeps a pending move from
        // pulling it up after the reset.
        if (_gameOverZone.GetComponent<iTween>() != null) {
            DestroyImmediate(_gameOverZone.GetComponent<iTween>());
        }
        _gameOverZone.transform.position = Vector3.down * 3.44f;
    }

    /// <summary>
    /// Rows are scanned in the order Values returns. The first row with loopSwitch 1 wins outright;
    /// otherwise the first row whose scoreRange is at least the score wins. Example: ranges 10, 30,
    /// 60 and score 25 select the second row. If no row matches, the previous level stays.
    /// </summary>
    private void RefreshGameLevelData()
    {
        List<GameLevelData> levels = TableManager._gameLevelTable.Values.ToList();
        
        for (int i = 0; i < levels.Count; i++)
        {
            if (levels[i].loopSwitch == 1)
            {
                _currentGameLevel = levels[i];
                break;
            }
            else
            {
                if (MonoSingleton<InGameManager>.Instance.GetPlayScore() <= levels[i].scoreRange)
                {
                    _currentGameLevel = levels[i];
                    break;
                }
            }
        }
    }

    public void CreateTrap()
    {
        // Game Over Zone
        iTween.MoveTo(_gameOverZone, iTween.Hash("position", _topTrap.transform.position, "easeType", iTween.EaseType.linear, "time", 1f, "oncomplete", "OnFinished_GameOverZone", "oncompletetarget", this.gameObject));
        
        // 생성 확률 계산
        int maxWeight =
            _currentGameLevel.trapGenRate01 +
            _currentGameLevel.trapGenRate02 +
            _currentGameLevel.trapGenRate03 +
            _currentGameLevel.trapGenRate04 +
            _currentGameLevel.trapGenRate05 +
            _currentGameLevel.trapGenRate06 + 
            _currentGameLevel.trapGenRate07;
        
        // Weighted pick: a roll from 1 to the weight sum falls into cumulative bands. With weights
        // 5, 3, 2 and the rest 0, the sum is 10, and a roll of 7 is above 5 but within 8, giving
        // index 1. A zero total yields roll 1, which matches no band and selects index 12, so
        // _trapPrefabs needs at least 13 entries.
        int randomCount = Random.Range(1, maxWeight + 1);
        int index = 0;
        if (randomCount <= _currentGameLevel.trapGenRate01)
        {
            index = 0;
        }
        else if (randomCount <= _currentGameLevel.trapGenRate01 + _currentGameLevel.trapGenRate02)
        {
            index = 1;
        }
        else if (randomCount <= _currentGameLevel.trapGenRate01 + _currentGameLevel.trapGenRate02 + _currentGameLevel.trapGenRate03)
        {
            // The upper bound is excluded, so this yields 2, 3, 4 or 5 with equal chance.
            index = Random.Range(2, 6);
        }
        else if (randomCount <= _currentGameLevel.trapGenRate01 + _currentGameLevel.trapGenRate02 + _currentGameLevel.trapGenRate03 + _currentGameLevel.trapGenRate04)
        {
            // Yields 6 to 9 with equal chance.
            index = Random.Range(6, 10);
        }
        else if (randomCount <= _currentGameLevel.trapGenRate01 + _currentGameLevel.trapGenRate02 + _currentGameLevel.trapGenRate03 + _currentGameLevel.trapGenRate04 + _currentGameLevel.trapGenRate05)
        {
            index = 10;
        }
        else if (randomCount <= _currentGameLevel.trapGenRate01 + _currentGameLevel.trapGenRate02 + _currentGameLevel.trapGenRate03 + _currentGameLevel.trapGenRate04 + _currentGameLevel.trapGenRate05 + _currentGameLevel.trapGenRate06)
        {
            index = 11;
        }
        else
            index = 12;
        
        // Create Trap
        var newTrap = Instantiate(_trapPrefabs[index]);
        newTrap.transform.parent = _trapParent.transform; 
        // Stacks the new trap _trapDistance above the previous top; _topTrap then advances so the
        // stack keeps rising.
        newTrap.transform.position = _topTrap.transform.position + Vector3.up * _trapDistance;

        // trapAniSpeed is a percentage of the base speed. For example, 150 gives 0.7 * 1.5 = 1.05.
        newTrap.GetComponent<Animator>().speed = _trapDefaultSpeed * (_currentGameLevel.trapAniSpeed * 0.01f);
        
        _topTrap = newTrap;

        _trapCount += 1;
        
        // Every fifth trap (5, 10, 15, ...) gets a gold pickup 2 units above it.
        if (_trapCount > 0 && _trapCount % 5 == 0)
        {
            var gold = Instantiate(_gold);
            gold.transform.position = newTrap.transform.position + Vector3.up * 2f;
        }
    }

    /// <summary>
    /// Receives iTween's oncomplete message for the zone move and does nothing with it.
    /// </summary>
    private void OnFinished_GameOverZone()
    {
    }
}
