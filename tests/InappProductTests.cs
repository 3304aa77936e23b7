/*
 * Checks that InappProduct.ToString writes a header, then one labelled field per line, with the
 * formatted price before the currency code.
 */
using Xunit;

public class InappProductTests
{
	[Fact]
	public void ToStringPutsFormattedPriceBeforeCurrencyCode()
	{
		var p = new InappProduct { productIdentifier = "coins", title = "Coins", description = "100 coins", price = "0.99", currencySymbol = "$", currencyCode = "USD", formattedPrice = "$0.99" };
		Assert.Equal("<InappProduct>\nID: coins\nTitle: Coins\nDescription: 100 coins\nPrice: 0.99\nCurrency Symbol: $\nFormatted Price: $0.99\nCurrency Code: USD", p.ToString());
	}
}
