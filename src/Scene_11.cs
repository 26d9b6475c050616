/*
 * Sets stage eleven's base HP to 1200, attack to 500 and level to 11 before base.Start. It never
 * touches isMonsterTimes or MonsterTime, so slot 4 is called whenever its flag is set.
 */
using UnityEngine;

public class Scene_11: SceneRoot
{
    protected override void Start()
    {
        HPRoot = 1200;
        AttackRoot = 500;
        MonLV = 11;

        base.Start();
    }

    protected override void Update()
    {
        base.Update();

        if (isMonsters[0])
        {
            Monster(0, "Mon1", Mon1HP, Mon3Attack, "Mon3", Mon3HP, Mon3Attack, "Mon4", Mon4HP, Mon3Attack, "Monster");
        }

        if (isMonsters[1])
        {
            Monster(1, "Mon3", Mon3HP, Mon3Attack, "Mon2", Mon2HP, Mon2Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
        }

        if (isMonsters[2])
        {
            Monster(2, "Mon4", Mon4HP, Mon4Attack, "Mon4", Mon4HP, Mon4Attack, "Mon4", Mon4HP, Mon4Attack, "Monster");
        }

        if (isMonsters[3])
        {
            Monster(3, "Mon3", Mon3HP, Mon3Attack, "Mon2", Mon2HP, Mon2Attack, "Mon3", Mon3HP, Mon3Attack, "Monster");
        }

        if (isMonsters[4])
        {
            // Every slot-4 stat is scaled by 1.5 and then truncated by the int cast, so for
            // example 333 becomes 499 rather than 499.5.
            Monster(4, "Mon4", (int)(Mon4HP*1.5f), (int)(Mon4Attack*1.5f), "Mon2", (int)(Mon2HP*1.5f), (int)(Mon2Attack*1.5f), "Mon4", (int)(Mon4HP*1.5f), (int)(Mon4Attack*1.5f), "Monster");
        }
    }
}
