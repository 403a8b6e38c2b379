// The text screen's view of the open collection: on each new page, prints the panels shown (locks, prices, buttons).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CollectionScreen : MonoBehaviour
{
    public HorizontalScrollSnap m_snap;
    private int _page = -1;

    // After Collection's Update has set the page's panels.
    private void LateUpdate()
    {
        if(m_snap.CurrentPage != _page) {
            _page = m_snap.CurrentPage;
            var shown = transform.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.name != "Scroll" && t.name != "Skins" && t.name != "Skin" && t.name != "Close");
            Console.WriteLine("Collection page " + _page + ": " + string.Join(", ", shown.Select(t => t.name + string.Concat(t.GetComponentsInChildren<Text>().Select(x => " " + x.text)))));
        }
    }
}
