/*
 * Binds a game window's scene and HUD pieces to public fields by looking up fixed child paths
 * under this transform in DoInit, Window's init step. The fields cover the battle platform and
 * enemy zone with boss timers and health bars, unit positions and drag areas, buff indicators, the
 * side and bottom button rows with their red-point badges, the two currency readouts, the trash
 * can, the idle and unlock panels and boss effects. The fields are filled only once DoInit has
 * run.
 */
using UnityEngine;

public class GameWindowAutoProduce : Window
{
    /// <summary>
    /// Root of the gameplay area; most other scene fields are found beneath the "scene" child.
    /// </summary>
    public SceneTypeComponent sceneType;
    public GameObject bg;
    /// <summary>
    /// platformZone and platformPosManager are two components read from the same "scene/platform"
    /// object.
    /// </summary>
    public TriggerZone platformZone;
    public PosManager platformPosManager;
    public ListView battleView;
    public MouseDragManager enemyZone;
    public ThingAnimationComponent enemyAni;
    /// <summary>
    /// The boss countdown bar and both boss health sliders all sit under the enemyZone node.
    /// </summary>
    public CutDownBar bossCd;
    public UISlider bossHp;
    public UISlider bossHp2;
    public UISprite eff_xthy;
    public LvlComponent lvlCom;
    public GameObject eff_hechengtexiao_2;
    public ThingAnimationComponent btn_moneyAward;
    public PosManager posManager;
    public ListView actorView;
    public UISprite btn_addGrid;
    public TweenInOutComponent sceneChangeEff;
    public GameObject maskGo;
    public Transform backHomePanel;
    public GameObject backHomeEff;
    public DragZone dragZone;
    public CombineEffectComponent combineAni;
    public Transform moneyEffs;
    public GameObject moneyEff;
    public GameObject atkBuff;
    public UILabel lab_buffTime;
    /// <summary>
    /// Filled from the node named "atkBuff (1)", not from a node called speedBuff.
    /// </summary>
    public GameObject speedBuff;
    public UILabel lab_speedBuffTime;
    public UIGrid rightGrid;
    public UISprite btn_rank;
    public UISprite btn_spin;
    public UISprite btn_vip;
    public UISprite btn_daily;
    public GameObject redPointDaily;
    public UIPanel btnsPanel;
    public UIButton btn_achievement;
    public GameObject redPointTask;
    public UISprite btn_buff;
    public UILabel txt_qBuy;
    public UISprite btn_qBuy;
    public UISprite btn_shop;
    public GameObject redPointShop;
    public UISprite btn_skill;
    public UIPanel topPanel;
    public UISprite btn_player;
    public UITexture btn_player2;
    public UISprite btn_handbook;
    /// <summary>
    /// Bound to the money1 node itself, which is the parent of lab_money1.
    /// </summary>
    public UISprite btn_time;
    public UILabel lab_money1;
    public TweenScale ts_money1;
    public TweenSLongNumber tsn_money1;
    public UISprite btn_money2;
    public UILabel lab_money2;
    public TweenScale ts_money2;
    public TweenSLongNumber tsn_money2;
    public TriggerZone trashCanZone;
    public TweenScale trashCanTw;
    public GameObject trashCanEff;
    public UILabel lab_moneyPerS;
    public GameObject idlePanel;
    public Transform sp_move;
    public TweenPosition tw_move;
    public IdelExcuteComponent idleCom;
    public GameObject unlockPanel;
    public TweenPosition temp_spin;
    public TweenPosition temp_rank;
    public Transform monsterMoneyEff;
    public TweenAlpha tw_bossEff;
    public EffectLife el_bossEff;

