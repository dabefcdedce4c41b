// Replacement written for this project: the framework's player account, which is not to be had.
// Net_UpdateCredits is the game server's call: a plain stand-in, there is no server.
namespace RENNONEX.Core.Logic
{
    public class PlayerAccount
    {
        public static PlayerAccount Instance { get; } = new PlayerAccount();

        public static int WinTotal;
        public static int PayedTotal;

        public int Punktekonto;
        public int Einsatz;

        /// <summary>
        /// Stand-in for sending the credits to the game server: nothing is sent.
        /// </summary>
        public void Net_UpdateCredits(bool win)
        {
        }
    }
}
