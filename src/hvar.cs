/*
 * Parses a number once with the invariant culture; each Result call ignores its argument and
 * returns a new hval holding that number.
 */
using System.Globalization;

// 數值字串 ("0.05") 解析成 hval
public class hvar
{
	float _f;

	public void Parse(string s)
	{
		_f = float.Parse(s, CultureInfo.InvariantCulture);
	}

	public hval Result(object o)
	{
		hval v = new hval();
		v._f = _f;
		return v;
	}
}
