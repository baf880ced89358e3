/*
 * An interactable bath that fills and empties a character's bucket. Interact picks a branch from
 * the held item and starts one of two fire-and-forget async routines. Each routine pauses the
 * character, turns it to face 180 degrees, waits, swaps the held item and then unpauses it. The
 * HotBath world flag links the two routines: pouring hot water registers the flag and shows the
 * hot bath object, and after that, filling an empty bucket gives hot water instead of plain water.
 */
using System.Threading.Tasks;
using UnityEngine;

public class Bath : InteractableBase
{
    [SerializeField] private GameObject _hotBath;

    /// <summary>
    /// The hot bath starts hidden, and only pouring hot water in ThrowWater shows it.
    /// </summary>
    private void Awake()
    {
        _hotBath.SetActive(false);
    }

    protected override bool CanInteractInternal(Character character)
    {
        return true;
    }

    /// <summary>
    /// Always returns true, even when nothing useful is held, so every attempt counts as handled;
    /// an unmatched item only gets a text bubble and a surprised animation.
    /// </summary>
    public override bool Interact(Character character)
    {
        if (character.HasItem(ItemType.Bucket))
        {
            TakeWater(character);
            return true;
        }

        if (character.HasItem(ItemType.BucketHotWater) || character.HasItem(ItemType.BucketWater))
        {
            ThrowWater(character);
            return true;
        }

        character.ShowTextBubble("Ну я не знаю...");
        character.PlayAnimation(CharacterAnimations.Surprised);

        return true;
    }

    private async void TakeWater(Character character)
    {
        character.Pause();
        character.SetFacingAngle(180);
        character.PlayAnimation(CharacterAnimations.Action);

        // The item swap happens one second after the action animation starts, and the character
        // stays paused until the routine ends.
        await Task.Delay(1000);

        // ForgetItem clears the empty bucket without replaying the idle animation, so
        // TryPickUpItem, which refuses while anything is held, can store the filled one.
        character.ForgetItem();
        if (SingletonMonobehaviour<WorldFlagsRegistry>.Instance.IsFlagRegistered(WorldFlagType.HotBath))
        {
            character.TryPickUpItem(ItemType.BucketHotWater);
        }
        else
        {
            character.TryPickUpItem(ItemType.BucketWater);
        }
        character.ShowTextBubble("Отлично, набрали водичку!");
        SoundManager.PlaySound("WaterSplash");
        
        character.SetFacingAngle(0);
        character.Unpause();
    }

    private async void ThrowWater(Character character)
    {
        character.Pause();
        character.SetFacingAngle(180);
        character.PlayAnimation(CharacterAnimations.Slash);
        
        await Task.Delay(1000);

        // Plain water only turns back into an empty bucket; only hot water changes the world
        // state.
        if (character.HasItem(ItemType.BucketWater))
        {
            character.ForgetItem();
            character.TryPickUpItem(ItemType.Bucket);
            character.ShowTextBubble("Сколько взял, столько и вернул!");
            SoundManager.PlaySound("WaterSplash");
        }
        else if (character.HasItem(ItemType.BucketHotWater))
        {
            character.ForgetItem();
            character.TryPickUpItem(ItemType.Bucket);
            _hotBath.SetActive(true);
            SingletonMonobehaviour<WorldFlagsRegistry>.Instance.RegisterFlag(WorldFlagType.HotBath);
            character.ShowTextBubble("Капитан, ваша ванна готова!");
            SoundManager.PlaySound("WaterSplash");
        }

        // An extra 1.5 second hold after the pour makes this routine last 2.5 seconds, against 1
        // second for TakeWater.
        await Task.Delay(1500);
        character.SetFacingAngle(0);
        character.Unpause();
    }
}
