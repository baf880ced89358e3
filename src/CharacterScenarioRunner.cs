/*
 * Drives a character through JSON scenarios chosen at run time. The game-start event hands the
 * character to scenario control and starts a loop that runs the first scenario whose conditions
 * hold, then plays the rage scenario if a path was blocked, and picks again. The speed-up event
 * switches once to the finish files and restarts the loop. Disable or destroy unsubscribes, stops
 * the loop and gives the character back.
 */
using System.Collections;
using UnityEngine;
 
public class CharacterScenarioRunner : MonoBehaviour
{
    [SerializeField] private TextAsset[] _scenarioFiles;
    [SerializeField] private TextAsset[] _finishScenarioFiles;
    [SerializeField] private TextAsset _rageScenarioFile;

    [SerializeField] private Character _character;
    [SerializeField] private PathGraph _pathGraph;
    [SerializeField] private WorldAnchorRegistry _anchorRegistry;
    [SerializeField] private InteractableRegistry _interactableRegistry;
 
    /// <summary>
    /// Handle of the running loop, kept so it can be stopped; null while nothing runs.
    /// </summary>
    private Coroutine _runCoroutine;
    /// <summary>
    /// Set once by the speed-up event and never cleared, so later picks always use the finish
    /// files.
    /// </summary>
    private bool _useFinishScenarios;
    /// <summary>
    /// True only after Start has checked all four references; OnEnable uses it so a re-enable
    /// restores the speed-up subscription.
    /// </summary>
    private bool _dependenciesAssigned;

    private void Awake()
    {
        if (_character == null)
        {
            _character = GetComponent<Character>();
        }
    }

    /// <summary>
    /// OnDisable unsubscribes both handlers, so each enable subscribes again; SpeedUp only once Start
    /// has found every dependency assigned.
    /// </summary>
    private void OnEnable()
    {
        Events.GameStarted += OnGameStarted;

        if (_dependenciesAssigned)
            Events.SpeedUp += OnSpeedUp;
    }

    private void Start()
    {
        if (_character == null)
        {
            Debug.LogError("CharacterScenarioRunner: character is not assigned.");
            return;
        }
 
        if (_pathGraph == null)
        {
            Debug.LogError("CharacterScenarioRunner: path graph is not assigned.");
            return;
        }
 
        if (_anchorRegistry == null)
        {
            Debug.LogError("CharacterScenarioRunner: anchor registry is not assigned.");
            return;
        }

        if (_interactableRegistry == null)
        {
            Debug.LogError("CharacterScenarioRunner: interactable registry is not assigned.");
            return;
        }

        _dependenciesAssigned = true;
        // OnEnable runs before Start, when the flag is still false, so the first speed-up
        // subscription happens here.
        Events.SpeedUp += OnSpeedUp;
    }

    private bool TryGetActiveScenario(out ScenarioData scenario)
    {
        scenario = null;

        TextAsset[] scenarioCollection = _useFinishScenarios ? _finishScenarioFiles : _scenarioFiles;

        if (scenarioCollection == null || scenarioCollection.Length == 0)
        {
            return false;
        }

        ScenarioConditionContext context = new ScenarioConditionContext(
            _character,
            _pathGraph,
            _anchorRegistry,
            _interactableRegistry,
            null);

        // Files are tried in array order and the first that loads and meets all conditions wins:
        // with files A, B, C where A fails to load and B's conditions hold, B runs and C is never
        // loaded.
        foreach (TextAsset file in scenarioCollection)
        {
            if (file == null)
            {
                continue;
            }

            if (!ScenarioLoader.TryLoad(file, out ScenarioData loadedScenario))
            {
                continue;
            }

            if (!ScenarioConditionEvaluator.AreAllMet(loadedScenario.Conditions, context))
            {
                continue;
            }

            scenario = loadedScenario;
            return true;
        }

        Debug.LogWarning("CharacterScenarioRunner: no scenario with fulfilled conditions found.");
        return false;
    }

    private void OnDisable()
    {
        Events.SpeedUp -= OnSpeedUp;
        Events.GameStarted -= OnGameStarted;
        StopScenario();
    }

    private void OnDestroy()
    {
        Events.SpeedUp -= OnSpeedUp;
        Events.GameStarted -= OnGameStarted;
        StopScenario();
    }

    private void OnSpeedUp()
    {
        if (_useFinishScenarios)
        {
            return;
        }

        _useFinishScenarios = true;
        // Stops the current run without releasing control, since the loop restarts right away with
        // the finish files.
        InterruptCurrentScenario();
        _character.IsControlledByScenario = true;
        _runCoroutine = StartCoroutine(RunScenarioLoop());
    }

    private void InterruptCurrentScenario()
    {
        if (_runCoroutine != null)
        {
            StopCoroutine(_runCoroutine);
            _runCoroutine = null;
        }

        if (_character != null)
        {
            _character.StopMovement();
            _character.ResetWalkAnimation();
        }
    }
 
    private IEnumerator RunScenarioLoop()
    {
        // Each pass evaluates conditions again, so a later pass can pick a different scenario; the
        // loop ends when none qualifies or the rage scenario is missing or fails to load.
        while (enabled)
        {
            if (!TryGetActiveScenario(out ScenarioData scenario))
            {
                yield break;
            }

            bool wasPathBlocked = false;
            // The callback is how the nested coroutine reports back, because an iterator cannot
            // return a value.
            yield return RunScenarioOnce(scenario, blocked => wasPathBlocked = blocked);

            if (wasPathBlocked)
            {
                if (_rageScenarioFile == null)
                {
                    Debug.LogError("CharacterScenarioRunner: path blocked but rage scenario is not assigned.");
                    yield break;
                }

                if (!ScenarioLoader.TryLoad(_rageScenarioFile, out ScenarioData rageScenario))
                {
                    yield break;
                }

                // The rage run's own blocked flag is ignored; afterwards the loop picks a scenario
                // again.
                yield return RunScenarioOnce(rageScenario, _ => { });
            }
        }
    }

    private IEnumerator RunScenarioOnce(ScenarioData scenario, System.Action<bool> onPathBlocked)
    {
        // Clears the caller's flag first so a stale value from an earlier run is not read.
        onPathBlocked(false);
        ScenarioActionExecutor actionExecutor = new ScenarioActionExecutor(_character, _pathGraph, _anchorRegistry, _interactableRegistry, scenario.Name);

        try
        {
            for (int i = 0; i < scenario.Actions.Count; i++)
            {
                yield return actionExecutor.Execute(scenario.Actions[i], i);

                if (actionExecutor.WasPathBlocked)
                {
                    onPathBlocked(true);
                    yield break;
                }
            }
        }
        finally
        {
            // Resets the walk animation whether the actions finish or the run ends early on a
            // blocked path.
            if (_character != null)
            {
                _character.ResetWalkAnimation();
            }
        }
    }
 
    private void StopScenario()
    {
        if (_runCoroutine != null)
        {
            StopCoroutine(_runCoroutine);
            _runCoroutine = null;
        }
 
        if (_character == null)
        {
            return;
        }
 
        // Unlike the speed-up interrupt, this hands control back to the character before halting
        // it.
        _character.IsControlledByScenario = false;
        _character.StopMovement();
        _character.ResetWalkAnimation();
    }

    private void OnGameStarted()
    {
        _character.IsControlledByScenario = true;
        _runCoroutine = StartCoroutine(RunScenarioLoop());
    }
}
