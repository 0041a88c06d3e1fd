/*
 * Coin-amount label that formats an amount into a UILabel and reports the label's size for
 * placement.
 */
using UnityEngine;

public class LabelKoinScript : EffectBaseScript
{

    public void SetKoin(long koin)
    {
        string stringKoin = RallatorUtil.FormatCurrency(koin);

        // Only positive amounts get a "+" prefix; zero and negative are shown as formatted.
        if (koin > 0)
        {
            stringKoin = "+" + stringKoin;
        }

        UILabel label = gameObject.GetComponent<UILabel>();
        label.text = stringKoin;
    }
    
    public Vector2 GetLabelSize()
    {
        UILabel label = gameObject.GetComponent<UILabel>();
        return new Vector2(label.width, label.height);
    }
}
