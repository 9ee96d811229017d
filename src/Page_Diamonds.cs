/*
 * Runs the diamond shop window with six purchase buttons. Button N calls IAPManager.OnBuyCoins
 * with index N-1, and BuyCallBack later shows the diamond amount at that index through
 * GetMoneyWindow. The window opens and closes through UIUtils with the Ts tween, and isClose keeps
 * the pause key from closing it twice.
 */
using UnityEngine;

public class Page_Diamonds : Page_DiamondsAutoProduce
{
    private static Page_Diamonds _inst;
    /// <summary>
    /// Indexed by the same purchase index that is passed to OnBuyCoins, e.g. btn4 sends 3 and
    /// BuyCallBack(3) shows "960"; an id outside 0 to 5 throws IndexOutOfRangeException.
    /// </summary>
    private int[] _diamonds = new int[] { 30, 180, 420, 960, 2550, 5700 };
    private float[] _money = new float[] { 0.99f, 4.99f, 9.99f, 19.99f, 49.99f, 99.99f };
    private bool isClose;


    private static string UIPath
    {
        get
        {
            return "Page_Diamonds";
        }
    }
    public static Page_Diamonds inst
    {
        get
        {
            if (_inst == null)
            {
                var go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = go.AddComponent<Page_Diamonds>();
            }
            return _inst;
        }
    }


    protected override void DoInit()
    {
        base.DoInit();

        // Tapping the shadow closes the window only when UIUtils.CanClose was true at init; the
        // Close button closes it in every case.
        if (UIUtils.CanClose)
        {
            Shadow.OnClick = (GameObject _) =>
            {
                isClose = true;
                UIUtils.CloseWindows(Ts, this, Shadow2);
            };
        }
        Close.OnClick = (GameObject _) =>
        {
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2);
        };
        btn1.OnClick = (GameObject _) =>
        {
            IAPManager.inst.OnBuyCoins( 0);
     
        };
        btn2.OnClick = (GameObject _) =>
        {
            IAPManager.inst.OnBuyCoins(1);

        };
        btn3.OnClick = (GameObject _) =>
        {
            IAPManager.inst.OnBuyCoins(2);
 
        };
        btn4.OnClick = (GameObject _) =>
        {
            IAPManager.inst.OnBuyCoins(3);
     
        };
        btn5.OnClick = (GameObject _) =>
        {
            IAPManager.inst.OnBuyCoins(4);
  
        };
        btn6.OnClick = (GameObject _) =>
        {
            IAPManager.inst.OnBuyCoins(5);
      
        };
    }
    public void BuyCallBack(int id)
    {
        GetMoneyWindow.inst.SetDataAndShow(_diamonds[id].ToString(), SLongMoneyManager.MoneyType.Diamond);
    }


    protected override void DoShow()
    {
        isClose = false;
        UIUtils.OpenWindows(Ts, this, Shadow2);
        SetText(Title.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Title.key));
    }


    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }

    public override void DoPauseKey()
    {
        if (!isClose)
        {
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2);
        }
    }
}
