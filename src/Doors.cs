/*
 * Swings a pair of door leaves open as characters come near. Start caches every Character in the
 * scene. Each Update picks the widest open angle any of them asks for, moves the current angle
 * toward it at _rotationSpeed degrees per second, and applies it to both leaves on top of their
 * closed rotations. A character counts only when its Y is within _yTolerance of the door; its X
 * distance then sets how wide the door opens.
 */
using UnityEngine;

public class Doors : MonoBehaviour
{
    [SerializeField] private Transform _doorPart1;
    [SerializeField] private Transform _doorPart2;

    [SerializeField] private Transform _doorPosition;
    [SerializeField] private float _yTolerance = 0.5f;
    [SerializeField] private float _xDistanceForFullOpen = 1f;
    [SerializeField] private float _maxOpenAngle = 90f;
    [Header("Activation Zone")]
    [SerializeField] private float _yOffset = 0f;

    [Header("Open Angle From Character X")]
    [SerializeField] private float _pivotXOffset = 0f;

    [Header("Rotation")]
    [SerializeField] private float _rotationSpeed = 180f;
    [SerializeField] private float _part1OpenDirection = 1f;
    [SerializeField] private float _part2OpenDirection = -1f;

    private Quaternion _part1ClosedLocalRotation;
    private Quaternion _part2ClosedLocalRotation;
    private float _doorX;
    private float _doorY;
    private float _currentOpenAngle;
    private float _targetOpenAngle;

    /// <summary>
    /// Filled once in Start, so characters created later never open the door; destroyed ones are
    /// skipped by the null check.
    /// </summary>
    private Character[] _characters;

    private void Awake()
    {
        CacheClosedRotations();
        // The door position is read once, so moving _doorPosition afterwards has no effect.
        _doorX = _doorPosition.position.x + _pivotXOffset;
        _doorY = _doorPosition.position.y + _yOffset;
    }

    private void Start()
    {
        _characters = FindObjectsByType<Character>(FindObjectsSortMode.None);
    }

    private void Update()
    {
        UpdateTargetFromCharacters();
        _currentOpenAngle = Mathf.MoveTowards(
            _currentOpenAngle,
            _targetOpenAngle,
            _rotationSpeed * Time.deltaTime);
        ApplyDoorRotations(_currentOpenAngle);
    }

    private void UpdateTargetFromCharacters()
    {
        if (_characters == null || _characters.Length == 0)
        {
            _targetOpenAngle = 0f;
            return;
        }

        float targetAngle = 0f;

        foreach (Character character in _characters)
        {
            if (character == null)
                continue;

            Vector3 characterPosition = character.transform.position;

            if (!IsCharacterInActivationZone(characterPosition))
                continue;

            float candidateAngle = GetOpenAngleFromCharacterX(characterPosition.x);
            if (candidateAngle > targetAngle)
                targetAngle = candidateAngle;
        }

        _targetOpenAngle = targetAngle;
    }

    private bool IsCharacterInActivationZone(Vector3 position)
    {
        if (Mathf.Abs(position.y - _doorY) > _yTolerance)
            return false;

        return true;
    }

    /// <summary>
    /// Falls off linearly with X distance: with the defaults 1 and 90, a character 0.25 units away
    /// gives a ratio of 0.75 and 67.5 degrees, and at 1 unit or more the door stays shut.
    /// </summary>
    public float GetOpenAngleFromCharacterX(float characterX)
    {
        float distanceX = Mathf.Abs(characterX - _doorX);
        float ratio = 1f - Mathf.Clamp01(distanceX / _xDistanceForFullOpen);
        return ratio * _maxOpenAngle;
    }

    private void CacheClosedRotations()
    {
        if (_doorPart1 != null)
            _part1ClosedLocalRotation = _doorPart1.localRotation;

        if (_doorPart2 != null)
            _part2ClosedLocalRotation = _doorPart2.localRotation;
    }

    /// <summary>
    /// The open angle is applied about each leaf's local Y after its closed rotation; the default
    /// directions 1 and -1 turn the two leaves opposite ways.
    /// </summary>
    private void ApplyDoorRotations(float openAngle)
    {
        if (_doorPart1 != null)
        {
            _doorPart1.localRotation =
                _part1ClosedLocalRotation *
                Quaternion.Euler(0f, openAngle * _part1OpenDirection, 0f);
        }

        if (_doorPart2 != null)
        {
            _doorPart2.localRotation =
                _part2ClosedLocalRotation *
                Quaternion.Euler(0f, openAngle * _part2OpenDirection, 0f);
        }
    }
}
