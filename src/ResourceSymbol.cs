using DG.Tweening;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.events;
using com.torvinex.pangolin.ui;
using com.torvinex.utils;
using com.torvinex.unityui;

/***********************************
 * A ResourceSymbol is an object that represents a certain currency. When associated with player data, it auto-updates itself when the underlying data changes.
 * Used a lot on the main screen.
 * It is most commonly associated with Star Energy, Star Coins, and Black Coins.
 * A resource symbol:
 * 1) Has an icon
 * 2) Has a text field that displays the amount (according to auto tracking or if set by SetAmount)
 * 3) Can display amount as total/max
 * 4) Has a Quantity plus text field that displays quantity+amount (when SetAmount with delta > 0)
 * 5) Used for displaying avatar currency
 * Used to display resources in HUD
 * 
 * Possible Uses:
 *  COMMON    Player Profile Resources (star coin, star energy, black coins)
 *  COMMON    Avatar Currency  (avatar coins)
 *            Premium Currency
 *            Event Currency
 *            Pickup Currency
 * 
*/
public class ResourceSymbol : MonoBehaviour, IPoolableGameObject
{
	// set to the ResourceType enum value to auto-track on startup (and on profile change)
    [UISymbolField]
	public ResourceType AutoTrackResource;

	// override how long scores roll-up for
    [UISymbolField]
	public float TallyDuration;

    [UISymbolField]
    public float TallyDelay = 0f;

    [UISymbolField]
    public bool TallyPop = false;


    [UISymbolField]
    [SerializeField] TextExplosion addedVfxPrefab;
    [UISymbolField]
    [SerializeField] TextExplosion bonusAddedVfxPrefab;
    [SerializeField] Transform bonusAddedVfxSpawnLocation;

    [UISymbolField]
    [SerializeField] bool showAvailableCapacity;

    public PooledGameObject PooledObject
    {
        get; private set;
    }

    protected virtual void Awake()
    {
        PooledObject = gameObject.AddMissingComponent<PooledGameObject>();
        coroutineRunner = gameObject.AddComponent<PangolinCoroutineRunner>();
    }

    #region Auto-track Player Profile

    protected PlayerProfile Profile;

    [SerializeField]
    protected Text NameAndAmountLabel;
    
    [SerializeField]
    protected Text AmountLabel;
    
    [SerializeField]
    protected Image ResourceIcon;
    
    [SerializeField]
    private Image resourceProgress;

    /// <summary>
    /// Subscribes to profile load, buff and language events and shows the current profile's value
    /// every time the object is enabled. OnDisable undoes each subscription.
    /// </summary>
    void OnEnable()
    {
		App.Instance.ProfileUtil.CurrentProfileBus.AddListener<LoadEvent>( HandleLoadEvent );
		App.Instance.ProfileUtil.CurrentProfileBus.AddListener<BuffsChangedEvent>( HandleBuffsChanged );
		DeviceSettings.LanguageChanged += OnLanguageChange;
        Setup(App.Instance.Profile);

        sequenceRunner.Activate(coroutineRunner);
    }

    void OnDisable()
    {
		App.Instance.ProfileUtil.CurrentProfileBus.RemoveListener<LoadEvent>( HandleLoadEvent );
		App.Instance.ProfileUtil.CurrentProfileBus.RemoveListener<BuffsChangedEvent>( HandleBuffsChanged );
		DeviceSettings.LanguageChanged -= OnLanguageChange;
        RemoveAutoTrack();
    }

    /// <summary>
    /// Redraws the last shown type and amount in the new language. The cast narrows lastAmount back
    /// to int.
    /// </summary>
    private void OnLanguageChange(string language)
    {
        Set(lastType, (int)lastAmount);
    }

    /// <summary>
    /// Must run before Profile or AutoTrackResource change, because it unsubscribes from whichever
    /// profile is current.
    /// </summary>
    void RemoveAutoTrack()
    {
        if( ( AutoTrackResource != ResourceType.None ) && Profile != null )
        {
            Profile.Resources.Changed -= HandleProfileChanged;
        }
    }

