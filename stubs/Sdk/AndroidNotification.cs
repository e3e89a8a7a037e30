// Stand-in for Stan's Assets Android Native local notifications (SA_Singleton, AndroidNotificationManager): posts nothing; keeps the scheduled list with due times.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> where T : class, new()
{
    static T inst;
    public static T instance { get { return inst ?? (inst = new T()); } }
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
    public class Notification { public int Id; public string Title, Message; public int Seconds; public DateTime Due; }

    public readonly List<Notification> Scheduled = new List<Notification>();
    int lastId;

    public int ScheduleLocalNotification(string title, string message, int seconds)
    {
        Notification n = new Notification { Id = ++lastId, Title = title, Message = message, Seconds = seconds, Due = DateTime.Now.AddSeconds(seconds) };
        Scheduled.Add(n);
        Debug.Log("[Notification stand-in] #" + n.Id + " at " + n.Due + ": " + title + " / " + message);
        return n.Id;
    }

    public void CancelAllLocalNotifications()
    {
        Scheduled.Clear();
        Debug.Log("[Notification stand-in] all cancelled");
    }
}
