// Stand-in for Spine.Skeleton (Spine runtime): no bones or slots, only the skin it wears.
namespace Spine
{
    public class Skeleton
    {
        internal string m_Skin;

        public void SetSkin(string skinName) => m_Skin = skinName;
        public void SetSlotsToSetupPose() { }
    }
}
