/*
 * Prices and carries out purchases of combinable things on a big map, including one item slot paid
 * by watching an ad. Init loads saved purchase counts for map index 0 and pads them to the thing
 * table's length, then loads the ad-slot state; Save writes both back. GetBuyMoney decides how an
 * id is paid for, and Buy acts on that Money: it spends currency or starts an ad. BuyComplected
 * then records the purchase, raises OnBuySuccess, and either opens the level-up page or produces
 * the thing. An ad purchase completes later in LookAdsCallBack, using the map and id that Buy
 * stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// CT购买管理类
/// </summary>
public class CTBuyManager : SingerObject<CTBuyManager>
{
    /// <summary>
    /// 购买成功 回调
    /// </summary>
    public Action<SceneThingManager.BigMapType,int> OnBuySuccess;

    /// <summary>
    /// Map and id of the pending ad purchase, stored by Buy and used by LookAdsCallBack; the id is
    /// reset to -1 afterwards.
    /// </summary>
    private SceneThingManager.BigMapType adsBuyBmt;

    private int adsBuyId = -1;
    /// <summary>
    /// 购买等级容器
    /// </summary>
    private Dictionary<SceneThingManager.BigMapType, List<long>> buyTimes;
    /// <summary>
    /// 广告按钮从第几级开始展示
    /// </summary>
    public int adsIdStart = 4;

    /// <summary>
    /// 购买的物品保存KEY前缀
    /// </summary>
    private string SAVE_KEY = Application.productName + "_BUY_TIMES_";
    /// <summary>
    /// 广告次数
    /// </summary>
    private int CTBugAds;
    public void Init()
    {
        buyTimes = new Dictionary<SceneThingManager.BigMapType, List<long>>();
        // Only map index 0 gets a list; the padding gives every table row a count at index id - 1,
        // starting at 0.
        int bm = 1;
        for (int i = 0; i < bm; i++)
        {
            SceneThingManager.BigMapType bmt = (SceneThingManager.BigMapType)(i);
            buyTimes[bmt] = UtilsTableData.GetLongListFromCache(SAVE_KEY + i);
            while (buyTimes[bmt].Count<TableThingList.inst.list.Count)
            {
                buyTimes[bmt].Add(0);
            }
        }

        initAdsBuyed();
    }

    /// <summary>
    /// 签到类型购买的 物体价格以及类型
    /// </summary>
    public string GetQuickBuyMoney(SceneThingManager.BigMapType bmt)
    {
        // The quick-buy level follows the map's highest level; it may have no data, and then the
        // price is "0".
        int lvl = GetQuickBuyLvl(bmt);       
        CombineThingData tempCtd = SingerObject<CombineThingDataManager>.inst.GetThingData(lvl);
        if (tempCtd!=null)
        {
            // Goes through GetBuyMoney1, so when the ad slot applies this returns "1", the ad
            // Money's value, not a coin amount.
            return GetBuyMoney1(bmt,lvl).moneyValue;
        }
        return "0";
    }

    /// <summary>
    /// 获取快捷购买的价格类型 默认 第一次免费
    /// </summary>
    public int GetQuickBuyLvl(SceneThingManager.BigMapType bmt)
    {
        // Example: a highest level of 7 and fast_buy of -3 give level 4; a highest level of 2
        // gives max(-1, 1) = 1.
        return Mathf.Max(SingerObject<SceneThingManager>.inst.GetBigMapMaxLvl(bmt) + CTProjectEntry.gameSetting.fast_buy, 1);
    }

    /// <summary>
    /// 获取购买的一级物品的价格 本来应该写在CombineThingData 中的但是因为价格递增方式特殊这里特殊写成了这样
    /// </summary>
    /// <returns>The fitst buy money1.</returns>
    /// <param name="id">Identifier.</param>
    public string GetFirstBuyMoney1(SceneThingManager.BigMapType bmt, int id)
    {
        CombineThingData tempDat = SingerObject<CombineThingDataManager>.inst.GetThingData(id);
        if (tempDat!=null)
        {
            if(id==1)
            {
                // Both branches raise the increment to the power 0, which is 1, so the result is
                // the start price whatever the purchase count.
                return SLongNumberCalculator.multiply(tempDat.moneyBuyStart, Mathf.Pow(CTProjectEntry.gameSetting.incCoins_lv1, 0));
            }
            else
            {
                return SLongNumberCalculator.multiply(tempDat.moneyBuyStart, Mathf.Pow(CTProjectEntry.gameSetting.incCoins_lv2, 0));
            }
        }
        return "0";
    }

    /// <summary>
    /// 购买物品 返回价格类型
    /// </summary>
    public Money GetBuyMoney(SceneThingManager.BigMapType bmt, int id)
    {
        int lvl = SingerObject<SceneThingManager>.inst.GetBigMapMaxLvl(bmt);
        // Ids above the map's highest level get type -3, which Buy ignores.
        if (id > lvl)
        {
            return new Money(-3, 0);
        }
        CombineThingData tempCtd = SingerObject<CombineThingDataManager>.inst.GetThingData(id);
        if (id == 1)
        {
            return GetBuyMoney1(bmt, id);
        }
        // For ids 2 and 3, diamonds from the table apply once id exceeds lvl + coins_Buy. Example:
        // lvl 5 with coins_Buy -3 sets the limit at 2, so id 3 costs diamonds and id 2 costs
        // coins.
        if (id<=3)
        {
            if (lvl + CTProjectEntry.gameSetting.coins_Buy < id)
            {
                return new Money(1, tempCtd.tableData.diamond_coin);
            }
            else
            {
                return GetBuyMoney1(bmt, id);
            }
        }
        else
        {            
            // Ids beyond lvl + diamond_BuyLv get type -2, with value id - coins_Buy; Buy returns
            // without acting on it.
            if (id > lvl + CTProjectEntry.gameSetting.diamond_BuyLv)
            {
                return new Money(-2, id - CTProjectEntry.gameSetting.coins_Buy);
            }
            // The diamond price applies only when the table gives a non-zero diamond_coin;
            // otherwise the coin price is used.
            if (id> lvl + CTProjectEntry.gameSetting.coins_Buy&&tempCtd.tableData.diamond_coin!=0)
            {
                return new Money(1, tempCtd.tableData.diamond_coin);
            }
            return GetBuyMoney1(bmt, id);           
        }
    }

    /// <summary>
    /// 根据当前已经购买次数 更加没有购买前缀计算折扣（没有购买前缀的情况下时）不折扣
    /// </summary>
    private Money GetBuyMoney1(SceneThingManager.BigMapType bmt, int id)
    {
        // The ad price (type -1, value 1) needs three things: the id must be this map's ad slot,
        // it must be at least adsIdStart, and ShopBuyAds must be unlocked at the map's highest
        // level.
        if (isAdsBtn(bmt,id) && id>= adsIdStart)
        {
            if (SingerObject<LevelUnlockMananger>.inst.IsUnlock(LevelUnlockMananger.UnlockFunction.ShopBuyAds,SingerObject<SceneThingManager>.inst.GetBigMapMaxLvl(bmt)))
            {
                return new Money(-1, 1);
            }
        }
        CombineThingData tempCtd = SingerObject<CombineThingDataManager>.inst.GetThingData(id);
        if (id == 1)
        {
            // Coin price = start price × increment^times bought × sale. Example: start 100,
            // increment 1.07, two prior purchases, sale 1 gives a factor of 1.1449, about 114.49.
            return new Money(0, SLongNumberCalculator.multiply(tempCtd.moneyBuyStart,Mathf.Pow(CTProjectEntry.gameSetting.incCoins_lv1, GetBuyTimes(bmt,id)) * SingerObject<DiscountManager>.inst.GetSale(bmt)));
        }
        else
        {
            return new Money(0, SLongNumberCalculator.multiply(tempCtd.moneyBuyStart, Mathf.Pow(CTProjectEntry.gameSetting.incCoins_lv2, GetBuyTimes(bmt,id)) * SingerObject<DiscountManager>.inst.GetSale(bmt)));
        }
    }

    /// <summary>
    /// 看视频的回调
    /// </summary>
    public void LookAdsCallBack()
    {
        // recordAdsBuyed runs before BuyComplected, so the ad slot is cleared before OnBuySuccess
        // listeners run.
        CacheDate.instance.adsType = CacheDate.AdsType.Null;
        recordAdsBuyed(adsBuyBmt,adsBuyId);
        BuyComplected(adsBuyBmt,adsBuyId);
        Page_Award.inst.SetDataAndShow(adsBuyId);
        adsBuyId = -1;
    }

    /// <summary>
    /// 买
    /// </summary>
	public void Buy(int id, Money money,SceneThingManager.BigMapType bmt = SceneThingManager.BigMapType.Earth)
    {
        switch (money.moneyType)
        {
            // An ad is offered only when the map can take a new thing; in test mode the callback
            // runs at once, with no video.
            case -1:
                //观看广告生产一个物品
                if (SingerObject<SceneThingManager>.inst.CanProduceNewThing(bmt,id))
                {
                    adsBuyBmt = bmt;
                    adsBuyId = id;
                    
                    if (CTProjectEntry.inst.IsTest)
                    {
                        LookAdsCallBack();
                    }
                    else
                    {
                        PlayAds();
                    }
                }
                else
                {
                    TableDescription fullTip = TableDescriptionList.inst.list[1];
                    SingerObject<CTMessageManager>.inst.ShowTip(fullTip, null);
                }
                break;
            // Types -2 (locked) and -3 (missing) change nothing.
            case -2:
                return;
            case -3:
                return;//物品找不到
            default:
                // Other type codes are cast straight to MoneyType. Money is spent only after both
                // the balance check and the room check pass, so a failed check costs nothing.
                var monType = (SLongMoneyManager.MoneyType)money.moneyType;
                if (SingerObject<SLongMoneyManager>.inst.IsEnoughMoney(money.moneyValue,monType))
                {
                    if(SingerObject<SceneThingManager>.inst.CanProduceNewThing(bmt,id))
                    {
                        SingerObject<SLongMoneyManager>.inst.UseMoney(money.moneyValue, monType);
                        // The diamond flag stops diamond purchases from raising the count that
                        // drives the coin price.
                        BuyComplected(bmt, id, monType == SLongMoneyManager.MoneyType.Diamond);
                    }
                    else
                    {
                        TableDescription fullTip = TableDescriptionList.inst.list[1];
                        SingerObject<CTMessageManager>.inst.ShowTip(fullTip, null);
                    }
                }
                else
                {
                    Debug.LogError("没有足够的金币");
                }
                break;
        }
    }

    /// <summary>
    /// 获取购买次数
    /// </summary>
	public long GetBuyTimes(SceneThingManager.BigMapType bmt, int id)
    {
        // Counts are stored by level at index id - 1.
        return buyTimes[bmt].GetByIndex(id - 1);
    }

    #region 广告
    /// <summary>
    /// 播放广告
    /// </summary>
    private void PlayAds()
    {
        // The Shop marker stays set until LookAdsCallBack resets it to Null.
        CacheDate.instance.adsType = CacheDate.AdsType.Shop;

        Ads_Manager.instance.ShowRewardBasedVideo();

        //统计广告点击数量
        CTBugAds = PlayerPrefs.GetInt("CTBugAds");
        CTBugAds++;
        PlayerPrefs.SetInt("CTBugAds", CTBugAds);
        Sender_Statistics.instance.RecordCustomEvent("CTBugAds", PlayerPrefs.GetInt("CTBugAds"));
    }
    #endregion



    #region 购买与升级 自动产生物体  
    /// <summary>
    /// 购买成功
    /// </summary>
    private void BuyComplected(SceneThingManager.BigMapType bmt, int id,bool isDiamond=false)
    {
        if (isDiamond==false)
        {
            // Only coin and ad purchases reach here with isDiamond false, so only they raise the
            // next coin price.
            RecordBuyTimes(bmt, id);
        }
        UtilsEvent.Excute(OnBuySuccess, bmt,id);

        int curLvl = SingerObject<SceneThingManager>.inst.GetBigMapMaxLvl(bmt);
        // A positive result is a level to upgrade to. The level-up page then opens, and
        // UpLvlCallBack produces the thing at the level the page returns, not the bought id.
        int needUpLvl = FreeUpgradeCondition.CanUpgrade(id, curLvl);
        if (needUpLvl>0)
        {
            Page_LevelUp.inst.callback = UpLvlCallBack;
            Page_LevelUp.inst.SetDataAndShow(id, needUpLvl,(int)bmt, -1, -1);
        }
        else
        {
            ProduceNewThing(bmt,id);
        }
    }

    /// <summary>
    /// 生产一个新的物体
    /// </summary>
    private void ProduceNewThing(SceneThingManager.BigMapType bmt, int id)
    {
        SceneAndIndex sai = SingerObject<SceneThingManager>.inst.ProduceNewThing(bmt, id, true, true, false);
        if (sai!=null)
        {
            // The returned SceneAndIndex is not needed here and goes straight back to
            // ObjectPoolManager.
            SingerObject<ObjectPoolManager>.inst.ReturnPool(sai);
        }
    }

    /// <summary>
    /// 记录购买次数
    /// </summary>
    private void RecordBuyTimes(SceneThingManager.BigMapType bmt, int id)
    {
        List<long> dat = buyTimes[bmt];
        // Index id - 1 matches GetBuyTimes, so id 1 is counted at index 0.
        dat[id - 1]++;
    }

    /// <summary>
    /// 升级 回调
    /// </summary>
    private void UpLvlCallBack(int _uLvl,int bmp, int sst, int ind)
    {
        // Only the level and map are used; the scene and index arguments are ignored.
        ProduceNewThing((SceneThingManager.BigMapType)bmp, _uLvl);
    }
    #endregion

    /// <summary>
    /// 保存购买次数
    /// </summary>
    public void Save()
    {
        int bm = 1;
        // Save can be called before Init; it then writes nothing.
        if (buyTimes==null)
        {
            return;
        }
        // Like Init, this covers only map index 0.
        for (int i = 0; i < bm; i++)
        {
            UtilsTableData.SaveDatas(SAVE_KEY + i, buyTimes[(SceneThingManager.BigMapType)(i)]);
        }
        saveAdsBuyed();       
    }

    #region 看广告获取物品 从原来的折扣改过来的
    /// <summary>
    /// 看广告获取物体
    /// </summary>
    private List<int> adsBuyed;
    /// <summary>
    /// 这里使用保存的的数据只是为了会处过去有办法反回成原来的折扣
    /// </summary>
    private List<int> adsBtn;

    /// <summary>
    /// 保存数据KEY
    /// </summary>
    private string ADS_BTN_BUYS
    {
        get
        {
            return Application.productName + "_ADS_BTN_BUYS";
        }

    }

    /// <summary>
    /// 保存数据KEY
    /// </summary>
    private string ADS_BTNS
    {
        get
        {
            return Application.productName + "_ADS_BTNS";
        }

    }

    /// <summary>
    /// 初始化 广告购买
    /// </summary>
    private void initAdsBuyed()
    {
        adsBuyed = UtilsTableData.GetIntListFromCache(ADS_BTN_BUYS);
        int bm = 1;
        // Both lists are padded to one entry, for map 0, with 0 as the default.
        while (adsBuyed.Count<bm)
        {
            adsBuyed.Add(0);
        }
        adsBtn = UtilsTableData.GetIntListFromCache(ADS_BTNS);
        while (adsBtn.Count < bm)
        {
            adsBtn.Add(0);
        }
    }

    /// <summary>
    ///知否为广告位
    /// </summary>
    /// <returns><c>true</c>, if ads btn was ised, <c>false</c> otherwise.</returns>
    private bool isAdsBtn(SceneThingManager.BigMapType bmt,int id)
    {
        // The rule must allow ad buttons, and the id must equal this map's slot; a slot of 0
        // matches no real id.
        return SingerObject<AdsBtnShowRule>.inst.CanShowAdsBtn() && adsBtn[(int)bmt] == id ;
    }

    /// <summary>
    /// 当场景解锁新的一级怪物的时候 重置广告购买位置
    /// </summary>
    public void ResetAdsBtn(SceneThingManager.BigMapType bmt)
    {
        int curLvl = SingerObject<SceneThingManager>.inst.GetBigMapMaxLvl(bmt);
        // First slot choice: lvl + ads_BuyLv_1. It is used while no ad purchase has reached that
        // id.
        int _1Value = curLvl + CTProjectEntry.gameSetting.ads_BuyLv_1;
        if (_1Value>0)
        {
            if (adsBuyed[(int)bmt]<_1Value)
            {
                adsBtn[(int)bmt] = _1Value;//重置位置
                return;
            }
        }
        int curShow =adsBtn[(int)bmt];
        if (curShow > 0)
        {
            // An existing slot is kept while it is still at least lvl + ads_BuyLv_2.
            if (curShow >= curLvl + CTProjectEntry.gameSetting.ads_BuyLv_2)
            {
                return;
            }           
        }
        int range = (CTProjectEntry.gameSetting.ads_BuyLv_1 - CTProjectEntry.gameSetting.ads_BuyLv_2);
        // Random.Range with ints excludes its max, so the +1 lets the slot land anywhere from lvl
        // + ads_BuyLv_2 to lvl + ads_BuyLv_1. Example: lvl 10, ads_BuyLv_1 -2, ads_BuyLv_2 -4 give
        // a range of 2 and a slot from 6 to 8.
        int add = UnityEngine.Random.Range(0, range + 1);
        adsBtn[(int)bmt] = curLvl+CTProjectEntry.gameSetting.ads_BuyLv_2+add;
    }

    /// <summary>
    /// 记录 广告购买
    /// </summary>
    private void saveAdsBuyed()
    {
        UtilsTableData.SaveDatas(ADS_BTN_BUYS, adsBuyed);
        UtilsTableData.SaveDatas(ADS_BTNS, adsBtn);
    }

    /// <summary>
    /// 记录购买数据
    /// </summary>
    /// <param name="id">Identifier.</param>
    private void recordAdsBuyed(SceneThingManager.BigMapType bmt,int id)
    {
        // Keeps the highest id only, so buying a lower slot does not lower it.
        if (id>adsBuyed[(int)bmt])
        {
            adsBuyed[(int)bmt] = id;
            
        }
        SingerObject<AdsBtnShowRule>.inst.UseAdsTimes();
        // Clearing the slot makes GetBuyMoney1 price normally until ResetAdsBtn picks a new slot.
        adsBtn[(int)bmt] = 0;
    }
    #endregion
}
