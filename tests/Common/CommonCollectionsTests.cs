/*
 * Tests an observable view that writes its edits back to a plain list, a filtered view that
 * follows an ObservableCollection, and AdvList, which consults add and remove previews and reports
 * block moves through a callback.
 */
using System.Collections.ObjectModel;
using SolveLix.Common.Collections;

namespace CodeCruiser.Tests.Common;

public class CommonCollectionsTests
{
    [Fact]
    public void ObservableView_WritesEditsBackToTheModelList()
    {
        var model = new List<int> { 1, 2 };
        // Worked example: the model starts as [1,2]; Add "3" gives [1,2,3], Insert at 0 gives
        // [0,1,2,3], Remove "1" gives [0,2,3], and Move(0,2) gives [2,3,0].
        var view = model.ToObservable(i => i.ToString(), int.Parse);

        view.Add("3");
        view.Insert(0, "0");
        view.Remove("1");
        view.Move(0, 2);

        Assert.Equal(new[] { 2, 3, 0 }, model);
        Assert.Equal(new[] { "2", "3", "0" }, view);
    }

    [Fact]
    public void FilteredView_FollowsTheObservableSource()
    {
        var source = new ObservableCollection<int> { 1, 2, 3 };
        // The filter keeps odd values: [1,2,3] shows [1,3], adding 5 gives [1,3,5], and removing 1
        // gives [3,5].
        var view = source.ToObservable(i => i, i => i, i => i % 2 == 1);

        source.Add(5);
        source.Remove(1);

        Assert.Equal(new[] { 3, 5 }, view);
    }

    [Fact]
    public void AdvList_HonoursPreviewsAndMovesBlocks()
    {
        var backing = new List<string> { "a", "b", "c", "d" };
        var moves = new List<(int, int, int)>();
        // The previews refuse adding "x" and removing "a", so backing is still a,b,c,d when
        // MoveItems moves the block a,b behind c,d.
        var list = new AdvList<string>(backing, s => s != "x", s => s != "a",
            move: (count, from, to, _) => moves.Add((count, from, to)));

        list.Add("x");
        list.Remove("a");
        list.MoveItems(2, 0, 2);

        Assert.Equal(new[] { "c", "d", "a", "b" }, backing);
        Assert.Equal(new[] { (2, 0, 2) }, moves);
    }
}
