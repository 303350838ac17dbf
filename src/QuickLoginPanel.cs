/*
 * Makes one swipeable row in a list of saved quick logins. Populate fills the two labels and
 * stores the dialog, manager, entry and callback that DoLogin later uses to log in and close the
 * dialog. Each drag is classed once at its start: a sideways first move slides the row's item, and
 * anything else is passed up to the parent so the surrounding list keeps scrolling. On release,
 * Spring either snaps the item back or throws it off the row. Throwing it off runs Delete, which
 * fades the row, collapses its height, destroys it and removes the login through the manager.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using com.torvinex.rpc.userservice;

public class QuickLoginPanel : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
	[SerializeField]
	private Text header;
	[SerializeField]
	private Text subheader;
	[SerializeField]
	private GameObject item;

	[SerializeField]
	private Image deletedImage;
	
	private CanvasScaler scaler;
	
	public QuickLogin QuickLogin;
	public LoginManager LoginManager;
	private DevLoginDialog LoginDialog;
	
	/// <summary>
	/// Set only in OnBeginDrag and then read by OnDrag and OnEndDrag, so a gesture keeps the mode
	/// it started with until it ends.
	/// </summary>
	private bool isHorizontalDrag;
	public int horizontalThreshold = 5;
	private Vector2 originalPosition;

    [SerializeField]
    private LayoutElement layoutElement;

    private Action<LoginResult> loginCallBack;

	/// <summary>
	/// Must run before any drag or tap, since it supplies the manager, dialog and scaler that the
	/// other methods read.
	/// </summary>
	public void Populate(DevLoginDialog loginDialog, LoginManager loginManager, QuickLogin quickLogin, Action<LoginResult> loginCallBack)
	{
		this.LoginDialog = loginDialog;
        this.QuickLogin = quickLogin;
		this.LoginManager = loginManager;
        this.loginCallBack = loginCallBack;
        header.text = quickLogin.GetDescription();
		subheader.text = quickLogin.GetSubDescription();
        gameObject.SetActive(true);
        scaler = GetComponentInParent<CanvasScaler>();
	}

    public void DoLogin()
    {
        if (this.LoginManager != null)
        {
            this.LoginManager.UsernameLogin(QuickLogin, loginCallBack);
        }
        // The dialog closes whether or not a manager was supplied.
        this.LoginDialog.Close();
    }



    /// <summary>
    /// Converts screen pixels into canvas reference units so the swipe threshold and item movement
    /// match the canvas scale. For example, a reference width of 1080 on a 2160-pixel screen gives
    /// 0.5, so a 20 px move becomes 10 units; with no scaler the factor is 1.
    /// </summary>
    public float scaleX()
    {
        if (scaler == null)
        {
            return 1.0f;
        }
        return scaler.referenceResolution.x / Screen.width;
    }


    public void OnDrag(PointerEventData eventData)
	{
		if (!isHorizontalDrag)
		{
            ExecuteEvents.ExecuteHierarchy(transform.parent.gameObject, eventData, ExecuteEvents.dragHandler);
		}
		else
		{
            item.transform.localPosition = new Vector2(item.transform.localPosition.x + eventData.delta.x * scaleX(), item.transform.localPosition.y);
		}
		
		
	}

	
	public void OnBeginDrag(PointerEventData eventData) 
	{
		// Only the first delta of the gesture is tested. With the default threshold 5 and a factor
		// of 0.5, a first move of 12 px gives 6 and starts a swipe, while a 10 px move gives
		// exactly 5 and is passed to the parent.
		if (Math.Abs(eventData.delta.x * scaleX()) > horizontalThreshold)
		{
            isHorizontalDrag = true;
            // X is stored as 0 rather than the current x, so a snap-back always returns the item
            // to the row's centre.
            originalPosition = new Vector2(0, item.transform.localPosition.y);
        }
        else {
            isHorizontalDrag = false;
            ExecuteEvents.ExecuteHierarchy(transform.parent.gameObject, eventData, ExecuteEvents.beginDragHandler);
        }

        Debug.Log("start " + isHorizontalDrag);
	}


	public void OnEndDrag(PointerEventData eventData)
	{
        Debug.Log("end " + isHorizontalDrag);
		if (isHorizontalDrag)
        {
            Spring();
        }
        else
        {
            ExecuteEvents.ExecuteHierarchy(transform.parent.gameObject, eventData, ExecuteEvents.endDragHandler);
        }
       
		
	}

	/// <summary>
	/// The fade lasts 2 seconds and the coroutine waits out that same time before both heights
	/// tween to 0 over 0.3 s. Only the min-height tween carries the completion step, which
	/// unparents the row, destroys it and then deletes the login.
	/// </summary>
	private IEnumerator Delete()
	{
		DOTween.ToAlpha(()=>deletedImage.color, x=> deletedImage.color = x, 0, 2).SetEase(Ease.InQuart);
		yield return new WaitForSeconds(2f);
		float duration = 0.30f;
		DOTween.To(()=>layoutElement.preferredHeight, x=> layoutElement.preferredHeight = x, 0, duration).SetEase(Ease.InOutCubic);
		DOTween.To(()=>layoutElement.minHeight, x=> layoutElement.minHeight = x, 0, duration).SetEase(Ease.InOutCubic).OnComplete(()=>
		{
			// Unparenting takes the row out of the layout at once, because Destroy only takes
			// effect at the end of the frame.
			transform.SetParent(null);

			Destroy(this.gameObject);

			// remove the login from the list of logins
			this.LoginManager.DeleteLogin(this.QuickLogin);
		});
	}

    private void Spring()
    {
        RectTransform r = GetComponent<RectTransform>();
        // The cutoff is half the row's width. With a width of 400, an item at x -250 passes 200,
        // so it slides to -400 in 0.1 s and then starts Delete; an item at x 150 springs back to
        // 0.
        var threshold = r.rect.width / 2;
        if (Math.Abs(item.transform.localPosition.x) > threshold)
        {

            var endLocation = r.rect.width;
            if (item.transform.localPosition.x < 0)
            {
                endLocation *= -1;
            }
            DOTween.To(() => (Vector2)item.transform.localPosition, x => item.transform.localPosition = x, new Vector2(endLocation, originalPosition.y), 0.1f).SetEase(Ease.InOutCubic).OnComplete(()=>
	        {
				StartCoroutine(Delete());
	        });

            
        }
        else
        {
            DOTween.To(()=> (Vector2)item.transform.localPosition, x=> item.transform.localPosition = x, originalPosition, 0.1f).SetEase(Ease.InOutCubic);
        }
        
    }
}
