/*
 * Sets stage 6's base values, then each frame runs base.Update() and passes the lineup for each
 * raised flag in isMonsters to Monster. Waves 0 to 3 use unscaled stats, and wave 4 ignores
 * MonsterTime.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage 6: monster base at 800 HP and 400 attack. Mon3 joins the early waves, and the final wave has one
/// round.
/// </summary>
public class Scene_6 : SceneRoot
{
    protected override void Start()
    {

        HPRoot = 800;
        AttackRoot = 400;
        MonLV = 6;
        base.Start();
    }
    protected override void Update()
    {
        base.Update();
        if (isMonsters[0])
        {
            Monster(0, "Mon1", Mon1HP, Mon1Attack, "Mon3", Mon3HP, Mon3Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
        }
        if (isMonsters[1])
        {
            Monster(1, "Mon2", Mon2HP, Mon2Attack, "Mon1", Mon1HP, Mon1Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
        }
        if (isMonsters[2])
        {
            Monster(2, "Mon3", Mon3HP, Mon3Attack, "Mon3", Mon3HP, Mon3Attack, "Mon1", Mon1HP, Mon1Attack, "Monster");
        }
        if (isMonsters[3])
        {
            Monster(3, "Mon2", Mon2HP, Mon2Attack, "Mon3", Mon3HP, Mon3Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
        }
        if (isMonsters[4])
        {
            // Wave 4 scales HP and attack by 1.5 in float and truncates each result, so a value of
            // 201 gives 301.5, stored as 301.
            Monster(4, "Mon1", (int)(Mon1HP * 1.5f), (int)(Mon1Attack * 1.5f), "Mon2", (int)(Mon2HP * 1.5f), (int)(Mon2Attack * 1.5f), "Mon3", (int)(Mon3HP * 1.5f), (int)(Mon3Attack * 1.5f), "Monster");
        }
    }
}
