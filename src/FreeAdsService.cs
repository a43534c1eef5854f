/*
 * Shows no ad and invokes the success callback at once, if one is given.
 */
using System;

public class FreeAdsService: IAdsService
{
    public void ShowRewarded(object placementName, Action successAction)
    {
        if (successAction != null)
        {
            successAction();
        }
    }

}
