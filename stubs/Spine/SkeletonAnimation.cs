// Stand-in for the Spine Unity runtime (not Spine's code): the skeleton data asset and the
// component that plays a skeleton's animations, written from the game's calls.
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>
    /// A skeleton's data, loaded as a blank asset carrying its name: there is no art here. Clear
    /// drops what was built from it, so that the next Initialize builds it again.
    /// </summary>
    public class SkeletonDataAsset : Object
    {
        public bool isBuilt { get; private set; }

        public void Clear()
        {
            isBuilt = false;
        }

        internal void Build()
        {
            isBuilt = true;
        }
    }

    /// <summary>
    /// Plays the animations of a skeleton: Initialize builds its AnimationState (state) from
    /// skeletonDataAsset, and each frame the state advances by the frame's time while the component
    /// is active.
    /// </summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;

        public AnimationState state { get; private set; }

        /// <summary>The skeleton data, as skeletonDataAsset.</summary>
        public SkeletonDataAsset SkeletonDataAsset
        {
            get { return skeletonDataAsset; }
        }

        /// <summary>Builds a new state; an existing one is kept unless overwrite is set.</summary>
        public void Initialize(bool overwrite)
        {
            if (state != null && !overwrite)
            {
                return;
            }
            if (skeletonDataAsset != null)
            {
                skeletonDataAsset.Build();
            }
            state = new AnimationState();
        }

        void Update()
        {
            if (state != null)
            {
                state.Update(Time.deltaTime);
            }
        }
    }
}
