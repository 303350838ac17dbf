/*
 * Walks up the transform chain from a starting object and returns the first component of type T
 * found on it or any ancestor.
 */
using UnityEngine;

public static class GameObjectExtentions
{
    public static T GetComponentInHeirachy<T>(this Transform transform) 
        where T : class {           
        while(transform != null){
            T t = transform.GetComponent<T>();
            // Casting to UnityEngine.Object applies Unity's null check, so missing or destroyed
            // components are skipped and the parent is tried next.
            if((t as UnityEngine.Object) != null) return t;
            transform = transform.parent;
        }
        return null;
    }

    public static T GetComponentInHeirachy<T>(this GameObject go)
        where T : class {
        // Starts the search on the GameObject's own transform.
        return GetComponentInHeirachy<T>(go.transform);
    }
}
