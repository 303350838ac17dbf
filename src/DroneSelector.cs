/*
 * Builds a snapped scrolling list of drone entries from the config drone database and tracks which
 * one is focused. Each template becomes a DroneItem, set up from the player's owned profile when
 * one exists, while null entries become placeholder items. Page changes from ScrollRectSnap update
 * FocusedDroneIdx and fire OnDroneFocused with the current Slot, which refreshes the name and star
 * display. Setting Slot rebuilds the whole list.
 */
using System.Collections.Generic;
using System.Linq;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using TorviNex.Client;
using UnityEngine;
using UnityEngine.UI;

public class DroneSelector : MonoBehaviour
{
    public GameObject Content;
    public DroneItem DroneItemPrefab;
    public DroneItem NopeItemPrefab;
    public ScrollRectSnap ScrollRectSnap;
    public Text DroneName;

    public GameObject DroneStarRoot;
    public Text DroneStarCount;

    public RawImage Background;
    public float BackgroundAspect = 1.620253164f; // width / height

    private int _Slot;

    private int SnapCount;

    /// <summary>
    /// Built in the same order as the children of Content, so index i here is page i of
    /// ScrollRectSnap.
    /// </summary>
    private readonly List<DroneTemplate> Drones = new List<DroneTemplate>();
    public readonly Command<int> OnSlotChanged = new Command<int>();
    public readonly Command<int, DroneTemplate> OnDroneFocused = new Command<int, DroneTemplate>();

    public int FocusedDroneIdx { get; private set; }

    public DroneTemplate FocusedDrone
    {
        get { return Drones[FocusedDroneIdx]; }
    }

    /// <summary>
    /// Every assignment fires OnSlotChanged, even when the value is unchanged, and each firing
    /// causes a full rebuild.
    /// </summary>
    public int Slot
    {
        get { return _Slot; }
        set
        {
            _Slot = value;
            OnSlotChanged.Fire(value);
        }
    }

    protected void Awake()
    {
        Drones.AddRange(GameConfigHandler.Instance.Data.DroneDatabase);

        CleanUp();
        Refresh();

        OnSlotChanged.AddListener(onSlotChanged);
    }

    private void onSlotChanged(int slot)
    {
        CleanUp();
        Refresh();
    }

    private void CleanUp()
    {
        // Listeners are removed before the children are destroyed, so the following Refresh can
        // add them again without subscribing twice.
        OnDroneFocused.RemoveListener(DroneFocused);
        ScrollRectSnap.OnPageChanged.RemoveListener(OnPageChanged);
        Content.DestroyChildren();
    }

    public void Refresh()
    {
        for (int i = 0; i < Drones.Count; ++i)
        {
            DroneTemplate template = Drones[i];

            if (null == template)
            {
                var noDrone = Instantiate(NopeItemPrefab);
                noDrone.transform.SetParent(Content.transform, false);
            }
            else
            {
                var drone = Instantiate(DroneItemPrefab);
                drone.transform.SetParent(Content.transform, false);

                DroneProfileTO ownProfile = GameConfigHandler.Instance.GetDroneIfOwned(App.Instance.Profile.Garage, template);
                if (null == ownProfile)
                {
                    drone.Init(template);
                }
                else
                {
                    drone.Init(ownProfile);
                }
            }
        }

        OnDroneFocused.AddListener(DroneFocused);
        ScrollRectSnap.OnPageChanged.AddListener(OnPageChanged);

        // Focus starts on the last entry; Mathf.Max keeps the index at 0 for an empty list.
        FocusedDroneIdx = Mathf.Max(0, Drones.Count - 1);
        ScrollRectSnap.Refresh(Drones.Count);
        // SnapCount is 0 only on the first refresh, so the first call passes false and every later
        // call passes true.
        ScrollRectSnap.SnapTo(FocusedDroneIdx, SnapCount++ > 0);
        if (Background != null)
        {
            // Make this background image consistent aspect no matter the screen size
            float height = Background.rectTransform.rect.height;
            float width = Background.rectTransform.rect.width;
            float expectedWidth = height * BackgroundAspect;
            // Widens the UV rect so the image keeps its aspect. Example: height 100, width 324
            // gives 162 expected, uvOffset = 0.5, uvRect x -0.5, width 1.5.
            float uvOffset = 0.5f*((width / expectedWidth) - 1);
            Background.uvRect = new Rect(-uvOffset, 0, 1+uvOffset, 1);
        }

        // Announces the initial focus; OnPageChanged fires again later only when the page index
        // differs.
        OnDroneFocused.Fire(Slot, FocusedDrone);
    }

    protected void OnDestroy()
    {
        OnDroneFocused.RemoveListener(DroneFocused);
        ScrollRectSnap.OnPageChanged.RemoveListener(OnPageChanged);
    }

    /// <summary>
    /// Ignores its arguments and reads FocusedDrone instead. It shows the translated name or the
    /// empty-slot label, and shows stars only for a drone the player owns, taken from that drone's
    /// first upgrade entry.
    /// </summary>
    private void DroneFocused(int slot, DroneTemplate drone)
    {
        if (null != DroneName)
        {
            DroneName.text = FocusedDrone != null ? Lang.Tran(FocusedDrone.name) : Lang.Tran("EmptyDroneSlot");
            var profile = GameConfigHandler.Instance.GetDroneIfOwned(App.Instance.Profile.Garage, FocusedDrone);
            DroneStarRoot.SetActive(profile != null);
            if(null != profile)
                DroneStarCount.text = profile.Upgrades[0].stars.ToString();
        }
    }

    private void OnPageChanged(int page)
    {
        // Pages outside the drone list and the page already focused are ignored, so the event
        // fires once per real focus change.
        if (page < 0 || page >= Drones.Count)
        {
            return;
        }

        if (FocusedDroneIdx == page)
        {
            return;
        }

        FocusedDroneIdx = page;

        OnDroneFocused.Fire(Slot, FocusedDrone);
    }

    public void NextDrone()
    {
        ScrollRectSnap.SnapToNext();
    }

    public void PrevDrone()
    {
        ScrollRectSnap.SnapToPrevious();
    }
}
