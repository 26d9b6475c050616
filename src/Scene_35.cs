/*
 * Sets stage 35's base values, then each frame runs base.Update() and sends the lineup for each
 * raised flag in isMonsters to Monster. Waves 0 to 3 scale HP by 0.5, 0.8, 1 and 1.2. Wave 4 is
 * chosen by MonsterTime, and its round 0 is tagged "Boss".
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Stage 35: monster base at 40000 HP and 1500 attack. The final wave is a Boss round, followed by one more
/// round only while isWin is false.
/// </summary>
public class Scene_35 : SceneRoot
{
    protected override void Start()
    {

        HPRoot = 40000;
        AttackRoot = 1500;
        MonLV = 35;
        base.Start();
        isMonsterTimes = true;
    }
    protected override void Update()
    {
        base.Update();
        if (isMonsters[0])
        {
            // Wave 0 uses three Mon4 at half HP, truncated: a Mon4HP of 701 gives 350.
            Monster(0, "Mon4", (int)(Mon4HP * 0.5f), Mon4Attack, "Mon4", (int)(Mon4HP * 0.5f), Mon4Attack, "Mon4", (int)(Mon4HP * 0.5f), Mon4Attack, "Monster");
        }
        if (isMonsters[1])
        {
            Monster(1, "Mon7", (int)(Mon7HP * 0.8f), Mon7Attack, "Mon5", (int)(Mon5HP * 0.8f), Mon5Attack, "Mon6", (int)(Mon6HP * 0.8f), Mon6Attack, "Monster");
        }
        if (isMonsters[2])
        {
            Monster(2, "Mon4", Mon4HP, Mon4Attack, "Mon8", Mon8HP, Mon8Attack, "Mon7", Mon7HP, Mon7Attack, "Monster");
        }
        if (isMonsters[3])
        {
            Monster(3, "Mon8", (int)(Mon8HP * 1.2f), Mon8Attack, "Mon6", (int)(Mon6HP * 1.2f), Mon6Attack, "Mon5", (int)(Mon5HP * 1.2f), Mon5Attack, "Monster");
        }
        if (isMonsters[4] && MonsterTime == 0)
        {
            // The Boss slot is Mon9 with HP times 6 and attack times 2, both integer products.
            Monster(4, "Mon3", Mon3HP, Mon3Attack, "Mon8", Mon8HP, Mon8Attack, "Mon9", Mon9HP * 6, Mon9Attack * 2, "Boss");
        }
        if (isMonsters[4] && MonsterTime == 1 && !isWin)
        {
            Monster(4, "Mon4", Mon4HP, Mon4Attack, "Mon7", Mon7HP, Mon7Attack, "Mon6", Mon6HP, Mon6Attack, "Monster");
            // Only this round clears isMonsterTimes, and it runs only while isWin is false.
            isMonsterTimes = false;
        }
    }
}
