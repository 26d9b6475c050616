/*
 * Level 8 sets its stats before base.Start and then turns on wave-4 repeats, since base.Start
 * resets isMonsterTimes to false. Update spawns each pending wave from fixed mixes. Wave 4 spawns
 * three times, with a different mix chosen by MonsterTime each time. The third spawn turns repeats
 * off so BattleWin can end the level.
 */
using UnityEngine;

public class Scene_8 : SceneRoot
{
    protected override void Start()
    {
        HPRoot = 900;
        // Via MonAttackHP these give Mon1 900 HP, Mon2 1170 HP and Mon3 900 HP, all with 450
        // attack.
        AttackRoot = 450;
        MonLV = 8;
        base.Start();
        isMonsterTimes = true;
    }


    protected override void Update()
    {
        base.Update();
        //出怪
        if (isMonsters[0])
            Monster(0, "Mon1", Mon1HP, Mon1Attack, "Mon2", Mon2HP, Mon2Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
        if (isMonsters[1])
            Monster(1, "Mon3", Mon3HP, Mon3Attack, "Mon1", Mon1HP, Mon1Attack, "Mon3", Mon3HP, Mon3Attack, "Monster");
        if (isMonsters[2])
            Monster(2, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Mon3", Mon3HP, Mon3Attack, "Monster");
        if (isMonsters[3])
            Monster(3, "Mon2", Mon2HP, Mon2Attack, "Mon3", Mon3HP, Mon3Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
        // MonsterTime is 0, 1 and 2 before the first, second and third wave-4 spawn, so only one
        // of these three branches can fire at a time.
        if (isMonsters[4]&&MonsterTime==0)
            Monster(4, "Mon3", Mon3HP, Mon3Attack, "Mon2", Mon2HP, Mon2Attack, "Mon3", Mon3HP, Mon3Attack, "Monster");
        if (isMonsters[4] && MonsterTime ==1)
            Monster(4, "Mon1", Mon1HP, Mon1Attack, "Mon2", Mon2HP, Mon2Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
        if (isMonsters[4] && MonsterTime == 2)
        {
            Monster(4, "Mon3", Mon3HP, Mon3Attack, "Mon1", Mon1HP, Mon1Attack, "Mon3", Mon3HP, Mon3Attack, "Monster");
            isMonsterTimes=false;
        }
    }
}
