/*
 * Sets stage 32's base values, then each frame runs base.Update() and sends each raised wave's
 * lineup to Monster. HP scales per wave at 0.5, 0.8, 1 and 1.2 with attack unchanged. Wave 4
 * chooses its round from MonsterTime, and both of its rounds scale HP and attack by 1.5.
 */
using UnityEngine;

/// <summary>
/// Stage 32: monster base at 25000 HP and 1500 attack. The final wave comes in two rounds.
/// </summary>
public class Scene_32 : SceneRoot
{
    protected override void Start()
    {
        HPRoot = 25000;
        AttackRoot = 1500;
        MonLV = 32;
        base.Start();
        isMonsterTimes = true;
    }
    protected override void Update()
    {
        base.Update();
        if (isMonsters[0])
        {
            // HP is halved and truncated: a Mon7HP of 999 gives 499.5, stored as 499.
            Monster(0, "Mon7", (int)(Mon7HP * 0.5f), Mon7Attack, "Mon4", (int)(Mon4HP * 0.5f), Mon4Attack, "Mon5", (int)(Mon5HP * 0.5f), Mon5Attack, "Monster");
        }
        if (isMonsters[1])
        {
            Monster(1, "Mon6", (int)(Mon6HP * 0.8f), Mon6Attack, "Mon3", (int)(Mon3HP * 0.8f), Mon3Attack, "Mon4", (int)(Mon4HP * 0.8f), Mon4Attack, "Monster");
        }
        if (isMonsters[2])
        {
            Monster(2, "Mon2", Mon2HP, Mon2Attack, "Mon2", Mon2HP, Mon2Attack, "Mon8", Mon8HP, Mon8Attack, "Monster");
        }
        if (isMonsters[3])
        {
            Monster(3, "Mon6", (int)(Mon6HP * 1.2f), Mon6Attack, "Mon5", (int)(Mon5HP * 1.2f), Mon5Attack, "Mon7", (int)(Mon7HP * 1.2f), Mon7Attack, "Monster");
        }
        if (isMonsters[4] && MonsterTime == 0)
        {
            // Attack also goes through a 1.5 float and an int cast here, so an attack of 333 gives
            // 499.5 and becomes 499.
            Monster(4, "Mon3", (int)(Mon3HP * 1.5f), (int)(Mon3Attack * 1.5f), "Mon7", (int)(Mon7HP * 1.5f), (int)(Mon7Attack * 1.5f), "Mon8", (int)(Mon8HP * 1.5f), (int)(Mon8Attack * 1.5f), "Monster");
        }
        if (isMonsters[4] && MonsterTime == 1)
        {
            Monster(4, "Mon5", (int)(Mon5HP * 1.5f), (int)(Mon5Attack * 1.5f), "Mon4", (int)(Mon4HP * 1.5f), (int)(Mon4Attack * 1.5f), "Mon4", (int)(Mon4HP * 1.5f), (int)(Mon4Attack * 1.5f), "Monster");
            // Only round 1 clears isMonsterTimes, so round 0 leaves it set.
            isMonsterTimes = false;
        }
    }
}
