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

	/// <summary>
	/// The coins a reward of a model gives for count: 100 a count.
	/// </summary>
	public static BigInteger CoinFormula(int rewardModelId, int count)
	{
		return new BigInteger(100) * count;
	}

	public static BigInteger Abs(BigInteger n)
	{
		return BigInteger.Abs(n);
	}
}
