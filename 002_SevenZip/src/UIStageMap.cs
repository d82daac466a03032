/*
 * Shows the chapter map as a paged table with a normal and an elite mode, switched by a tab. As
 * the PageTableViewDelegate it supplies the page count and one UIStageMapCell per chapter, and
 * finishLoad updates the arrows and saves the shown page. Mode and the last page of each mode are
 * static, so they survive closing and reopening; a saved page of -1 makes ReflashTableView derive
 * the page from the player's current fight. Next stops at the chapter's level requirement and at
 * missing chapter downloads, and swipes turn pages only while this window has focus.
 */
using UnityEngine;

public class UIStageMap : UIWindow, PageTableViewDelegate {
    public TweenScale mTweenScale;
    private BattleChapterDataStore dataStore;
    private StageData stageData;
    public PageTableView stagePageControll;
    public GameObject arrowLeft;
    public GameObject arrowRight;
    public TabView tab;

    public GameObject stageMapCell;

    /// <summary>
    /// Static, so mode and pages outlive this window; -1 means no page is saved yet for that mode.
    /// </summary>
    private static bool isElite = false;
    private static int normalPageIndex = -1;
    private static int bossPageIndex = -1;

    /// <summary>
    /// Set by the first tab event this instance receives, which is otherwise ignored.
    /// </summary>
    private bool isInit;

    /// <summary>
    /// The page count equals the number of open chapters in the current mode.
    /// </summary>
    public int numberOfCellInTableView(PageTableView pPageTable) {
        if (isElite) {
            return stageData.openEliteChapterCount;
        }
        return stageData.openNormalChapterCount;
    }

    public PageTableViewCell configCellAtIndex(PageTableView pPageTable, int pIndex) {
        BattleChapterMetadata chapter = dataStore.GetChapterMetadataWithIndex(pIndex, isElite);
        if (chapter == null) return null;
        GameObject go = GameObject.Instantiate(stageMapCell) as GameObject;
        UIStageMapCell cell = go.GetComponent<UIStageMapCell>();
        cell.SetChapterData(chapter);
        cell.transform.parent = pPageTable.transform;
        cell.transform.localPosition = Vector3.zero;
        return cell;
    }

    public void finishLoad(PageTableView pPageTable, int pNullCount) {
        // Pages are 1-based: no left arrow on page 1, and no right arrow from the page equal to
        // the open-chapter count onward, e.g. page 4 of 4 open chapters.
        if (pPageTable.currentPageIndex <= 1) {
            arrowLeft.SetActive(false);
        } else {
            arrowLeft.SetActive(true);
        }
        if (isElite && pPageTable.currentPageIndex >= stageData.openEliteChapterCount
            || !isElite && pPageTable.currentPageIndex >= stageData.openNormalChapterCount) {
            arrowRight.SetActive(false);
        } else {
            arrowRight.SetActive(true);
        }
        // Saves the shown page for the current mode so Next and a later reopening start from it.
        if (isElite) {
            bossPageIndex = pPageTable.currentPageIndex;
        } else {
            normalPageIndex = pPageTable.currentPageIndex;
        }
    }

    private void OnSwipeEvent(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity) {
        // Swipes are ignored while another window has focus; a right swipe goes back and a left
        // swipe goes forward.
        if (Singleton<UIWindowManager>.Instance.FocusWindow != this) {
            return;
        }
        if(direction == FingerGestures.SwipeDirection.Right){
            Previous();
        }else if(direction == FingerGestures.SwipeDirection.Left){
            Next();
        }
    }

    public void Next() {
        // Uses the page saved by finishLoad for the current mode, not the table's own index.
        int currentPageIndex = isElite ? bossPageIndex : normalPageIndex;
        BattleChapterMetadata currentChapter = dataStore.GetChapterMetadataWithIndex(currentPageIndex, isElite);
        if (currentChapter == null) {
            Debug.Log("bossChapter is Null");
            return;
        }

        // A locked chapter shows its required level in red and the page stays.
        if (PlayerDetailData.getCurrent().level < currentChapter.openLevel) {
            string needLevel = string.Format(Localization.Get("ChapterNeedHeroLevel"), Tools.ChangeColor(currentChapter.openLevel.ToString(), TextColor.Red));
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, needLevel);
            return;
        }
        if (stagePageControll.currentPageIndex >= stagePageControll.totalPage) return;
        
