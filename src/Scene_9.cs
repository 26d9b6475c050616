/*
 * Level 9 uses HPRoot 1000 and AttackRoot 450 with five single-spawn waves, all tagged Monster.
 * BattleWin therefore ends the level once every monster is gone.
 */
using UnityEngine;

public class Scene_9 : SceneRoot
{
    protected override void Start()
    {
        HPRoot = 1000;
        AttackRoot = 450;
        MonLV = 9;
        base.Start();
    }


    protected override void Update()
    {
        base.Update();
        //出怪
        if (isMonsters[0])
            Monster(0, "Mon2", Mon2HP, Mon2Attack, "Mon2", Mon2HP, Mon2Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
        if (isMonsters[1])
            Monster(1, "Mon3", Mon3HP, Mon3Attack, "Mon1", Mon1HP, Mon1Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
        if (isMonsters[2])
            Monster(2, "Mon3", Mon3HP, Mon3Attack, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Monster");
        if (isMonsters[3])
            Monster(3, "Mon2", Mon2HP, Mon2Attack, "Mon1", Mon1HP, Mon1Attack, "Mon3", Mon3HP, Mon3Attack, "Monster");
        // The last wave is scaled by 1.5 and truncated. Example: Mon3 gets 1500 HP and Mon2 gets
        // 1950 HP, both with 675 attack.
        if (isMonsters[4])
            Monster(4, "Mon3", (int)(Mon3HP*1.5f), (int)(Mon3Attack*1.5f), "Mon2", (int)(Mon2HP * 1.5f), (int)(Mon2Attack * 1.5f), "Mon2", (int)(Mon2HP * 1.5f), (int)(Mon2Attack * 1.5f), "Monster");
    }
}
