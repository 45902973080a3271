using UnityEngine;

/// <summary>
/// Weighted picks over an array of weights: each returns an index, and a weight of 0 is never
/// chosen.
/// </summary>
public static class RandomExtension
{
    /// <summary>
    /// One draw over the summed weights; the index it falls in is returned.
    /// </summary>
    public static int WeightedFloatsSingleRoll(float[] weights)
    {
        float sum = 0f;
        for (int i = 0; i < weights.Length; i++)
        {
            sum += weights[i];
        }

        float roll = Random.Range(0f, sum);
        float cumulative = 0f;
        for (int i = 0; i < weights.Length; i++)
        {
            cumulative += weights[i];
            if (weights[i] > 0f && roll <= cumulative)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Draws a uniform index and keeps it with probability weight / largest weight, drawing again
    /// until one is kept.
    /// </summary>
    public static int WeightedFloatsMultipleRolls(float[] weights)
    {
        float largest = 0f;
        for (int i = 0; i < weights.Length; i++)
        {
            largest = Mathf.Max(largest, weights[i]);
        }

        while (true)
        {
            int index = Random.Range(0, weights.Length);
            if (Random.Range(0f, largest) < weights[index])
            {
                return index;
            }
        }
    }

    /// <summary>
    /// Fitness proportionate (roulette wheel) selection: the single roll.
    /// </summary>
    public static int FitnessProportionateSelection(float[] weights)
    {
        return WeightedFloatsSingleRoll(weights);
    }
}
