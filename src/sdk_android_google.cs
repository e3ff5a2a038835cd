/*
 * Routes startup and purchases to Google in-app billing, attaching the billing event listener to
 * the Main object before initialising.
 */
using UnityEngine;

public class sdk_android_google : sdk_base
{

    public sdk_android_google() { }

    public override void main_init()
    {
        GameObject.Find("Main").AddComponent<GoogleIABEventListener>();

        GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
    }

    public override void buy_cash(string productID)
    {
        GoogleIAB.purchaseProduct(productID);
    }


    void Start()
    {

    }

    void Update()
    {

    }
}
