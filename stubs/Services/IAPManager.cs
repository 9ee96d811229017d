// Stand-in for the in-app purchase store: every purchase answers unpaid and grants nothing; only a
// test's own call (setting answersPaid) makes it answer paid, and then pack 0..5 reaches
// Page_Diamonds.BuyCallBack and pack 6 (the VIP subscription) Page_Vip.BuyCallBack. The store
// answers a second after the purchase, with the purchase spinner (Purchase_Loading) showing.
using System.Collections;
using UnityEngine;

public class IAPManager
{
    public static readonly IAPManager inst = new IAPManager();

    const int VipPack = 6;

    /// <summary>
    /// False: the store answers every purchase unpaid. Only a test sets it.
    /// </summary>
    public bool answersPaid;

    public void OnBuyCoins(int pack)
    {
        Purchase_Loading.inst.Show();
        SingerMonoObject<ThreadAsynManager>.inst.StartCoroutine(answer(pack));
    }

    IEnumerator answer(int pack)
    {
        yield return new WaitForSeconds(1f);
        Purchase_Loading.inst.Hide();
        if (!answersPaid)
        {
            Debug.Log("Store: purchase of pack " + pack + " answered unpaid; nothing granted");
            yield break;
        }
        Debug.Log("Store: purchase of pack " + pack + " answered paid");
        if (pack == VipPack)
        {
            Page_Vip.inst.BuyCallBack();
        }
        else
        {
            Page_Diamonds.inst.BuyCallBack(pack);
        }
    }
}
