// Stand-in for Prime31's Google In-App Billing plugin: no billing here, so a purchase never succeeds (nothing listens for its events).
using UnityEngine;

public class GoogleIAB
{
    public static void init(string publicKey) { }

    public static void purchaseProduct(string sku) { }
}

public class GoogleIABEventListener : MonoBehaviour
{
}
