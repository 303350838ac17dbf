/*
 * Keeps this SpriteRenderer showing the configured sprite for its event type. The sprite is set in
 * Awake and updated on every config sprite-change event, and the handler is unsubscribed on
 * destroy.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class EventSprite : MonoBehaviour
{
    public GameConfigHandler.EventSprite type;

    private SpriteRenderer spriteRenderer;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        HandleEventSpriteChanged();
        GameConfigHandler.Instance.OnEventSpriteChanged += HandleEventSpriteChanged;
    }

    private void OnDestroy()
    {
        GameConfigHandler.Instance.OnEventSpriteChanged -= HandleEventSpriteChanged;
    }

    private void HandleEventSpriteChanged()
    {
        if (spriteRenderer != null)
        {
            spriteRenderer.sprite = GameConfigHandler.Instance.GetEventSprite(type);
        }
    }
}
