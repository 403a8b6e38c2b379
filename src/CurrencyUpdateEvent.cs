/*
 * Declares an event class with no fields and only an empty constructor, so it carries no data.
 */
using UnityEngine;

public class CurrencyUpdateEvent {

	public CurrencyUpdateEvent()  {
	}

}
