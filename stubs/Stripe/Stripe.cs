// Stand-in for the Stripe card SDK: a well-formed card becomes a new token locally; nothing is charged or sent anywhere.
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Stripe
{
	public class Card
	{
		public string Number { get; set; }
		public int ExpiryMonth { get; set; }
		public int ExpiryYear { get; set; }
		public string CVC { get; set; }
	}

	public class Token
	{
		public string Id { get; set; }
	}

	public class StripeException : Exception
	{
		public StripeException(string message) : base(message)
		{
		}
	}

	public static class StripeClient
	{
		/// <summary>Tokenizes the card: its number must pass the Luhn check, its expiry be this month or later and its
		/// CVC have 3 or 4 digits.</summary>
		public static Task<Token> CreateToken(Card card, string publishableKey)
		{
			return Task.Run(() => {
				if (string.IsNullOrEmpty(publishableKey))
					throw new StripeException("Invalid API key provided");
				var number = (card.Number ?? "").Replace(" ", "");
				if (number.Length < 12 || number.Length > 19 || !number.All(char.IsDigit) || !Luhn(number))
					throw new StripeException("Your card number is incorrect.");
				int year = card.ExpiryYear < 100 ? 2000 + card.ExpiryYear : card.ExpiryYear;
				if (card.ExpiryMonth < 1 || card.ExpiryMonth > 12 || new DateTime(year, card.ExpiryMonth, 1).AddMonths(1) <= DateTime.UtcNow)
					throw new StripeException("Your card's expiration date is invalid.");
				if (card.CVC == null || card.CVC.Length < 3 || card.CVC.Length > 4 || !card.CVC.All(char.IsDigit))
					throw new StripeException("Your card's security code is invalid.");
				return new Token { Id = "tok_" + Guid.NewGuid().ToString("N").Substring(0, 24) };
			});
		}

		static bool Luhn(string number)
		{
			int sum = 0;
			for (int i = 0; i < number.Length; i++)
			{
				int d = number[number.Length - 1 - i] - '0';
				if (i % 2 == 1)
					d = d * 2 > 9 ? d * 2 - 9 : d * 2;
				sum += d;
			}
			return sum % 10 == 0;
		}
	}
}