    /// <summary>
    /// Every lookup assumes the prefab hierarchy matches these paths exactly. transform.Find
    /// returns null for a missing child, so the chained GetComponent or .gameObject throws a
    /// NullReferenceException and the bindings after it are skipped. A child that exists but lacks
    /// the requested component only leaves its field null, with no error.
    /// </summary>
    protected override void DoInit()
    {
        sceneType = transform.Find("scene").GetComponent<SceneTypeComponent>();
        bg = transform.Find("scene/bg").gameObject;
        platformZone = transform.Find("scene/platform").GetComponent<TriggerZone>();
        platformPosManager = transform.Find("scene/platform").GetComponent<PosManager>();
        battleView = transform.Find("scene/platform/battle").GetComponent<ListView>();
        enemyZone = transform.Find("scene/platform/enemyZone").GetComponent<MouseDragManager>();
        enemyAni = transform.Find("scene/platform/enemyZone/enemy").GetComponent<ThingAnimationComponent>();
        bossCd = transform.Find("scene/platform/enemyZone/bossCd").GetComponent<CutDownBar>();
        bossHp = transform.Find("scene/platform/enemyZone/bossHp").GetComponent<UISlider>();
        bossHp2 = transform.Find("scene/platform/enemyZone/bossHp2").GetComponent<UISlider>();
        eff_xthy = transform.Find("scene/platform/enemyZone/bossHp2/eff_xuetiao_1/eff_xthy").GetComponent<UISprite>();
        lvlCom = transform.Find("scene/platform/lvlCom").GetComponent<LvlComponent>();
        eff_hechengtexiao_2 = transform.Find("scene/platform/lvlCom/start/eff_hechengtexiao_2").gameObject;
        btn_moneyAward = transform.Find("scene/platform/btn_moneyAward").GetComponent<ThingAnimationComponent>();
        posManager = transform.Find("scene/pos").GetComponent<PosManager>();
        actorView = transform.Find("scene/actor").GetComponent<ListView>();
        btn_addGrid = transform.Find("scene/btn_addGrid").GetComponent<UISprite>();
        sceneChangeEff = transform.Find("sceneChangeEffPanel/sceneChangeEff").GetComponent<TweenInOutComponent>();
        maskGo = transform.Find("sceneChangeEffPanel/maskGo").gameObject;
        // GetComponent<Transform>() on a Transform returns that same transform, so backHomePanel,
        // moneyEffs, sp_move and monsterMoneyEff simply hold the found child.
        backHomePanel = transform.Find("backHomePanel").GetComponent<Transform>();
        backHomeEff = transform.Find("backHomePanel/backHomeEff").gameObject;
        dragZone = transform.Find("dragZone").GetComponent<DragZone>();
        combineAni = transform.Find("combineAni").GetComponent<CombineEffectComponent>();
        moneyEffs = transform.Find("moneyEffs").GetComponent<Transform>();
        moneyEff = transform.Find("moneyEffs/moneyEff").gameObject;
        atkBuff = transform.Find("left/buffGrid/atkBuff").gameObject;
        lab_buffTime = transform.Find("left/buffGrid/atkBuff/lab_buffTime").GetComponent<UILabel>();
        // "atkBuff (1)" is a sibling of atkBuff, and both have a child named lab_buffTime. The
        // parent part of the path decides which label is bound to which field.
        speedBuff = transform.Find("left/buffGrid/atkBuff (1)").gameObject;
        lab_speedBuffTime = transform.Find("left/buffGrid/atkBuff (1)/lab_buffTime").GetComponent<UILabel>();
        rightGrid = transform.Find("right/rightGrid").GetComponent<UIGrid>();
        btn_rank = transform.Find("right/rightGrid/btn_rank").GetComponent<UISprite>();
        btn_spin = transform.Find("right/rightGrid/btn_spin").GetComponent<UISprite>();
        btn_vip = transform.Find("right/rightGrid/btn_vip").GetComponent<UISprite>();
        btn_daily = transform.Find("right/rightGrid/btn_daily").GetComponent<UISprite>();
        redPointDaily = transform.Find("right/rightGrid/btn_daily/redPointDaily").gameObject;
        btnsPanel = transform.Find("btns").GetComponent<UIPanel>();
        btn_achievement = transform.Find("btns/Container/btn_achievement").GetComponent<UIButton>();
        redPointTask = transform.Find("btns/Container/btn_achievement/redPointTask").gameObject;
        btn_buff = transform.Find("btns/Container/btn_buff").GetComponent<UISprite>();
        txt_qBuy = transform.Find("btns/Container/btn_qBuy/txt_qBuy").GetComponent<UILabel>();
        // btn_qBuy is nested under a node of the same name, and txt_qBuy is another child of that
        // outer node.
        btn_qBuy = transform.Find("btns/Container/btn_qBuy/btn_qBuy").GetComponent<UISprite>();
        btn_shop = transform.Find("btns/Container/btn_shop").GetComponent<UISprite>();
        redPointShop = transform.Find("btns/Container/btn_shop/redPointShop").gameObject;
        btn_skill = transform.Find("btns/Container/btn_skill").GetComponent<UISprite>();
        topPanel = transform.Find("topPanel").GetComponent<UIPanel>();
        btn_player = transform.Find("topPanel/top/btn_player").GetComponent<UISprite>();
        btn_player2 = transform.Find("topPanel/top/btn_player2").GetComponent<UITexture>();
        btn_handbook = transform.Find("topPanel/top/btn_handbook").GetComponent<UISprite>();
        btn_time = transform.Find("topPanel/top/money1").GetComponent<UISprite>();
        // The label, the scale tween and the number tween are three components of one lab_money1
        // object. money2 follows the same pattern below.
        lab_money1 = transform.Find("topPanel/top/money1/lab_money1").GetComponent<UILabel>();
        ts_money1 = transform.Find("topPanel/top/money1/lab_money1").GetComponent<TweenScale>();
        tsn_money1 = transform.Find("topPanel/top/money1/lab_money1").GetComponent<TweenSLongNumber>();
        btn_money2 = transform.Find("topPanel/top/money2").GetComponent<UISprite>();
        lab_money2 = transform.Find("topPanel/top/money2/lab_money2").GetComponent<UILabel>();
        ts_money2 = transform.Find("topPanel/top/money2/lab_money2").GetComponent<TweenScale>();
        tsn_money2 = transform.Find("topPanel/top/money2/lab_money2").GetComponent<TweenSLongNumber>();
        // The trigger zone and the scale tween both come from the trashCan node; its effect is a
        // child of that node.
        trashCanZone = transform.Find("trashCan").GetComponent<TriggerZone>();
        trashCanTw = transform.Find("trashCan").GetComponent<TweenScale>();
        trashCanEff = transform.Find("trashCan/trashCanEff").gameObject;
        lab_moneyPerS = transform.Find("moneyPerS/lab_moneyPerS").GetComponent<UILabel>();
        idlePanel = transform.Find("idlePanel").gameObject;
        sp_move = transform.Find("idlePanel/sp_move").GetComponent<Transform>();
        // sp_move and tw_move are one object seen as a Transform and as its position tween.
        tw_move = transform.Find("idlePanel/sp_move").GetComponent<TweenPosition>();
        idleCom = transform.Find("idlePanel/idleCom").GetComponent<IdelExcuteComponent>();
        unlockPanel = transform.Find("unlockPanel").gameObject;
        temp_spin = transform.Find("unlockPanel/temp_spin").GetComponent<TweenPosition>();
        temp_rank = transform.Find("unlockPanel/temp_rank").GetComponent<TweenPosition>();
        monsterMoneyEff = transform.Find("monsterMoneyPanel/monsterMoneyEff").GetComponent<Transform>();
        // The alpha tween and the effect lifetime are two components of the same bossEff object.
        tw_bossEff = transform.Find("bossEffPanel/bossEff").GetComponent<TweenAlpha>();
        el_bossEff = transform.Find("bossEffPanel/bossEff").GetComponent<EffectLife>();
    }
}
