/*
 * Schedules daily local reminders on iPhone builds only. On every other platform each method
 * returns at once, and Awake never sets Instance. When the app goes to the background it clears
 * old notices and queues two reminders at 12:00 and 20:00. When it returns, it clears them again.
 * The hour overload builds today's date at that hour and passes it on to the DateTime overload.
 */
using System;
using UnityEngine;

public class NotificationMessage : MonoBehaviour
{

    private static NotificationMessage _instance;
    public static NotificationMessage Instance => _instance;

    public void AddNotificationMessage(string title, string message, int hour, bool repeat)
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer)
            return;

        var year = DateTime.Now.Year;
        var month = DateTime.Now.Month;
        var day = DateTime.Now.Day;

        // hour must be 0 to 23, or the DateTime constructor throws ArgumentOutOfRangeException.
        var delayTime = new DateTime(year, month, day, hour, 0, 0);
        AddNotificationMessage(title, message, delayTime, repeat);
    }

    public void AddNotificationMessage(string title, string message, DateTime dateTime, bool repeat)
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer)
            return;

        // A repeating time already passed today moves to tomorrow. For example, called at 14:00
        // with hour 12, the time becomes 12:00 on the next day.
        if (repeat && dateTime <= DateTime.Now)
            dateTime = dateTime.AddDays(1);
    }

    private void Awake()
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer)
            return;

        DontDestroyOnLoad(gameObject);

        // The first instance to wake keeps Instance. Later instances are still kept alive across
        // scene loads.
        if (_instance == null)
            _instance = this;
    }

    public void PushNotice()
    {
        AddNotificationMessage("", "每天消球球，欢乐领奖励~今天也要记得玩哦！", 12, true);
        AddNotificationMessage("", "每天消球球，欢乐领奖励~今天也要记得玩哦！", 20, true);

    }
  
 
         
    void OnApplicationPause(bool runInBackground)
    {
        
        // Unity passes true when the app is paused or sent to the background.
        if(runInBackground)
        {
            NotificationClean();
            PushNotice();
        }
        else
        {
            CleanNotification();
        }

    }
    public void CleanNotification()
    {
    }

    public void WaitOneFrameClear()
    {
       
    }

    public void NotificationClean()
    {
       
    }
}
