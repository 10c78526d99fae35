/*
 * Shows a text field for a product string and a button that starts a Canvas payment for it,
 * passing the outcome to HandleResult.
 */
namespace Facebook.Unity.Example
{
    using Facebook.Unity;
    using UnityEngine;

    internal class Pay : MenuBase
    {
        private string payProduct = string.Empty;

        protected override void GetGui()
        {
            this.LabelAndTextField("Product: ", ref this.payProduct);
            if (Button("Call Pay"))
            {
                this.CallFBPay();
            }

            GUILayout.Space(10);
        }

        private void CallFBPay()
        {
            FacebookDelegate<IPayResult> callback = this.HandleResult;
            // Requests a quantity of 1 and leaves the other optional payment arguments null.
            FB.Canvas.Pay(this.payProduct, "purchaseitem", 1, null, null, null, null, null, callback);
        }
    }
}
