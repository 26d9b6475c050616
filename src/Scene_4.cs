/*
 * Sets stage 4's base values, then each frame runs base.Update() and sends the lineup for each
 * raised flag in isMonsters to Monster. Waves 0 to 3 pass stats unscaled, and wave 4 does not
 * check MonsterTime.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage 4: monster base at 400 HP and 300 attack. Only Mon1 and Mon2 appear, and the final wave has a
/// single round.
/// </summary>
public class Scene_4 : SceneRoot
{
    protected override void Start()
    {

        HPRoot = 400;
        AttackRoot = 300;
        MonLV = 4;
        base.Start();
    }
    protected override void Update()
    {
        base.Update();
        if (isMonsters[0])
        {
            Monster(0, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
        }
        if (isMonsters[1])
        {
            Monster(1, "Mon2", Mon2HP, Mon2Attack, "Mon1", Mon1HP, Mon1Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
        }
        if (isMonsters[2])
        {
            Monster(2, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Mon1", Mon1HP, Mon1Attack, "Monster");
        }
        if (isMonsters[3])
        {
            Monster(3, "Mon2", Mon2HP, Mon2Attack, "Mon2", Mon2HP, Mon2Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
        }
        if (isMonsters[4])
        {
            // Wave 4 scales both stats by 1.5 through a float and an int cast, so an HP of 333
            // gives 499.5, stored as 499.
            Monster(4, "Mon2", (int)(Mon2HP * 1.5f), (int)(Mon2Attack * 1.5f), "Mon2", (int)(Mon2HP * 1.5f), (int)(Mon2Attack * 1.5f), "Mon1", (int)(Mon1HP * 1.5f), (int)(Mon1Attack * 1.5f), "Monster");
        }
    }
}
