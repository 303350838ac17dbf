/*
 * Switches its GameObject on or off according to a feature flag, with the result flipped when
 * inverted is set. An empty FlagID leaves the object alone. Awake can enable or disable the
 * object, while OnEnable can only disable it.
 */
using UnityEngine;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using Logic.Requirements;

public class FeatureFlagControlled : MonoBehaviour {
    [UnityReferenceAttribute(typeof(GameConfig), typeof(FeatureFlag))]
    [SerializeField]
    private string FlagID;

    [SerializeField]
    private bool inverted;

    private void Awake() {
        if (!string.IsNullOrEmpty(FlagID)) {
            bool shouldBeActive = CalculateEnabled();
            gameObject.SetActive(shouldBeActive);
        }
    }

    private void OnEnable() {
        if (!string.IsNullOrEmpty(FlagID)) {
            bool shouldBeActive = CalculateEnabled();
            if (!shouldBeActive) gameObject.SetActive(false);
        }
    }

    private bool CalculateEnabled() {
        // XOR with inverted, so an inverted component is active exactly when the flag is off.
        return inverted ^ CheckRequirements();
    }

    private bool CheckRequirements() {
        return FeatureFlags.CheckFlag(FlagID);
    }

}
