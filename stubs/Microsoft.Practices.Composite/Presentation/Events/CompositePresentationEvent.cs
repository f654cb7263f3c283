// Stand-in for Prism 2's CompositePresentationEvent<TPayload>: subscribers (strong or weak, with an
// optional filter and a thread option) receive the payload that Publish hands on.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Microsoft.Practices.Composite.Events;

namespace Microsoft.Practices.Composite.Presentation.Events
{
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private readonly List<Subscription> subscriptions = new List<Subscription>();

        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return Subscribe(action, ThreadOption.PublisherThread, false, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            return Subscribe(action, threadOption, false, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);
        }

        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption,
            bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            if (action == null) throw new ArgumentNullException("action");
            var subscription = new Subscription(action, filter, keepSubscriberReferenceAlive, threadOption);
            lock (subscriptions)
            {
                subscriptions.Add(subscription);
            }
            // Prism also takes this token back through Unsubscribe(SubscriptionToken) and
            // Contains. This stub offers neither, so the token cannot end a subscription here.
            return subscription.Token;
        }

        public virtual void Publish(TPayload payload)
        {
            List<Subscription> current;
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => !s.IsAlive);
                current = new List<Subscription>(subscriptions);
            }
            foreach (Subscription subscription in current)
            {
                subscription.Deliver(payload);
            }
        }

        public virtual void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (subscriptions)
            {
                int index = subscriptions.FindIndex(s => s.Refers(subscriber));
                if (index >= 0) subscriptions.RemoveAt(index);
            }
        }

        /// <summary>One subscriber: its action (held strongly or weakly), filter and thread option.</summary>
        private sealed class Subscription
        {
            private readonly Action<TPayload> strongAction;
            private readonly WeakReference weakTarget;
            private readonly MethodInfo method;
            private readonly bool isStatic;
            private readonly Predicate<TPayload> filter;
            private readonly ThreadOption threadOption;
            private readonly SynchronizationContext context;

            public readonly SubscriptionToken Token = new SubscriptionToken();

            public Subscription(Action<TPayload> action, Predicate<TPayload> filter, bool keepAlive, ThreadOption threadOption)
            {
                method = action.Method;
                isStatic = action.Target == null;
                if (keepAlive || isStatic) strongAction = action;
                else weakTarget = new WeakReference(action.Target);
                // The filter is held strongly even for a weak subscription. Prism holds the filter
                // as weakly as the action and drops the subscription once the filter's target is
                // collected.
                this.filter = filter;
                this.threadOption = threadOption;
                if (threadOption == ThreadOption.UIThread)
                {
                    SynchronizationContext current = SynchronizationContext.Current;
                    // Only a real UI context (WPF's dispatcher context) queues; otherwise the call is direct.
                    if (current != null && current.GetType() != typeof(SynchronizationContext)) context = current;
                }
            }

            public bool IsAlive
            {
                get { return strongAction != null || weakTarget.IsAlive; }
            }

            public bool Refers(Action<TPayload> action)
            {
                if (action == null) return false;
                if (strongAction != null) return strongAction.Equals(action);
                return method == action.Method && ReferenceEquals(weakTarget.Target, action.Target);
            }

            private Action<TPayload> GetAction()
            {
                if (strongAction != null) return strongAction;
                object target = weakTarget.Target;
                if (target == null) return null;
                return (Action<TPayload>)Delegate.CreateDelegate(typeof(Action<TPayload>), target, method);
            }

            public void Deliver(TPayload payload)
            {
                Action<TPayload> action = GetAction();
                if (action == null) return;
                if (filter != null && !filter(payload)) return;
                switch (threadOption)
                {
                    case ThreadOption.UIThread when context != null:
                        context.Post(state => action((TPayload)state), payload);
                        break;
                    // Any option other than UIThread with a captured context runs the action at
                    // once on the publishing thread. Prism runs BackgroundThread subscribers on a
                    // background thread.
                    default:
                        action(payload);
                        break;
                }
            }
        }
    }
}
