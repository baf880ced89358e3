/*
 * Singleton that runs a round: it raises GameStarted on Start, reloads the scene on R, raises
 * SpeedUp on Space, and decides the outcome from three fire results. Win and Lose wait two seconds
 * before spawning their prefab and raising GameFinished. They share one _isFinished flag, so only
 * the first call takes effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game : SingletonMonobehaviour<Game>
{
    [SerializeField] private GameObject _winPrefab;
    [SerializeField] private GameObject _losePrefab;

    public bool SpeedUped { get; private set; }

    private bool _isFinished = false;
    /// <summary>
    /// Set in OnDestroy so a pending delayed Win or Lose returns without spawning anything once
    /// this object is gone, for example after an R reload.
    /// </summary>
    private bool _isDestroyed = false;

    private List<bool> _results = new List<bool>();

    private void Start()
    {
        Events.SpeedUp += OnSpeedUp;
        Events.GameStarted?.Invoke();
    }

    protected override void OnDestroy()
    {
        Events.SpeedUp -= OnSpeedUp;
        _isDestroyed = true;
        base.OnDestroy();
    }

    private void OnSpeedUp()
    {
        SpeedUped = true;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        if (Input.GetKeyDown(KeyCode.Space))
            Events.SpeedUp?.Invoke();
    }

    public async void Win()
    {
        if (_isFinished)
            return;

        _isFinished = true;
        await Task.Delay(2000);
        if (_isDestroyed)
            return;

        Instantiate(_winPrefab);
        Events.GameFinished?.Invoke(true);
    }

    public async void Lose()
    {
        if (_isFinished)
            return;

        _isFinished = true;
        await Task.Delay(2000);
        if (_isDestroyed)
            return;

        Instantiate(_losePrefab);
        Events.GameFinished?.Invoke(false);
    }

    public void FireSucceed()
    {
        _results.Add(true);
        CheckFinish();
    }

    public void FireFailed()
    {
        _results.Add(false);
        CheckFinish();
    }

    /// <summary>
    /// Decides only when there are exactly three results: three failed fires give a win, and any
    /// success gives a loss. Results after the third do nothing.
    /// </summary>
    private void CheckFinish()
    {
        if (_results.Count != 3)
            return;

        if (_results.All(el => el == false))
        {
            Win();
        }
        else
        {
            Lose();
        }
    }
}
