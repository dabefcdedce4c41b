/*
 * Wraps a PlayerLogic and mirrors its account, win and stake onto an optional SlotGameBar. Each
 * Action method changes the logic. It then either copies all three values to the bar through
 * LogicChanged or animates only a difference with AddPunktespeicher or AddPunktegewinn. Methods
 * that touch PlayerUI directly need it assigned first; only LogicChanged checks for null.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using RENNONEX.Core.Interfaces;
using RENNONEX.Core.Timer;
using RENNONEX.Core.Widgets;
using Take5.Logic;
using Take5.Reels;
using RENNONEX.Core.Logic;
using RENNONEX.UI;

namespace Take5.Objects
{
    public class Player : Widget
    {
        private PlayerLogic logic;
        private SlotGameBar playerUI;

        private Boolean freeGame;

        public PlayerLogic Logic
        {
            get { return logic; }
        }

        public Boolean CanPlay
        {
            get
            {
                return logic.CanPlay;
            }
        }

        public Boolean CanBetMax
        {
            get
            {
                return logic.CanMaxBet;
            }
        }

        public Boolean CanGamble
        {
            get
            {
                // Requires a positive win strictly below GambleLimit; a win equal to the limit
                // cannot be gambled.
                return logic.PunkteGewinn > 0 && logic.PunkteGewinn < logic.GambleLimit;
            }
        }

        public SlotGameBar PlayerUI
        {
            get { return playerUI; }
            // Assigning a bar syncs it with the logic at once.
            set
            {
                playerUI = value;
                LogicChanged();
            }
        }

        public Player(IWidgetManager manager, IWidget parent) : base(manager, parent)
        {
            logic = new PlayerLogic();
        }

        public void ActionBetUpdate(Boolean increase)
        {
            if (increase)
                logic.IncBet();
            else
                logic.DecBet();

            LogicChanged();
        }

        /// <summary>
        /// Turning the feature off resets Freispiele without refreshing the bar.
        /// </summary>
        public void ActionUpdateFeature(Boolean value)
        {
            this.freeGame = value;

            if (value)
                LogicChanged();
            else
                logic.ResetFreispiele();
        }

        public void ActionUpdateFreispiele()
        {
            if (logic.Freispiele > 0)
            {
                logic.UpdateFreispiele(-1);
                LogicChanged();
            }
        }

        public void ActionStartGame(Boolean feature)
        {
            if (!feature)
            {
                logic.UpdatePunkteKonto(false, feature);
				PlayerAccount.Instance.Net_UpdateCredits(false);
				LogicChanged();
            }
            else
            {
                LogicChanged();
            }
        }

        /// <summary>
        /// With add set, gewinn is an increment; otherwise it replaces the win.
        /// </summary>
        public void ActionPunkteGewinn(Int32 gewinn, Boolean add)
        {
            if (add)
                gewinn += logic.PunkteGewinn;

            logic.UpdatePunkteGewinn(gewinn);

            LogicChanged();
        }

        /// <summary>
        /// Non-positive amounts are ignored. The bar animates only the added amount and is not
        /// fully resynced.
        /// </summary>
        public void ActionPunkteGewinn(Int32 gewinn, Double duration)
        {
            if (gewinn > 0)
            {
                logic.UpdatePunkteGewinn(gewinn + logic.PunkteGewinn);
                playerUI.AddPunktegewinn(gewinn, TimeSpan.FromMilliseconds(duration));
            }
        }

        /// <summary>
        /// The delta is taken before the logic changes. Example: an old win of 100 and value 250
        /// animate +150, then the win becomes 250.
        /// </summary>
        public void ActionUpdatePunkteGewinn(Int32 value, TimeSpan duration)
        {
            playerUI.AddPunktegewinn(value - logic.PunkteGewinn, duration);
            logic.UpdatePunkteGewinn(value);
        }

       
		 /// <summary>
		 /// Animates the whole win moving into the account over 550 ms, with the account up and the
		 /// win down by the same amount, then transfers it in the logic. The bar's final values
		 /// come from those animations rather than from LogicChanged.
		 /// </summary>
		 public void ActionUpdatePunkteKonto(Boolean delayed)
        {
            if (logic.PunkteGewinn > 0)
            {
                var time = 550.0f;

                PlayerUI.AddPunktespeicher(logic.PunkteGewinn, TimeSpan.FromMilliseconds(time));
                PlayerUI.AddPunktegewinn(-logic.PunkteGewinn, TimeSpan.FromMilliseconds(time));

                logic.UpdatePunkteKonto(true, freeGame);

            }

            if (logic.UpdateEinsatz())
                PlayerUI.Einsatz = logic.Einsatz;
        }

		/// <summary>
		/// Adds value with an animation, whereas the single-argument overload sets the account
		/// absolutely and syncs at once.
		/// </summary>
		public void UpdatePunkteKonto(Int32 value, TimeSpan duration)
        {
            PlayerUI.AddPunktespeicher(value, duration);
            logic.PunkteKonto += value;
        }

        public void UpdatePunkteKonto(Int32 value)
        {
            logic.PunkteKonto = value;
            LogicChanged();
        }

        public void ActionAbortUpdatePunkteKonto()
        {
            PlayerUI.AbortAnimation();
            LogicChanged();
        }

        public void ActionRefill(Int32 amount)
        {
            logic.Refill(amount);

            PlayerUI.AddPunktespeicher(amount, TimeSpan.FromMilliseconds(550));

            LogicChanged();
        }

        public void ActionUpdateEinsatz()
        {
            if (logic.UpdateEinsatz())
                LogicChanged();
        }

        /// <summary>
        /// True once the bar's point animations have finished.
        /// </summary>
        public Boolean CollectingDone
        {
            get { return !PlayerUI.InAnimation; }
        }

        public void LogicChanged()
        {
            if (PlayerUI != null)
            {
                PlayerUI.Punktespeicher = logic.PunkteKonto;
                PlayerUI.Punktegewinn = logic.PunkteGewinn;
                PlayerUI.Einsatz = logic.Einsatz;
            }
        }
    }
}
