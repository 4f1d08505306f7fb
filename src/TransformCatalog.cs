/*
 * Name-to-Transform lookup over a whole hierarchy, filled depth-first from the given root. When
 * names repeat, the first one visited is kept, with parents before children and earlier siblings
 * first.
 */
using System.Collections.Generic;
using UnityEngine;

public class TransformCatalog : Dictionary<string, Transform>
{
    public TransformCatalog(Transform parent)
    {
        CollectTransforms(parent);
    }

    private void CollectTransforms(Transform parent)
    {
        if(!this.ContainsKey( parent.name ))
        {
            this.Add(parent.name, parent);
        }

        for (int i = 0; i < parent.childCount; i++)
        {
            CollectTransforms(parent.GetChild(i));
        }
    }
}
