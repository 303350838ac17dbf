/*
 * Base for in-race overlays that stay hidden until ShowOverlay is called. Init stores the session,
 * preloads the UIAnimSequence that RequireComponent guarantees, hides the object and destroys it
 * when the game ends. The precache helpers ask each Text's font to put its current characters into
 * the font texture ahead of time.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UIAnimSequence))]
public class OverlayWidget : MonoBehaviour
{
	protected GameSessionModel GameSession;

	protected UIAnimSequence AnimationSequence;

	public virtual void Init(GameSessionModel gameSession)
	{
		this.GameSession = gameSession;
		this.AnimationSequence = base.GetComponent<UIAnimSequence>();
		this.AnimationSequence.PreloadSequence(true);
		// The overlay stays hidden until a subclass calls ShowOverlay.
		base.gameObject.SetActive(false);
		// Like the race's HUDs, the overlays go with their race.
		App.Instance.ProfileUtil.CurrentProfileBus.AddListener<com.torvinex.pangolin.events.GameEndedEvent>(ended => Destroy(base.gameObject), base.gameObject);
	}

	protected void FindAndPrepareTexts()
	{
		Text[] texts = base.gameObject.GetComponentsInChildren<Text>();
		OverlayWidget.PrecacheTexts(texts);
	}

	protected static void PrecacheTexts(Text[] texts)
	{
		foreach (Text text in texts)
		{
			OverlayWidget.PrecacheText(text, text.text);
		}
	}

	protected static void PrecacheText(Text textWidget, string textText)
	{
		// The request uses the widget's own size and style, so the prepared glyphs match what the
		// Text will draw.
		textWidget.font.RequestCharactersInTexture(textText, textWidget.fontSize, textWidget.fontStyle);
	}

	public virtual void ShowOverlay()
	{
		base.gameObject.SetActive(true);
	}
}
