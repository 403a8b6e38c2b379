/// <summary>
/// In-app purchases through the billing store; a product the store answers paid (bought or
/// restored) is published as a PurchaseEvent.
/// </summary>
public static class IAPSystem
{
    public static void BuyProduct(string p_id)
    {
        BillingStore.Buy(p_id, (id, paid) => {
            if (paid)
            {
                NotificationSystem.Publish(new PurchaseEvent(id));
            }
        });
    }

    public static string Price(string p_id)
    {
        return BillingStore.Price(p_id);
    }

    public static void RestorePurchases()
    {
        BillingStore.Restore(id => NotificationSystem.Publish(new PurchaseEvent(id)));
    }
}

public class PurchaseEvent
{
    /// <summary>
    /// "noads" or a skin id.
    /// </summary>
    public string m_id;
    public PurchaseEvent(string p_id)
    {
        m_id = p_id;
    }
}

public class BuyProductEvent
{
    public string m_source;
    public BuyProductEvent(string p_source)
    {
        m_source = p_source;
    }
}

/// <summary>
/// Something bought with the game's currency.
/// </summary>
public class PurchaseCurrencyEvent
{
    public PurchaseCurrencyEvent(string p_id, string p_source)
    {
    }
}
