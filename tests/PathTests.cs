/*
 * Checks movement and the path graph with small scenes built in code: walking a route and using
 * the interaction at its end, the separate movement coroutines and stopping, anchor reachability,
 * shortest routes, door leaves turning toward a character, a following camera with a bubble that
 * faces it, and the transform extensions that find and delete children. Each test builds its scene
 * with Play.Scene and advances it with Play's frame helpers, then reads positions and rotations
 * from transforms.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PathTests
{
    [Fact]
    public void CharacterWalksRouteAndUsesItsInteractableUnlessBlocked()
    {
        Character walker = null;
        PathGraph path = null;
        Cannon first = null, second = null;
        Play.Scene(() =>
        {
            walker = Play.Walker(Vector3.zero);
            // A route from the origin east to (4,0) and then north to (4,4); both cannons stand at
            // the origin and serve only as interactions handed to the walks.
            path = ShipScene.BuildPath(Vector3.zero, new Vector3(4f, 0f, 0f), new Vector3(4f, 4f, 0f));
            first = ShipScene.BuildCannon("cannon1", Vector3.zero, null);
            second = ShipScene.BuildCannon("cannon2", Vector3.zero, null);
        });

        Assert.True(path.TryFindPathToPosition(walker.transform.position, new Vector3(4f, 4f, 0f), out List<Vector3> waypoints));
        // Waiting until first can no longer be used shows that the walker reached the end of the
        // route and used it.
        walker.MoveAlongPath(waypoints, first);
        Play.Until(() => !first.CanInteract(walker));
        Assert.Equal(new Vector3(4f, 4f, 0f), walker.transform.position);

        // The locker stands at (4,2), across the only segment back from (4,4) toward (4,0).
        Play.PathLocker(new Vector3(4f, 2f, 0f));
        path.TryFindPathToPosition(walker.transform.position, Vector3.zero, out waypoints);
        walker.MoveAlongPath(waypoints, second);
        Play.Run(0.3f);
        // After 0.3 s the walk is reported blocked, the walker has not left (4,4), and second is
        // still usable because the interaction at the end never ran.
        Assert.True(walker.LastMovementWasBlocked);
        Assert.Equal(new Vector3(4f, 4f, 0f), walker.transform.position);
        Assert.True(second.CanInteract(walker));
    }

    [Fact]
    public void MovementFormsEndAtTheirTargets()
    {
        Character walker = null;
        PathGraph path = null;
        Play.Scene(() =>
        {
            walker = Play.Walker(new Vector3(0f, 0f, 2f));
            path = ShipScene.BuildPath(Vector3.zero, new Vector3(4f, 0f, 0f));
        });

        path.TryFindPathToPosition(walker.transform.position, new Vector3(4f, 0f, 2f), out List<Vector3> waypoints);
        // The walker starts at z 2 and the path lies at z 0; after the first frame x is still 0
        // and z lies between 0 and 1.9, so z is aligned before the walker moves along the path.
        Play.Complete(walker, walker.MoveAlongPathWithZAlignAsync(waypoints, path), () =>
        {
            Assert.Equal(0f, walker.transform.position.x);
            Assert.InRange(walker.transform.position.z, 0f, 1.9f);
        });
        Assert.Equal(new Vector3(4f, 0f, 0f), walker.transform.position);

        // Each form below is run to its end and must stop exactly on its target: z only with y
        // kept, a direct move, a two-point list, and an instant teleport.
        Play.Complete(walker, walker.MoveAlongZPreservingYAsync(3f));
        Assert.Equal(new Vector3(4f, 0f, 3f), walker.transform.position);
        Play.Complete(walker, walker.MoveDirectlyToPositionAsync(new Vector3(1f, 2f, 3f)));
        Assert.Equal(new Vector3(1f, 2f, 3f), walker.transform.position);
        Play.Complete(walker, walker.MoveAlongPathAsync(new List<Vector3> { new Vector3(2f, 2f, 3f), new Vector3(2f, 0f, 3f) }));
        Assert.Equal(new Vector3(2f, 0f, 3f), walker.transform.position);
        walker.TeleportToPosition(new Vector3(9f, 9f, 9f));
        Assert.Equal(new Vector3(9f, 9f, 9f), walker.transform.position);

        // A walk of 21 units is stopped after one frame; the position must then hold still for 0.2
        // s and lie past the start but at least a unit short of the target, showing the walk had
        // begun and then ended early.
        walker.MoveAlongPath(new List<Vector3> { new Vector3(30f, 9f, 9f) });
        EngineHost.RunFrame();
        walker.StopMovement();
        Vector3 stopped = walker.transform.position;
        Play.Run(0.2f);
        Assert.Equal(stopped, walker.transform.position);
        Assert.InRange(stopped.x, 9.01f, 29f);

        // A path that ends at once hands over to an interaction that walks on; that walk is stopped.
        walker.MoveAlongPath(new List<Vector3>(), new WalkOn(new Vector3(0f, 9f, 9f)));
        // One frame lets the empty path end and WalkOn start its own walk before StopMovement is
        // called.
        EngineHost.RunFrame();
        walker.StopMovement();
        stopped = walker.transform.position;
        Play.Run(0.2f);
        Assert.Equal(stopped, walker.transform.position);
    }

    /// <summary>
    /// Accepts every character, answers an interaction by starting another walk to its target, and
    /// reports success.
    /// </summary>
    private class WalkOn : IInteractable
    {
        private readonly Vector3 _target;

        public WalkOn(Vector3 target) => _target = target;

        public bool CanInteract(Character character) => true;

        public bool Interact(Character character)
        {
            character.MoveAlongPath(new List<Vector3> { _target });
            return true;
        }
    }

    [Fact]
    public void AnchorIsReachableOnlyByName_AlongConnectors_AndPastNoPathLocker()
    {
        WorldAnchorRegistry anchors = null;
        PathGraph joined = null, apart = null;
        Play.Scene(() =>
        {
            // joined is a built path from the origin to (4,0); apart gets only the points A at
            // (0,5) and B at (4,5), added one by one, and the test expects no route between them.
            joined = ShipScene.BuildPath(Vector3.zero, new Vector3(4f, 0f, 0f));
            apart = ShipScene.Add<PathGraph>(ShipScene.Create("Apart", Vector3.zero));
            ShipScene.AddBox<PathPoint>("A", new Vector3(0f, 5f, 0f), new Vector3(0.5f, 0.5f, 0.5f), apart.transform);
            ShipScene.AddBox<PathPoint>("B", new Vector3(4f, 5f, 0f), new Vector3(0.5f, 0.5f, 0.5f), apart.transform);
            anchors = ShipScene.Add<WorldAnchorRegistry>(ShipScene.Create("Anchors", Vector3.zero));
            ShipScene.Add<WorldAnchor>(ShipScene.Create("far", new Vector3(4f, 0f, 1f), anchors.transform));
            ShipScene.Add<WorldAnchor>(ShipScene.Create("high", new Vector3(4f, 5f, 1f), anchors.transform));
        });

        // far lies beside the end of joined, an unknown name is unreachable, and high beside B
        // cannot be reached from A; once a locker stands at (2,0) on joined, far becomes
        // unreachable too.
        Assert.True(AnchorReachabilityUtility.CanReachAnchor(Vector3.zero, "far", anchors, joined));
        Assert.False(AnchorReachabilityUtility.CanReachAnchor(Vector3.zero, "nowhere", anchors, joined));
        Assert.False(AnchorReachabilityUtility.CanReachAnchor(new Vector3(0f, 5f, 0f), "high", anchors, apart));
        Play.PathLocker(new Vector3(2f, 0f, 0f));
        Assert.False(AnchorReachabilityUtility.CanReachAnchor(Vector3.zero, "far", anchors, joined));
    }

    [Fact]
    public void ShortestRouteIsTaken_AndNoRouteGivesFalse()
    {
        PathGraph loop = null, empty = null;
        Play.Scene(() =>
        {
            // Two routes from (0,0) to (8,0): straight through (4,0), or round by (0,6) and (8,6).
            loop = ShipScene.BuildPath(
                new Vector3(8f, 0f, 0f), new Vector3(4f, 0f, 0f), Vector3.zero,
                new Vector3(0f, 6f, 0f), new Vector3(8f, 6f, 0f), new Vector3(8f, 0f, 0f));
            // Lone sits under loop but far from its other points, and the route to it is expected
            // to fail.
            ShipScene.AddBox<PathPoint>("Lone", new Vector3(20f, 20f, 0f), new Vector3(0.5f, 0.5f, 0.5f), loop.transform);
            empty = ShipScene.Add<PathGraph>(ShipScene.Create("Empty", Vector3.zero));
        });

        // The straight route is 8 long against 6 + 8 + 6 = 20 round the top, so the expected list
        // is the start, (4,0), the graph point (8,0), then the exact target (8.1,0).
        Assert.True(loop.TryFindPathToPosition(Vector3.zero, new Vector3(8.1f, 0f, 0f), out List<Vector3> waypoints));
        Assert.Equal(new[] { Vector3.zero, new Vector3(4f, 0f, 0f), new Vector3(8f, 0f, 0f), new Vector3(8.1f, 0f, 0f) }, waypoints);
        Assert.False(loop.TryFindPathToPosition(Vector3.zero, new Vector3(20f, 20f, 0f), out _));
        // A graph with no points gives false even when start and target are the same.
        Assert.False(empty.TryFindPathToPosition(Vector3.zero, Vector3.zero, out _));
    }

    [Fact]
    public void DoorsOpenForCharacterNearThePivotAndCloseWhenItLeaves()
    {
        Character walker = null;
        Doors door = null;
        Play.Scene(() =>
        {
            walker = Play.Walker(new Vector3(0.25f, 0f, 0f));
            door = ShipScene.BuildDoor(Vector3.zero);
        });
        Transform[] leaves = door.transform.FindChildrens().ToArray();

        // A character 0.25 from the pivot in x gives an open angle of 67.5 degrees; after 0.6 s
        // one leaf has turned to +67.5 and the other to -67.5, reported as 360 - 67.5 = 292.5
        // because eulerAngles are compared in the 0 to 360 range.
        Assert.Equal(67.5f, door.GetOpenAngleFromCharacterX(0.25f));
        Play.Run(0.6f);
        Assert.Equal(67.5f, leaves[0].localRotation.eulerAngles.y, 2);
        Assert.Equal(360f - 67.5f, leaves[1].localRotation.eulerAngles.y, 2);

        // Moving the walker 3 up in y, away from the door, is expected to close the leaves back to
        // 0 within 0.6 s.
        walker.TeleportToPosition(new Vector3(0.25f, 3f, 0f));
        Play.Run(0.6f);
        Assert.Equal(0f, leaves[0].localRotation.eulerAngles.y, 2);
    }

    [Fact]
    public void CameraFollowsItsTargetInXYAndTheBubbleFacesIt()
    {
        GameObject target = null, camera = null, bubble = null;
        Play.Scene(() =>
        {
            target = ShipScene.Create("Target", new Vector3(1f, 2f, 0f));
            camera = ShipScene.Create("Main Camera", new Vector3(0f, 0f, -10f));
            camera.transform.rotation = Quaternion.Euler(10f, 30f, 0f);
            ShipScene.Add<Camera>(camera);
            ShipScene.Add<CameraFollow>(camera, "_target", target.transform);
            bubble = ShipScene.Create("Bubble", Vector3.zero);
            ShipScene.Add<RotateToCamera>(bubble);
        });

        // After one frame the camera takes the target's x and y at once and keeps its z of -10;
        // the bubble's forward is compared, as two-decimal strings, with the reverse of the
        // camera's forward, which tolerates small float differences.
        EngineHost.RunFrame();
        Assert.Equal(new Vector3(1f, 2f, -10f), camera.transform.position);
        Assert.Equal((-camera.transform.forward).ToString(), bubble.transform.forward.ToString());

        // The target then moves to (5,2,3): one frame later x lies strictly between 1 and 4, so
        // the camera eases rather than jumps, and after 2.5 s more x is 5 to one decimal while z
        // stays -10 despite the target's z of 3.
        target.transform.position = new Vector3(5f, 2f, 3f);
        EngineHost.RunFrame();
        Assert.InRange(camera.transform.position.x, 1.001f, 4f);
        Play.Run(2.5f);
        Assert.Equal(5f, camera.transform.position.x, 1);
        Assert.Equal(-10f, camera.transform.position.z);
    }

    [Fact]
    public void TransformExtentionsFindAndDeleteDirectChildrenOnly()
    {
        Transform parent = null, first = null, second = null;
        Play.Scene(() =>
        {
            parent = ShipScene.Create("Parent", Vector3.zero).transform;
            first = ShipScene.Create("First", Vector3.zero, parent).transform;
            second = ShipScene.Create("Second", Vector3.zero, parent).transform;
            ShipScene.Create("Grandchild", Vector3.zero, first);
        });

        // Only direct children are returned, in creation order; the grandchild under First is left
        // out.
        Assert.Equal(new[] { first, second }, parent.FindChildrens());
        // DeleteChildrens leaves both children listed until a frame has run, while
        // DeleteChildrensImmediate removes them at once; neither deletes the parent.
        parent.DeleteChildrens();
        Assert.Equal(2, parent.FindChildrens().Count);
        EngineHost.RunFrame();
        Assert.Empty(parent.FindChildrens());

        ShipScene.Create("Third", Vector3.zero, parent);
        parent.DeleteChildrensImmediate();
        Assert.Empty(parent.FindChildrens());
        Assert.True(parent != null);
    }
}
