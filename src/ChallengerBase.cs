/*
 * Loads the challenges once from the "challengers" data rows into a static list that every later
 * call reuses. Results are not held in the objects but read from PlayerPrefs under keys built from
 * each ID, so stars, medals and bests are worked out again on each access. compareValue turns
 * every medal test into one "at least as good" check by flipping the comparison for types where
 * less is better.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A challenge of a level with its bronze, silver and gold targets. A landing saves the play as
/// "last_ID", the best as "record_ID" and, from the second try on, the best before it as "prevrecord_ID".
/// </summary>
public class ChallengerBase
{
    public enum ChallengerType { HighPoint, FastSpeed, SoftLand, Planing, ShorterLand, FastLand, FastTimeTakeOff, Airport2Airport, StopHere, Wheeling, Slalom, CloseCall }

    public class Targets
    {
        public string ID;
        public float bronze, silver, gold;
        /// <summary>
        /// Each of these reads returns -1 when its key is missing, so an untried challenge shows -1
        /// here.
        /// </summary>
        public float lastPlay { get { return PlayerPrefs.GetFloat("last_" + ID, -1); } }
        public float lastRecord { get { return PlayerPrefs.GetFloat("prevrecord_" + ID, -1); } }
        public float userRecord { get { return PlayerPrefs.GetFloat("record_" + ID, -1); } }
    }

    /// <summary>
    /// For the types in this list a lower value ranks higher, so compareValue swaps its operands
    /// for them.
    /// </summary>
    static readonly ChallengerType[] lessIsBetter = { ChallengerType.SoftLand, ChallengerType.ShorterLand, ChallengerType.FastLand, ChallengerType.FastTimeTakeOff, ChallengerType.Airport2Airport, ChallengerType.StopHere, ChallengerType.Slalom, ChallengerType.CloseCall };
    static readonly ChallengerType[] timed = { ChallengerType.FastLand, ChallengerType.FastTimeTakeOff, ChallengerType.Airport2Airport, ChallengerType.Wheeling, ChallengerType.Slalom };
    static readonly Dictionary<ChallengerType, string> units = new Dictionary<ChallengerType, string> { { ChallengerType.FastSpeed, "km/h" }, { ChallengerType.SoftLand, "ft/min" }, { ChallengerType.Planing, "km" } };
    static List<ChallengerBase> challengers;

    public string ID;
    public int level;
    public ChallengerType type;
    public Targets targets;

    public static List<ChallengerBase> getAllChallengers()
    {
        if (challengers == null)
        {
            // The columns are ID, level, type name, then bronze, silver and gold. A type name that
            // is not in the enum makes Enum.Parse throw.
            challengers = GameData.Rows("challengers").Select(r => new ChallengerBase
            {
                ID = r[0],
                level = int.Parse(r[1]),
                type = (ChallengerType)System.Enum.Parse(typeof(ChallengerType), r[2]),
                targets = new Targets { ID = r[0], bronze = GameData.Number(r[3]), silver = GameData.Number(r[4]), gold = GameData.Number(r[5]) }
            }).ToList();
        }
        return challengers;
    }

    public static List<ChallengerBase> getChallengers(int level)
    {
        return getAllChallengers().Where(c => c.level == level).ToList();
    }

    public static int getSumOfStarsOf(IEnumerable<ChallengerBase> list)
    {
        return list.Sum(c => c.triedAtLeastOnce ? c.starsFor(c.targets.userRecord) : 0);
    }

    /// <summary>The best record of all the challenges of a type, or "-" when none was tried.</summary>
    public static string getBestOf(ChallengerType type)
    {
        var tried = getAllChallengers().Where(c => c.type == type && c.triedAtLeastOnce).ToList();
        if (tried.Count == 0) return "-";
        // Starts from the first record and keeps any better one, using each challenge type's own
        // order. All of them share the type, so the first one formats the result.
        float best = tried[0].targets.userRecord;
        foreach (ChallengerBase c in tried)
        {
            if (c.compareValue(c.targets.userRecord, best) > 0) best = c.targets.userRecord;
        }
        return tried[0].formatValue(best);
    }

    public static void ResetAll()
    {
        foreach (ChallengerBase c in getAllChallengers())
        {
            PlayerPrefs.DeleteKey("last_" + c.ID);
            PlayerPrefs.DeleteKey("record_" + c.ID);
            PlayerPrefs.DeleteKey("prevrecord_" + c.ID);
        }
    }

    public bool triedAtLeastOnce
    {
        // Only the record key counts here; a last_ID key alone does not make a challenge tried.
        get { return PlayerPrefs.HasKey("record_" + ID); }
    }

    public int starsAcquiredForLastPlay
    {
        get { return triedAtLeastOnce ? starsFor(targets.lastPlay) : 0; }
    }

    public bool hasGold() { return triedAtLeastOnce && hasGold(targets.userRecord); }
    public bool hasSilver() { return triedAtLeastOnce && hasSilver(targets.userRecord); }
    public bool hasBronze() { return triedAtLeastOnce && hasBronze(targets.userRecord); }
    public bool hasGold(float value) { return compareValue(value, targets.gold) >= 0; }
    public bool hasSilver(float value) { return compareValue(value, targets.silver) >= 0; }
    public bool hasBronze(float value) { return compareValue(value, targets.bronze) >= 0; }

    int starsFor(float value)
    {
        // Example for SoftLand with gold 100, silver 200 and bronze 300: a value of 150 compares
        // to gold as 100.CompareTo(150), which is below zero. It then compares to silver as
        // 200.CompareTo(150), which is above zero, so it earns 2 stars.
        return hasGold(value) ? 3 : hasSilver(value) ? 2 : hasBronze(value) ? 1 : 0;
    }

    /// <summary>Below zero when the first value is worse than the second: less is better for times and distances to keep short.</summary>
    public int compareValue(float first, float second)
    {
        return lessIsBetter.Contains(type) ? second.CompareTo(first) : first.CompareTo(second);
    }

    public string formatValue(float value)
    {
        if (timed.Contains(type)) return Master.FormatTime(value);
        string unit;
        // Example: Planing at 12.34 prints "12.3 km", using the decimal mark of Master.AppCulture.
        // FastSpeed gets "km/h", and untimed types with no unit of their own get "m".
        return string.Format(Master.AppCulture, "{0:0.#} {1}", value, units.TryGetValue(type, out unit) ? unit : "m");
    }
}