        // Integer division maps mapId to a chapter number, e.g. elite mapId 4 gives 2 and normal
        // mapId 3 gives (3 + 1) / 2 = 2.
        int nextChapterIndex = isElite ? currentChapter.mapId/2 : (currentChapter.mapId +1)/2;
        // Until that chapter is downloaded the page stays and the download panel opens, unless it
        // is already showing.
        if (!Singleton<DownloadManager>.Instance.HasChapterComplete(nextChapterIndex)) {
            if (!UIDownloadChapterPanel.IsShow())
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DownloadChapterPanel, false, nextChapterIndex);
            }
            return;
        }
        stagePageControll.nextPage();
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.PageTurn);
    }

    public void Previous() {
        stagePageControll.lastPage();
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.PageTurn);
    }

    protected override void OnOpen(params object[] args) {
        Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();
        dataStore = Singleton<DataManager>.Instance.getDataStore<BattleChapterDataStore>();
        stageData = Singleton<DataManager>.Instance.getData<StageData>();
        stagePageControll.setDelegate(this,1136,1);
        // The swipe handler and the chapter-update handler are removed again in OnClose.
        FingerGestures.OnSwipe += OnSwipeEvent;
        tab.chooseEvent += tab_chooseEvent;

        NotifyManager.AddEventHandler(StageDataEvent.StageDataEventUpdateAllChapter.ToString(), OnDataUpdata);

        
        // A bool argument picks the mode and clears its saved page so the map jumps to the
        // player's progress; without one the static mode and page are reused.
        if (args.Length > 0) {
            bool isBoss = (bool)args[0];
            if (!isBoss) {
                normalPageIndex = -1;
                isElite = false;
                ReflashTableView();
            } else {
                bossPageIndex = -1;
                isElite = true;
                ReflashTableView();
            }
        } else {
            ReflashTableView();
        }
        
		// Set true here and false by OnCloseButton.
		StageMapMark.GetInstance().BMark = true;
    }

    protected override void OnFocusIn() {
        Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();
    }

    /// <summary>
    /// Sets the table's page for the current mode, selects the matching tab and reloads the table.
    /// </summary>
    private void ReflashTableView() {
        if (isElite) {
            if (bossPageIndex == -1) {
                BattleFightMetadata fight = BattleFightDataStore.getFightMetadataWithId(stageData.currentEliteFightId);
                BattleLevelMetadata level = BattleLevelDataStore.getLevelMetadataWithId(fight.belongLevel);
                // Starts at the chapter holding the current fight's level and steps back until the
                // player's level reaches the chapter's openLevel; a missing chapter also steps
                // back, and at index 0 or below it is held at 0. E.g. index 4 needing level 30, a
                // player at 25 and index 3 needing 20 end at index 3.
                int currrentPageIndex = dataStore.GetIndexWithChapterId(level.setMap);
                bool openChapter = false;
                do {
                    BattleChapterMetadata chapter = dataStore.GetChapterMetadataWithIndex(currrentPageIndex, isElite);
                    if (chapter == null) {
                        Debug.Log("Chapter is Null");
                        if (currrentPageIndex <= 0) {
                            currrentPageIndex = 0;
                            break;
                        }
                        currrentPageIndex--;
                        continue;
                    }
                    if (PlayerDetailData.getCurrent().level >= chapter.openLevel) {
                        openChapter = true;
                    } else {
                        currrentPageIndex--;
                    }
                } while (!openChapter);

                // If the chosen chapter is not downloaded, the first page is used; the index is
                // 0-based, so the page is index + 1.
                if (!Singleton<DownloadManager>.Instance.HasChapterComplete(currrentPageIndex+1)) {
                    currrentPageIndex = 0;
                }
                stagePageControll.currentPageIndex = currrentPageIndex + 1;
                tab.setChoosedTab(1);
            }else{
                stagePageControll.currentPageIndex = bossPageIndex;
                tab.setChoosedTab(1);
            }
            
        } else {
            if (normalPageIndex == -1) {
				// Same search as the elite branch, starting from the current normal fight.
				BattleFightMetadata fight = BattleFightDataStore.getFightMetadataWithId(stageData.currentNormalFightId);
				BattleLevelMetadata level = BattleLevelDataStore.getLevelMetadataWithId(fight.belongLevel);
				int currrentPageIndex = dataStore.GetIndexWithChapterId(level.setMap);
				bool openChapter = false;
				do {
					BattleChapterMetadata chapter = dataStore.GetChapterMetadataWithIndex(currrentPageIndex, isElite);
					if (chapter == null) {
						Debug.Log("Chapter is Null");
						if (currrentPageIndex <= 0) {
							currrentPageIndex = 0;
							break;
						}
						currrentPageIndex--;
						continue;
					}
					if (PlayerDetailData.getCurrent().level >= chapter.openLevel) {
						openChapter = true;
					} else {
						currrentPageIndex--;
					}
				} while (!openChapter);

                if (!Singleton<DownloadManager>.Instance.HasChapterComplete(currrentPageIndex+1)) {
                    currrentPageIndex = 0;
                }
				stagePageControll.currentPageIndex = currrentPageIndex + 1;
                tab.setChoosedTab(0);
			} else {
				stagePageControll.currentPageIndex = normalPageIndex;
                tab.setChoosedTab(0);
			}
        }
        stagePageControll.reloadData();
    }

    void tab_chooseEvent(int pMsg) {
        if (!isInit) {
            isInit = true;
            return;
        }
        if (pMsg == 1) {
            string message;
            // The elite tab needs function 28 open and at least one open elite chapter; otherwise
            // the message shows and the normal tab is chosen again.
            if (!FunctionDataStore.isFunctionOpen(28, PlayerDetailData.getCurrent().level, out message) || stageData.openEliteChapterCount <= 0) {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, message);
                tab.setChoosedTab(0);
                return;
            }
        }

        // Only a real change of mode flips isElite and reloads; choosing the tab already shown
        // does nothing.
        if (!isElite && pMsg == 1 || isElite && pMsg == 0) {
            Singleton<SoundManager>.Instance.playerUISound(UISoundType.Click);
            isElite = !isElite;
            ReflashTableView();
        }
    }

    public void OnCloseButton() {
        this.CloseWindow();
        StageMapMark.GetInstance().BMark = false;
    }

    protected override void OnClose() {
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
        FingerGestures.OnSwipe -= OnSwipeEvent;
        // Resets the shared highlight so no level stays marked after closing.
        UIStageMapCell.highlightLevelId = -1;

        NotifyManager.RemoveEventHandler(StageDataEvent.StageDataEventUpdateAllChapter.ToString(), OnDataUpdata);
    }

    /// <summary>
    /// Reloads the pages without recomputing the saved page.
    /// </summary>
    public void OnDataUpdata(params object[] objs) {
        stagePageControll.reloadData();
    }
}
