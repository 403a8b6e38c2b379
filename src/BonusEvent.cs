/// <summary>
/// A bonus was picked up: the player gets bonus time and the shield back.
/// </summary>
public class BonusEvent
{
}
