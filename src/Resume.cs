/*
 * Gives a UI hook that ends the pause through PauseMenu.DisablePause.
 */
using UnityEngine;

public class Resume : MonoBehaviour
{
    public void Trigger()
    {
        PauseMenu.DisablePause();
    }
}
