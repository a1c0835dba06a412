// Stand-in for the offer wall. It holds the player's balance (0 at first), which a test or an
// input line credits as completed offers would; closing the wall tells the balance.
using System;
using UnityEngine;

public class TapJoyManager : Singleton<TapJoyManager> {
    public static event Action<int> OnWindowClosed;

    int balance;
    bool open;

    // Whether the wall has offers to show; a test or an input line may take them away.
    public bool IsContentReady { get; set; } = true;

    public void ShowOffers() {
        open = true;
        Console.WriteLine("offers: offer wall shown");
    }

    // Offers completed on the wall.
    public void Credit(int amount) {
        balance += amount;
    }

    // The player closes the wall.
    public void CloseOffers() {
        if (!open) {
            return;
        }
        open = false;
        Console.WriteLine("offers: offer wall closed with a balance of " + balance);
        if (OnWindowClosed != null) {
            OnWindowClosed(balance);
        }
    }

    public void SpendCoins(int amount) {
        balance -= amount;
        Console.WriteLine("offers: " + amount + " spent, balance " + balance);
    }
}
