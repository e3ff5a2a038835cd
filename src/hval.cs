// hvar 算出的值
public class hval
{
	public float _f;
}
