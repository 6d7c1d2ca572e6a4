/*
 * Indicator dots for a paged screen. Init or InitNew builds them once from the _page template, and
 * SetPage lights the current dot.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PageListControl : MonoBehaviour {
	public List<Image> _listPage;

	public Image _page;

	void Awake()
	{
		if (_listPage == null) {
			_listPage = new List<Image> ();
		}
	}

	public void Init(int num, int page)
	{
		if (_listPage == null) {
			_listPage = new List<Image> ();
		}

		if (_listPage.Count <= 0) 
		{
			// The template itself is dot 0, so num 3 gives the template plus two clones. Later
			// calls keep the existing count.
			_listPage.Add (this._page);

			for (int i = 1; i < num; i++) 
			{
				Image page1 = Instantiate (this._page) as Image;
				page1.transform.SetParent (this.transform, false);
				_listPage.Add (page1);
			}
		}
		SetPage (page);
	}

	public void InitNew(int num, int page = 0)
	{
		if (_listPage == null) {
			_listPage = new List<Image> ();
		}

		if (_listPage.Count <= 0) 
		{
			// Here every dot is a clone, and the template itself is not in the list.
			for (int i = 0; i < num; i++) 
			{
				Image page1 = Instantiate (this._page) as Image;
				page1.transform.SetParent (this.transform, false);
				_listPage.Add (page1);
			}
		}
		SetPage (page);
	}

	public void SetPage(int page)
	{
		for (int i = 0; i < _listPage.Count; i++) 
		{
            Color _color = Color.white;
			if(i != page)
			{
				// Other dots get alpha 100/255, about 0.39; a page number out of range dims all of
				// them.
				_color.a = 100f/255f;
			}
            _listPage[i].color = _color;
        }
	}
}
