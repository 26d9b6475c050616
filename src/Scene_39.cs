/*
 * Sets stage 39's base values, then each frame runs base.Update() and passes each raised wave's
 * lineup to Monster. HP scales by 0.5, 0.8, 1 and 1.2 over waves 0 to 3, and attack stays at base
 * until wave 4 doubles both stats.
 */
using UnityEngine;

/// <summary>
/// Stage 39: monster base at 70000 HP and 2000 attack. The final wave has two rounds at double stats.
/// </summary>
public class Scene_39 : SceneRoot
{
    protected override void Start()
    {
        HPRoot = 70000;
        AttackRoot = 2000;
        MonLV = 39;
        base.Start();
        isMonsterTimes = true;
    }
    protected override void Update()
    {
        base.Update();
        if (isMonsters[0])
        {
            Monster(0, "Mon6", (int)(Mon6HP * 0.5f), Mon6Attack, "Mon8", (int)(Mon8HP * 0.5f), Mon8Attack, "Mon9", (int)(Mon9HP * 0.5f), Mon9Attack, "Monster");
        }
        if (isMonsters[1])
        {
            Monster(1, "Mon5", (int)(Mon5HP * 0.8f), Mon5Attack, "Mon7", (int)(Mon7HP * 0.8f), Mon7Attack, "Mon6", (int)(Mon6HP * 0.8f), Mon6Attack, "Monster");
        }
        if (isMonsters[2])
        {
            Monster(2, "Mon8", Mon8HP, Mon8Attack, "Mon7", Mon7HP, Mon7Attack, "Mon6", Mon6HP, Mon6Attack, "Monster");
        }
        if (isMonsters[3])
        {
            // Wave 3 is three Mon8 at 1.2 HP, truncated: a Mon8HP of 1001 gives 1201.2, stored as
            // 1201.
            Monster(3, "Mon8", (int)(Mon8HP * 1.2f), Mon8Attack, "Mon8", (int)(Mon8HP * 1.2f), Mon8Attack, "Mon8", (int)(Mon8HP * 1.2f), Mon8Attack, "Monster");
        }
        if (isMonsters[4] && MonsterTime == 0)
        {
            // Doubling is integer multiplication, so there is no rounding.
            Monster(4, "Mon9", Mon9HP * 2, Mon9Attack * 2, "Mon7", Mon7HP * 2, Mon7Attack * 2, "Mon4", Mon4HP * 2, Mon4Attack * 2, "Monster");
        }
        if (isMonsters[4] && MonsterTime == 1)
        {
            Monster(4, "Mon8", Mon8HP * 2, Mon8Attack * 2, "Mon6", Mon6HP * 2, Mon6Attack * 2, "Mon4", Mon4HP * 2, Mon4Attack * 2, "Monster");
            // Only round 1 clears isMonsterTimes.
            isMonsterTimes = false;
        }
    }
}
