/*
 * Holds a player's coin and gem balances. The update methods replace a balance, so callers pass
 * the new total, not a change.
 */
namespace FENRIREL.JB.Models.Wallet
{
    public class JBWallet
    {
        public JBWallet(int coins, int gems)
        {
            this.Coins = coins;
            this.Gems = gems;
        }

        public int Coins { get; private set; }

        public int Gems { get; private set;}

        public void UpdateCoins(int coins)
        {
            this.Coins = coins;
        }

        public void UpdateGems(int gems)
        {
            this.Gems = gems;
        }
    }
}
