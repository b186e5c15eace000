/*
 * Shows one of two canvases depending on whether the battle pass is owned, and switches them when
 * a purchase succeeds while this object is enabled.
 */
using UnityEngine;

public class IAPManager : MonoBehaviour
{
    public Canvas onBuyedCanvas;
    public Canvas defaultCanvas;

    private void OnEnable()
    {
        IAPData.OnSuccessPurchaseBattlePass += OnPurchasing;
    }

    private void Start()
    {
        onBuyedCanvas.enabled = IAPData.battlePassBuyed;
        defaultCanvas.enabled = !IAPData.battlePassBuyed;
    }


   public void BuyBattlePass () {
       // Looks up the IAPData instance at call time, which can be the persistent one carried over
       // from an earlier scene.
       FindObjectOfType<IAPData>().BuyNonConsumable();
   }

   void OnPurchasing()
   {
       onBuyedCanvas.enabled = IAPData.battlePassBuyed;
       defaultCanvas.enabled = !IAPData.battlePassBuyed;
   }

    private void OnDisable()
    {
        IAPData.OnSuccessPurchaseBattlePass -= OnPurchasing;
    }
}
