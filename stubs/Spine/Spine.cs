// Stand-in for Spine (a skeletal animation renderer): keeps the data asset, animation name and time scale it is given; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace Spine
{
    public class Slot
    {
        /// <summary>
        /// The color is dropped here, while in spine-unity this sets the slot's tint.
        /// </summary>
        public void SetColor(Color color)
        {
        }
    }

    public class Skeleton
    {
        /// <summary>
        /// Any name gives a new Slot here, while Spine's FindSlot gives null when the skeleton has
        /// no slot of that name.
        /// </summary>
        public Slot FindSlot(string slotName) => new Slot();
    }

    public class AnimationState
    {
        public float TimeScale { get; set; } = 1f;
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;

        [SerializeField] protected string _animationName;

        private Skeleton skeleton;
        private Spine.AnimationState state;

        public string AnimationName
        {
            get { return _animationName; }
            set { _animationName = value; }
        }

        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return skeleton;
            }
        }

        public Spine.AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return state;
            }
        }

        public void Initialize(bool overwrite)
        {
            if (skeleton != null && !overwrite)
            {
                return;
            }
            skeleton = new Skeleton();
            state = new Spine.AnimationState();
        }
    }

    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;

        private Skeleton skeleton;

        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return skeleton;
            }
        }

        public void Initialize(bool overwrite)
        {
            if (skeleton != null && !overwrite)
            {
                return;
            }
            skeleton = new Skeleton();
        }
    }
}
