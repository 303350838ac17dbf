/*
 * Checks GetComponentInHeirachy on a three-level parent chain: a leaf without a Marker gets its
 * parent's, an object with its own Marker gets that one, and a lone object with none gets null.
 */
using UnityEngine;
using Xunit;

public class GameObjectExtentionsTests
{
    private class Marker : MonoBehaviour
    {
    }

    [Fact]
    public void GetComponentInHeirachyFindsTheNearestAncestorOrNull()
    {
        var root = new GameObject("root");
        var rootMarker = root.AddComponent<Marker>();
        var middle = new GameObject("middle");
        middle.transform.SetParent(root.transform);
        var middleMarker = middle.AddComponent<Marker>();
        var leaf = new GameObject("leaf");
        leaf.transform.SetParent(middle.transform);

        Assert.Same(middleMarker, leaf.GetComponentInHeirachy<Marker>());
        Assert.Same(rootMarker, root.GetComponentInHeirachy<Marker>());
        Assert.Null(new GameObject("alone").GetComponentInHeirachy<Marker>());
    }
}
