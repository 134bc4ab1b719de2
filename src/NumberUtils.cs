/*
 * Multiplies BigIntegers by fractional factors in integer arithmetic: the factor is scaled by a
 * power of ten to a whole number, the BigInteger is multiplied by it, and the product is divided
 * by the same power. MathUtils.FloatMoreTen picks the power; PowBigInt and double2bigint build the
 * two integers.
 */
using System.Globalization;
using System.Numerics;

public static partial class NumberUtils
{
	public static BigInteger Mutifloat(this BigInteger n, float x)
	{
		var n1 = n;
		var tenMoreInt = (long)MathUtils.FloatMoreTen(x);
		var tenMoreIntToBigInt = 10f.PowBigInt((int)tenMoreInt);
		n1 = BigInteger.Multiply(n, float2bigint(x, tenMoreInt)) / tenMoreIntToBigInt;
		return n1;
	}
	
	public static BigInteger MutiDouble(this BigInteger n, string _x)
	{
		var n1 = n;
		var tenMoreInt = 0;
		var tt = 0;
		double x = 0;
		// Only a lowercase 'e' is split on. The exponent part shifts the product: up by a positive
		// one, down by a negative one.
		if(_x.Contains("e"))
		{
			var arr = _x.Split('e');
			x = double.Parse(arr[0], CultureInfo.InvariantCulture);
			tt = (int)float.Parse(arr[1], CultureInfo.InvariantCulture);
			tenMoreInt = MathUtils.FloatMoreTen(x);
		}
		else
		{
			x = double.Parse(_x, CultureInfo.InvariantCulture);
			tenMoreInt = MathUtils.FloatMoreTen(x);
		}
		
		var tenMoreIntToBigInt = 10f.PowBigInt(tenMoreInt);
		n1 = BigInteger.Multiply(n, double2bigint(x, tenMoreInt)) * 10f.PowBigInt(tt) / (tenMoreIntToBigInt * 10f.PowBigInt(-tt));
		return n1;
	}
	
	public static float DivideToFloat(this BigInteger d1, BigInteger d2)
	{
		// |d1/d2| to six decimals.
		var a = MathUtils.Abs(d1 * 1000000 / d2);
		float result = (float)a / 1000000;
		return result;
	}

	private static BigInteger MultiplyReverse(BigInteger n, BigInteger x)
	{
		var n1 = n;
		// Computes |n·1000/x/1000| with integer division at each step, keeping the last six
		// digits: n=7, x=2 gives 7000/2=3500, then 3.
		n1 = n1 * 1000;
		n1 /= x;
		n1 /= 1000;
		n1 = MathUtils.Abs(n1);
		n1 = n1 % 1000000;
		return n1;
	}
	
	public static BigInteger PowBigInt(this float n, int x)
	{
		// The float receiver is ignored: the result is 10 to the power x, and 1 when x is zero or
		// negative.
		BigInteger result = System.Numerics.BigInteger.One;
		for (int i = 0; i < x; i++)
		{
			result = System.Numerics.BigInteger.Multiply(result, 10);
		}

		return result;
	}

	/// <summary>
	/// x times 10^ten, truncated to a whole number.
	/// </summary>
	public static BigInteger float2bigint(float x, long ten)
	{
		return double2bigint(x, (int)ten);
	}

	public static BigInteger double2bigint(double x, int ten)
	{
		decimal d = (decimal)x;
		for (int i = 0; i < ten; i++)
		{
			d *= 10;
		}
		// Truncation drops digits left over after scaling: x=1.257, ten=2 gives 125.7, then 125.
		return new BigInteger(decimal.Truncate(d));
	}
}
