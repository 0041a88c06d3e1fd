using Xunit;

/// <summary>The hand rules that the card tables rest on, called directly (card id = rank * 4 + suit, rank 0 the ace).</summary>
public class RuleTests
{
	[Fact]
	public void PokerFullHouseTakesTheHigherOfTwoTriples()
	{
		// three twos and three kings: kings full of twos
		List<int> best = PokerData.findMaxType(new List<int> { 4, 5, 6, 20, 48, 49, 50 });
		Assert.Equal(PokerData.FULL_HOUSE, best[0]);
		Assert.Equal(new[] { 48, 49, 50 }, best.Skip(3));
	}

	[Fact]
	public void MaubinhThreeStraightsAreFoundWhereTheLowestFirstSplitFails()
	{
		// 2-3-4 | 3-4-5-6-7 | 8-9-10-J-Q, mixed suits
		MaubinhChiChecker.ChiStatus status = MaubinhChiChecker.checkThangTrang(new List<int> { 4, 9, 14, 8, 13, 16, 21, 26, 28, 33, 38, 43, 44 });
		Assert.Equal(MaubinhChiChecker.BINH_BA_SANH, status.mBinhState);
	}

	[Fact]
	public void MaubinhThreeFlushesAreFoundInAnEightAndAFiveCardSuit()
	{
		// eight spades (A 3 5 7 9 J Q K) and five hearts (2 3 4 6 8), one pair
		MaubinhChiChecker.ChiStatus status = MaubinhChiChecker.checkThangTrang(new List<int> { 0, 8, 16, 24, 32, 40, 44, 48, 5, 9, 13, 21, 29 });
		Assert.Equal(MaubinhChiChecker.BINH_BA_THUNG, status.mBinhState);
		List<int> rows = status.mLstCardId;
		Assert.True(new[] { rows.Take(3), rows.Skip(3).Take(5), rows.Skip(8) }.All(row => row.Select(c => c % 4).Distinct().Count() == 1));
	}
}
