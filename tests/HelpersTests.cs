/*
 * Checks the random pickers, the list and transform helpers, SDKResponse status and text, and
 * FloorWaypoint links, including their empty and end cases.
 */
using System.Collections.Generic;
using System.Linq;
using Sdk;
using UnityEngine;
using Xunit;

public class HelpersTests
{
    [Fact]
    public void HelpersServeTheirCallers()
    {
        var array = new[] { 1, 2, 3, 4 };
        Assert.Contains(array.RandomItem(), array);
        // Asking six from four items is checked only for membership; three picks with true give
        // exactly three.
        Assert.True(array.RandomArray(6).All(array.Contains));
        Assert.Equal(3, array.RandomArray(3, true).Length);
        Assert.False(array.Contains(5));
        var list = new List<string> { "a", "b" };
        Assert.Contains(list.RandomItem(), list);
        // An empty list gives null rather than throwing.
        Assert.Null(new List<string>().RandomItem());
        Assert.Equal("b", list.LastItem());
        var yaw = QuaternionExtensions.RandomYRotation();
        Assert.True(yaw.x == 0 && yaw.z == 0);
        // The message "closed" maps to CANCELED, and a missing message prints as UNDEFINED.
        Assert.Equal(SDKStatus.CANCELED, new SDKResponse("ads", "closed").status);
        Assert.Equal("SDK: ads, status: SUCCESS, message: 'UNDEFINED'", new SDKResponse("ads", SDKStatus.SUCCESS).ToString());
    }

    [Fact]
    public void RulesOfTheHelpers()
    {
        var array = Enumerable.Range(0, 5).ToArray();
        var picks = Enumerable.Range(0, 20).Select(_ => (array.RandomArray(4), array.RandomArray(4, false))).ToList();
        // Four picks from five are distinct in both forms, and the test expects item 0 within
        // twenty tries of each.
        Assert.All(picks, p => Assert.Equal((4, 4), (p.Item1.Distinct().Count(), p.Item2.Distinct().Count())));
        Assert.True(picks.Any(p => p.Item1.Contains(0)) && picks.Any(p => p.Item2.Contains(0)));

        var list = new List<string> { "a", null, null, "b", null };
        // Returns the count of nulls removed, here 3, and compacts the list in order.
        Assert.Equal(3, list.CheckEmptyItems());
        Assert.Equal(new[] { "a", "b" }, list);

        var parent = new GameObject("parent");
        var children = Enumerable.Range(0, 4).Select(i => new GameObject("child" + i)).ToArray();
        foreach (var child in children) child.transform.SetParent(parent.transform);
        // Childs leaves out the first child: four children give child1 to child3.
        Assert.Equal(children.Skip(1).Select(c => c.transform), parent.transform.Childs());

        var points = Enumerable.Range(0, 3).Select(i => new GameObject("wp" + i).AddComponent<FloorWaypoint>()).ToArray();
        points[0].SetNextWaypoint(points[1]);
        points[1].SetPreviousWaypoint(points[0]);
        points[1].SetNextWaypoint(points[2]);
        points[2].SetPreviousWaypoint(points[1]);
        // At the ends the links turn back: the last point's next and the first point's previous
        // are both points[1], and isNextWaypointExist is false at the end.
        Assert.Same(points[1], points[2].GetNextWaypoint());
        Assert.Same(points[1], points[0].GetPreviousWaypoint());
        Assert.Same(points[2], points[1].GetNextWaypoint());
        Assert.False(points[2].isNextWaypointExist());
    }
}