    void HandleLoadEvent( LoadEvent load )
    {
        Setup( load.profile );
    }

    void HandleBuffsChanged( BuffsChangedEvent buffsChanged)
    {
		AutoUpdateBonusFromProfile();
	}

    void Setup(PlayerProfile playerProfile)
    {
        RemoveAutoTrack();
        Profile = playerProfile;

        if( AutoTrackResource != ResourceType.None )
        {
	        AutoUpdateFromProfile(AutoTrackResource);
        }

		AutoUpdateBonusFromProfile();
    }

	/// <summary>
	/// Shows the bonus only when it is above 0. The multiplier text is (bonus + 100) / 100, e.g. a
	/// bonus of 50 reads as "x1.5" before rounding by AddCommasToFloat with 0.
	/// </summary>
	void AutoUpdateBonusFromProfile()
	{
		if( bonusActivated)
		{
			int bonus = Profile.Buffs.GetPermanentBonusForResource( BonusResource );
			bool showBonus = bonus > 0;
			bonusActivated.SetActiveIfExists( showBonus );
			if(showBonus && bonusAmounts != null)
			{
				foreach(Text  bonusAmount in bonusAmounts)
				{
					if( bonusAmount)
						bonusAmount.text = Lang.Tran("times-number", "Number", StringUtils.AddCommasToFloat((bonus + 100) / 100.0f, 0), "x[Number]");
				}				
			}
		}
	}

    void AutoUpdateFromProfile(ResourceType type)
    {
        AutoTrackResource = type;
        // AddUnique keeps repeated Setup calls from attaching the handler twice.
        Profile.Resources.Changed.AddUnique(HandleProfileChanged);
	    Set(AutoTrackResource, Profile.Resources.Get(AutoTrackResource));
    }

    public void SetTrackResource(ResourceType currency)
    {
        RemoveAutoTrack();

        AutoTrackResource = currency;
        if (AutoTrackResource != ResourceType.None)
        {
            AutoUpdateFromProfile(AutoTrackResource);
        }

        AutoUpdateBonusFromProfile();
    }

    protected virtual void HandleProfileChanged( ResourceType type, int total, int delta )
    {
        if( type == AutoTrackResource )
        {
            Set( AutoTrackResource, total );
        }
    }

    #endregion // Auto-track Player Profile

    #region Static Values

    [UISymbolField]
    public ResourceType BonusResource;

    [UnityEngine.SerializeField] UIAnimSequence bonusActivated;
    [UnityEngine.SerializeField] UIAnimSequence bonusFinished;
    [UnityEngine.SerializeField] Text[] bonusAmounts;

    [UISymbolField]
    [SerializeField]
    float BonusDelay;

    private PangolinCoroutineRunner coroutineRunner;

    SequenceRunner sequenceRunner = new SequenceRunner();

    private ResourceType lastType;
    private long lastAmount;

    [SerializeField]
	bool BlurredIcon;

    /// <summary>
    /// Updates the name label and icon at once. The amount change is queued on sequenceRunner, so
    /// earlier tallies finish before later ones start.
    /// </summary>
    public virtual void Set( ResourceType type, int amount, int delta = 0, int bonusDelta = 0 )
	{
        lastType = type;
        if( NameAndAmountLabel)
        {
            NameAndAmountLabel.text =  GameConfigHandler.Instance.GetResourceName( type ) + ": " + amount;
        }
        
        if( ResourceIcon )
        {
            if (BlurredIcon)
            {   // special case for Avatar currency for now
                ResourceIcon.sprite = GameConfigHandler.Instance.GetBlurredResourceSprite(type);
            }
            else
            {
                ResourceIcon.sprite = GameConfigHandler.Instance.GetResourceSprite( type );
            }
		}

        if( AmountLabel )
        {
            sequenceRunner.QueueAppend( UpdateAmountSequence, type, amount, delta, bonusDelta );
        }
    }

