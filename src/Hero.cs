/*
 * A Character subclass that exposes the most recently awoken hero as the static Instance.
 */
using UnityEngine;

public class Hero : Character
{
    public static Character Instance;
    private void Awake()
    {
        Instance = this;
    }
}
