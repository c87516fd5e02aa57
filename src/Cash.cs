/*
 * Keeps the player's coin balance and mirrors it into a TextMeshPro label. Start draws the
 * starting value, and every change except SetCash redraws the label right away.
 */
using TMPro;
using UnityEngine;

public class Cash : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI coins;
    [SerializeField] private int cashValue;

    private int currentCashValue;

    private void Start()
    {
        SetCurrentCashValue();
    }

    /// <summary>
    /// Adds the fixed inspector amount cashValue per call, so three calls with cashValue 5 raise 10
    /// to 25.
    /// </summary>
    public void AddCoins()
    {
        currentCashValue += cashValue;
        SetCurrentCashValue();
    }
    
    
    public int GetCurrentCashValue()
    {
        return currentCashValue;
    }
    

    public void SetCurrentCashValue()
    {
        coins.text = currentCashValue.ToString();
    }

    public void RemoveCoins(int price)
    {
        currentCashValue -= price;
        SetCurrentCashValue();
    }

    public void AddCoinsWithSelling(int price)
    {
        currentCashValue += price;
        SetCurrentCashValue();
    }

    /// <summary>
    /// Does not redraw the label, so the text keeps the old balance until SetCurrentCashValue or
    /// another coin change runs.
    /// </summary>
    public void SetCash(int coins)
    {
        currentCashValue = coins;
    }
}
