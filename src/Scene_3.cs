/*
 * Sets stage 3's monster base values at start, then each frame checks the five wave flags in
 * isMonsters and hands each raised wave's three name, HP and attack triples to the inherited
 * Monster method, tagged "Monster". Wave 4 picks its lineup from MonsterTime, and its MonsterTime
 * 2 round clears isMonsterTimes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage 3: monster base at 300 HP and 300 attack. Five waves of Mon1 and Mon2 at unscaled stats, with a
/// three-round final wave.
/// </summary>
public class Scene_3 : SceneRoot
{
    protected override void Start()
    {

        // These three fields are assigned before base.Start(), so that call runs with stage 3's
        // values rather than whatever the fields held before.
        HPRoot = 300;
        AttackRoot = 300;
        MonLV = 3;
        base.Start();
        // Set after base.Start(), so it overrides any value that call leaves in isMonsterTimes.
        isMonsterTimes = true;
    }
    protected override void Update()
    {
        base.Update();
        // Each wave check is a separate if rather than an else-if, so if two flags are raised in
        // one frame, both call Monster.
        if (isMonsters[0])
        {
            Monster(0, "Mon1", Mon1HP, Mon1Attack, "Mon2", Mon2HP, Mon2Attack, "Mon1", Mon1HP, Mon1Attack, "Monster");
        }
        if (isMonsters[1])
        {
            Monster(1, "Mon2", Mon2HP, Mon2Attack, "Mon2", Mon2HP, Mon2Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
        }
        if (isMonsters[2])
        {
            Monster(2, "Mon2", Mon2HP, Mon2Attack, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Monster");
        }
        if (isMonsters[3])
        {
            Monster(3, "Mon2", Mon2HP, Mon2Attack, "Mon1", Mon1HP, Mon1Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
        }
        if (isMonsters[4] && MonsterTime == 0)
        {
            Monster(4, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Monster");
        }
        if (isMonsters[4] && MonsterTime == 1)
        {
            Monster(4, "Mon2", Mon2HP, Mon2Attack, "Mon2", Mon2HP, Mon2Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
        }
        if (isMonsters[4] && MonsterTime == 2)
        {
            Monster(4, "Mon1", Mon1HP, Mon1Attack, "Mon2", Mon2HP, Mon2Attack, "Mon1", Mon1HP, Mon1Attack, "Monster");
            isMonsterTimes = false;
        }
    }
}