    /// <summary>
    /// With showAvailableCapacity, the text shows amount/cap. For EventCurrency1 the cap becomes
    /// the cost of the first active shop item priced in that currency. A cap of -1 means none, and
    /// the fill is then 0.
    /// </summary>
    IEnumerator UpdateAmountSequence(ResourceType type, int amount, int delta, int bonusDelta)
    {
        string format = "{0}";
        int cap = -1;
        if (showAvailableCapacity)
        {
            var currentProfile = App.Instance.Profile;
            cap = currentProfile.Resources.GetCap(type);
            // special case events currency (slots machines)
            if( type == ResourceType.EventCurrency1)
            {
                var items = currentProfile.Shop.GetActiveShopItems();
                var spin = items.FirstOrDefault(s => s.Cost != null && s.Cost.type == type);
                if (spin != null)
                {
                    cap = spin.Cost.amount;
                }
            }

            if (cap != -1)
            {
                format = "{0}" + string.Format("<size=30>/{0}</size>", cap );
            }
        }

        // Animates only upward changes from a known non-zero amount. The first value, decreases
        // and a zero TallyDuration are set at once.
        if( lastAmount != 0 && amount > lastAmount && TallyDuration > 0 ) // only show the roll-up animation if the score has changed and if the last amount is known
        {
            // Counts first to amount minus bonusDelta; the bonus portion is counted separately
            // after BonusDelay.
            var tween = AmountLabel.DoCountScore( lastAmount, amount - bonusDelta, TallyDuration, format, true, resourceProgress, cap).SetDelay( TallyDelay );
            // lastAmount is updated before the wait, so a queued call compares against the new
            // total.
            lastAmount = amount;

            if ( addedVfxPrefab )
            {
                var burst = Instantiate( addedVfxPrefab, transform );
                burst.Setup( delta );
            }
            yield return new WaitForSeconds(TallyDuration);
			
            if(TallyPop)
            {
                transform.localScale = Vector3.one * 1.25f;
                transform.DOScale(Vector3.one, 0.45f);
                
            }
            if( bonusDelta > 0)  // I know this could be combined but I figured prob code will expand and separating them now will make that easier to reason
            {
                yield return new WaitForSeconds(BonusDelay);
                AmountLabel.DoCountScore( amount - bonusDelta, amount, TallyDuration, format, true, resourceProgress, cap);
				
				if( bonusActivated)
                    bonusActivated.OnTriggerSequence();                    
                if (bonusAddedVfxPrefab)
                {
                    var bonusBurst = Instantiate(bonusAddedVfxPrefab, transform);
                    bonusBurst.transform.position = (bonusAddedVfxSpawnLocation ?? this.transform).transform.position;
                    bonusBurst.transform.localScale = new Vector3(1, 1, 1);
                    bonusBurst.Setup(delta);
                }
                if (bonusFinished)
                {
                    yield return new WaitForSeconds(TallyDuration);
                    bonusFinished.OnTriggerSequence();
                }
            }
		}
        else
        {
            AmountLabel.text = string.Format(format, ScoreTracker.GetCommaShortenedScore(amount));
            if ( resourceProgress)
            {
                
                resourceProgress.fillAmount = cap == -1 ? 0 : ((float)amount) / ((float)cap);
            }
			
            lastAmount = amount;
		}	
	}

	/// <summary>
	/// Shows a fixed sample amount of 1000000 for the tracked type.
	/// </summary>
	public void OnSymbolUpdated()
	{
		if( AutoTrackResource != ResourceType.None )
		{
			Set( AutoTrackResource, 1000000 );
		}
    }
    #endregion // Static Values

    public void OnPoolAwake()
    {
    }

    public void OnPoolSleep()
    {
    }

    GameObject IPoolableGameObject.gameObject => this.gameObject;
}
