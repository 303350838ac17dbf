/*
 * Shows the configured sprite for the chosen resource type on this Image, and sets it again
 * whenever the game config raises its sprite-changed event.
 */
using UnityEngine;
using UnityEngine.UI;
using com.torvinex.pangolin.config;

[RequireComponent( typeof( Image ) )]
public class ResourceSprite : MonoBehaviour
{
    public ResourceType type;

    private Image img;

    private void Awake()
    {
        img = GetComponent<Image>();
        SetSprite();
        GameConfigHandler.Instance.OnResourceSpriteChanged += SetSprite;
    }

    private void OnDestroy()
    {
        GameConfigHandler.Instance.OnResourceSpriteChanged -= SetSprite;
    }

    private void SetSprite()
    {
        // Type None leaves the image's sprite unchanged.
        if( type != ResourceType.None && img != null )
        {
            img.sprite = GameConfigHandler.Instance.GetResourceSprite( type );
        }
    }
}
