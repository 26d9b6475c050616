/*
 * Sets stage 7's base values, then each frame runs base.Update() and sends each raised wave's
 * lineup to Monster. Waves 0 to 3 pass stats unscaled, and wave 4 has a single round.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage 7: the same monster base stats as stage 6, 800 HP and 400 attack, with only MonLV raised to 7.
/// </summary>
public class Scene_7 : SceneRoot
{
    protected override void Start()
    {

        HPRoot = 800;
        AttackRoot = 400;
        MonLV = 7;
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
            Monster(1, "Mon3", Mon3HP, Mon3Attack, "Mon1", Mon1HP, Mon1Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
        }
        if (isMonsters[2])
        {
            // Wave 2 is three Mon3 at base stats.
            Monster(2, "Mon3", Mon3HP, Mon3Attack, "Mon3", Mon3HP, Mon3Attack, "Mon3", Mon3HP, Mon3Attack, "Monster");
        }
        if (isMonsters[3])
        {
            Monster(3, "Mon2", Mon2HP, Mon2Attack, "Mon1", Mon1HP, Mon1Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
        }
        if (isMonsters[4])
        {
            // Wave 4 puts Mon3 in two slots, each scaled by 1.5 in float and truncated to int.
            Monster(4, "Mon3", (int)(Mon3HP * 1.5f), (int)(Mon3Attack * 1.5f), "Mon2", (int)(Mon2HP * 1.5f), (int)(Mon2Attack * 1.5f), "Mon3", (int)(Mon3HP * 1.5f), (int)(Mon3Attack * 1.5f), "Monster");
        }
    }
}
