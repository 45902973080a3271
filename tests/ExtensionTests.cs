/*
 * Checks the three weighted-roll methods of RandomExtension and the SetPivot extension for
 * RectTransform.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ExtensionTests
{
    public static IEnumerable<object[]> Rolls() => new[]
    {
        new object[] { (Func<float[], int>)RandomExtension.WeightedFloatsSingleRoll },
        new object[] { (Func<float[], int>)RandomExtension.WeightedFloatsMultipleRolls },
        new object[] { (Func<float[], int>)RandomExtension.FitnessProportionateSelection }
    };

    [Theory]
    [MemberData(nameof(Rolls))]
    public void WeightedRollsPickEveryPositiveWeightAndNoZero(Func<float[], int> roll)
    {
        // A fixed seed keeps the 2000 rolls repeatable.
        UnityEngine.Random.InitState(3);
        HashSet<int> picked = new HashSet<int>();

        for (int i = 0; i < 2000; i++)
        {
            picked.Add(roll(new[] { 0f, 2f, 0f, 0.1f, 0f }));
        }

        // Only indices 1 and 3 carry weight. Index 3 has about 0.1 / 2.1, near 5 percent, so in
        // 2000 rolls it must appear, while no zero weight may.
        Assert.Equal(new HashSet<int> { 1, 3 }, picked);
    }

    [Fact]
    public void SetPivotKeepsTheRectWhereItIsDrawn()
    {
        RectTransform rect = new GameObject("Rect", typeof(RectTransform)).GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(200f, 100f);
        rect.localPosition = new Vector3(10f, 20f, 0f);

        rect.SetPivot(new Vector2(0f, 1f));

        Assert.Equal(new Vector2(0f, 1f), rect.pivot);
        // Moving the pivot from the centre to the top-left shifts the anchored position by half
        // the size, (-100, +50), so (10, 20) becomes (-90, 70).
        Assert.Equal(new Vector2(-90f, 70f), rect.anchoredPosition);
    }
}
