/*
 * Shows cells from a PageTableViewDelegate as horizontal pages of column × row slots. It keeps
 * three Page objects: front for the previous page, middle for the current one and back for the
 * next. setDelegate must run first to set the geometry. reloadData counts the pages and destroys
 * the old Page objects. It then builds middle at once and leaves front and back to the
 * delayReloadInvisable coroutine, which hides them. lastPage and nextPage slide a neighbour in and
 * middle out, and middle's finishEvent calls reloadData to rebuild around the new index. isTurning
 * blocks further turns until the neighbours exist again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PageTableView : MonoBehaviour
{
	public GameObject nullCell;
	
	[HideInInspector]
	public int currentPageIndex;
	[HideInInspector]
	public int totalPage;
	
	private PageTableViewDelegate pageDelegate;

	private bool isTurning;

	private bool neighboursPending;

	private Page front;
	private Page middle;
	private Page back;

	private int totalCount;
	private int column;
	private int row;
	private float totalWidth;
	private float totalHeight;
	private float cellWidth;
	private float cellHeight;
	private float cellStartX;
	private float cellStartY;
	/// <summary>
	/// setDelegate overwrites this value; reset returns currentPageIndex to it.
	/// </summary>
	private int initPageIndex = 3;

	/// <summary>
	/// The flag is cleared only at the end of delayReloadInvisable, once the neighbour pages are
	/// rebuilt.
	/// </summary>
	private void startTurning() // 开始翻页
	{
		isTurning = true;
	}
	
	/// <summary>
	/// Turning stays blocked during this reload because isTurning is still set until the neighbour
	/// coroutine finishes.
	/// </summary>
	private void stopTurning() // 翻页结束
	{
		reloadData();
	}
	
	protected IEnumerator delayStop() // 预防动画卡顿，设置一个砍机，实际翻页时间可能没那么长
	{
		yield return new WaitForSeconds(0.1f);
		
		isTurning = false;
		
		reloadData();
	}
	
	public void lastPage()
	{
		if (isTurning)
			return;


		// Page numbers are 1-based, so nothing happens on page 1.
		int pageIndex = currentPageIndex - 1;
		if (pageIndex >= 1)
		{
			currentPageIndex = pageIndex;
			
			startTurning();
			// The handler goes on the outgoing middle page. The reloadData it triggers destroys
			// that page.
			middle.finishEvent += stopTurning;
			front.gameObject.SetActive(true);
            // front slides in from the left while middle slides out to the right; nextPage does
            // the mirror image.
            front.appear(true);
            middle.disappear(false);
		}
	}
	
	public void nextPage()
	{
		if (isTurning)
			return;

		int pageIndex = currentPageIndex + 1;
		if (pageIndex <= totalPage)
		{
			currentPageIndex = pageIndex;
			startTurning();
			middle.finishEvent += stopTurning;
			back.gameObject.SetActive(true);
            back.appear(false);
            middle.disappear(true);
		}
	}

	public void reloadData()
	{
		if (pageDelegate == null)
		{
			Debug.LogError("You haven't assign page delegate yet!!");
			return;
		}

		// These two lines give ceiling division. Example: 10 cells at 4 per page gives 2, and the
		// remainder of 2 raises it to 3 pages.
		totalPage = pageDelegate.numberOfCellInTableView(this) / totalCount;
		totalPage = pageDelegate.numberOfCellInTableView(this) - totalPage * totalCount > 0 ? totalPage + 1 : totalPage;
		
		if (front != null)
		{
			Destroy(front.gameObject);
			front = null;
		}
		
		if (middle != null)
		{
			Destroy(middle.gameObject);
			middle = null;
		}
		
		if (back != null)
		{
			Destroy(back.gameObject);
			back = null;
		}

		if (totalPage > 0)
		{
			// Keeps the index within 1..totalPage, for example when the cell count has shrunk
			// since the last load.
			currentPageIndex = Mathf.Clamp(currentPageIndex, 1,  totalPage);
			middle = newPage("Middle");
			
			loadPage(currentPageIndex, middle);

			neighboursPending = true;
			if (gameObject.activeInHierarchy)
			{
				// Neighbour pages are loaded later by a coroutine. When the object is inactive
				// they are built once it is enabled again.
				StartCoroutine("delayReloadInvisable");
			}
		}
		else
		{
			// With no cells there is one Middle page, filled with nullCell placeholders for one
			// page's worth of slots. The delegate's finishLoad is called at once because there are
			// no neighbours to wait for.
			neighboursPending = false;
			currentPageIndex = 1;
			middle = newPage("Middle");
			if (nullCell != null)
			{
                for (int i = 0; i < totalCount; i++)
                {
                    if (nullCell != null)
                    {
                        GameObject cellGO = (GameObject)Instantiate(nullCell);

                        cellGO.transform.parent = middle.transform;
                        // Slots fill row by row. With 4 columns, slot 5 goes to column 5 % 4 = 1
                        // and row 5 / 4 = 1.
                        cellGO.transform.localPosition = new Vector3(cellStartX + ((i % column) * cellWidth), cellStartY - ((i / column) * cellHeight), 0);
                        cellGO.transform.localScale = Vector3.one;
                    }
				}
			

			}
			
			pageDelegate.finishLoad(this, 0);
		}
	}
	
	/// <summary>
	/// Builds the previous and next pages only when they exist, one full width to the left and
	/// right. It hides them until a turn activates them, then clears both flags and notifies the
	/// delegate.
	/// </summary>
	protected IEnumerator delayReloadInvisable() // 加载左右页面内容
	{
		yield return new WaitForSeconds(0.05f);

		if (currentPageIndex > 1)
		{
			front = newPage("Front");
			front.transform.localPosition = new Vector3(-totalWidth, 0, 0);

			loadPage(currentPageIndex - 1, front);
		}

		if (currentPageIndex < totalPage)
		{
			back = newPage("Back");
			back.transform.localPosition = new Vector3(totalWidth, 0, 0);

			loadPage(currentPageIndex + 1, back);
		}

		neighboursPending = false;
		isTurning = false;
		
		
		
		
		if (front != null)
		{
			front.gameObject.SetActive(false);
		}
		
		if (back != null)
		{
			back.gameObject.SetActive(false);
		}
		
		pageDelegate.finishLoad(this, 0);
	}
	
	/// <summary>
	/// Resumes a neighbour build that reloadData could not start while inactive. isTurning blocks
	/// turns until it completes.
	/// </summary>
	private void OnEnable()
	{
		if (neighboursPending)
		{
			isTurning = true;
			StartCoroutine("delayReloadInvisable");
		}
	}

	/// <summary>
	/// Makes an empty child on the UI layer at the local origin with unit scale, carrying a Page
	/// component.
	/// </summary>
	private Page newPage(string pName)
	{
		GameObject go = new GameObject(pName);
		Tools.SetGameObjectLayer(go, GameLayer.UI);
		Page page = go.AddComponent<Page>();
		page.transform.parent = transform;
		page.transform.localPosition = Vector3.zero;
		page.transform.localScale = Vector3.one;
		return page;
	}
	
	/// <summary>
	/// Page p covers cell indices (p - 1) * totalCount up to, but not including, p * totalCount.
	/// Slots past the last real cell get nullCell. Example: 10 cells, 4 per page, page 3 gives
	/// cells 8 and 9 plus two placeholders.
	/// </summary>
	private void loadPage(int pPageIndex, Page pPage)
	{
		// Each page slides exactly the table's width when turned.
		pPage.pageWidth = totalWidth;

		int startIndex = (pPageIndex - 1) * totalCount;
		int endIndex = startIndex + totalCount;
		int count = endIndex - pageDelegate.numberOfCellInTableView(this);
		count = count > 0 ? count : 0;
		for (int i = startIndex; i < endIndex; i++)
		{
			int localIndex = i - startIndex;
			if (i < endIndex - count)
			{
				PageTableViewCell cell = pageDelegate.configCellAtIndex(this, i);
				cell.index = i;
				cell.transform.parent = pPage.transform;
				cell.transform.localPosition = new Vector3(cellStartX + ((localIndex % column) * cellWidth), cellStartY - ((localIndex / column) * cellHeight), 0);
				cell.transform.localScale = Vector3.one;
			}
			else
			{
				if (nullCell != null)
				{
					GameObject cellGO = (GameObject)Instantiate(nullCell);
					cellGO.transform.parent = pPage.transform;
					cellGO.transform.localPosition = new Vector3(cellStartX + ((localIndex % column) * cellWidth), cellStartY - ((localIndex / column) * cellHeight), 0);
					cellGO.transform.localScale = Vector3.one;
				}
			}
		}
	}

	/// <summary>
	/// Centres the slot grid on the origin. Example: a width of 800 with 4 columns gives a
	/// cellWidth of 200 and a cellStartX of -300, so the columns sit at -300, -100, 100 and 300.
	/// reloadData divides by totalCount, which is zero until this runs.
	/// </summary>
	public void setDelegate(PageTableViewDelegate pDel, float pTotalWidth, int pColumn = 4, int pInitPageIndex = 1, float pTotalHeight = 0, int pRow = 1)
	{
		pageDelegate = pDel;
		initPageIndex = Mathf.Clamp(pInitPageIndex, 1, int.MaxValue);
		currentPageIndex = initPageIndex;
		
		column = pColumn;
		totalWidth = pTotalWidth;
		cellWidth = totalWidth / column;
		
		row = pRow;
		totalHeight = pTotalHeight;
		cellHeight = totalHeight / row;
		
		cellStartX = cellWidth * 0.5f * (1 - column);
		cellStartY = cellHeight * 0.5f * (row - 1);
		totalCount = column * row;
	}

	/// <summary>
	/// Only resets the index and the flag. The pages show the new index after the next reloadData.
	/// </summary>
	public void reset()
	{
		currentPageIndex = initPageIndex;
		isTurning = false;
	}
}
