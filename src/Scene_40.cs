/*
 * Sets stage 40's base values, then each frame runs base.Update() and passes each raised wave's
 * lineup to Monster. Waves 0 to 3 scale HP by 0.5, 0.8, 1 and 1.2. Wave 4 picks its round by
 * MonsterTime, and round 0 is tagged "Boss".
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage 40: monster base at 80000 HP and 2000 attack. The final wave is a Mon10 Boss round, then a round
/// that requires isWin to be false.
/// </summary>
public class Scene_40 : SceneRoot
{
    protected override void Start()
    {
        HPRoot = 80000;
        AttackRoot = 2000;
        MonLV = 40;
        base.Start();
        isMonsterTimes = true;
    }
    protected override void Update()
    {
        base.Update();
        if (isMonsters[0])
        {
            Monster(0, "Mon8", (int)(Mon8HP * 0.5f), Mon8Attack, "Mon9", (int)(Mon9HP * 0.5f), Mon9Attack, "Mon6", (int)(Mon6HP * 0.5f), Mon6Attack, "Monster");
        }
        if (isMonsters[1])
        {
            Monster(1, "Mon7", (int)(Mon7HP * 0.8f), Mon7Attack, "Mon8", (int)(Mon8HP * 0.8f), Mon8Attack, "Mon6", (int)(Mon6HP * 0.8f), Mon6Attack, "Monster");
        }
        if (isMonsters[2])
        {
            Monster(2, "Mon9", Mon9HP, Mon9Attack, "Mon8", Mon8HP, Mon8Attack, "Mon5", Mon5HP, Mon5Attack, "Monster");
        }
        if (isMonsters[3])
        {
            Monster(3, "Mon6", (int)(Mon6HP * 1.2f), Mon6Attack, "Mon7", (int)(Mon7HP * 1.2f), Mon7Attack, "Mon5", (int)(Mon5HP * 1.2f), Mon5Attack, "Monster");
        }
        if (isMonsters[4] && MonsterTime == 0)
        {
            // The Boss slot is Mon10 with HP times 8 and attack times 2, both integer products.
            Monster(4, "Mon7", Mon7HP, Mon7Attack, "Mon8", Mon8HP, Mon8Attack, "Mon10", Mon10HP * 8, Mon10Attack * 2, "Boss");
        }
        if (isMonsters[4] && MonsterTime == 1 && !isWin)
        {
            Monster(4, "Mon9", Mon9HP, Mon9Attack, "Mon6", Mon6HP, Mon6Attack, "Mon5", Mon5HP, Mon5Attack, "Monster");
            // Only this round clears isMonsterTimes.
            isMonsterTimes = false;
        }
    }
}
