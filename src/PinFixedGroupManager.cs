using System.Collections.Generic;
using UnityEngine;

/// <summary>Groups pins by cells of the map, so that pins whose labels may collide are found together.</summary>
public class PinFixedGroupManager
{
    readonly int rows;
    readonly int columns;
    public Dictionary<int, List<MapPin>> Groups = new Dictionary<int, List<MapPin>>();

    public PinFixedGroupManager(int rows, int columns)
    {
        this.rows = rows;
        this.columns = columns;
    }

    public void Add(MapPin pin)
    {
        int row = Mathf.Clamp(Mathf.FloorToInt((pin.Coordinate.x + 90) / 180 * rows), 0, rows - 1);
        int column = Mathf.Clamp(Mathf.FloorToInt((pin.Coordinate.y + 180) / 360 * columns), 0, columns - 1);
        List<MapPin> group;
        if (!Groups.TryGetValue(row * columns + column, out group))
        {
            Groups[row * columns + column] = group = new List<MapPin>();
        }
        group.Add(pin);
    }
}
