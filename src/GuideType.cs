public class GuideType
{
    /// <summary>
    /// Values are stored as ints in the table, so order must not change.
    /// </summary>
    public enum HandleType
    {
        None,
        Talk, // 播放剧情  1
        Click, // 点击 2
        UIDrag, // 在界面滑动
        DragCombine, // 在界面拖拽合成,i1是拖拽角色path, i2是角色id
        DragToBattle, // 拖拽到战场
        ReToHome, // 返回营地
        OpenEgg, // 开蛋
        DropEgg, // 掉落奖励
        Delay, // 延时
        Delete, // 移除
        AddMoney,
        Slide,
        GuideTxt,
        StopGame,
    }

    public enum TriggerType
    {
        None,
        FirstEnterGame, // 首次进入游戏 1
        UpgradeLvl, // 升级到x级 by lvl value1
        CombineSuccess, // 合成成功
        EnterBattle, // 进入战斗
        OpenEgg,
        OpenWindow, // 打开窗口
        EnterBossBattle, // 进入boss战斗 by enemyId value1
        CrossBossBattle, // 是否通关过哪个boss战斗 by enemyId
        SliderEnd //滑动结束
    }
}
