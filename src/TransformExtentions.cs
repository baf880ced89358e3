/*
 * Extension methods on Transform that list or destroy only its direct children, by filtering the
 * recursive GetComponentsInChildren result on parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;



public static class TransformExtentions
{
    public static void DeleteChildrens(this Transform element, bool inludeInactive = true)
    {
        Array.ForEach(element.GetComponentsInChildren<Transform>(inludeInactive), el =>
        {
            // The element itself and deeper descendants fail this test, so only direct children
            // pass.
            if (el.parent == element)
            {
                // Destroy is deferred, so the children stay in the hierarchy until the end of the
                // frame.
                UnityEngine.Object.Destroy(el.gameObject);
            }
        });
    }

    public static List<Transform> FindChildrens(this Transform element, bool inludeInactive = true)
    {
        List<Transform> result = new List<Transform>();

        Array.ForEach(element.GetComponentsInChildren<Transform>(inludeInactive), el =>
        {
            if (el.parent == element)
            {
                result.Add(el);
            }
        });

        return result;
    }

    public static void DeleteChildrensImmediate(this Transform element, bool inludeInactive = true)
    {
        var childrens = element.GetComponentsInChildren<Transform>(inludeInactive)
            .ToList().FindAll(el => el.parent == element);

        for (int i = 0; i < childrens.Count; i++)
        {
            // DestroyImmediate removes each child at once, unlike the deferred Destroy above.
            UnityEngine.Object.DestroyImmediate(childrens[i].gameObject);
        }
    }
}
