/*
 * Shows a scene thing either as a static NGUI sprite or as a Spine skeleton, depending on
 * IsUseTempSp. ChangeStatus maps the thing id to a sprite or skeleton asset, folding negative and
 * special ids into -1, -2 and -3, and starts an animation. Play, ToBattle and SetDepth then act on
 * whichever form is in use. OnComplected returns attack and hit animations to idle, moves a reward
 * box from drop to loop, and passes every finished animation name to OnComplectedEvent. In sprite
 * mode tempPlay reports an animation as finished at once.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using System;

public class ThingAnimationComponent : MonoBehaviour
{
    public Action<ThingAnimationComponent, string> OnComplectedEvent;
    public bool IsUseTempSp = true;
    public UISprite tempSp;
    public UISprite battleSp;
    public GameObject battleGo;
    public GameObject shadowGo;
    private string spPrevActor = "role_";
    private string spPrevEnemy = "monster_";
    public SkeletonAnimation sp_animation;
    private AnimationState sp_state;
    private string spPrev = "";
    private int curRoleId = 0;
    private const int buyIdOffset = 1000;
    [Header("是否奖励宝箱")]
    public bool isAwardBox;
    private void Awake()
    {
        // Reward boxes in skeleton mode build their animation state and hook completion on wake,
        // before any ChangeStatus call.
        if (isAwardBox && !IsUseTempSp)
        {
            sp_animation.Initialize(true);
            sp_state = this.sp_animation.state;
            sp_state.Complete += OnComplected;
        }
    }
    public int intData;
    public void ToBattle(bool inBattle)
    {
        UtilsGameObject.SetActive(battleGo, inBattle);
        if (IsUseTempSp)
        {
            UtilsGameObject.SetActive(tempSp, !inBattle);
        }
        else
        {
            // curRoleId 0 marks an empty slot, so the skeleton stays hidden after battle.
            if (curRoleId != 0)
            {
                UtilsGameObject.SetActive(sp_animation, !inBattle);
            }
        }
    }
    MeshRenderer mr;
    public void SetDepth(int depth)
    {
        if (IsUseTempSp)
        {
            if (tempSp != null)
            {
                tempSp.depth = depth;
            }
        }
        else
        {
            // The MeshRenderer is looked up once and cached; in skeleton mode depth goes to its
            // sortingOrder rather than an NGUI depth.
            if (mr == null && sp_animation != null)
            {
                mr = sp_animation.GetComponent<MeshRenderer>();
            }
            if (mr != null)
            {
                mr.sortingOrder = depth;
            }
        }
    }
    public void ChangeStatus(int id, string aniName = null, bool isBoss = false)
    {
        UtilsGameObject.SetActive(shadowGo, true);
        spPrev = isBoss ? spPrevEnemy : spPrevActor;
        // battleSp gets the raw id with the role_ or monster_ prefix, before the id is folded
        // below.
        UtilsNGUI.SetSprite(battleSp, spPrev + id);
        if (IsUseTempSp)
        {
            tempChange(id, aniName);
        }
        else
        {
            UtilsGameObject.SetActive(tempSp, false);
            if (id == 0)
            {
                curRoleId = id;
                UtilsGameObject.SetActive(sp_animation, false);
                UtilsGameObject.SetActive(shadowGo, false);
                return;
            }

            // rareIdOffset is checked before the < -buyIdOffset range because it would otherwise
            // fall into that range.
            if (id == SceneThingManager.rareIdOffset)
            {
                id = -3;
            }
            else if (id < -buyIdOffset)
            {
                // Ids below -1000 become -2 and other negatives become -1: -1500 gives -2 and -7
                // gives -1.
                id = -2;
            }
            else if (id < 0)
            {
                id = -1;
            }

            UtilsGameObject.SetActive(sp_animation, true);
            // If the folded id matches the current one, the skeleton is only shown again; the
            // running animation keeps playing and aniName is ignored.
            if (curRoleId == id)
            {
                return;
            }
            curRoleId = id;

            if (sp_state != null)
            {
                // The handler is taken off the old state and added again after the new state is
                // read, keeping one subscription.
                sp_state.Complete -= OnComplected;
            }
            if (isBoss)
            {
                // The path is built by replacing {0} with the folded id, so -2 loads
                // Monster/-2/monster_-2_SkeletonData; when that asset is missing, monster 101 is
                // used.
                sp_animation.skeletonDataAsset = SingerObject<AssetsManager>.inst.Load<SkeletonDataAsset>("Monster/{0}/monster_{0}_SkeletonData"
                    .Replace("{0}", string.Format("{0}", curRoleId)));
                if (sp_animation.SkeletonDataAsset == null)
                {
                    sp_animation.skeletonDataAsset = SingerObject<AssetsManager>.inst.Load<SkeletonDataAsset>("Monster/101/monster_101_SkeletonData");
                }
            }
            else
            {
                sp_animation.skeletonDataAsset = SingerObject<AssetsManager>.inst.Load<SkeletonDataAsset>("Thing/{0}/role_{0}_SkeletonData"
                    .Replace("{0}", string.Format("{0}", curRoleId)));
                if (sp_animation.SkeletonDataAsset == null)
                {
                    sp_animation.skeletonDataAsset = SingerObject<AssetsManager>.inst.Load<SkeletonDataAsset>("Thing/1/role_1_SkeletonData");
                }
            }

            // Clearing the data asset and calling Initialize(true) rebuild the skeleton from the
            // newly assigned asset.
            sp_animation.SkeletonDataAsset.Clear();

            sp_animation.Initialize(true);

            sp_state = this.sp_animation.state;
            if (aniName == null)
            {
                // Negative ids with no animation given play "drop" once; on its completion a
                // reward box moves on to "loop".
                if (id < 0)
                {
                    aniName = "drop";
                    this.Play(aniName, false);
                    sp_state.Complete += OnComplected;
                    return;
                }
                else
                {
                    // Positive ids with no name given loop idle; a given aniName is looped as
                    // passed.
                    aniName = "idle";
                }
            }

            this.Play(aniName, true);
            sp_state.Complete += OnComplected;
        }
    }

    void OnComplected(TrackEntry en)
    {
        if(en.Animation.Name == "attack")
        {
            // attack and be_attack return to a looping idle when they finish.
            sp_state.SetAnimation(0, "idle", true);
        }
        else if (en.Animation.Name == "be_attack")
        {
            sp_state.SetAnimation(0, "idle", true);
        }
        else if (isAwardBox && en.Animation.Name == "drop")
        {
            sp_state.SetAnimation(0, "loop", true);
        }
        // Listeners receive every finished name, including names that triggered the switches
        // above.
        UtilsEvent.Excute(OnComplectedEvent, this, en.Animation.Name);
    }
    public void Play(string aniName, bool isLoop = false)
    {
        if (IsUseTempSp)
        {
            tempPlay(aniName, isLoop);
        }
        else
        {
            if (sp_state != null)
            {
                try
                {
                    // Exceptions from SetAnimation, such as an unknown animation name, are logged
                    // rather than thrown.
                    sp_state.SetAnimation(0, aniName, isLoop);
                }catch(Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }
    }

    private void tempChange(int id, string aniName = null)
    {

        if (id == 0)
        {
            curRoleId = id;
            UtilsNGUI.SetSprite(tempSp, spPrev + id);
            UtilsGameObject.SetActive(tempSp, false);
            UtilsGameObject.SetActive(shadowGo, false);
            return;
        }

        // Uses the same id folding as the skeleton path, so special ids give sprite names ending
        // in -1, -2 or -3. Unlike that path, the sprite is set again even when the id is
        // unchanged.
        if (id == SceneThingManager.rareIdOffset)
        {
            id = -3;
        }
        else if (id < -buyIdOffset)
        {
            id = -2;
        }
        else if (id < 0)
        {
            id = -1;
        }

        curRoleId = id;
        UtilsGameObject.SetActive(tempSp, true);
        UtilsNGUI.SetSprite(tempSp, spPrev + id);
    }

    private void tempPlay(string aniName, bool isLoop)
    {
        // There is no real animation here, so the requested name is reported as finished right
        // away.
        UtilsEvent.Excute(OnComplectedEvent, this, aniName);
    }
}
