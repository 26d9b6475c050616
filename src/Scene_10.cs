/*
 * Sets stage ten's base HP to 1200, attack to 500 and level to 10 before base.Start, and turns
 * isMonsterTimes on after it. Each frame, every flagged slot calls Monster with a mix of Mon1 to
 * Mon3 entries.
 */
using UnityEngine;

public class Scene_10: SceneRoot
{
    protected override void Start()
    {
        HPRoot = 1200;
        AttackRoot = 500;
        MonLV = 10;

        base.Start();
        isMonsterTimes = true;
    }

    protected override void Update()
    {
        base.Update();

        if (isMonsters[0])
        {
            Monster(0, "Mon3", Mon3HP, Mon3Attack, "Mon3", Mon3HP, Mon3Attack, "Mon3", Mon3HP, Mon3Attack, "Monster");
        }

        if (isMonsters[1])
        {
            Monster(1, "Mon3", Mon3HP, Mon3Attack, "Mon2", Mon2HP, Mon2Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
        }

        if (isMonsters[2])
        {
            Monster(2, "Mon3", Mon3HP, Mon3Attack, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Monster");
        }

        if (isMonsters[3])
        {
            Monster(3, "Mon3", Mon3HP, Mon3Attack, "Mon1", Mon1HP, Mon1Attack, "Mon3", Mon3HP, Mon3Attack, "Monster");
        }

        if (isMonsters[4]&&MonsterTime==0)
        {
            // MonsterTime 0 gives slot 4 a Boss-tagged Mon4 with a fixed 2400 HP and 700 attack.
            // MonsterTime 1, unless isWin is set, puts Mon1 in that place and clears
            // isMonsterTimes.
            Monster(4, "Mon3", Mon3HP, Mon3Attack, "Mon2", Mon2HP, Mon2Attack, "Mon4", 2400, 700, "Boss");
        }

        if (isMonsters[4] && MonsterTime == 1 && !isWin)
        {
            Monster(4, "Mon3", Mon3HP, Mon3Attack, "Mon2", Mon2HP, Mon2Attack, "Mon1", Mon1HP, Mon1Attack, "Monster");
            isMonsterTimes = false;
        }
    }
}
