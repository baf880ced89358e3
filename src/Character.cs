/*
 * Core actor for both the player and NPCs: it holds at most one item, plays animator states by
 * enum name, and walks waypoint paths in coroutines. Every movement entry point calls StopMovement
 * first, which drops any pending interaction and, when a tracked path is running, restores the
 * idle pose. MoveAlongPath is fire-and-forget and runs a stored interactable once the path ends
 * unblocked. The Async variants run inside the caller's coroutine and leave _moveCoroutine unset,
 * so StopMovement does not stop them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Character : MonoBehaviour
{
    [SerializeField] private Animator _animator;
    [SerializeField] private float _moveSpeed;
    [SerializeField] private CharacterItems _itemsVisual;
    [SerializeField] private CharacterItemThrower _itemThrower;
    [SerializeField] private TextBubble _textBubble;
    [SerializeField] private bool _isNpc;

    private Coroutine _moveCoroutine;
    /// <summary>
    /// Rotation captured in Awake. Facing changes keep its X and Z angles and replace only Y, and
    /// finishing a move snaps back to it.
    /// </summary>
    private Quaternion _idleRotation;
    private ItemType _heldItem;
    public ItemType HeldItem => _heldItem;
    public bool HasAnyItem => _heldItem != ItemType.None;
    public bool IsControlledByScenario { get; set; }
    public bool IsPaused { get; private set; }
    public bool LastMovementWasBlocked { get; private set; }
    public bool IsNpc => _isNpc;
    
    /// <summary>
    /// Interactable to run when the current MoveAlongPath finishes; StopMovement clears it, so an
    /// interrupted path never triggers it.
    /// </summary>
    private IInteractable _pendingInteractable;

    private CharacterAnimations _walkAnimation = CharacterAnimations.Walk;

    public bool HasItem(ItemType item) => _heldItem == item;
    public void ShowTextBubble(string text, float time = 2)
    {
        if (_textBubble != null)
            _textBubble.Show(text, time);
    }

    /// <summary>
    /// All three bucket states switch walking to the carrying animation, overriding any walk
    /// animation set with SetWalkAnimation; other items keep _walkAnimation.
    /// </summary>
    private CharacterAnimations GetWalkAnimation()
    {
        if (_heldItem == ItemType.BucketWater ||
            _heldItem == ItemType.Bucket ||
            _heldItem == ItemType.BucketHotWater)
            return CharacterAnimations.Carrying;
        
        return _walkAnimation;
    }

    private CharacterAnimations GetIdleAnimation()
    {
        if (_heldItem == ItemType.BucketWater ||
            _heldItem == ItemType.Bucket ||
            _heldItem == ItemType.BucketHotWater)
            return CharacterAnimations.CarryingIdle;
        return CharacterAnimations.Idle;
    }

    /// <summary>
    /// Passing ItemType.None clears the hand and succeeds. Any other item is refused while
    /// something is already held, so swapping needs ForgetItem or TryDropItem first. On success the
    /// item is shown and the idle animation is replayed, which becomes CarryingIdle for buckets.
    /// </summary>
    public bool TryPickUpItem(ItemType item)
    {
        if (item == ItemType.None)
        {
            ForgetItem();
            return true;
        }

        if (HasAnyItem) return false;

        _heldItem = item;
        _itemsVisual.ShowItem(_heldItem);
        PlayAnimation(GetIdleAnimation());

        return true;
    }

    /// <summary>
    /// With requiredItem left as None, any held item is dropped; otherwise only a matching item is
    /// dropped. Returns false on an empty hand.
    /// </summary>
    public bool TryDropItem(ItemType requiredItem = ItemType.None)
    {
        if (!HasAnyItem) return false;
        if (requiredItem != ItemType.None && _heldItem != requiredItem) return false;

        _heldItem = ItemType.None;
        _itemsVisual.HideItems();
        PlayAnimation(GetIdleAnimation());

        return true;
    }

    /// <summary>
    /// Unlike TryDropItem, this clears the item without replaying the idle animation and without
    /// checking for an empty hand.
    /// </summary>
    public void ForgetItem()
    {
        _heldItem = ItemType.None;
        _itemsVisual.HideItems();
    }

    /// <summary>
    /// Order matters: the visual is cloned and launched first, the GunThrowed flag is registered
    /// next, and only then is the held item cleared, because the flag check reads _heldItem. Any
    /// failure before that point leaves the item held and returns false.
    /// </summary>
    public bool ThrowItem()
    {
        if (!HasAnyItem)
            return false;

        if (_itemThrower == null)
        {
            Debug.LogWarning("Character: item thrower is not assigned.");
            return false;
        }

        if (!_itemsVisual.TryGetActiveItemVisual(out GameObject itemVisual))
            return false;

        if (!_itemThrower.TryThrow(itemVisual, GetFacingDirection(), transform.position.z))
            return false;
        
        if (_heldItem == ItemType.Gun)
            SingletonMonobehaviour<WorldFlagsRegistry>.Instance.RegisterFlag(WorldFlagType.GunThrowed);

        return TryDropItem();
    }

    /// <summary>
    /// Maps the Y rotation to a direction in the XY plane: 0 degrees gives (0,1,0), 90 gives
    /// (1,0,0) and 180 gives (0,-1,0), matching the angles RotateTowardsDirection produces.
    /// </summary>
    public Vector3 GetFacingDirection()
    {
        float angle = transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
        return new Vector3(
            Mathf.Sin(angle),
            Mathf.Cos(angle),
            0f);
    }

    /// <summary>
    /// A null or refused interactable returns false without calling Interact; otherwise the result
    /// of Interact is passed through.
    /// </summary>
    public bool TryInteract(IInteractable interactable)
    {
        if (interactable == null || !interactable.CanInteract(this))
            return false;
        return interactable.Interact(this);
    }

    private void Awake()
    {
        _idleRotation = transform.rotation;
    }

    /// <summary>
    /// The state name is the enum name, and normalized time 0 on layer 0 restarts the state even if
    /// it is already playing.
    /// </summary>
    public void PlayAnimation(CharacterAnimations animation)
    {
        _animator.Play(animation.ToString(), 0, 0);
    }

    public void SetWalkAnimation(CharacterAnimations animation)
    {
        _walkAnimation = animation;
    }

    public void ResetWalkAnimation()
    {
        _walkAnimation = CharacterAnimations.Walk;
    }

    /// <summary>
    /// If layer 0 is already in this state, duration is its length divided by its speed, with the
    /// speed clamped to at least 0.001; for example, length 2 at speed 2 gives 1. Otherwise it
    /// falls back to the first controller clip whose name equals the enum name, at that clip's
    /// unscaled length.
    /// </summary>
    public bool TryGetAnimationDuration(CharacterAnimations animation, out float duration)
    {
        duration = 0f;

        if (_animator == null)
            return false;

        string stateName = animation.ToString();
        int stateHash = Animator.StringToHash(stateName);
        AnimatorStateInfo currentState = _animator.GetCurrentAnimatorStateInfo(0);

        if (currentState.shortNameHash == stateHash && currentState.length > 0f)
        {
            duration = currentState.length / Mathf.Max(currentState.speed, 0.001f);
            return true;
        }

        RuntimeAnimatorController controller = _animator.runtimeAnimatorController;
        if (controller == null)
            return false;

        AnimationClip[] clips = controller.animationClips;
        for (int i = 0; i < clips.Length; i++)
        {
            if (clips[i].name != stateName)
                continue;

            duration = clips[i].length;
            return true;
        }

        return false;
    }

    public void SetFacingAngle(float angleY)
    {
        Vector3 euler = _idleRotation.eulerAngles;
        transform.rotation = Quaternion.Euler(euler.x, angleY, euler.z);
    }

    /// <summary>
    /// Waits one frame after Play so the animator can enter the new state before its current state
    /// is read. An explicit duration skips the lookup, and a zero or negative duration ends right
    /// after that frame; a failed lookup logs a warning and ends at once.
    /// </summary>
    public IEnumerator PlayAnimationAsync(
        CharacterAnimations animation,
        float? angle = null,
        float? duration = null)
    {
        if (angle != null)
            SetFacingAngle(angle.Value);

        PlayAnimation(animation);
        yield return null;

        if (duration != null)
        {
            if (duration.Value <= 0f)
                yield break;

            yield return new WaitForSeconds(duration.Value);
            yield break;
        }

        if (!TryGetAnimationDuration(animation, out float animationDuration))
        {
            Debug.LogWarning(
                $"Character: animation '{animation}' duration not found in animator controller.");
            yield break;
        }

        yield return new WaitForSeconds(animationDuration);
    }

    /// <summary>
    /// Starts the path coroutine and tracks it in _moveCoroutine; when the path completes,
    /// RunMoveAlongPath clears that field and runs the pending interaction.
    /// </summary>
    public void MoveAlongPath(List<Vector3> waypoints, IInteractable pendingInteractable = null)
    {
        StopMovement();
        LastMovementWasBlocked = false;
        _pendingInteractable = pendingInteractable;
        Coroutine moveCoroutine = StartCoroutine(RunMoveAlongPath(waypoints));
        // A path that ends at once has already run its interaction, which may have stored a newer
        // movement.
        if (_moveCoroutine == null)
            _moveCoroutine = moveCoroutine;
    }

    /// <summary>
    /// Runs no pending interaction, since StopMovement has just cleared it.
    /// </summary>
    public IEnumerator MoveAlongPathAsync(List<Vector3> waypoints)
    {
        StopMovement();
        LastMovementWasBlocked = false;
        yield return MoveAlongPathRoutine(waypoints);
    }

    /// <summary>
    /// First moves in depth, keeping Y, to the Z chosen for the path, then walks the waypoints with
    /// their Z replaced by that value.
    /// </summary>
    public IEnumerator MoveAlongPathWithZAlignAsync(List<Vector3> waypoints, PathGraph pathGraph)
    {
        StopMovement();
        LastMovementWasBlocked = false;
        yield return MoveAlongPathWithZAlignRoutine(waypoints, pathGraph);
    }

    public IEnumerator MoveAlongZPreservingYAsync(float targetZ)
    {
        StopMovement();
        LastMovementWasBlocked = false;
        yield return MoveAlongZPreservingYRoutine(targetZ);
    }

    public IEnumerator MoveDirectlyToPositionAsync(Vector3 target)
    {
        StopMovement();
        LastMovementWasBlocked = false;
        yield return MoveDirectlyToPositionRoutine(target);
    }

    /// <summary>
    /// Only sets the flag and stops tracked movement; Unpause does not resume the path.
    /// </summary>
    public void Pause()
    {
        IsPaused = true;
        StopMovement();
    }

    public void Unpause()
    {
        IsPaused = false;
    }

    /// <summary>
    /// The pending interactable is cleared even when no path is tracked. Rotation and the idle
    /// animation are reset only when a tracked coroutine was actually stopped.
    /// </summary>
    public void StopMovement()
    {
        _pendingInteractable = null;

        if (_moveCoroutine == null)
            return;

        StopCoroutine(_moveCoroutine);
        _moveCoroutine = null;
        transform.rotation = _idleRotation;
        PlayAnimation(GetIdleAnimation());
    }

    /// <summary>
    /// Jumps without walking, cancelling any tracked path and its interaction.
    /// </summary>
    public void TeleportToPosition(Vector3 position)
    {
        StopMovement();
        LastMovementWasBlocked = false;
        transform.position = position;
        transform.rotation = _idleRotation;
        PlayAnimation(GetIdleAnimation());
    }

    /// <summary>
    /// _moveCoroutine is cleared before the interaction runs, so an interaction that starts a new
    /// MoveAlongPath does not stop this finishing coroutine, and it stores its own.
    /// </summary>
    private IEnumerator RunMoveAlongPath(List<Vector3> waypoints)
    {
        yield return MoveAlongPathRoutine(waypoints);
        _moveCoroutine = null;
        CompletePendingInteraction();
    }

    /// <summary>
    /// Takes the pending interactable and clears it before calling, so a re-entrant call cannot run
    /// it twice; a blocked path discards it without interacting.
    /// </summary>
    private void CompletePendingInteraction()
    {
        if (_pendingInteractable == null)
            return;

        IInteractable interactable = _pendingInteractable;
        _pendingInteractable = null;

        if (LastMovementWasBlocked)
        {
            return;
        }

        TryInteract(interactable);
    }

    private IEnumerator MoveAlongPathWithZAlignRoutine(List<Vector3> waypoints, PathGraph pathGraph)
    {
        if (waypoints == null || waypoints.Count == 0)
            yield break;

        float pathZ = GetPathDepthZ(transform.position, waypoints, pathGraph);
        if (Mathf.Abs(transform.position.z - pathZ) > Mathf.Epsilon)
            yield return MoveAlongZPreservingYRoutine(pathZ);

        yield return MoveAlongPathRoutine(FlattenWaypointsToZ(waypoints, pathZ));
    }

    /// <summary>
    /// Uses the graph's depth when a graph is given, and otherwise the static waypoint-based
    /// lookup.
    /// </summary>
    private static float GetPathDepthZ(Vector3 position, List<Vector3> waypoints, PathGraph pathGraph)
    {
        if (pathGraph != null)
            return pathGraph.GetPathDepthZ(position, waypoints);

        return PathGraph.GetPathDepthZFromWaypoints(position, waypoints);
    }

    private static List<Vector3> FlattenWaypointsToZ(List<Vector3> waypoints, float pathZ)
    {
        var flattened = new List<Vector3>(waypoints.Count);
        foreach (Vector3 waypoint in waypoints)
            flattened.Add(new Vector3(waypoint.x, waypoint.y, pathZ));

        return flattened;
    }

    /// <summary>
    /// Skips leading waypoints that are already reached, then steps toward each remaining one at
    /// _moveSpeed units per second. Before every step it asks PathLockerUtility whether the segment
    /// is blocked. If it is, the routine sets LastMovementWasBlocked and stops where it is, in the
    /// idle pose.
    /// </summary>
    private IEnumerator MoveAlongPathRoutine(List<Vector3> waypoints)
    {
        if (waypoints == null || waypoints.Count == 0)
            yield break;

        PlayAnimation(GetWalkAnimation());

        int waypointIndex = 0;
        while (waypointIndex < waypoints.Count &&
               PathGraph.SqrDistance(transform.position, waypoints[waypointIndex]) <= Mathf.Epsilon)
        {
            waypointIndex++;
        }

        while (waypointIndex < waypoints.Count)
        {
            Vector3 target = waypoints[waypointIndex];
            while (PathGraph.SqrDistance(transform.position, target) > Mathf.Epsilon)
            {
                // Проверяем, не заблокирован ли уже путь из текущей позиции (например, остановились у блокированной точки).
                if (PathLockerUtility.IsPathBlocked(transform.position, target))
                {
                    LastMovementWasBlocked = true;
                    FinishMovement();
                    yield break;
                }
                
                RotateTowardsMovement(target);
                transform.position = Vector3.MoveTowards(transform.position, target, _moveSpeed * Time.deltaTime);
                yield return null;
            }

            waypointIndex++;
        }

        FinishMovement();
    }

    /// <summary>
    /// Changes only Z and forces Y back every frame, leaving X as it was. No block check is made on
    /// this move.
    /// </summary>
    private IEnumerator MoveAlongZPreservingYRoutine(float targetZ)
    {
        Vector3 position = transform.position;
        float preservedY = position.y;

        if (Mathf.Abs(position.z - targetZ) <= Mathf.Epsilon)
            yield break;

        PlayAnimation(GetWalkAnimation());

        Vector3 target = new Vector3(position.x, preservedY, targetZ);
        RotateTowardsMovement(target);

        while (Mathf.Abs(position.z - targetZ) > Mathf.Epsilon)
        {
            position.z = Mathf.MoveTowards(position.z, targetZ, _moveSpeed * Time.deltaTime);
            position.y = preservedY;
            transform.position = position;
            RotateTowardsMovement(target);
            yield return null;
        }

        FinishMovement();
    }

    private IEnumerator MoveDirectlyToPositionRoutine(Vector3 target)
    {
        yield return MoveDirectlyRoutine(target);
    }

    /// <summary>
    /// Uses the same block handling as the path routine, toward a single target.
    /// </summary>
    private IEnumerator MoveDirectlyRoutine(Vector3 target)
    {
        PlayAnimation(GetWalkAnimation());
        RotateTowardsMovement(target);
        while (PathGraph.SqrDistance(transform.position, target) > Mathf.Epsilon)
        {
            if (PathLockerUtility.IsPathBlocked(transform.position, target))
            {
                LastMovementWasBlocked = true;
                FinishMovement();
                yield break;
            }

            RotateTowardsMovement(target);
            transform.position = Vector3.MoveTowards(transform.position, target, _moveSpeed * Time.deltaTime);
            yield return null;
        }

        FinishMovement();
    }

    /// <summary>
    /// Every move that ends, whether normally or blocked, restores the idle rotation and idle
    /// animation here.
    /// </summary>
    private void FinishMovement()
    {
        transform.rotation = _idleRotation;
        PlayAnimation(GetIdleAnimation());
    }

    private void RotateTowardsMovement(Vector3 target)
    {
        RotateTowardsDirection(target - transform.position);
    }

    /// <summary>
    /// The Y angle comes from atan2(x, y + z), so both Y and Z count as forward: (0,1,0) gives 0
    /// degrees, (1,0,0) gives 90, and (0,0,1) also gives 0. A near-zero direction keeps the current
    /// rotation.
    /// </summary>
    private void RotateTowardsDirection(Vector3 direction)
    {
        if (direction.sqrMagnitude <= Mathf.Epsilon)
            return;

        Vector3 euler = _idleRotation.eulerAngles;
        float yRotation = Mathf.Atan2(direction.x, direction.y + direction.z) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(euler.x, yRotation, euler.z);
    }
}
