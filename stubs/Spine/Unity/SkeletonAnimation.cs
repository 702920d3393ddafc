// Stand-in for Spine.Unity.SkeletonAnimation (Spine runtime for Unity): a skeleton that plays clips.
// It is set up on Awake (or on first use): the skeleton wears initialSkinName and the serialized
// "_animationName" starts on track 0. The Engine's update advances every active one by
// Time.deltaTime x timeScale. The world read-out shows the clip on track 0 and the skin.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public string initialSkinName = "";
        [SerializeField] string _animationName = "";
        public bool loop;
        public float timeScale = 1;
        [NonSerialized] Skeleton skeleton;
        [NonSerialized] public AnimationState state;

        static readonly List<SkeletonAnimation> s_All = new List<SkeletonAnimation>();

        public Skeleton Skeleton { get { Initialize(); return skeleton; } }
        public AnimationState AnimationState { get { Initialize(); return state; } }

        // Setting a clip starts it on track 0 at once, unless that clip is still playing there.
        public string AnimationName
        {
            set
            {
                Initialize();
                _animationName = value;
                TrackEntry current = state.GetCurrent(0);
                if (current == null || current.animation.name != value || !current.m_Loop && current.IsComplete) state.SetAnimation(0, value, loop);
            }
        }

        void Initialize()
        {
            if (skeleton != null) return;
            skeleton = new Skeleton();
            if (!string.IsNullOrEmpty(initialSkinName)) skeleton.SetSkin(initialSkinName);
            state = new AnimationState();
            if (!string.IsNullOrEmpty(_animationName)) state.SetAnimation(0, _animationName, loop);
        }

        void Awake()
        {
            Initialize();
            s_All.Add(this);
        }

        void OnDestroy() => s_All.Remove(this);

        static void UpdateAll()
        {
            foreach (SkeletonAnimation a in s_All.ToArray())
                if (a.isActiveAndEnabled) a.state.Update(Time.deltaTime * a.timeScale);
        }

        static string Describe(GameObject go)
        {
            SkeletonAnimation a = go.GetComponent<SkeletonAnimation>();
            if (a == null || a.state == null) return null;
            TrackEntry e = a.state.GetCurrent(0);
            string skin = a.skeleton.m_Skin;
            return "spine=" + (e == null ? "none" : e.animation.name) + (string.IsNullOrEmpty(skin) ? "" : " skin=" + skin);
        }

        internal static void Reset()
        {
            s_All.Clear();
            Engine.s_UpdateHooks.Add(UpdateAll);
            if (!Engine.s_Describers.Contains(Describe)) Engine.s_Describers.Add(Describe);
        }
    }
}
