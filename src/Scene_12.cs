/*
 * Sets stage twelve's base HP to 1400, attack to 500 and level to 12 before base.Start, and turns
 * isMonsterTimes on after it. Each frame, every flagged slot calls Monster with three name, HP and
 * attack entries tagged Monster.
 */
using UnityEngine;

public class Scene_12: SceneRoot
{
    protected override void Start()
    {
        HPRoot = 1400;
        AttackRoot = 500;
        MonLV = 12;

        base.Start();
        isMonsterTimes = true;
    }

    protected override void Update()
    {
        base.Update();

        if (isMonsters[0])
        {
            Monster(0, "Mon3", Mon3HP, Mon3Attack, "Mon3", Mon3HP, Mon3Attack, "Mon1", Mon1HP, Mon1Attack, "Monster");
        }

        if (isMonsters[1])
        {
            Monster(1, "Mon3", Mon3HP, Mon3Attack, "Mon2", Mon2HP, Mon2Attack, "Mon4", Mon4HP, Mon4Attack, "Monster");
        }

        if (isMonsters[2])
        {
            Monster(2, "Mon4", Mon4HP, Mon4Attack, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Monster");
        }

        if (isMonsters[3])
        {
            Monster(3, "Mon3", Mon3HP, Mon3Attack, "Mon2", Mon2HP, Mon2Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
        }

        if (isMonsters[4] && MonsterTime == 0)
        {
            // Both slot-4 passes use stats scaled by 1.5 and truncated, so for example 1000 HP
            // becomes 1500. The MonsterTime 0 pass ends with Mon3 and the MonsterTime 1 pass ends
            // with Mon4.
            Monster(4, "Mon4", (int)(Mon4HP * 1.5f), (int)(Mon4Attack * 1.5f), "Mon2", (int)(Mon2HP * 1.5f), (int)(Mon2Attack * 1.5f), "Mon3", (int)(Mon3HP * 1.5f), (int)(Mon3Attack * 1.5f), "Monster");
        }

        if (isMonsters[4] && MonsterTime == 1)
        {
            Monster(4, "Mon1", (int)(Mon1HP * 1.5f), (int)(Mon1Attack * 1.5f), "Mon2", (int)(Mon2HP * 1.5f), (int)(Mon2Attack * 1.5f), "Mon4", (int)(Mon4HP * 1.5f), (int)(Mon4Attack * 1.5f), "Monster");
            // Cleared on any frame where slot 4 is flagged and MonsterTime is 1; isWin is not
            // consulted here.
            isMonsterTimes = false;
        }
    }
}
