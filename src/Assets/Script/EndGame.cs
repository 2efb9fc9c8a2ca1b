/*
 * Shows the end-of-match message in the Body text element.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGame : MonoBehaviour
{

    public Text Body;
    public void SetBody(string text) 
    {
        Body.text = text;
    }
}
