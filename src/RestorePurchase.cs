/*
 * Offers a restore-purchases action, and removes its object when running on Android.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RestorePurchase : MonoBehaviour
{
    private void Awake()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            Destroy(this.gameObject);
        }
    }

    public void Reset()
    {
        IAPSystem.RestorePurchases();
    }
}
