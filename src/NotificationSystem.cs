using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Handles publish and subscribe of message to handler
/// </summary>
public static class NotificationSystem
{
    #region Helper classes/constants

    /// <summary>
    /// Generic reference to handler proxy.
    /// </summary>
    private class WeakNotificationHandler
    {
        /// <summary>
        /// Weak reference to handle
        /// </summary>
        private readonly WeakReference _weakReference;

        /// <summary>
        /// The method on handler that will handle message type
        /// </summary>
        private readonly MethodInfo _method;

        /// <summary>
        /// Holding the subscriber weakly means subscribing does not keep it alive.
        /// </summary>
        public WeakNotificationHandler(object handler, MethodInfo method, bool anyMessage)
        {
            _weakReference = new WeakReference(handler);
            _method = method;
        }

        /// <summary>
        /// Handles the specified message.
        /// </summary>
        /// <param name="message">The message to handle.</param>
        /// <returns>true if method was called, otherwise false.</returns>
        public bool Handle(object message)
        {
            object target = _weakReference.Target;

            // Equals(null) catches destroyed Unity objects whose managed wrapper still exists.
            // Those are treated as dead and removed.
            if (target != null && !target.Equals(null))
            {
                // A throwing handler surfaces as a TargetInvocationException and stops the rest of
                // this publish.
                object result = _method.Invoke(target, new object[] { message });
                if (result != null)
                {
                    HandlerResultProcessing(target, result);
                }
                return true;
            }

            return false;
        }
    }

    #endregion // Helper Classes/Constants

    #region Members

    /// <summary>
    /// Dictionary of handlers that are registered for messages.
    /// </summary>
    private static readonly Dictionary<Type, List<WeakNotificationHandler>> _handlers =
        new Dictionary<Type, List<WeakNotificationHandler>>();

    /// <summary>
    /// Processes non-null results returned by handlers.
    /// </summary>
    public static Action<object, object> HandlerResultProcessing = (target, result) =>
    {
        // By default non-null handler results are ignored; assign this to act on them.
        return;
    };

    #endregion // Members

    #region Methods

    /// <summary>
    /// Add subscription; public HandleEvent methods are automatically identified.
    /// </summary>
    /// <param name="subscriber">The object whose public HandleEvent
    /// methods will receive messages.</param>
    /// <exception cref="System.ArgumentNullException">Thrown when the
    /// "subscriber" parameter is null.</exception>
    public static void Subscribe(object subscriber)
    {
        if (subscriber == null)
        {
            throw new ArgumentNullException("subscriber");
        }

        lock (_handlers)
        {
            // Each public HandleEvent is keyed by the exact type of its first parameter.
            // Subscribing the same object twice makes it receive each message twice.
            MethodInfo[] methods = subscriber.GetType().GetMethods();
            foreach (MethodInfo method in methods)
            {
                if (method.Name == "HandleEvent")
                {
                    Type messageType = method.GetParameters()[0].ParameterType;
                    List<WeakNotificationHandler> aSubscriptions = null;
                    if (!_handlers.ContainsKey(messageType))
                    {
                        aSubscriptions = new List<WeakNotificationHandler>();
                        _handlers.Add(messageType, aSubscriptions);
                    }
                    else
                    {
                        aSubscriptions = _handlers[messageType];
                    }
                    aSubscriptions.Add(new WeakNotificationHandler(subscriber, method, false));
                }
            }

        }
    }

    /// <summary>
    /// Publish the specified message.
    /// </summary>
    /// <param name="message">The message to publish.</param>
    /// <exception cref="System.ArgumentNullException">Thrown when the
    /// "message" parameter is null.</exception>
    public static void Publish(object message)
    {
        if (message == null)
        {
            throw new ArgumentNullException("message");
        }

        // Dispatch matches the runtime type exactly, so handlers taking a base type or interface
        // are not called.
        Type messageType = message.GetType();
        List<WeakNotificationHandler> aSubscriptions;
        
            if (_handlers.TryGetValue(messageType, out aSubscriptions))
            {
                lock (_handlers)
                {
                    // Walking backwards lets dead handlers be removed without skipping entries,
                    // and the latest subscribers run first.
                    for (int i = aSubscriptions.Count - 1; i >= 0; i--)
                    {
                        WeakNotificationHandler anHandler = aSubscriptions[i];
                        bool isAlive = anHandler.Handle(message);
                        if (!isAlive)
                        {
                            aSubscriptions.RemoveAt(i);
                        }
                    }
                }
            }
        
       
    }

    #endregion // Methods
}
