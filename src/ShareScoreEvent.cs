/*
 * Declares an empty event type that ScreenshotController publishes once per component when the
 * score is shared.
 */
using UnityEngine;

public class ShareScoreEvent
{

}
