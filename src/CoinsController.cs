/*
 * Shows the stored coin balance in a UI text, refreshing it on Awake and every frame, and adds or
 * spends coins through PlayerPrefsData. Adding passes the amount to SaveTotalCoins, then saves the
 * old balance plus the amount. The static versions change only the stored values, and any
 * instance's Update shows the new balance on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsController : MonoBehaviour
{
    [SerializeField] private Text _coinsText;


    private void Awake()
    {
        _coinsText.text = PlayerPrefsData.GetCoins().ToString();
    }

    private void Update()
    {
        _coinsText.text = PlayerPrefsData.GetCoins().ToString();
    }

    public void AddCoins(int coin)
    {
        // SaveTotalCoins receives only the added amount, not the new balance.
        PlayerPrefsData.SaveTotalCoins(coin);

        int currentCoins = GetCoins();
        currentCoins += coin;
        PlayerPrefsData.SaveCoins(currentCoins);

        _coinsText.text = PlayerPrefsData.GetCoins().ToString();
    }

    public void UseCoins(int coin)
    {
        int currentCoins = PlayerPrefsData.GetCoins() - coin;
        PlayerPrefsData.SaveCoins(currentCoins);

        _coinsText.text = PlayerPrefsData.GetCoins().ToString();
    }

    public int GetCoins()
    {
        return PlayerPrefsData.GetCoins();
    }

    public static void AddCoin(int coin)
    {
        PlayerPrefsData.SaveTotalCoins(coin);

        int currentCoins = PlayerPrefsData.GetCoins() + coin;
        PlayerPrefsData.SaveCoins(currentCoins);
    }

    public static void UseCoin(int coin)
    {
        int currentCoins = PlayerPrefsData.GetCoins() - coin;
        PlayerPrefsData.SaveCoins(currentCoins);
    }
}
