// Stand-in for Spine.Skeleton (Spine runtime): no bones or slots, only the skin it wears.
namespace Spine
{
    public class Skeleton
    {
        public string SkinName { get; private set; }

        public void SetSkin(string skinName) => SkinName = skinName;
        public void SetSlotsToSetupPose() { }
        public void SetBonesToSetupPose() { }
        public void SetToSetupPose() { }
    }
}
