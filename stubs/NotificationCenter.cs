// Stand-in for NotificationCenter, the community messaging script: observers registered by name get the
// notification by SendMessage; destroyed observers are dropped. Not its author's code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NotificationCenter
{
    public class Notification
    {
        public Component sender;
        public string name;
        public Notification(Component sender, string name) { this.sender = sender; this.name = name; }
    }

    public static readonly NotificationCenter DefaultCenter = new NotificationCenter();
    readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        if (!observers.TryGetValue(name, out List<Component> list)) observers[name] = list = new List<Component>();
        if (!list.Contains(observer)) list.Add(observer);
    }

    public void PostNotification(Component sender, string name)
    {
        if (!observers.TryGetValue(name, out List<Component> list)) return;
        list.RemoveAll(o => o == null);
        foreach (Component observer in list.ToList()) observer.SendMessage(name, new Notification(sender, name));
    }
}
