/*
 * Sets stage 5's base values, then each frame runs base.Update() and sends each raised wave's
 * three name, HP and attack triples to Monster. Waves 0 to 3 use only Mon1 and Mon2 at unscaled
 * stats, and wave 4 chooses its round by MonsterTime.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage 5: monster base at 700 HP and 400 attack. The final wave is a Boss round followed by one more
/// round.
/// </summary>
public class Scene_5 : SceneRoot
{
    protected override void Start()
    {

        HPRoot = 700;
        AttackRoot = 400;
        MonLV = 5;
        base.Start();
        isMonsterTimes = true;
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
        if (isMonsters[4] && MonsterTime == 0)
        {
            // The Boss slot takes the fixed values 1400 and 500 instead of the Mon3HP and
            // Mon3Attack fields.
            Monster(4, "Mon2", Mon2HP, Mon2Attack, "Mon2", Mon2HP, Mon2Attack, "Mon3", 1400, 500, "Boss");
        }
        // This round runs only while isWin is false, and it is the one that clears isMonsterTimes.
        if (isMonsters[4] && MonsterTime == 1 && !isWin)
        {
            Monster(4, "Mon1", Mon1HP, Mon1Attack, "Mon2", Mon2HP, Mon2Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
            isMonsterTimes = false;
        }
    }
}
