using UnityEngine;

/// <summary>
/// Anchors are found by the name of their GameObject among the anchors beneath the registry.
/// </summary>
public class WorldAnchorRegistry : MonoBehaviour
{
    public bool TryGetAnchorByName(string name, out WorldAnchor anchor)
    {
        foreach (WorldAnchor candidate in GetComponentsInChildren<WorldAnchor>(true))
        {
            if (candidate.gameObject.name != name)
                continue;

            anchor = candidate;
            return true;
        }

        anchor = null;
        return false;
    }
}
