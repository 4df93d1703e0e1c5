/*
 * Shows a result panel built from a message string: an amount label plus up to six item entries
 * laid out in a UIGrid. Entries are pooled in AllObjs and reused across calls. HideObjs hides all
 * of them before each fill, so only entries filled this time with a positive count show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using InterMsg;

public class OneKeyResult : MonoBehaviour
{
    public UILabel mYBCount;
	public UIGrid mGrid;
	public Transform ObjTran;
	public GameObject ObjPrefab;

	List<ResultObj> AllObjs = new List<ResultObj>();
    public void ShowResuilt(string msg)
    {
        this.gameObject.SetActive(true);
        mYBCount.text = string.Empty;
        HideObjs();

		// Everything from the first "?" on is discarded.
		if(msg.Contains("?"))
		{
			msg = msg.Split("?"[0])[0];
		}

        // The expected form is amount#entries, with entries separated by ';'. For example,
        // "-300#a_2;b_0;" shows 300 as the amount and fills two entries; only a_2 stays visible,
        // because a count of 0 hides its entry. Without any ';' no entries are read.
        if (msg.Contains("#"))
        {
            mYBCount.text = msg.Split("#"[0])[0].Replace("-", string.Empty);
            string BackPackItem = msg.Split("#"[0])[1];
            if (BackPackItem.Contains(";"))
            {
                string[] items = BackPackItem.Split(";"[0]);
				int shownCount = 0;
                for (int i = 0; i < items.Length; i++)
                {
                    // Entries past the sixth are ignored. Pooled objects are reused by index, and
                    // new ones are created only when the pool is too short.
                    if (!string.IsNullOrEmpty(items[i]) && i < 6)
                    {
						if (AllObjs.Count > i)
						{
							AllObjs[i].SetParam(items[i]);
							if (AllObjs[i].gameObject.activeSelf)
								shownCount++;
						}
						else
						{
							GameObject item = Instantiate(ObjPrefab);
							item.transform.parent = ObjTran;
							item.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
							item.transform.localPosition = Vector3.zero;
							ResultObj obj = item.GetComponent<ResultObj>();
							obj.SetParam(items[i]);	
							AllObjs.Add(obj);
							if (obj.gameObject.activeSelf)
								shownCount++;
						}
                    }

                }

				// maxPerLine comes from shownCount: 0 below four, otherwise shownCount divided by
				// 3 rounded up, so 4 gives 2 and 6 gives 2.
				if (shownCount < 4)
                {
                    mGrid.maxPerLine = 0;
                }
                else if ((shownCount % 3) == 0)
                {
					mGrid.maxPerLine = shownCount / 3;
                }
                else
                {
					mGrid.maxPerLine = (shownCount / 3) + 1;
                }

				switch(shownCount)
				{
					case 0:
						// With nothing visible, the panel closes itself.
						Close_Click();
						break;
					case 1:
						mGrid.cellHeight = 0;
						foreach(ResultObj obj in AllObjs)
						{
							if (obj != null && obj.gameObject.activeSelf)
								obj.transform.localScale = Vector3.one;
						}					
						break;
					case 2:	
						mGrid.cellHeight = 80f;
						foreach(ResultObj obj in AllObjs)
						{
							if (obj != null && obj.gameObject.activeSelf)
								obj.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
						}	
						break;
					default:
						mGrid.cellHeight = 55f;
						foreach(ResultObj obj in AllObjs)
						{
							if (obj != null && obj.gameObject.activeSelf)
								obj.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
						}
						break;
				}
				// ReGrid repositions the grid 0.1 seconds later.
				Invoke("ReGrid",0.1f);
            }
        }
    }

    public void Close_Click()
    {
        mYBCount.text = string.Empty;
        HideObjs();
        this.gameObject.SetActive(false);
    }

	void ReGrid()
	{
		mGrid.Reposition();
	}

    void HideObjs()
    {
		foreach(ResultObj obj in AllObjs)
		{
			if (obj != null)
			{
				obj.transform.localPosition = Vector3.zero;
				obj.gameObject.SetActive(false);
			}
		}
    }

    public void ButtonSound()
    {
        Global.OpenCloseSound();
    }
}
