/*
 * Paginates a ScrollRect horizontally: each child of the scroll content is one page, placed
 * PageStep apart, and the content is moved so a page stop lands in view. DistributePages builds
 * _positions, the list of stops, and every page lookup compares against that list. Dragging turns
 * easing off. When a drag ends, or the value changes while not dragging and velocity is at most
 * m_threshold, Snap picks the closest stop and Update eases the content toward it. Callers add
 * children, call RefreshPos, and can jump with GoToScreen.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Check here for the documentation
/// https://www.assetstore.unity3d.com/en/#!/content/22476
/// </summary>
[RequireComponent(typeof(ScrollRect))]
[AddComponentMenu("Layout/Extensions/Horizontal Scroll Snap")]
public class HorizontalScrollSnap : MonoBehaviour,IBeginDragHandler, IEndDragHandler, IDragHandler
{
    public Vector2 m_panelDimensions;
    public int PageStep; //What is the step size between each page?

    private Transform _screensContainer;
    private int _screens = 1;

    /// <summary>
    /// Starts true, so Snap only tracks the page and never eases until a first drag has ended.
    /// </summary>
    private bool _dragging = true;

    /// <summary>
    /// One content local position per page; the index in this list is the page number.
    /// </summary>
    private List<Vector3> _positions;
    private ScrollRect _scroll_rect;
    private Vector3 _lerp_target;
    private bool _lerp;
    /// <summary>
    /// Half the viewport width in whole units, added to each child's x.
    /// </summary>
    private int _offset;

    public float m_threshold;
    public float transitionSpeed = 7.5f;

    private int _currentScreen;

    public int CurrentPage { get { return _currentScreen; } }

    // Use this for initialization
    private void Start()
    {
        _scroll_rect = gameObject.GetComponent<ScrollRect>();
        _offset = (int)GetComponent<RectTransform>().rect.size.x / 2;
        _screensContainer = _scroll_rect.content;

        DistributePages();

        _lerp = false;

        // With one screen there is nothing to scroll, and the position stays 0.
        _scroll_rect.horizontalNormalizedPosition = _screens > 1 ? (float)_currentScreen / (_screens - 1) : 0f;
    }

    public void AddChild(GameObject GO)
    {    
        // Resets the scroll to the start before reparenting; stops are not recomputed until
        // RefreshPos.
        _scroll_rect.horizontalNormalizedPosition = 0;

        // false keeps the child's local layout values rather than its world position.
        GO.transform.SetParent(_screensContainer, false);

    }

    public void RefreshPos()
    {
        DistributePages();
        // As in Start, page n maps to n / (screens - 1). For example page 2 of 5 gives 0.5.
        _scroll_rect.horizontalNormalizedPosition = _screens > 1 ? (float)_currentScreen / (_screens - 1) : 0f;
    }
	
    private void Update()
    {
        if (_lerp)
        {
            // Covers a transitionSpeed * deltaTime share of the remaining gap each frame, so
            // motion slows near the target and stops within 0.005.
            _screensContainer.localPosition = Vector3.Lerp(_screensContainer.localPosition, _lerp_target, transitionSpeed * Time.deltaTime);
            if (Vector3.Distance(_screensContainer.localPosition, _lerp_target) < 0.005f)
            {
                _lerp = false;
            }
        }
    }

    

    public void GoToScreen(int screenIndex)
    {
        // Out-of-range indices are ignored; _positions must already be built by Start or
        // RefreshPos.
        if (screenIndex < _positions.Count && screenIndex >= 0)
        {
            _lerp_target = _positions[screenIndex];
            // Moves at once without easing; because the target comes from _positions, the page
            // lookup finds it.
            _screensContainer.localPosition = _lerp_target;
            _currentScreen = GetPageforPosition(_lerp_target);
        }
    }

    /// <summary>
    /// Linear scan over the stops; returns Vector3.zero when there are none.
    /// </summary>
    private Vector3 FindClosestFrom(Vector3 start, List<Vector3> positions)
    {
        Vector3 closest = Vector3.zero;
        float distance = Mathf.Infinity;

        foreach (Vector3 position in _positions)
        {
            if (Vector3.Distance(start, position) < distance)
            {
                distance = Vector3.Distance(start, position);           
                closest = position;      
            }
        }
        return closest;
    }

    public int CurrentScreen()
    {
        Vector3 p = FindClosestFrom(_screensContainer.localPosition, _positions);
        // Also stores the result as the current page.
        return _currentScreen = GetPageforPosition(p);
    }

    /// <summary>
    /// calculates page stops.
    /// </summary>
    private void DistributePages()
    {
        // Content width. With 5 children and PageStep 200 this is 800, and the stops below come
        // out at x = 400, 200, 0, -200 and -400, so page 0 has the largest x.
        int currentChildscount = (_screensContainer.childCount-1) * PageStep;
        int width = 0;
        _positions = new List<Vector3>();
        _screensContainer.GetComponent<RectTransform>().offsetMax = new Vector2(currentChildscount, 0);
        _screens = _screensContainer.childCount;

        for (int i = 0; i < _screensContainer.transform.childCount; ++i)
        {
            RectTransform child = _screensContainer.transform.GetChild(i).gameObject.GetComponent<RectTransform>();
            // With _offset 300 and PageStep 200, child 2 is placed at x = 700.
            width = _offset + i * PageStep;

            child.sizeDelta = new Vector2(m_panelDimensions.x, m_panelDimensions.y);
            child.anchoredPosition = new Vector2(width, 0f);

            // Keeps the container's current y and z so stops differ only in x.
            Vector3 lp = _screensContainer.localPosition;
            lp.x = currentChildscount / 2 - i * PageStep;
            _positions.Add(lp);
        }
    }

    private int GetPageforPosition(Vector3 pos)
    {
        for (int i=0; i < _positions.Count; i++)
        {
            // Relies on Unity's approximate Vector3 equality; a position not in the list maps to
            // page 0.
            if (_positions[i] == pos)
                return i;
        }

        return 0;
    }

    private void OnValidate()
    {
        var maxScreens = gameObject.GetComponent<ScrollRect>().content.childCount;

        maxScreens = Mathf.Clamp(maxScreens, 0, maxScreens);
    }

    /// <summary>
    /// Remove a child from the list
    /// </summary>
    /// <param name="index">the 0 based index to remove</param>
    public void RemoveChild(int index, out GameObject ChildRemoved)
    {
        // A negative index removes nothing; the removed child is handed back detached.
        ChildRemoved = null;
        if (index < 0 || index > _screensContainer.childCount)
        {
            return;
        }
        _scroll_rect.horizontalNormalizedPosition = 0;
        Transform container = _screensContainer.transform;
        int i = 0;
        foreach (Transform child in container)
        {
            if (i == index)
            {
                // Detached from the container, so the caller now holds the GameObject.
                child.SetParent(null);
                ChildRemoved = child.gameObject;
                break;
            }
            i++;
        }
        DistributePages();

        // Keeps the current page in range after the page count shrinks.
        if (_currentScreen > _screens - 1)
        {
            _currentScreen = _screens - 1;
        }

        _scroll_rect.horizontalNormalizedPosition = _screens > 1 ? (float)_currentScreen / (_screens - 1) : 0f;
    }

    /// <summary>
    /// Takes a Vector2 like ScrollRect.onValueChanged and runs Snap on every change.
    /// </summary>
    public void OnValueChanged(Vector2 p_scrollPos)
    {
        Snap();
    }

    private void Snap()
    {
        // Slow enough and not held: ease to the closest stop. Otherwise easing stops and only the
        // current page is tracked.
        if (Mathf.Abs(_scroll_rect.velocity.x) <= m_threshold && !_dragging)
        {
            _lerp = true;
            _lerp_target = FindClosestFrom(_screensContainer.localPosition, _positions);
            _currentScreen = GetPageforPosition(_lerp_target);
        }
        else
        {
            _lerp = false;
            Vector3 closestPos = FindClosestFrom(_screensContainer.localPosition, _positions);
            _currentScreen = GetPageforPosition(closestPos);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Records the page under the content before the drag moves it.
        _currentScreen = CurrentScreen();
        _lerp = false;
        _dragging = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        _dragging = false;
        _lerp = false;

        Snap();
    }

    public void OnDrag(PointerEventData eventData)
    {
        _lerp = false;

        // A drag that arrives without a begin event is treated as a begin.
        if (!_dragging)
        {
            OnBeginDrag(eventData);
            _dragging = true;
        }
    }
}
