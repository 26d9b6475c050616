/*
 * Sets the first stage's base HP, attack and level before SceneRoot's Start runs. Then, each
 * frame, it calls Monster for every set slot of isMonsters, with three Mon1 entries per slot.
 */
using UnityEngine;

public class Scene_1: SceneRoot
{
    protected override void Start()
    {
        HPRoot = 150;
        AttackRoot = 300;
        MonLV = 1;

        base.Start();
        isMonsterTimes = true;
    }

    protected override void Update()
    {
        base.Update();

        if (isMonsters[0])
        {
            Monster(0, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Monster");
        }

        if (isMonsters[1])
        {
            Monster(1, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Monster");
        }

        if (isMonsters[2])
        {
            Monster(2, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Monster");
        }

        if (isMonsters[3])
        {
            Monster(3, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Monster");
        }

        if (isMonsters[4]&&MonsterTime==0)
        {
            // On slot 4's first pass (MonsterTime 0), the third entry is Mon2 with a fixed 300 HP
            // and 600 attack under the Boss tag. The MonsterTime 1 pass, skipped once isWin is
            // set, uses Mon1 there and clears isMonsterTimes.
            Monster(4, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Mon2",300,600, "Boss");
        }

        if (isMonsters[4] && MonsterTime == 1 && !isWin)
        {
            Monster(4, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Monster");
            isMonsterTimes = false;
        }
    }
}
