/*
 * Holds one store product's identifier, text and price fields as plain strings. ToString prints
 * them one per line, with the formatted price listed before the currency code.
 */
using UnityEngine;

public class InappProduct
{
	public string productIdentifier;
	public string title;
	public string description;
	public string price;
	public string currencySymbol;
	public string currencyCode;
	public string formattedPrice;
	
	public override string ToString ()
	{
		return string.Format ("<InappProduct>\nID: {0}\nTitle: {1}\nDescription: {2}\nPrice: {3}\nCurrency Symbol: {4}\nFormatted Price: {5}\nCurrency Code: {6}", productIdentifier, title, description, price, currencySymbol, formattedPrice, currencyCode);
	}
}
