/// <summary>
/// Empty message types; NotificationSystem routes them to subscribers' HandleEvent overloads by
/// exact type alone.
/// </summary>
public class CurveSwapStartEvent
{

}

public class CurveSwapEndEvent
{

}

public class CurveSwapEvent
{

}
