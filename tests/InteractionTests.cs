/*
 * Builds small scenes around one walker, a world flags registry and the sound object, then calls
 * the character's interaction, item and text bubble methods directly. Each test checks return
 * values, which children are active, registered flags and printed lines. A test adds its own
 * objects through the optional build callback, and uses Play helpers to run frames, often until
 * the character stops being paused.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InteractionTests
{
    private Character _sailor;
    private WorldFlagsRegistry _flags;

    /// <summary>
    /// Fields are assigned inside the callback because the scene is built while it loads; one frame
    /// then runs before the test acts.
    /// </summary>
    private void BuildScene(System.Action build = null)
    {
        Play.Scene(() =>
        {
            _sailor = Play.Walker(Vector3.zero);
            _flags = ShipScene.Add<WorldFlagsRegistry>(ShipScene.Create("WorldFlags", Vector3.zero));
            ShipScene.BuildSound();
            build?.Invoke();
        });
        EngineHost.RunFrame();
    }

    /// <summary>
    /// Looks only among the sailor's direct children, and Single fails if no child, or more than
    /// one, has that name.
    /// </summary>
    private GameObject Child(string name) => _sailor.transform.FindChildrens().Single(child => child.gameObject.name == name).gameObject;

    [Fact]
    public void BathFillsPoursAndHeats()
    {
        Bath bath = null;
        BuildScene(() => bath = ShipScene.BuildBath(new Vector3(-2f, 0f, 0f), null));
        // The bath's only direct child is the hot bath, which is expected to become active once
        // hot water is poured.
        GameObject hotBath = bath.transform.FindChildrens().Single().gameObject;

        _sailor.TryPickUpItem(ItemType.Bucket);
        // With an empty bucket the interaction is accepted, pauses the sailor and turns it to a y
        // angle of 180 degrees, checked to two decimal places; Until then waits for the pause to
        // end and returns everything printed meanwhile.
        Assert.True(_sailor.TryInteract(bath));
        Assert.True(_sailor.IsPaused);
        Assert.Equal(180f, _sailor.transform.rotation.eulerAngles.y, 2);
        string log = Play.Until(() => !_sailor.IsPaused);
        Assert.True(_sailor.HasItem(ItemType.BucketWater));
        Assert.Contains("Text Bubble: Отлично, набрали водичку!", log);
        Assert.Contains("Sounds: plays WaterSplash once", log);

        // Interacting while holding the filled bucket gives the water back, leaving the plain
        // Bucket.
        _sailor.TryInteract(bath);
        Assert.Contains("Text Bubble: Сколько взял, столько и вернул!", Play.Until(() => !_sailor.IsPaused));
        Assert.True(_sailor.HasItem(ItemType.Bucket));

        // ForgetItem empties the hand so the next pickup is accepted, since a second item is
        // refused while one is held.
        _sailor.ForgetItem();
        _sailor.TryPickUpItem(ItemType.BucketHotWater);
        _sailor.TryInteract(bath);
        Assert.Contains("Text Bubble: Капитан, ваша ванна готова!", Play.Until(() => !_sailor.IsPaused));
        // Pouring hot water shows the hot bath child and registers the HotBath flag.
        Assert.True(hotBath.activeSelf);
        Assert.True(_flags.IsFlagRegistered(WorldFlagType.HotBath));

        // Once the bath is hot, a further interaction leaves the sailor holding BucketHotWater.
        _sailor.TryInteract(bath);
        Play.Until(() => !_sailor.IsPaused);
        Assert.True(_sailor.HasItem(ItemType.BucketHotWater));

        _sailor.ForgetItem();
        // With nothing in hand the interaction still returns true, but it only shows a bubble and
        // plays Surprised within the same call, so Capture is enough and no frames are run.
        log = Play.Capture(() => Assert.True(_sailor.TryInteract(bath)));
        Assert.Contains("Text Bubble: Ну я не знаю...", log);
        Assert.Contains("Animator Walker: Surprised", log);
    }

    [Fact]
    public void OnlyAnNpcFiresACannon_AndOnlyOnce()
    {
        Cannon cannon = null;
        Character captain = null;
        BuildScene(() =>
        {
            // The captain is a Hero built with false as its last argument, the walker a Character
            // built with true; the cannon is expected to refuse the captain and log no Fire at
            // all.
            cannon = ShipScene.BuildCannon("cannon1", Vector3.zero, null);
            captain = ShipScene.BuildCharacter<Hero>("Captain", Vector3.zero, false);
        });

        Assert.DoesNotContain("Fire", Play.Capture(() => Assert.False(captain.TryInteract(cannon))));
        // The walker fires once and a second attempt is refused; PlaySound, called directly, logs
        // the shot sound once.
        Assert.Contains("Animator cannon1: Fire", Play.Capture(() => Assert.True(_sailor.TryInteract(cannon))));
        Assert.False(_sailor.TryInteract(cannon));
        Assert.Contains("Sounds: plays CannonFire once", Play.Capture(cannon.PlaySound));
    }

    [Fact]
    public void ItemsArePickedUpDroppedAndThrown()
    {
        BuildScene();
        GameObject gun = Child("Gun");

        // Picking up the gun shows the sailor's Gun child; a second pickup while holding it is
        // refused, and so is dropping an item that is not held.
        Assert.True(_sailor.TryPickUpItem(ItemType.Gun));
        Assert.True(gun.activeSelf);
        Assert.False(_sailor.TryPickUpItem(ItemType.Bucket));
        Assert.False(_sailor.TryDropItem(ItemType.Bucket));

        // Facing 90 degrees, the clone is expected to fly toward +x: after 0.3 s it is higher and
        // further right than its start, after 1.0 s in all it is below the start, and its z stays
        // the sailor's.
        _sailor.SetFacingAngle(90f);
        Assert.Contains("Instantiated Gun(Clone)", Play.Capture(() => Assert.True(_sailor.ThrowItem())));
        Assert.False(_sailor.HasAnyItem);
        Assert.False(gun.activeSelf);
        Assert.True(_flags.IsFlagRegistered(WorldFlagType.GunThrowed));
        ThrownItem thrown = Object.FindObjectsByType<ThrownItem>(FindObjectsSortMode.None).Single();
        Vector3 start = thrown.transform.position;
        Play.Run(0.3f);
        Assert.True(thrown.transform.position.y > start.y && thrown.transform.position.x > start.x);
        Play.Run(0.7f);
        Assert.True(thrown.transform.position.y < start.y);
        Assert.Equal(_sailor.transform.position.z, thrown.transform.position.z);
        // Waits until the thrown object is destroyed, after which it compares equal to null as a
        // Unity object does.
        Play.Until(() => thrown == null);

        // Picking up the bucket logs CarryingIdle, while walking must log Carrying followed
        // directly by a line break, so that text inside CarryingIdle is not counted as a match.
        Assert.Contains("Animator Walker: CarryingIdle", Play.Capture(() => _sailor.TryPickUpItem(ItemType.Bucket)));
        // Capture wraps Complete so the log includes the first walking frame, which Complete's own
        // log leaves out.
        string walk = Play.Capture(() => Play.Complete(_sailor, _sailor.MoveDirectlyToPositionAsync(new Vector3(1f, 0f, 0f))));
        Assert.Contains("Animator Walker: Carrying" + System.Environment.NewLine, walk);
        Assert.True(_sailor.TryDropItem(ItemType.Bucket));
        Assert.False(Child("Bucket").activeSelf);
    }

    [Fact]
    public void FailedThrowKeepsTheItem()
    {
        BuildScene();
        // An empty hand cannot throw; then the private _itemThrower is cleared by name, and the
        // throw fails with a logged message while the bucket stays in hand and visible.
        Assert.False(_sailor.ThrowItem());

        _sailor.TryPickUpItem(ItemType.Bucket);
        EngineHost.Set(_sailor, "_itemThrower", null);
        Assert.Contains("Character: item thrower is not assigned.", Play.Capture(() => Assert.False(_sailor.ThrowItem())));
        Assert.True(_sailor.HasItem(ItemType.Bucket));
        Assert.True(Child("Bucket").activeSelf);
    }

    [Fact]
    public void TextBubbleHidesAfterItsTime_AndANewerTextRestartsIt()
    {
        BuildScene();
        GameObject bubble = Child("Bubble");

        // Timeline: shown at 0 for 0.5 s, replaced at 0.3 s with a new 0.5 s, still visible at 0.6
        // s although the first text would have ended at 0.5 s, and hidden by 1.0 s, past the new
        // end at 0.8 s.
        _sailor.ShowTextBubble("Эй!", 0.5f);
        Assert.True(bubble.activeSelf);
        Play.Run(0.3f);
        _sailor.ShowTextBubble("Ещё раз!", 0.5f);
        Play.Run(0.3f);
        Assert.True(bubble.activeSelf);
        Assert.Equal("Ещё раз!", bubble.GetComponent<Text>().text);
        Play.Run(0.4f);
        Assert.False(bubble.activeSelf);
    }
}
