/*
 * Keeps the player's point balance, bet, pending win and free-game counts, and mirrors balance and
 * bet into PlayerAccount.Instance. The bet moves in steps of minBet up to MaxBet. After a spin,
 * UpdatePunkteGewinn stores the win, and UpdatePunkteKonto either credits and clears it or, for a
 * loss, debits the bet. SyncWithAccount and SyncToAccount copy balance and bet between this object
 * and the account.
 */
using System;
using System.Linq;
using RENNONEX.Core.Logic;

namespace Take5.Logic
{
	public class PlayerLogic
	{
		private int punkteKonto;
		private int punkteGewinn;
		private int letzterPunkteGewinn;
		public int Einsatz = 40;
		public int Multiplier = 2;
		private int freispiele;
		private int punkteFreispiele;
		public int FreispieleTotal = 0;
		public int minBet { get { return 40; } }
		public int GambleLimit { get { return 14000; } }

		/// <summary>
		/// The balance or MaxBet, whichever is smaller.
		/// </summary>
		protected int MaxEinsatz
		{
			get
			{
				if (this.punkteKonto - MaxBet < 0)
				{
					return punkteKonto;
				}
				else
				{
					return MaxBet;
				}
			}
		}

		public int PunkteKonto
		{
			get { return punkteKonto; }
			set { punkteKonto = value; }
		}

		public int PunkteGewinn
		{
			get { return punkteGewinn; }
		}

		public int LetzterPunkteGewinn
		{
			get { return this.letzterPunkteGewinn; }
		}

		public int MaxBet
		{
			get
			{
				return 1000;
			}
		}

		public bool CanPlay
		{
			get { return (this.Einsatz > 0 && ((PunkteKonto - Einsatz) >= 0)) || this.freispiele > 0; }
		}

		public bool CanMaxBet
		{
			get { return this.Einsatz < MaxEinsatz; }
		}

		public int PunkteFreispiele
		{
			get { return punkteFreispiele; }
		}

		public int Freispiele
		{
			get { return freispiele; }
		}

		/// <summary>
		/// Compares remaining free games against the total, with a floor of 1, so a total of 10
		/// with 7 left gives 3 and with 10 left gives 1.
		/// </summary>
		public int FreispieleGespielt
		{
			get { return Math.Max(Math.Abs(Freispiele - FreispieleTotal), 1); }
		}

		public PlayerLogic()
		{
			this.punkteKonto = PlayerAccount.Instance.Punktekonto;
			this.punkteGewinn = 0;
			this.Einsatz = minBet;
		}

		/// <summary>
		/// Adds one step while below MaxBet, then wraps back to minBet if the bet passes MaxBet or
		/// the balance; at a balance of 100, a bet of 80 becomes 120 and falls to 40.
		/// </summary>
		public void IncBet()
		{
			if (this.Einsatz < MaxBet)
			{
				this.Einsatz += minBet;
			}
			if (this.Einsatz > MaxBet || this.Einsatz > PunkteKonto)
			{
				this.Einsatz = minBet;
			}
			PlayerAccount.Instance.Einsatz = this.Einsatz;
		}

		public void DecBet()
		{
			if (this.Einsatz > minBet)
			{
				this.Einsatz -= minBet;
			}
			PlayerAccount.Instance.Einsatz = this.Einsatz;
		}

		public bool CanIncBet()
		{
			return this.Einsatz < MaxBet && this.Einsatz <= this.PunkteKonto;
		}

		public bool CanDecBet()
		{
			return this.Einsatz > minBet;
		}

		/// <summary>
		/// A win credits the stored win without taking the bet, also adds it to the free-game sum
		/// when feature is set, and then clears it, so UpdatePunkteGewinn must come first.
		/// </summary>
		public void UpdatePunkteKonto(bool win, bool feature)
		{
			if (win)
			{
				this.punkteKonto += punkteGewinn;
				letzterPunkteGewinn = punkteGewinn;
				if (feature)
				{
					punkteFreispiele += punkteGewinn;
				}

				PlayerAccount.WinTotal += this.punkteGewinn;
				this.punkteGewinn = 0;
			}
			else
			{
				this.punkteKonto -= Einsatz;
				letzterPunkteGewinn = 0;
				PlayerAccount.PayedTotal += Einsatz;
			}
			PlayerAccount.Instance.Punktekonto = this.punkteKonto;
		}

		public bool UpdateEinsatz() 
		{
			bool result = (this.punkteKonto - this.Einsatz) < 0;
			if (result)
			{
				// The balance is floored to a multiple of minBet, with minBet as the floor; e.g. 130
				// gives 120.
				this.Einsatz = Math.Max(this.punkteKonto / minBet * minBet, minBet);
			}
			return result;
		}

		public void UpdatePunkteGewinn(int value)
		{
			this.punkteGewinn = value;
		}

		public void Refill(int amount)
		{
			this.punkteKonto += amount;
			this.UpdateEinsatz();
			PlayerAccount.Instance.Punktekonto = this.punkteKonto;
			PlayerAccount.Instance.Einsatz = this.Einsatz;
		}

		/// <summary>
		/// Counts doublings of punkte until it reaches GambleLimit, so 2000 doubles to 4000, 8000
		/// and 16000, giving 3, while 14000 or more gives 0.
		/// </summary>
		public int GetGambleTime(int punkte)
		{
			int result = 0;
			while (punkte < this.GambleLimit)
			{
				punkte = punkte + punkte;
				result++;
			}
			return result;
		}

		public void UpdateFreispiele(int value)
		{
			this.freispiele = this.freispiele + value;
		}

		public void ResetFreispiele()
		{
			this.freispiele = 0;
			this.punkteFreispiele = 0;
			this.FreispieleTotal = 0;
		}

		public void SyncWithAccount()
		{
			PunkteKonto = PlayerAccount.Instance.Punktekonto;
			Einsatz = PlayerAccount.Instance.Einsatz;
		}

		public void SyncToAccount()
		{
			PlayerAccount.Instance.Punktekonto = PunkteKonto;
			PlayerAccount.Instance.Einsatz = Einsatz;
		}


	}
}
