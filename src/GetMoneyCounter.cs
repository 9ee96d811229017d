/// <summary>
/// Once Init runs, this adds the online income per second to Money1 each time a getCd-second
/// countdown ends. The null check keeps repeated Init calls from adding a second timer.
/// </summary>
public class GetMoneyCounter : SingerMonoObject<GetMoneyCounter>
{
    CutDown cd;
    public float getCd = 1;

    public void Init()
    {
        if (cd == null)
        {
            cd = base.gameObject.AddComponent<CutDown>();
            UnityEngine.GameObject.DontDestroyOnLoad(base.gameObject);
            cd.OnTimeEnd = (CutDown _cd) =>
            {
                SingerObject<SLongMoneyManager>.inst.AddMoney(SingerObject<GetMoneyManager>.inst.GetMoneyPerSecond(), SLongMoneyManager.MoneyType.Money1);
            };
            cd.StartCutDown(getCd, true);
        }
    }
}
