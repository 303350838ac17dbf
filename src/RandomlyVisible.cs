/*
 * On Awake, deactivates its object unless a random value in [0, 1] is at most VisibilityChance.
 */
using UnityEngine;

public class RandomlyVisible : MonoBehaviour
{
    public float VisibilityChance = 0.5f;

    void Awake()
    {
        if (Random.value > VisibilityChance)
        {
            this.gameObject.SetActive(false);
        }
    }
}
