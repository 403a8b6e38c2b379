/*
 * Exposes a static ClearAll call whose body is empty, so calling it changes nothing.
 */
using UnityEngine;


public static class ClearNotificationWrapper {
	public static void ClearAll()
	{

	}
}
