/*
 * Binds the child node "Loading" to the Loading field in DoInit.
 */
using UnityEngine;

public class Purchase_LoadingAutoProduce : Window
{
	public Transform Loading;

    protected override void DoInit()
    {
		this.Loading = base.transform.Find("Loading").GetComponent<Transform>();
    }
}
