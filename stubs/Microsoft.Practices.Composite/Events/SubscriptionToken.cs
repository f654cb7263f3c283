// Stand-in for Prism 2's SubscriptionToken: identifies one subscription so it can be removed again.
using System;

namespace Microsoft.Practices.Composite.Events
{
    public class SubscriptionToken : IEquatable<SubscriptionToken>
    {
        private readonly Guid token = Guid.NewGuid();

        public bool Equals(SubscriptionToken other)
        {
            return other != null && token == other.token;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SubscriptionToken);
        }

        public override int GetHashCode()
        {
            return token.GetHashCode();
        }
    }
}
