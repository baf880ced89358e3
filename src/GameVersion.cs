/*
 * Save format number, used both to prefix storage keys and to reject saved states with another
 * version.
 */
using UnityEngine;

public static class GameVersion
{
    public static int SaveVersionParam = 1;
}
