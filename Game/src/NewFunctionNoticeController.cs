/*
 * Queues and animates notice pop-ups in two independent stacks: new-function notices, up to five
 * on screen, and achievement tips, one at a time. Each notice is filled by
 * NewFunctionNotice.ParseXml, checked against earlier keys, queued, and moved in if its stack has
 * room. Closing a notice removes it, then either pulls the next queued notice in or shifts the
 * remaining ones down. Awake publishes the instance through Instance, which
 * NewFunctionNotice.Close uses to route closes back here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewFunctionNoticeController : MonoBehaviour
{
    public const float TWEEN_TIME = 0.2f;

    private const int MAX_NOTICE_COUNT = 5;

    private const int MAX_ACHNOTICE_COUNT = 1;

    /// <summary>
    /// INCREASE is the vertical spacing between stacked notices, and STARTY is the local y a new
    /// notice moves to.
    /// </summary>
    private const int INCREASE = 96;

    private const float STARTY = 330f;

    private List<GameObject> _showNotices;

    private List<GameObject> _showAchTips;

    /// <summary>
    /// Keys of notices that are shown or waiting. A key leaves this list only when its notice
    /// closes through CloseTween or when ClearAll runs.
    /// </summary>
    private List<string> _keys = new List<string>();

    private Queue<GameObject> _waitNotices;

    private Queue<GameObject> _waitAchTips;

    private NewFunctionNotice _notice;

    /// <summary>
    /// The most recently closed notice, whose position TweenShowUp and TweenShowDown use as the
    /// reference when restacking.
    /// </summary>
    private GameObject closedNotice;

    private static NewFunctionNoticeController _newFuncControl;

    /// <summary>
    /// Returns whichever controller ran Awake last, or null until one has; the setter does nothing.
    /// </summary>
    public static NewFunctionNoticeController Instance
    {
        get
        {
            return _newFuncControl;
        }
        private set
        {
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void Awake()
    {
        _newFuncControl = this;
        _waitNotices = new Queue<GameObject>();
        _showNotices = new List<GameObject>();
        _waitAchTips = new Queue<GameObject>();
        _showAchTips = new List<GameObject>();
    }

    /// <summary>
    /// ParseXml returns the notice's own GameObject, so a duplicate key destroys the instance that
    /// was passed in. A new notice is always enqueued first and is moved on screen only when its
    /// stack has room. Otherwise it waits until CloseTween frees a slot.
    /// </summary>
    public void ParseXmlAndTween(object param, NewFunctionNotice Notice)
    {
        if (param != null)
        {
            _notice = Notice;
            if (_notice != null)
            {
                GameObject go = _notice.ParseXml(param);
                string key = _notice.Key;

                if (_keys.Contains(key))
                {
                    Destroy(go);
                    go = null;
                }
                else
                {
                    _keys.Add(key);
                }

                if (go != null)
                {
                    if (param.GetType() == typeof(string))
                    {
                        go.name = "NewFunNotice_" + key;
                        _waitNotices.Enqueue(go);
                        if (_showNotices.Count < MAX_NOTICE_COUNT)
                        {
                            _showNotices.Add(go);
                            AddNoticeAndTween();
                        }
                    }
                    else if (param.GetType() == typeof(AchieveParam))
                    {
                        go.name = "AchieveTip_" + key;
                        // The achievement tip gets its own UIPanel one depth above this
                        // controller's panel, so it draws over the function notices.
                        UIPanel ownPanel = GetComponent<UIPanel>();
                        UIPanel tipPanel = go.AddComponent<UIPanel>();
                        if (ownPanel != null && tipPanel != null)
                        {
                            tipPanel.depth = ownPanel.depth + 1;
                        }
                        _waitAchTips.Enqueue(go);
                        if (_showAchTips.Count < MAX_ACHNOTICE_COUNT)
                        {
                            _showAchTips.Add(go);
                            AddNoticeAndTween(true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Takes the head of the chosen wait queue, which the caller has just added to its shown list,
    /// and animates it in. Peek and Dequeue both require the queue to be non-empty.
    /// </summary>
    void AddNoticeAndTween(bool ach = false)
    {
        if (ach)
        {
            GameObject go = _waitAchTips.Peek();
            TweenAdd(go, ach);
            _waitAchTips.Dequeue();
        }
        else
        {
            GameObject go = _waitNotices.Peek();
            TweenAdd(go, ach);
            _waitNotices.Dequeue();
        }
    }

    /// <summary>
    /// Moves the notice to STARTY over 0.4 seconds, then restacks the others. Achievement tips
    /// close themselves after 5.4 seconds when AchieveTip.Instance has AutoHide set.
    /// </summary>
    void TweenAdd(GameObject go, bool ach = false)
    {
        iTween.MoveTo(go, iTween.Hash("y", STARTY, "easeType", "linear", "islocal", true, "time", 0.4f));
        TweenShowUp(ach);
        if (ach)
        {
            if (AchieveTip.Instance != null && AchieveTip.Instance.AutoHide)
            {
                StartCoroutine(AutoClose(go, 5.4f));
            }
        }
    }

    IEnumerator AutoClose(GameObject go, float wait)
    {
        yield return new WaitForSeconds(wait);
        if (go != null)
        {
            CloseTween(go, true);
        }
    }

    /// <summary>
    /// Pushes older shown notices upward to make room for the newest, which is the last list entry
    /// and is skipped. The top slot starts at STARTY + INCREASE * (count - 1), or at the closed
    /// notice's y if there is one. Each notice at or below the current slot moves there after a
    /// TWEEN_TIME delay, and the next slot is INCREASE lower. With three shown and no closed
    /// notice, the first goes to 330 + 192 = 522 and the second to 426.
    /// </summary>
    void TweenShowUp(bool ach = false)
    {
        List<GameObject> list;
        if (ach)
        {
            list = _showAchTips;
        }
        else
        {
            list = _showNotices;
        }
        float newY = STARTY + INCREASE * (list.Count - 1);
        if (closedNotice != null)
        {
            newY = closedNotice.transform.localPosition.y;
        }
        for (int i = 0; i < list.Count - 1; i++)
        {

            GameObject go = list[i];
            if (go == null)
            {
                continue;
            }
            float y = go.transform.localPosition.y;

            if (y <= newY)
            {
                StopLastItween(go);
                iTween.MoveTo(go, iTween.Hash("y", newY, "easeType", "linear", "islocal", true, "time", TWEEN_TIME, "delay", TWEEN_TIME));
                newY -= INCREASE;
            }
        }
    }

    /// <summary>
    /// Stops any running iTween on go, so the following MoveTo does not compete with it.
    /// </summary>
    public static void StopLastItween(GameObject go)
    {
        iTween tween = go.GetComponent<iTween>();
        if (tween != null)
        {
            iTween.Stop(go);
        }
    }

    public void CloseTween(GameObject go, bool ach = false)
    {
        // closedNotice is left pointing at this object after Destroy; later restacks use its
        // position until it is replaced.
        closedNotice = go;
        // go must carry a NewFunctionNotice; its Key is dropped from _keys so the same notice can
        // be shown again later.
        CloseTween(ach);
        _keys.Remove(go.GetComponent<NewFunctionNotice>().Key);
        Destroy(closedNotice);
        if (_showNotices.Count == 0 && _showAchTips.Count == 0)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing if closedNotice is not in the chosen shown list, for example on a second close
    /// of the same notice. Otherwise a waiting notice takes the freed slot and animates in. With
    /// none waiting, the notices above the closed one shift down.
    /// </summary>
    void CloseTween(bool ach = false)
    {
        if (ach)
        {
            if (!_showAchTips.Contains(closedNotice))
            {
                return;
            }
            _showAchTips.Remove(closedNotice);

            if (_waitAchTips.Count > 0)
            {
                GameObject go = _waitAchTips.Peek();
                _waitAchTips.Dequeue();
                _showAchTips.Add(go);
                TweenAdd(go, true);
            }
            else
            {
                TweenShowDown(true);
            }
        } else
        {
            if (!_showNotices.Contains(closedNotice))
            {
                return;
            }
            _showNotices.Remove(closedNotice);

            if (_waitNotices.Count > 0)
            {
                GameObject go = _waitNotices.Peek();
                _waitNotices.Dequeue();
                _showNotices.Add(go);
                TweenAdd(go);
            }
            else
            {
                TweenShowDown();
            }
        }
    }

    /// <summary>
    /// Only notices higher than the closed one move, each by exactly INCREASE, which closes the gap
    /// it left. A notice at 426 above one closed at 330 moves to 330.
    /// </summary>
    void TweenShowDown(bool ach = false)
    {
        if (ach)
        {
            foreach (GameObject go in _showAchTips)
            {
                if (go == null)
                {
                    continue;
                }
                float y = go.transform.localPosition.y;
                if (y > closedNotice.transform.localPosition.y)
                {
                    StopLastItween(go);
                    float newY = go.transform.localPosition.y - INCREASE;
                    iTween.MoveTo(go, iTween.Hash("y", newY, "easeType", "easeInOutExpo", "islocal", true, "time", TWEEN_TIME));
                }
            }
        }
        else
        {
            foreach (GameObject go in _showNotices)
            {
                if (go == null)
                {
                    continue;
                }
                float y = go.transform.localPosition.y;

                if (y > closedNotice.transform.localPosition.y)
                {
                    StopLastItween(go);
                    float newY = go.transform.localPosition.y - INCREASE;
                    iTween.MoveTo(go, iTween.Hash("y", newY, "easeType", "easeInOutExpo", "islocal", true, "time", TWEEN_TIME));
                }
            }
        }
    }

	/// <summary>
	/// Destroys every shown and waiting notice of both kinds and forgets all keys. A pending
	/// AutoClose then finds its object destroyed and does nothing.
	/// </summary>
	public void ClearAll()
	{
		foreach (GameObject go in _showNotices)
		{
			Destroy(go);
		}
		foreach (GameObject go in _waitNotices)
		{
			Destroy(go);
		}
		_showNotices.Clear();
		_waitNotices.Clear();
		
		foreach (GameObject go in _showAchTips)
		{
			Destroy(go);
		}
		foreach (GameObject go in _waitAchTips)
		{
			Destroy(go);
		}
		_showAchTips.Clear();
		_waitAchTips.Clear();
		_keys.Clear();
	}
    
}
