/*
 * Start and Update are empty, so this component does nothing while it runs.
 */
using UnityEngine;

public class CTBuyAdsManager : MonoBehaviour
{
    private void Start()
    {
        
    }


    private void Update()
    {
      
    }

 

}
