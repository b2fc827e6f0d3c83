// Stand-in for XNA 4.0's Microsoft.Xna.Framework.GamerServices and .Storage namespaces,
// which MonoGame does not ship. Guide.IsTrialMode is the app-store (Xbox Live Marketplace)
// purchase check: the stand-in answers unpaid (trial).
namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        public static bool IsTrialMode { get { return true; } }
    }
}

namespace Microsoft.Xna.Framework.Storage
{
    // XNA's storage device; nothing in the game calls it, the namespace only has to exist.
    public sealed class StorageDevice
    {
    }
}
