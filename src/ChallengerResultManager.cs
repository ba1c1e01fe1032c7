using UnityEngine;

/// <summary>The results screen's medal targets and the stars of the last play.</summary>
public class ChallengerResultManager : MonoBehaviour
{
    public UILabel LblTargets;

    public void initFromChallenger(ChallengerBase challenger, bool animated)
    {
        LblTargets.text = string.Format("Bronze {0}\nSilver {1}\nGold {2}\nStars {3}/3", challenger.formatValue(challenger.targets.bronze),
            challenger.formatValue(challenger.targets.silver), challenger.formatValue(challenger.targets.gold), challenger.starsAcquiredForLastPlay);
    }
}
