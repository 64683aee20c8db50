/*
 * Attaches to an Entry, colours its text red while it does not parse as a double, and cuts it back
 * to MaxLength characters.
 */
using Xamarin.Forms;

namespace norteRa.MyAccount
{
	public class AmountCheckValidator : Behavior<Entry>
	{
		public static readonly BindableProperty MaxLengthProperty =
			BindableProperty.Create("MaxLength", typeof(int), typeof(AmountCheckValidator), 0, BindingMode.TwoWay);
		public int MaxLength
		{
			get { return (int)GetValue(MaxLengthProperty); }
			set { SetValue(MaxLengthProperty, value); }
		}

		public AmountCheckValidator()
		{ }

		protected override void OnAttachedTo(Entry bindable)
		{
			bindable.TextChanged += bindable_TextChanged;

		}
		private void bindable_TextChanged(object sender, TextChangedEventArgs e)
		{
			double x;

			bool isNumeric = double.TryParse(e.NewTextValue, out x);
			((Entry)sender).TextColor = isNumeric ? Color.Default : Color.Red;

			// Setting Text raises TextChanged again with the shorter text, which then passes this
			// test; at the default MaxLength of 0, any nonempty text becomes empty.
			if (e.NewTextValue.Length > 0 && e.NewTextValue.Length > this.MaxLength)
			{
				((Entry)sender).Text = e.NewTextValue.Substring(0, this.MaxLength);
			}
		}

		protected override void OnDetachingFrom(Entry bindable)
		{
			bindable.TextChanged -= bindable_TextChanged;
		}
	}
}
