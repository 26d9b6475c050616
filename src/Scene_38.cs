/*
 * Sets stage 38's base values, then each frame runs base.Update() and sends each raised wave in
 * isMonsters to Monster. Waves 0 to 3 scale HP by 0.5, 0.8, 1 and 1.2 while attack stays at base.
 * Wave 4 selects one of three lineups by MonsterTime, with no "Boss" tag.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage 38: monster base at 60000 HP and 2000 attack. The final wave runs three rounds at base stats.
/// </summary>
public class Scene_38 : SceneRoot
{

    protected override void Start()
    {

        HPRoot = 60000;
        AttackRoot = 2000;
        MonLV = 38;
        base.Start();
        isMonsterTimes = true;
    }
    protected override void Update()
    {
        base.Update();
        if (isMonsters[0])
        {
            // HP is halved and truncated: a Mon9HP of 1201 gives 600.5, stored as 600.
            Monster(0, "Mon6", (int)(Mon6HP * 0.5f), Mon6Attack, "Mon9", (int)(Mon9HP * 0.5f), Mon9Attack, "Mon5", (int)(Mon5HP * 0.5f), Mon5Attack, "Monster");
        }
        if (isMonsters[1])
        {
            Monster(1, "Mon7", (int)(Mon7HP * 0.8f), Mon7Attack, "Mon6", (int)(Mon6HP * 0.8f), Mon6Attack, "Mon8", (int)(Mon8HP * 0.8f), Mon8Attack, "Monster");
        }
        if (isMonsters[2])
        {
            Monster(2, "Mon8", Mon8HP, Mon8Attack, "Mon4", Mon4HP, Mon4Attack, "Mon4", Mon4HP, Mon4Attack, "Monster");
        }
        if (isMonsters[3])
        {
            Monster(3, "Mon6", (int)(Mon6HP * 1.2f), Mon6Attack, "Mon4", (int)(Mon4HP * 1.2f), Mon4Attack, "Mon5", (int)(Mon5HP * 1.2f), Mon5Attack, "Monster");
        }
        if (isMonsters[4] && MonsterTime == 0)
        {
            // Wave 4 rounds pass stats unscaled.
            Monster(4, "Mon2", Mon2HP, Mon2Attack, "Mon8", Mon8HP, Mon8Attack, "Mon9", Mon9HP, Mon9Attack, "Monster");
        }
        if (isMonsters[4] && MonsterTime == 1)
        {
            Monster(4, "Mon5", Mon5HP, Mon5Attack, "Mon7", Mon7HP, Mon7Attack, "Mon3", Mon3HP, Mon3Attack, "Monster");
        }
        if (isMonsters[4] && MonsterTime == 2)
        {
            Monster(4, "Mon4", Mon4HP, Mon4Attack, "Mon8", Mon8HP, Mon8Attack, "Mon6", Mon6HP, Mon6Attack, "Monster");
            // Only the third round, MonsterTime 2, clears isMonsterTimes.
            isMonsterTimes = false;
        }
    }
}
