// Stand-in for the billing store: every product is unpaid unless a test marks it paid.
using System;
using System.Collections.Generic;

public static class BillingStore {
    private static List<string> _paid = new List<string>();

    // Only a test's own call marks a product paid.
    public static void MarkPaid(string p_id) {
        if(!_paid.Contains(p_id)) {
            _paid.Add(p_id);
        }
    }

    public static void Clear() {
        _paid.Clear();
    }

    public static void Buy(string p_id, Action<string, bool> p_callback) {
        bool paid = _paid.Contains(p_id);
        if(!paid) {
            Console.WriteLine("Billing: " + p_id + " unpaid");
        }
        p_callback(p_id, paid);
    }

    public static string Price(string p_id) {
        return "$1.99";
    }

    public static void Restore(Action<string> p_onRestored) {
        foreach(string id in _paid.ToArray()) {
            p_onRestored(id);
        }
    }
}
