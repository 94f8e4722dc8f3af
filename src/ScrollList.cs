/*
 * Horizontal pager. Awake lays the pages out one screen width apart from x = 0, and Previous, Next
 * and Scroll tween the list root to show a one-based page (1 to page count). A scroll in progress
 * blocks Previous and Next until iTween calls scrollEnd. arrowStatusUpdate hides and disables
 * whichever arrow is at an end.
 */
using UnityEngine;
using System.Collections;
using BR;

public class ScrollList : MonoBehaviour {
	
	public Transform[] scrollList;
	public GameObject listRoot;
	public SpriteRenderer arrow_Prev;
	public SpriteRenderer arrow_Next;
	private float mScreenWidth;
	private int mCurrentPage;
	private bool mScrolling;

	public int GetCurrentPage()
	{
		return this.mCurrentPage;
	}

	public int GetMaxPage()
	{
		return this.scrollList.Length;
	}

	public bool IsLastPage()
	{
		// Pages are one-based, so the last page is reached when the index equals the page count.
		return (this.mCurrentPage >= this.scrollList.Length);
	}

	public void Previous()
	{
		if (this.mCurrentPage == 1) { return; }
		if (this.mScrolling) { return; }

		Hashtable hash = new Hashtable();
		// Moving right by one screen width reveals the previous page.
		hash.Add("x", this.mScreenWidth);
		hash.Add("time", 0.5f);
		// When the tween completes, iTween calls scrollEnd by name on this object, which clears
		// mScrolling.
		hash.Add("oncomplete", "scrollEnd");
		hash.Add("oncompletetarget", this.gameObject); 
		iTween.MoveBy(this.listRoot, hash);
		this.mCurrentPage--;

		this.mScrolling = true;
		this.arrowStatusUpdate();
	}

	public void Next()
	{
		if (this.mCurrentPage >= this.scrollList.Length) { return; }
		if (this.mScrolling) { return; }

		Hashtable hash = new Hashtable();
		hash.Add("x", - this.mScreenWidth);
		hash.Add("time", 0.5f);
		hash.Add("oncomplete", "scrollEnd");
		hash.Add("oncompletetarget", this.gameObject); 
		iTween.MoveBy(this.listRoot, hash);
		this.mCurrentPage++;

		this.mScrolling = true;
		this.arrowStatusUpdate();
	}

	public void Scroll(int iPage)
	{
		// Unlike Previous and Next, Scroll ignores a scroll in progress. Out-of-range pages are
		// clamped, for example 0 becomes 1. With width 800, page 3 moves the root to x = -1600.
		iPage = Mathf.Clamp(iPage, 1, this.GetMaxPage());
		Hashtable hash = new Hashtable();
		hash.Add("x", - this.mScreenWidth * (iPage-1));
		hash.Add("time", 0.5f);
		hash.Add("oncomplete", "scrollEnd");
		hash.Add("oncompletetarget", this.gameObject); 
		iTween.MoveTo(this.listRoot, hash);
		this.mCurrentPage = iPage;


		this.mScrolling = true;
		this.arrowStatusUpdate();
	}
	
	void scrollEnd()
	{
		this.mScrolling = false;
	}
	
	void arrowStatusUpdate()
	{
		if (this.mCurrentPage <= 1)
		{
			this.arrow_Prev.GetComponent<SpriteRenderer>().enabled = false;
			this.arrow_Prev.collider.enabled = false;
		}
		else
		{
			this.arrow_Prev.GetComponent<SpriteRenderer>().enabled = true;			
			this.arrow_Prev.collider.enabled = true;
		}
		
		if (this.mCurrentPage >= this.scrollList.Length)
		{
			this.arrow_Next.GetComponent<SpriteRenderer>().enabled = false;
			this.arrow_Next.collider.enabled = false;
		}
		else
		{
			this.arrow_Next.GetComponent<SpriteRenderer>().enabled = true;		
			this.arrow_Next.collider.enabled = true;
		}
	}

// Use this for initialization
	void Awake ()
	{
		this.transform.position = Vector3.zero;
		this.mScrolling = false;
		this.mCurrentPage = 1;
		// Page spacing is the screen width in pixels at startup, used directly as world x.
		this.mScreenWidth = Screen.width;
		for (int i = 0; i < this.scrollList.Length; i++)
		{
			this.scrollList[i].position = new Vector3(this.mScreenWidth * i, 0, 0);
		}

		this.arrowStatusUpdate();
	}

}
