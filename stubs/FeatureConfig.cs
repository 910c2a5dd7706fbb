// Stand-in for the programming tool's feature unlock (CMT.Utility). The RF password feature is an
// access check: here it stays locked, and no key, setting or switch turns it on.
namespace CMT.Utility
{
    public static class FeatureConfig
    {
        public const string IFRFPASSWD = "IFRFPASSWD";

        public static bool GetFeatureValidate(string feature) => false;
    }
}
