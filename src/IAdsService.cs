/*
 * Declares a rewarded-ad service that takes an ad type object and an Action callback.
 */
using System;
using Zalrevik;
using UnityEngine;

public interface IAdsService
{
    void ShowRewarded(object adType, Action callback);
}
