// Stand-in for the SolbeRio SDK's gates (user authority, remote features and per-user limits),
// not the SDK: no account or feature service is reachable here, so nothing is granted, no feature
// is active and every limit counts as reached.
namespace SolbeRio
{
    public static class Util
    {
        public enum GrantType { START_AD_OUTPUT }

        public enum FeatureType { HELICOPTER }

        public class HelicopterLimit : Limit { }

        public class Limit
        {
            public bool IsReachLimit() => true;
        }

        public class Authority
        {
            public bool IsGranted(GrantType type) => false;
        }

        public class Feature
        {
            public bool IsActivated(FeatureType type) => false;
        }

        public class User
        {
            public T GetLimit<T>() where T : Limit, new() => new T();
        }

        public static readonly Authority authority = new Authority();
        public static readonly Feature feature = new Feature();
        public static readonly User user = new User();
    }
}
