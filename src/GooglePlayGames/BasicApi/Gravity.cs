/*
 * Popup placement values that SetGravityForPopups takes as its gravity argument.
 */
namespace GooglePlayGames.BasicApi
{
    public enum Gravity{
        TOP = 48,
        BOTTOM = 80,
        LEFT = 3,
        RIGHT = 5,
        CENTER_HORIZONTAL = 1
    }
}
