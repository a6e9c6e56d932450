/*
 * Invariant-culture parsing that never throws: a bad float gives 0, and an int falls back to the
 * float parse cut toward zero, so "2.7" gives 2.
 */
using System.Globalization;

public static class NHelper
{
	public static float ParseFloat (string s)
	{
		float value;
		float.TryParse (s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		return value;
	}

	public static int ParseInt (string s)
	{
		int value;
		if (!int.TryParse (s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) {
			value = (int)ParseFloat (s);
		}
		return value;
	}
}
