/*
 * Shows the player's progress through the current level as a slider between the XP totals of the
 * previous and current levels, using a quadratic XP curve.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelProgressController : MonoBehaviour
{
    public Slider slider;
    public Text levelText;
    // Use this for initialization
    void Start()
    {
        // Example: at level 3 the minimum is the total for 2 (140) and the maximum the total for 3
        // (260).
        slider.minValue = CalculateXpsForNextLevel(MasterDataSaver.level - 1);
        slider.maxValue = CalculateXpsForNextLevel(MasterDataSaver.level);
        if (MasterDataSaver.nXps > slider.maxValue)
        {
            slider.value = slider.maxValue;
        }
        else
        {
            slider.value = MasterDataSaver.nXps;
        }
        levelText.text = MasterDataSaver.level.ToString();
    }
    /// <summary>
    /// Any level below 1 needs 0. Otherwise, with n equal to level minus 1, the result is 40 plus
    /// 100n plus 20 times n(n-1)/2. Level 1 gives 40, level 2 gives 140, and level 3 gives 40 + 200
    /// + 20 = 260.
    /// </summary>
    public static int CalculateXpsForNextLevel (int level)
    {
        if (level < 1)
        {
            return 0;
        }
        int xpsNeededForLevel = level-1;

        int constantFactor  = 40;
        int secondConstant = 100; //second constant is added for each incremental level
        int incrementFactor = 20; //linear increment of 20 xp per level gained 
        int answer = constantFactor+
                     xpsNeededForLevel*secondConstant+
                     incrementFactor*((xpsNeededForLevel * (xpsNeededForLevel-1))/2);
        return answer;
    }
}
