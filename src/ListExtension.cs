using UnityEngine;

public static class ListExtension
{
    /// <summary>
    /// Removes a random item from the list and returns it.
    /// </summary>
    public static T GetAndRemoveRandomItem<T>(this Boo.Lang.List<T> list)
    {
        int index = Random.Range(0, list.Count);
        T item = list[index];
        list.RemoveAt(index);

        return item;
    }
}
