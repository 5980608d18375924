/// <summary>
/// Plain data holder for a prize: its type, a knife index and a coin amount.
/// </summary>
public class PrizeParams
{
	public PrizeType prizeType;
	public int knifeIndex;
	public int coinsAmount;

}
