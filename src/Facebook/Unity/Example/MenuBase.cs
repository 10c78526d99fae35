/*
 * Gives the example pages an immediate-mode GUI loop. Each OnGUI call lets the subclass draw its
 * controls through GetGui, then prints LastResponse beneath them. Subclasses turn an SDK answer
 * into LastResponse with HandleResult, which also logs the text it chose.
 */
namespace Facebook.Unity.Example
{
    using Facebook.Unity;
    using UnityEngine;

    /// <summary>
    /// Base of the example pages: draws the page's controls, then the last result.
    /// </summary>
    internal abstract class MenuBase : MonoBehaviour
    {
        protected string LastResponse = string.Empty;

        protected abstract void GetGui();

        protected void OnGUI()
        {
            this.GetGui();
            GUILayout.Label(this.LastResponse);
        }

        protected bool Button(string label)
        {
            return GUILayout.Button(label);
        }

        protected void LabelAndTextField(string label, ref string text)
        {
            GUILayout.Label(label);
            text = GUILayout.TextField(text);
        }

        /// <summary>
        /// The checks run in order: null, then error, then cancelled. A result carrying both an
        /// error and Cancelled therefore shows as an error.
        /// </summary>
        protected void HandleResult(IResult result)
        {
            if (result == null)
            {
                this.LastResponse = "Null Response";
            }
            else if (!string.IsNullOrEmpty(result.Error))
            {
                this.LastResponse = "Error Response: " + result.Error;
            }
            else if (result.Cancelled)
            {
                this.LastResponse = "Cancelled";
            }
            else
            {
                this.LastResponse = "Success Response: " + result.RawResult;
            }

            Debug.Log(this.LastResponse);
        }
    }
}
