using Xunit;

public class SlipTests
{
	[Fact]
	public void CachedDataKeepsEveryRowWhileAFilterShowsTheAllItemsEntry()
	{
		MainForm form = Harness.NewMainForm();
		BaseForm screen = Harness.Draw(form, Context.CachedData);
		string all = Harness.Get<string>(screen, "allItemsText");
		string[] filters = Harness.Get<string[]>(screen, "selectedFilters");
		filters[0] = all;
		filters[1] = all;
		filters[2] = "C";
		Assert.True((bool)Harness.Call(screen, "IsRowVisible", "A,B,C,3,4,5,6,7,8,1125025751"));
		Assert.False((bool)Harness.Call(screen, "IsRowVisible", "A,B,X,3,4,5,6,7,8,1125025751"));
	}
}
