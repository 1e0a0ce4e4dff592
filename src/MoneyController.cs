/*
 * Keeps the player's money in a static field shared by every caller and pushes each change to the
 * status bar. Earning, spending and setting all change that one field, while CanBuyWith only
 * compares a price against it.
 */
using UnityEngine;

public class MoneyController : MonoBehaviour
{
    static int _money;
    static MoneyController _instance = null;
    
    public static MoneyController Instance()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType(typeof(MoneyController)) as MoneyController;
        }
        return _instance;
    }
    
    void Awake()
    {
        _instance = this;
    }
    
    public static void MoneyEarn(int money)
    {
        _money += money;
        StatusBarController.SetMoney(GetMoney());
    }
    
    public static void MoneySpend(int money)
    {
        // The balance is not checked here; CanBuyWith is a separate test.
        _money -= money;
        StatusBarController.SetMoney(GetMoney());
    }

    public static void SetMoney(int money)
    {
        _money = money;
        StatusBarController.SetMoney(GetMoney());
    }
    
    public static int GetMoney()
    {
        return _money;
    }
    
    public static bool CanBuyWith(int money)
    {
        // A price equal to the balance counts as affordable, so 500 against 500 returns true.
        if (money <= _money)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
