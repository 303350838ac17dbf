/*
 * Displays a virtualized, scrolling global leaderboard: only a window of rows, from global index
 * topIndex up to bottomIndex, exists as scene objects, and Update grows or shrinks that window as
 * the scroll view moves. FillBelow and FillAbove fetch pages from the shared leaderboard model,
 * then spawn rows and stack them by anchored position. Spawned rows are either pooled defaults or
 * special prefabs for chosen ranks. PruneEntryAtIndex returns far-off rows to the pool. The
 * isFetching flag, set by each fetch coroutine, keeps Update from starting new fills or prunes
 * while one runs. Profile-bus events and network state changes refresh single rows, the player's
 * own pinned rows, and the loading and offline indicators.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.torvinex.pangolin.events;
using com.torvinex.pangolin.model;
using com.torvinex.pangolin.util;
using com.torvinex.utils;
using UnityEngine;
using UnityEngine.UI;

namespace com.torvinex.pangolin.ui
{
    public class GlobalLeaderboardWidget : MonoBehaviour
    {
        /// <summary>
        /// Pairs a prefab with the one-based rank that gets it instead of the pooled default row;
        /// the first matching entry in the array wins.
        /// </summary>
        [Serializable]
        private class SpecialElementPrefab
        {
            [SerializeField] 
            internal LeaderboardElement elementPrefab;
            
            [SerializeField]
            internal int rank = 1;
        }
        
        /// <summary>
        /// Filled through RefreshLeaderUI whenever a spawned row has rank 1.
        /// </summary>
        [SerializeField]
        private LeaderboardElement LeaderboardBossElement;
        [SerializeField]
        private Image LeagueImage;
        
        [SerializeField]
        private ScrollRect scrollRect;
        
        [SerializeField]
        private RectTransform leaderboardContent;
        
        [SerializeField]
        private LeaderboardElement elementPrefab;
        
        [SerializeField]
        private SpecialElementPrefab[] specialElementPrefabs;
        
        // Special elements for the player's clan's result in the leaderboard
        [SerializeField]
        private LeaderboardElement myElementTop;
        [SerializeField]
        private LeaderboardElement myElementBottom;
        
        // Shows while no entries are available and the network is not disconnected
        [SerializeField]
        private GameObject loadingIndicator;
        
        // Shows when the network is offline and no entries are available
        [SerializeField] 
        private GameObject offlineIndicator;
        
        /// <summary>
        /// Rows currently spawned, in rank order from top to bottom; entries[0] always holds global
        /// index topIndex.
        /// </summary>
        [SerializeField]
        private List<LeaderboardElement> entries;
        /// <summary>
        /// Zero-based global index of entries[0]; the row at local index i shows rank topIndex + i
        /// + 1.
        /// </summary>
        private int topIndex;
        /// <summary>
        /// One past the last loaded global index, which is also the one-based rank of the last
        /// loaded row; for example topIndex 20 with 30 rows gives 50, the rank of the bottom row.
        /// </summary>
        private int bottomIndex => topIndex + entries.Count;
        /// <summary>
        /// True while a fetch coroutine runs; Update skips filling and pruning while it is set.
        /// </summary>
        private bool isFetching;
        
        // How many (L1) position indices away from where we currently are should we fetch new data
        private int fetchPageSize = 25;
        
        // If we are in under a page into an unfetched region (in pages), fetch a page
        [SerializeField]
        private float pagesAheadLoadThreshold = 2.0f;
        
        // If we are more than x pages into an unused region, unload entries
        [SerializeField]
        private float pagesBehindUnloadThreshold = 3.0f;
        
        /// <summary>
        /// Created in Awake and pre-filled with default rows; default rows come from it and go back
        /// to it in PruneEntryAtIndex and ClearAllItems.
        /// </summary>
        private GameObjectPool pool;
        /// <summary>
        /// Spawned row holding the player's own entry, if it is loaded; cleared when that row is
        /// pruned or when its Clide no longer matches the profile.
        /// </summary>
        private LeaderboardElement myElementInLeaderboard;
        private GlobalLeaderboardModel model;

        /// <summary>
        /// Subscribes to the profile bus, creates the row pool, hides both pinned rows until
        /// SetupMyElements decides, and caches the model before OnEnable runs.
        /// </summary>
        private void Awake()
        {
            App.Instance.ProfileUtil.CurrentProfileBus.AddListener<PlayerDetailsChangedEvent>(OnProfileDetailsChanged, gameObject);
            App.Instance.ProfileUtil.CurrentProfileBus.AddListener<GlobalLeaderboardEntryUpdated>(HandleEntryUpdated, gameObject);
            App.Instance.ProfileUtil.CurrentProfileBus.AddListener<GlobalLeaderboardMyPositionChanged>(HandleMyPositionChanged, gameObject);

            if (!pool)
            {
                pool = (new GameObject("GlobalLeaderboardPool", typeof(GameObjectPool))).GetComponent<GameObjectPool>();
                // Pre-pools one page of default rows, the number FillBelow asks for at a time.
                pool.PrePool(elementPrefab.gameObject, fetchPageSize);
            }

            GameObjectUtils.SetActiveIfExists(myElementTop, false);
            GameObjectUtils.SetActiveIfExists(myElementBottom, false);

            model = App.Instance.GlobalLeaderboard;

            UpdateNetworkStatusDisplay();
        }

        /// <summary>
        /// Refreshes the indicators and subscribes to network changes, undone in OnDisable. When
        /// the model reports its cache as expired while rows are already shown, it clears the cache
        /// and refetches the visible range.
        /// </summary>
        private void OnEnable()
        {
            UpdateNetworkStatusDisplay();
            App.Instance.Network.OnNetworkStateChanged += HandleNetworkStateChange;

            GlobalLeaderboardModel globalLeaderboard = App.Instance.GlobalLeaderboard;
            if (globalLeaderboard.ShouldExpireCache() && entries.Count > 0)
            {
                globalLeaderboard.ClearCache();
                StartCoroutine(RefreshAll());
            }
        }

        /// <summary>
        /// Resets isFetching so a fetch that stops along with the object cannot leave Update's fill
        /// and prune checks disabled when the widget is enabled again.
        /// </summary>
        private void OnDisable()
        {
            App.Instance.Network.OnNetworkStateChanged -= HandleNetworkStateChange;
            isFetching = false;
        }

        private void HandleNetworkStateChange(NetworkManager.NetworkState newState)
        {
            UpdateNetworkStatusDisplay();
        }
        
        /// <summary>
        /// Tries to connect up to three times, passing 1, 2 and then 3 as the timeout, and if
        /// connected refetches the loaded range, topIndex to topIndex + entries.Count, into the
        /// model. The !this checks end the coroutine when the widget was destroyed during a yield.
        /// </summary>
        private IEnumerator RefreshAll()
        {
            // A leaderboard is refreshed when conditions are: the cache is old, the screen is opened

            // Refresh ranges that are still dislayed on screen
            isFetching = true;

            NetworkManager network = App.Instance.Network;
            float timeout = 1f;

            while (network.State != NetworkManager.NetworkState.Connected && timeout <= 3f)
            {
                yield return network.TryConnectNow(timeout);
                if (!this)
                {
                    yield break;
                }
                ++timeout;
            }

            if (network.State == NetworkManager.NetworkState.Connected)
            {
                yield return App.Instance.CoroutineRunner.StartProfiledCoroutine("GlobalLeaderboard OnEnable refresh", model.FetchRange(topIndex, entries.Count));
                if (!this)
                {
                    yield break;
                }
            }
            
            isFetching = false;
        }

        /// <summary>
        /// The offline indicator shows only with no rows and a Disconnected state, and the loading
        /// indicator only with no rows in any other state; both hide once a row exists.
        /// </summary>
        private void UpdateNetworkStatusDisplay()
        {
            // offline means offline because no network could be connected
            bool hasAnyEntries = entries.Any();
            bool networkDisconnected = App.Instance.Network.State == NetworkManager.NetworkState.Disconnected;

            GameObjectUtils.SetActiveIfExists(offlineIndicator, !hasAnyEntries && networkDisconnected);
            GameObjectUtils.SetActiveIfExists(loadingIndicator, !hasAnyEntries && !networkDisconnected);
        }

        /// <summary>
        /// Maps the update's global index onto the loaded window: with topIndex 40, an update for
        /// global index 45 rewrites entries[5] with rank 46, and indices outside the window are
        /// ignored.
        /// </summary>
        private void HandleEntryUpdated(GlobalLeaderboardEntryUpdated update)
        {
            // if it's an entry currently displayed, need to update that too. In all cases, this gets
            // saved in the model by the model, since it may get re-displayed, and may be the current
            // user
            int localIndex = update.globalIndex - topIndex;
            if (localIndex >= 0 && localIndex < entries.Count)
            {
                LeaderboardElement element = entries[localIndex];
                element.Set(update.globalIndex + 1, update.entry);
            }
        }
        
        private void OnProfileDetailsChanged(PlayerDetailsChangedEvent detailsChanged)
        {
         SetupMyElements(App.Instance.GlobalLeaderboard);
        }

        private void HandleMyPositionChanged(GlobalLeaderboardMyPositionChanged myPosition)
        {
            SetupMyElements(App.Instance.GlobalLeaderboard);
        }

        private void RefreshLeaderUI(LeagueRoomEntryTO leader)
        {
            LeaderboardBossElement.SetForTopPlayer(leader.Score, LeaderboardUtil.GetName(leader), leader.PlayerInfo.ProfileImage);
        }

        /// <summary>
        /// Appends rows after bottomIndex a page at a time while ShouldFillBelow holds. Each page
        /// is fetched into the model, read back with GetRange, and laid out under the last row. An
        /// empty list makes ShouldFillBelow true, so this also performs the first load. When done
        /// it refreshes the player's pinned rows.
        /// </summary>
        private IEnumerator FillBelow()
        {
            isFetching = true;

            while (ShouldFillBelow())
            {
                // A non-positive page size would request nothing, so the loop stops instead of
                // spinning.
                if (fetchPageSize <= 0)
                {
                    break;
                }
                
                yield return App.Instance.CoroutineRunner.StartProfiledCoroutine("GlobalLeaderboard FillBelow", model.FetchRange(bottomIndex, fetchPageSize));
                if (!this)
                {
                    yield break;
                }

                string myClide = App.Instance.Profile.GetServerOrLocalClide();
                List<LeagueRoomEntryTO> newEntries = model.GetRange(bottomIndex, fetchPageSize);
                
                // stop after the latest entry appeared
                if (newEntries == null || newEntries.Count <= 0)
                {
                    break;
                }
                
                // If ShouldFillBelow turns false part way through, the rest of the page stays
                // unspawned; a later fill requests it again from the new bottomIndex.
                foreach (LeagueRoomEntryTO entry in newEntries)
                {
                    // bottomIndex + 1 is the rank this row will have once added, used to pick a
                    // special prefab.
                    LeaderboardElement element = SpawnLeaderboardElement(bottomIndex + 1);
                    
                    RectTransform rt = (RectTransform) element.transform;
                    rt.SetParent(leaderboardContent.transform, false);
                    // A zero width delta lets the row's width follow its anchors rather than the
                    // prefab's size.
                    rt.sizeDelta = new Vector2(0, rt.sizeDelta.y);

                    LeaderboardElement lastElement = entries.LastOrDefault();
                    if (lastElement != null)
                    {
                        RectTransform lastrt = (RectTransform) lastElement.transform;

                        // Rows stack downward, each one row height below the previous. The content
                        // height becomes the new row's distance from the top plus its own height,
                        // so the scroll range covers every row.
                        rt.anchoredPosition = lastrt.anchoredPosition - new Vector2(0, lastrt.rect.height);
                        leaderboardContent.sizeDelta = new Vector2(leaderboardContent.sizeDelta.x, (-rt.anchoredPosition.y + rt.rect.height));
                    }
                    else
                    {
                        // The first row starts at the top of the content.
                        rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, 0);
                    }
                    
                    entries.Add(element);
                    
                    UpdateNetworkStatusDisplay();
                    // After the Add, bottomIndex equals this row's one-based rank.
                    element.Set(bottomIndex, entry);
                    
                    if (entry.Clide == myClide)
                    {
                        myElementInLeaderboard = element;
                    }
                    
                    if (element.RankNumber == 1)
                    {
                        RefreshLeaderUI(entry);
                    }
                    
                    if (!ShouldFillBelow())
                    {
                        break;
                    }
                }

                // Once a page has produced rows, the loading indicator is no longer needed.
                GameObjectUtils.SetActiveIfExists(loadingIndicator, false);
            }
            
            SetupMyElements(model);
            
            isFetching = false;
        }
        
        /// <summary>
        /// Prepends rows above topIndex while ShouldFillAbove holds. It fetches at most topIndex
        /// entries so requests never go below global index 0; for example topIndex 10 with page
        /// size 25 fetches global indices 0 to 9.
        /// </summary>
        private IEnumerator FillAbove()
        {
            isFetching = true;

            string myClide = App.Instance.Profile.GetServerOrLocalClide();
            
            while (ShouldFillAbove())
            {
                int fetchCount = Mathf.Min(topIndex, fetchPageSize);
                if (fetchCount <= 0)
                {
                    break;
                }

                int newTopIndex = topIndex - fetchCount;
                
                yield return App.Instance.CoroutineRunner.StartProfiledCoroutine("GlobalLeaderboard FillAbove", 
                    model.FetchRange(newTopIndex, fetchCount)
                );
                
                if (!this)
                {
                    yield break;
                }
           
                List<LeagueRoomEntryTO> newEntries = model.GetRange(newTopIndex, fetchCount);
                
                // stop after the first entry appeared
                if (newEntries == null || newEntries.Count <= 0)
                {
                    break;
                }

                // Insert entries in the same order as they appear above the current entry, starting from the entry
                // just above the current one
                for (int i = (newEntries.Count - 1); i >= 0; --i)
                {
                    LeagueRoomEntryTO entry = newEntries[i];
                    // Before the decrement, topIndex equals the one-based rank of the entry just
                    // above the current top row; for example topIndex 25 gives rank 25 to global
                    // index 24.
                    LeaderboardElement element = SpawnLeaderboardElement(topIndex);

                    RectTransform rt = (RectTransform) element.transform;
                    rt.SetParent(leaderboardContent.transform, false);
                    rt.sizeDelta = new Vector2(0, rt.sizeDelta.y);

                    LeaderboardElement firstElement = entries.FirstOrDefault();
                    if (firstElement != null)
                    {
                        RectTransform firstrt = (RectTransform) firstElement.transform;
                        
                        // Each new row sits one of its own heights above the current first row;
                        // the content size is not changed here.
                        rt.anchoredPosition = firstrt.anchoredPosition + new Vector2(0, rt.rect.height);
                    }
                    
                    element.Set(topIndex, entry);
                    UpdateNetworkStatusDisplay();

                    // Decrementing and inserting at 0 together keep entries[0] at global index
                    // topIndex.
                    topIndex--;
                    entries.Insert(0, element);
                    
                    if (entry.Clide == myClide)
                    {
                        myElementInLeaderboard = element;
                    }
                    
                    if (!ShouldFillAbove())
                    {
                        break;
                    }
                }
            }

            isFetching = false;
        }
        
        /// <summary>
        /// Returns a new instance of the first special prefab configured for this rank, otherwise a
        /// row from the pool; special rows are created with Instantiate, not taken from the pool.
        /// </summary>
        private LeaderboardElement SpawnLeaderboardElement(int rank)
        {
            LeaderboardElement element = null;

            for (int i = 0; i < specialElementPrefabs.Length; ++i)
            {
                SpecialElementPrefab specialElementPrefab = specialElementPrefabs[i];
                if (specialElementPrefab.rank == rank && specialElementPrefab.elementPrefab)
                {
                    element = Instantiate(specialElementPrefab.elementPrefab);
                    break;
                }
            }

            if (element == null)
            {
                element = pool.TryGetC<LeaderboardElement>(elementPrefab, null);
            }

            return element;
        }

        /// <summary>
        /// When the model knows the player's position, writes the player's entry and that position
        /// into both pinned rows and into the loaded row, then recomputes which pinned row shows.
        /// </summary>
        private void SetupMyElements(GlobalLeaderboardModel model)
        {
            int? myPosition = model.GetMyPosition();
            
            if (myPosition != null)
            {
                LeagueRoomEntryTO myEntry = App.Instance.GlobalLeaderboard.GetOrCreateMyEntry();
                
                if (myElementBottom)
                {
                    myElementBottom.Set(myPosition.Value, myEntry);
                }

                if (myElementTop)
                {
                    myElementTop.Set(myPosition.Value, myEntry);
                }

                if (myElementInLeaderboard)
                {
                    myElementInLeaderboard.Set(myPosition.Value, myEntry);
                }
            }
            
            UpdateMyElementVisibility();
        }
        
        /// <summary>
        /// Pinned rows are managed only when both exist, and shown only when the model has a
        /// position and AmIABlackWidow is true.
        /// </summary>
        private void UpdateMyElementVisibility()
        {
            if (myElementBottom && myElementTop)
            {
                GlobalLeaderboardModel global = App.Instance.GlobalLeaderboard;
                bool shouldShowMyElement = global.GetMyPosition().HasValue 
                                           && global.AmIABlackWidow();

                if ((myElementInLeaderboard) && myElementInLeaderboard.Clide != App.Instance.Profile.ServerClide)
                {
                    // Clan changed and entry no longer present
                    myElementInLeaderboard = null;
                }

                // With the player's row not loaded, the bottom pin shows when its rank lies past
                // the last loaded rank, for example rank 51 or more with ranks 1 to 50 loaded.
                // With the row loaded, it shows when that row is lower on screen than the pin.
                myElementBottom.gameObject.SetActive(shouldShowMyElement 
                    // either player not in the loaded entries and ranked below them
                    && (!myElementInLeaderboard
                            ? myElementBottom.RankNumber >= bottomIndex + 1
                            // or scrolled below it
                            : myElementInLeaderboard.transform.position.y
                              < myElementBottom.transform.position.y)
                );
                
                // The top pin mirrors this: it shows for ranks up to topIndex, for example ranks 1
                // to 20 when topIndex is 20, or when the loaded row sits higher on screen than the
                // pin.
                myElementTop.gameObject.SetActive(shouldShowMyElement 
                    && (!myElementInLeaderboard
                        ? myElementTop.RankNumber < topIndex + 1
                        : myElementInLeaderboard.transform.position.y
                          > myElementTop.transform.position.y)
                );
            }
        }
        
        /// <summary>
        /// True only while vertical velocity is negative, rank 1 is not yet loaded, and the top row
        /// lies less than pagesAheadLoadThreshold view heights above the scroll rect's origin; with
        /// an 800 high view and threshold 2, that means below 1600.
        /// </summary>
        private bool ShouldFillAbove()
        {
            bool scrollingUp = entries.Count > 0 && this.scrollRect.velocity.y < 0.0f;
            if (scrollingUp)
            {
                LeaderboardElement topElement = entries.First();
                if (topElement.RankNumber <= 1)
                {
                    return false;
                }

                Vector3 topElementPosition = GetTopElementPosition();
                float scrollRectHeight = GetScrollRectHeight();
                float queryAfterVerticalDisplacement = scrollRectHeight * pagesAheadLoadThreshold;
                scrollingUp = topElementPosition.y < queryAfterVerticalDisplacement;
            }

            return scrollingUp;
        }

        /// <summary>
        /// Returns true on an empty list so the first page loads. Otherwise, with zero or positive
        /// vertical velocity, it is true while the bottom row's rank is under the configured
        /// leaderboard size and the row sits above minus threshold times view height, for example
        /// above -1600 for an 800 high view.
        /// </summary>
        private bool ShouldFillBelow()
        {
            if (entries.Count == 0)
            {
                return true;
            }
            
            bool scrollingDown = this.scrollRect.velocity.y >= 0.0f;
            if (scrollingDown)
            {
                LeaderboardElement bottomElement = entries.Last();
                if (bottomElement.RankNumber >= GameConfigHandler.Instance.Data.GlobalConfig.TopLeaderboardConstants.Size)
                {
                    return false;
                }
                Vector3 bottomElementPosition = GetBottomElementPosition();
                float scrollRectHeight = GetScrollRectHeight();
                float queryAfterVerticalDisplacement = -scrollRectHeight * pagesAheadLoadThreshold;
                scrollingDown = bottomElementPosition.y > queryAfterVerticalDisplacement;
            }

            return scrollingDown;
        }

        /// <summary>
        /// With positive vertical velocity, true once the top row is more than
        /// pagesBehindUnloadThreshold view heights above the origin, for example above 2400 for an
        /// 800 high view and threshold 3.
        /// </summary>
        private bool ShouldPruneAbove()
        {
            if (entries.Count == 0)
            {
                return false;
            }
            
            bool scrollingDown = this.scrollRect.velocity.y > 0.0f;
            if (scrollingDown)
            {
                float scrollRectHeight = GetScrollRectHeight();
                Vector3 topElementPosition = GetTopElementPosition();
                float queryAfterVerticalDisplacement = scrollRectHeight * pagesBehindUnloadThreshold;
                scrollingDown = entries.Count > 0 && topElementPosition.y > queryAfterVerticalDisplacement;
            }

            return scrollingDown;
        }

        /// <summary>
        /// Mirror of ShouldPruneAbove for the bottom row under negative velocity, checked against
        /// minus the threshold.
        /// </summary>
        private bool ShouldPruneBelow()
        {
            if (entries.Count == 0)
            {
                return false;
            }
            bool scrollingUp = this.scrollRect.velocity.y < 0.0f;
            if (scrollingUp)
            {
                Vector3 bottomElementPosition = GetBottomElementPosition();
                float scrollRectHeight = GetScrollRectHeight();
                float queryAfterVerticalDisplacement = -scrollRectHeight * pagesBehindUnloadThreshold;
                scrollingUp = entries.Count > 0 && bottomElementPosition.y < queryAfterVerticalDisplacement;
            }

            return scrollingUp;
        }

        private float GetScrollRectHeight()
        {
            return ((RectTransform) this.scrollRect.transform).rect.height;
        }

        /// <summary>
        /// Row positions are expressed in the scroll rect's local space, the space all threshold
        /// comparisons use.
        /// </summary>
        private Vector3 GetTopElementPosition()
        {
            return scrollRect.transform.InverseTransformPoint(entries.First().transform.position);
        }

        private Vector3 GetBottomElementPosition()
        {
            return scrollRect.transform.InverseTransformPoint(entries.Last().transform.position);
        }

        /// <summary>
        /// The scroll rect's rect moved by its anchored position; only its width is used, by the
        /// gizmos.
        /// </summary>
        private Rect GetScrollRect()
        {
            RectTransform rt = ((RectTransform) this.scrollRect.transform);
            Rect r = rt.rect;
            r.center += rt.anchoredPosition;
            return r;
        }

        // Pruning/Filling logic
        private void Update()
        {
            // Filling and pruning run only while no fetch is in progress and the network is
            // Connected; pruning removes at most one row per side per frame.
            if (!isFetching)
            {
                if (App.Instance.Network.State == NetworkManager.NetworkState.Connected)
                {
                    if (ShouldFillBelow()) StartCoroutine(FillBelow());
                    if (ShouldFillAbove()) StartCoroutine(FillAbove());

                    if (ShouldPruneAbove())
                    {
                        PruneEntryAtIndex(0);
                        // Removing the first row moves the window down by one. Pruning at the
                        // bottom needs no index change because bottomIndex is derived from the
                        // count.
                        topIndex += 1;
                    }

                    if (ShouldPruneBelow())
                    {
                        PruneEntryAtIndex(entries.Count - 1);
                    }
                }
                else if (IsScrollMoving())
                {
                    // Being offline while the user scrolls clears all rows so the offline
                    // indicator can show again.
                    ShowNetworkOfflineMessage();
                }
            }

            // Runs every frame because pinned visibility depends on on-screen positions that
            // change while scrolling.
            UpdateMyElementVisibility();
        }
        
        private void ShowNetworkOfflineMessage()
        {
            // remove all entries to show the network status message again
            entries.Clear();
            // Releases every pooled row under the content, then resets the window to the top and
            // collapses the content height.
            ClearAllItems();
            topIndex = 0;
            leaderboardContent.sizeDelta = new Vector2(leaderboardContent.sizeDelta.x, 0);
            UpdateNetworkStatusDisplay();
        }

        /// <summary>
        /// Forgets the player's row when it is pruned, so pinned-row visibility falls back to rank
        /// comparisons, then returns the row to the pool.
        /// </summary>
        private void PruneEntryAtIndex(int index)
        {
            LeaderboardElement element = entries[index];
            
            if (element.Clide == App.Instance.Profile.GetServerOrLocalClide()
                || element == myElementInLeaderboard)
            {
                myElementInLeaderboard = null;
            }

            entries.RemoveAt(index);
            
            // pool element
            PooledGameObject.Release(element.gameObject);
        }

        private void ClearAllItems()
        {
            PooledGameObject[] items = leaderboardContent.GetComponentsInChildren<PooledGameObject>();
            foreach (PooledGameObject item in items)
            {
                item.Release();
            }
        }

        private bool IsScrollMoving()
        {
            return scrollRect.velocity.y != 0.0f;
        }

        /// <summary>
        /// Editor aid: magenta lines mark the top and bottom rows, cyan the unload thresholds and
        /// yellow the load thresholds, with each lower line drawn darker.
        /// </summary>
        private void OnDrawGizmos()
        {
            Rect r = GetScrollRect();

            if (entries.Count > 0)
            {
                Vector3 top = GetTopElementPosition();
                Vector3 bottom = GetBottomElementPosition();
                
                Gizmos.color = Color.magenta;
                DrawLine(new Vector3(-r.width, (top.y), 0.0f), new Vector3(r.width, (top.y), 0.0f));
                
                DarkenGizmosColor();
                
                DrawLine(new Vector3(-r.width, (bottom.y), 0.0f), new Vector3(r.width, (bottom.y), 0.0f));
            }
            
            // unload trigger
            Gizmos.color = Color.cyan;
            DrawLine(new Vector3(-r.width, GetScrollRectHeight() * pagesBehindUnloadThreshold, 0.0f), new Vector3(r.width, GetScrollRectHeight() * pagesBehindUnloadThreshold, 0.0f));
            DarkenGizmosColor();
            DrawLine(new Vector3(-r.width, -GetScrollRectHeight() * pagesBehindUnloadThreshold, 0.0f), new Vector3(r.width, -GetScrollRectHeight() * pagesBehindUnloadThreshold, 0.0f));
            
            // load trigger
            Gizmos.color = Color.yellow;
            DrawLine(new Vector3(-r.width, GetScrollRectHeight() * pagesAheadLoadThreshold, 0.0f), new Vector3(r.width, GetScrollRectHeight() * pagesAheadLoadThreshold, 0.0f));
            DarkenGizmosColor();
            DrawLine(new Vector3(-r.width, -GetScrollRectHeight() * pagesAheadLoadThreshold, 0.0f), new Vector3(r.width, -GetScrollRectHeight() * pagesAheadLoadThreshold, 0.0f));
        }

        /// <summary>
        /// Halves red, green and blue, leaving alpha unchanged.
        /// </summary>
        private static void DarkenGizmosColor()
        {
            Color col = Gizmos.color;
            col.r *= 0.5f;
            col.g *= 0.5f;
            col.b *= 0.5f;
            Gizmos.color = col;
        }

        /// <summary>
        /// Maps points from this widget's local space to world space before drawing.
        /// </summary>
        private void DrawLine(Vector3 p0, Vector3 p1)
        {
            p0 = this.transform.localToWorldMatrix.MultiplyPoint(p0);
            p1 = this.transform.localToWorldMatrix.MultiplyPoint(p1);
            Gizmos.DrawLine(p0, p1);
        }
    }
}
