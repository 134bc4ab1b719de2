using System.Numerics;

public static class MathUtils
{
	/// <summary>
	/// The number of decimal places that make x a whole number: the power of ten to multiply it by.
	/// Example: 1.25 gives 2, 3 gives 0.
	/// </summary>
	public static int FloatMoreTen(double x)
	{
		decimal d = (decimal)x;
		int n = 0;
		while (d != decimal.Truncate(d))
		{
			d *= 10;
			n++;
		}
		return n;
	}

	public static BigInteger Abs(BigInteger n)
	{
		return BigInteger.Abs(n);
	}
}
